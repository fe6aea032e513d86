/*
 * Defines ActionType, the abstract BaseAction with its GetIn/Update/GetOut hooks,
 * CameraFollowInfo, and the abstract BaseEvent whose Check tests a transition. BaseAction copies
 * the actor's flags, state machine and physics references in its constructor, so the actor must
 * already hold them at that point. BaseEvent gets the same references later through
 * SetStateMachine, and the Check overrides use m_flags, m_physics and m_actor, so SetStateMachine
 * must run before any Check. m_isInstantAction is never assigned here or in the action classes
 * shown, so GetIsInstantAction returns false for them.
 */
using DG.Tweening;
using UnityEngine;

// ActionType是用来作为状态机找动作类的
public enum ActionType
{
    Dead,
    Fall,
    Hurt,
    Idle,
    Jump,
    OnBalloon,
    OnBounceSpring,
    OnCrossPlane,
    OnRope,
    OnSpring,
    OnWalkableWall,
    Relive,
    Run,
    Attack,          // 这几个是可有可无，因为与run动作是并行的
    MountGet,
    MountEnd,
    TransportShow
}

public abstract class BaseAction
{
    protected ActionType m_type;
    protected bool m_isInstantAction; // 防止在一个update中，同时进入

    protected GameActor m_actor;
    protected GameActorFlags m_flags;
    protected GameActorStateMachine m_stateMachine;
    protected GameActorPhysics m_physics;

    /// <summary>
    /// 进入该状态时调用一次(在switchCurAction()中调用)
    /// </summary>
    /// <param name="list">可变所参数</param>
    public abstract void GetIn(params object[] list);

    /// <summary>
    /// 退出状态时调用一次(在switchCurAction()中调用)
    /// </summary>
    public abstract void GetOut();

    /// <summary>
    /// 每帧调用一次Update函数，在现有可实现方式下，只有当前状态的update会被调用
    /// </summary>
    /// <param name="dt">可变参数</param>
    public abstract void Update(float dt);

    /// <summary>
    /// 日后如果要实现AI状态机，可使用此接口得到action
    /// 用于switchCurAction()比较actionTye
    /// 不需要调用或重写
    /// </summary>
    /// <returns></returns>
    public ActionType GetActionType()
    {
        return m_type;
    }

    /// <summary>
    /// 目前用于evenActiondecorder的检查，一帧可切换多个即时注意动作
    /// </summary>
    /// <returns></returns>
    public bool GetIsInstantAction()
    {
        return m_isInstantAction;
    }

    public BaseAction(GameActor actor, ActionType type)
    {
        m_actor = actor;
        m_type = type;
        // These are captured once, so replacing the actor's components later leaves this action
        // holding the old ones.
        m_flags = actor.m_flags;
        m_stateMachine = actor.m_stateMachine;
        m_physics = actor.m_physics;
    }
}

[SerializeField]
public class CameraFollowInfo
{
    public Vector3 m_offset = Vector3.zero;
    public float m_cameraFieldOfView = 60.0f;
    public float m_offsetDamp = 0;
    public float m_cameraViewDamp = 0;

    /// <summary>
    /// Defaults are a field of view of 60 and no damping; ActOnBallon passes 80 with both damps 0.
    /// </summary>
    public CameraFollowInfo(Vector3 offset, float cameraFieldOfView = 60, float offsetDamp = 0,
        float viewDamp = 0)
    {
        m_offset = offset;
        m_cameraFieldOfView = cameraFieldOfView;

        m_offsetDamp = offsetDamp;
        m_cameraViewDamp = viewDamp;
    }
}

public abstract class BaseEvent
{
    protected EventTypeY m_type;
    protected GameActorStateMachine m_stateMachine;
    protected GameActor m_actor;
    protected GameActorFlags m_flags;
    protected GameActorPhysics m_physics;

    public BaseEvent(EventTypeY type)
    {
        m_type = type;
    }


    public void SetStateMachine(GameActorStateMachine stateMachine)
    {
        // The actor, flags and physics are all reached through stateMachine.m_actor.
        m_stateMachine = stateMachine;
        m_flags = stateMachine.m_actor.m_flags;
        m_actor = stateMachine.m_actor;
        m_physics = m_actor.m_physics;
    }

    /// <summary>
    /// Returns true when this event's transition condition holds for the current frame.
    /// </summary>
    public abstract bool Check();
}
