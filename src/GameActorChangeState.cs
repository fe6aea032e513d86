/// <summary>
/// A GameEvent named NAME on construction, carrying a BaseAction in m_currentState.
/// </summary>
public class GameActorChangeState : GameEvent
{
    public const string NAME = "GameActorChangeState";
    public BaseAction m_currentState;

    public GameActorChangeState()
    {
        m_name = NAME;
    }
}
