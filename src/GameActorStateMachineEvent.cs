/*
 * Each BaseEvent subclass wraps one condition over GameActorFlags, the physics floor test and a
 * few global managers. No Check changes any state, so calling them in any order or more than once
 * gives the same answer. Events reading one-frame pulses (jump, accelerate hit, hurt, attack,
 * bounce spring) only see them while updateFrame still matches the frame their setter recorded.
 * EvnIdleToRun and EvnOnFloor both report EventTypeY.OnFloor.
 */
using UnityEngine;

public class EvnAccelerateEnd : BaseEvent
{
    public EvnAccelerateEnd() : base(EventTypeY.AccelerateEnd)
    {
    }

    public override bool Check()
    {
        // Needs the countdown finished and the actor grounded, so an airborne acceleration ends
        // only on landing.
        return m_flags.m_accelerateTime <= 0 && m_physics.GetIsOnFloor();
    }
}

public class EvnAccelerateHit : BaseEvent
{
    public EvnAccelerateHit() : base(EventTypeY.Accelerate)
    {
    }

    public override bool Check()
    {
        return m_flags.m_isAcceleratorHit;
    }
}

public class EvnAttack : BaseEvent
{
    public EvnAttack() : base(EventTypeY.Attack)
    {
    }

    public override bool Check()
    {
        // An attack is allowed only when no mount object is present.
        return (m_flags.m_isAttack || m_flags.m_isNextAttack) && m_actor.m_mount == null;
    }
}

public class EvnDJump : BaseEvent
{
    public EvnDJump() : base(EventTypeY.Djump)
    {
    }

    public override bool Check()
    {
        // A jump count of 1 separates a double jump from the first jump; an equipped mount blocks
        // both.
        return m_flags.m_jumpNow && m_flags.m_jumpTimes == 1 && !m_flags.m_isEquipMount;
    }
}

public class EvnDead : BaseEvent
{
    public EvnDead() : base(EventTypeY.Dead)
    {
    }

    public override bool Check()
    {
        // Death is deferred while on a spring or a walkable wall and fires after leaving them.
        return m_actor.m_flags.m_hp <= 0 && !m_flags.m_isOnSpring && !m_flags.m_isOnWalkableWall;
    }
}

public class EvnHurt : BaseEvent
{
    public EvnHurt() : base(EventTypeY.Hurt)
    {
    }

    public override bool Check()
    {
        return m_flags.m_isHurt;
    }
}

public class EvnIdle : BaseEvent
{
    public EvnIdle() : base(EventTypeY.Idle)
    {
    }

    public override bool Check()
    {
        // Needs the ground, the pre-game state and the fighting UI all at once.
        return m_physics.GetIsOnFloor() && GameManager.instance.stateBeforeBeginGame && UImgr.isInFighting;
    }
}

public class EvnIdleToRun : BaseEvent
{
    public EvnIdleToRun() : base(EventTypeY.OnFloor)
    {
    }

    public override bool Check()
    {
        // True whenever UImgr.instance exists, with no other condition.
        return UImgr.instance != null;
    }
}

public class EvnJump : BaseEvent
{
    public EvnJump() : base(EventTypeY.Jump)
    {
    }

    public override bool Check()
    {
        // A jump count of 0 means the first jump.
        return m_flags.m_jumpNow && m_flags.m_jumpTimes == 0 && !m_flags.m_isEquipMount;
    }
}

public class EvnMountEnd : BaseEvent
{
    public EvnMountEnd() : base(EventTypeY.MountEnd)
    {
    }

    public override bool Check()
    {
        return m_flags.m_isMountDestroy && m_physics.GetIsOnFloor();
    }
}

public class EvnMountGet : BaseEvent
{
    public EvnMountGet() : base(EventTypeY.MountGet)
    {
    }

    public override bool Check()
    {
        return m_flags.m_isMountHit && m_physics.GetIsOnFloor();
    }
}

public class EvnOnAir : BaseEvent
{
    public EvnOnAir() : base(EventTypeY.OnAir)
    {
    }

    public override bool Check()
    {
        // Airborne and outside every hovering state. m_accelerateTime must be exactly 0, which
        // EndAccelerate guarantees, and the jump fall flag and attack-over flag must both be set.
        return !m_physics.GetIsOnFloor() && !m_flags.m_isOnSpring && !m_flags.m_isOnWalkableWall &&
            !m_flags.m_isOnBallon && m_flags.m_accelerateTime == 0 && !m_flags.m_isOnCrossPlane && !m_flags.m_isOnRope
            && m_flags.m_isFall && m_flags.m_isAttackOver;
    }
}

public class EvnOnBallon : BaseEvent
{
    public EvnOnBallon() : base(EventTypeY.OnBallon)
    {
    }

    public override bool Check()
    {
        return m_flags.m_isOnBallon;
    }
}

public class EvnOnBounceSpring : BaseEvent
{
    public EvnOnBounceSpring() : base(EventTypeY.OnBounceSpring)
    {
    }

    public override bool Check()
    {
        return m_flags.m_isOnBounceSpring;
    }
}

public class EvnOnCrossPlane : BaseEvent
{
    public EvnOnCrossPlane() : base(EventTypeY.OnCrossPlane)
    {
    }

    public override bool Check()
    {
        return m_flags.m_isOnCrossPlane;
    }
}

public class EvnOnFloor : BaseEvent
{
    public EvnOnFloor() : base(EventTypeY.OnFloor)
    {
    }

    public override bool Check()
    {
        // Grounded, outside hovering states, and with attack, hurt and transport show all
        // finished.
        return m_physics.GetIsOnFloor() && !m_flags.m_isOnBallon && !m_flags.m_isOnSpring && !m_flags.m_isOnWalkableWall
            && !m_flags.m_isAttack && m_flags.m_isAttackOver && m_flags.m_isHurtOver && !m_flags.isInTransportShowState;
    }
}

public class EvnOnRope : BaseEvent
{
    public EvnOnRope() : base(EventTypeY.OnRope)
    {
    }

    public override bool Check()
    {
        return m_flags.m_isOnRope;
    }
}

public class EvnOnSpring : BaseEvent
{
    public EvnOnSpring() : base(EventTypeY.OnSpring)
    {
    }

    public override bool Check()
    {
        return m_flags.m_isOnSpring;
    }
}

public class EvnOnWalkableWall : BaseEvent
{
    public EvnOnWalkableWall() : base(EventTypeY.OnWalkableWall)
    {
    }

    public override bool Check()
    {
        return m_flags.m_isOnWalkableWall;
    }
}

public class EvnRelive : BaseEvent
{
    public EvnRelive() : base(EventTypeY.Relive)
    {
    }

    public override bool Check()
    {
        // True once HP is positive, as after SetHPToMax.
        return m_actor.m_flags.m_hp > 0;
    }
}

public class EvnTransport : BaseEvent
{
    public EvnTransport() : base(EventTypeY.TransportShow)
    {
    }
    public override bool Check()
    {
        return m_flags.isHitTransport;
    }
}
