/// <summary>
/// Base of the events broadcast through LGameEventDispatcher, named by m_name.
/// </summary>
public class GameEvent
{
    public string m_name;
}
