/*
 * Keeps one action per ActionType and, for each, an ordered list of event and target pairs. Update
 * switches on the first event in the current action's list that holds, then updates whichever
 * action is current. SwitchCurAction calls GetOut on the old action and GetIn on the new one, then
 * broadcasts GameActorChangeState. Actions must be added before any transition from them.
 */
using System.Collections.Generic;

/// <summary>
/// 角色状态机: each action has its transitions, checked in the order added; the first event that
/// holds picks the next action (the current one means stay).
/// </summary>
public class GameActorStateMachine
{
    public GameActor m_actor;

    private BaseAction m_curAction;
    private Dictionary<ActionType, BaseAction> m_actions = new Dictionary<ActionType, BaseAction>();
    private Dictionary<ActionType, List<KeyValuePair<BaseEvent, ActionType>>> m_transitions =
        new Dictionary<ActionType, List<KeyValuePair<BaseEvent, ActionType>>>();

    public GameActorStateMachine(GameActor actor)
    {
        m_actor = actor;
    }

    public void AddAction(BaseAction action)
    {
        m_actions[action.GetActionType()] = action;
        // Re-adding an action type replaces its transition list, which drops that type's earlier
        // transitions.
        m_transitions[action.GetActionType()] = new List<KeyValuePair<BaseEvent, ActionType>>();
    }

    public void AddTransition(ActionType from, BaseEvent evn, ActionType to)
    {
        evn.SetStateMachine(this);
        m_transitions[from].Add(new KeyValuePair<BaseEvent, ActionType>(evn, to));
    }

    public void SwitchCurAction(ActionType type, params object[] list)
    {
        // Switching to the current type does nothing: no GetOut, no GetIn and no event.
        if (m_curAction != null && m_curAction.GetActionType() == type)
        {
            return;
        }
        if (m_curAction != null)
        {
            m_curAction.GetOut();
        }
        m_curAction = m_actions[type];
        m_curAction.GetIn(list);
        GameActorChangeState changeState = new GameActorChangeState();
        changeState.m_currentState = m_curAction;
        LGameEventDispatcher.dispatchEvent(GameActorChangeState.NAME, this, changeState);
    }

    public void Update(float dt)
    {
        if (m_curAction == null)
        {
            return;
        }
        foreach (KeyValuePair<BaseEvent, ActionType> transition in m_transitions[m_curAction.GetActionType()])
        {
            if (transition.Key.Check())
            {
                SwitchCurAction(transition.Value);
                break;
            }
        }
        // If a switch happened above, this updates the new action in the same frame.
        m_curAction.Update(dt);
    }
}
