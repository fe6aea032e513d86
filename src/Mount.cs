/// <summary>
/// 坐骑: its HP is the ride's time left; at 0 the mount is destroyed.
/// </summary>
public class Mount
{
    private GameActor m_actor;
    private float m_hp;

    public Mount(GameActor actor)
    {
        m_actor = actor;
        m_hp = actor.m_flags.m_mountTime;
    }

    public void UpdateHP(float dt)
    {
        m_hp -= dt;
        if (m_hp <= 0)
        {
            m_actor.m_flags.m_isMountDestroy = true;
        }
    }
}
