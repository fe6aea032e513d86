/*
 * Concrete action states driven through BaseAction's GetIn, Update and GetOut. Entry sets gravity,
 * velocity, flags and the animation hook; Update mostly pushes the actor forward; exit undoes what
 * entry changed. Hovering states (balloon, rope, spring, cross plane, wall) turn gravity off and
 * stop the body on entry, then turn gravity back on at exit. Several states read layer 0 of the
 * animator each frame. They either fire once when normalizedTime crosses a threshold, using the
 * previous frame's value, or set a flag such as m_isFall or m_isHurtOver that an event needs
 * before a transition can happen.
 */
using UnityEngine;

// -----------------Action------------------------
public class ActDead : BaseAction
{
    UnityEngine.AnimatorStateInfo m_info;
    /// <summary>
    /// The previous frame's normalizedTime, so crossing 0.58 fires once: 0.55 then 0.60 triggers,
    /// and the next frame starts from 0.60.
    /// </summary>
    float lastTime=0;
    public ActDead(GameActor actor) : base(actor, ActionType.Dead)
    {

    }

    public override void GetIn(params object[] list)
    {
        m_actor.m_animation.Dead();
        // Resetting this lets every new death open the revive panel again.
        lastTime = 0;
    }

    public override void GetOut()
    {

    }

    public override void Update(float dt)
    {
       
        m_info = m_actor.m_animator.GetCurrentAnimatorStateInfo(0);
        if (m_info.IsName("Dead"))
        {
            // Opens the revive panel and sends a play log with the revive count, distance, score,
            // play time and coin level.
            if (m_info.normalizedTime >= 0.58f && lastTime < 0.58f)
            {
                RevivePanel.SetOpenSelf();
                LAldenia.Instance.logSender.sendPlayLog(false, GameManager.instance.reviveTimes, GameManager.instance.GetRunDistance(), GameManager.instance.GetScore(), (int)GameManager.instance.gameLastTime,UImgr.instance.gotCoinThinsLevel);
            }
            lastTime = m_info.normalizedTime;
        }
    }
}

public class ActFall : BaseAction
{
    public ActFall(GameActor actor) : base(actor, ActionType.Fall)
    {
    }

    public override void GetIn(params object[] list)
    {
        // Gravity is turned back on because hovering states may have left it off.
        m_physics.m_rigid.useGravity = true;
        m_actor.m_animation.Fall();
    }

    public override void GetOut()
    {
        m_actor.m_animation.EndFall();
    }

    public override void Update(float dt)
    {
        m_physics.MoveForward();
    }
}

public class ActHurt : BaseAction
{
    UnityEngine.AnimatorStateInfo m_animatorInfo;
    public ActHurt(GameActor actor) : base(actor, ActionType.Hurt)
    {
    }

    public override void GetIn(params object[] list)
    {
        // While false, EvnOnFloor cannot fire. It becomes true once the Hurt clip reaches 95%, and
        // GetOut restores it in every case.
        m_flags.m_isHurtOver = false;
        m_actor.m_animation.Hurt();
    }

    public override void GetOut()
    {
        m_flags.m_isHurtOver = true;
    }

    public override void Update(float dt)
    {
        m_physics.MoveForward();

        m_animatorInfo = m_actor.m_animator.GetCurrentAnimatorStateInfo(0);
        if (m_animatorInfo.IsName("Hurt") && m_animatorInfo.normalizedTime >= 0.95f)
        {
            m_flags.m_isHurtOver = true;
        }
    }
}

public class ActIdle : BaseAction
{
    public ActIdle(GameActor actor) : base(actor, ActionType.Idle)
    {
    }
    public override void GetIn(params object[] list)
    {
        m_actor.m_animation.Idle();
        // Landing in idle restores a jump count of 0, so EvnJump can fire again.
        m_flags.m_jumpTimes = 0;
    }
    public override void GetOut()
    {
    }

    public override void Update(float dt)
    {
    }
}

public class ActJump : BaseAction
{
    UnityEngine.AnimatorStateInfo m_info;
    public ActJump(GameActor actor) : base(actor, ActionType.Jump)
    {

    }

    public override void GetIn(params object[] list)
    {
        if(MusicMgr.instance!=null) {
            MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsFight[51], MusicType.Sound,false);
        }
        m_flags.m_isOnCrossPlane = false;
        // Keeps EvnOnAir from firing while rising; it is set again past 90% of the Jump clip or on
        // exit.
        m_flags.m_isFall = false;
        m_physics.m_rigid.useGravity = true; // 跳起时立即触发IsOnFloor(false)事件
        m_physics.Jump(); // 由于是瞬时动作，所以必须在进入Jump状态时调用
        // A count of 1 lets the next jump press pass EvnDJump, and clearing the pulse keeps this
        // press from also triggering it.
        m_flags.m_jumpTimes = 1;
        m_flags.m_jumpNow = false;
        m_actor.m_animation.Jump();
        
    }

    public override void GetOut()
    {
        m_flags.m_isFall = true;
    }

    public override void Update(float dt)
    {
        m_info = m_actor.m_animator.GetCurrentAnimatorStateInfo(0);
        if (m_info.IsName("Jump") && m_info.normalizedTime > 0.9f)
        {
            m_flags.m_isFall = true;
        }
        m_physics.MoveForward(); // 简易版物理
    }
}

public class ActOnBallon : BaseAction
{
    public ActOnBallon(GameActor actor) : base(actor, ActionType.OnBalloon)
    {
    }

    public override void GetIn(params object[] list)
    {
        m_physics.m_rigid.useGravity = false;
        m_physics.m_rigid.velocity = Vector3.zero;
        // Camera offset (6, 1.7, 1.09) with field of view 80 and no damping; the rope animation is
        // reused here.
        GameManager.instance.m_mainCameraFollow.KeepCloseFollow(new CameraFollowInfo(new Vector3(6f, 1.7f, 1.09f), 80, 0f, 0));
        m_actor.m_animation.OnRope();
    }

    public override void GetOut()
    {
        m_physics.m_rigid.useGravity = true;
    }

    public override void Update(float dt)
    {
    }
}

public class ActOnBounceSpring : BaseAction
{
    UnityEngine.AnimatorStateInfo m_info;
    public ActOnBounceSpring(GameActor actor) : base(actor, ActionType.OnBounceSpring)
    {
    }

    public override void GetIn(params object[] list)
    {
        m_flags.m_isFall = false;
        // Resets the jump count and clears the bounce pulse, so the same spring hit is not handled
        // twice.
        m_flags.m_jumpTimes = 0;
        m_physics.m_rigid.useGravity = true; // 跳起时立即触发IsOnFloor(false)事件
        m_physics.LittleJump();
        m_actor.m_animation.DoubleJump();
        m_flags.OnBounceSpringJumpHandled();
    }

    public override void GetOut()
    {
        m_flags.m_isFall = true;
    }

    public override void Update(float dt)
    {
        m_physics.MoveForward(); // 简易版物理
        m_info = m_actor.m_animator.GetCurrentAnimatorStateInfo(0);
        // Past 90% of the DJump clip the actor may switch to falling.
        if (m_info.IsName("DJump") && m_info.normalizedTime > 0.9f)
        {
            m_flags.m_isFall = true;
        }
    }
}

public class ActOnCrossPlane : BaseAction
{
    public ActOnCrossPlane(GameActor actor) : base(actor, ActionType.OnCrossPlane)
    {
    }

    public override void GetIn(params object[] list)
    {
        // The jump count is reset and the body is stopped before running on the plane without
        // gravity.
        m_flags.m_jumpTimes = 0;
        m_physics.m_rigid.useGravity = false;
        m_physics.m_rigid.velocity = Vector3.zero;
        m_actor.m_animation.Run();
    }

    public override void GetOut()
    {
        m_physics.m_rigid.useGravity = true;
    }

    public override void Update(float dt)
    {
        m_physics.MoveForward();
    }
}

public class ActOnRope : BaseAction
{
    public ActOnRope(GameActor actor) : base(actor, ActionType.OnRope)
    {
    }

    public override void GetIn(params object[] list)
    {
        // No forward movement happens in this state; its Update is empty.
        m_flags.m_jumpTimes = 0;
        m_physics.m_rigid.useGravity = false;
        m_physics.m_rigid.velocity = Vector3.zero;
        m_actor.m_animation.OnRope();
    }

    public override void GetOut()
    {
        m_physics.m_rigid.useGravity = true;
    }

    public override void Update(float dt)
    {

    }
}

public class ActOnSpring : BaseAction
{
    public ActOnSpring(GameActor actor) : base(actor, ActionType.OnSpring)
    {
    }

    public override void GetIn(params object[] list)
    {
        m_physics.m_rigid.useGravity = false;
        m_physics.m_rigid.velocity = Vector3.zero;
        m_actor.m_animation.OnSpring();
        GameHelper.SetActiveSafely(m_actor.m_springTrail, true);
    }

    public override void GetOut()
    {
        m_physics.m_rigid.useGravity = true;
        // Velocity is zeroed on exit too, so the actor leaves the spring from rest.
        m_physics.m_rigid.velocity = Vector3.zero;
        GameHelper.SetActiveSafely(m_actor.m_springTrail, false);
    }

    public override void Update(float dt)
    {
    }
}

public class ActOnWalkableWall : BaseAction
{
    public ActOnWalkableWall(GameActor actor) : base(actor, ActionType.OnWalkableWall)
    {
    }

    public override void GetIn(params object[] list)
    {
       
        m_actor.ShowVerticleShadow();
        m_flags.m_jumpTimes = 0;
        m_physics.m_rigid.useGravity = false;
        m_physics.m_rigid.velocity = Vector3.zero; // 防止以快速度冲刺进入墙壁
        m_actor.m_animation.WalkOnWall();
        GameHelper.SetActiveSafely(m_actor.m_wallTrail, true);
        // The UI is notified only outside test mode and when the fight panel exists; GetOut
        // mirrors this.
        if (FightUIPanelMgr.instance != null && GroundManager.instance.m_isTestMode == false)
        {
            FightUIPanelMgr.instance.SetBeginOverWall();
        }
    }

    public override void GetOut()
    {
        m_physics.ResetSpeed();
        m_actor.HideVerticleShadow();
        m_physics.m_rigid.useGravity = true; // 脚踏攀爬墙会打开重力
        m_actor.m_animation.Fall(); // 攀爬墙的退出后动画是下落
        GameHelper.SetActiveSafely(m_actor.m_wallTrail, false);
        if (FightUIPanelMgr.instance != null && GroundManager.instance.m_isTestMode == false)
        {   
            FightUIPanelMgr.instance.SetEndOverWall();
        }
    }

    public override void Update(float dt)
    {
        // The wall speed is the original speed plus 10, so a base of 20 gives 30; GetOut restores
        // it with ResetSpeed.
        m_physics.MoveForward(m_physics.m_originalMoveSpeed + 10);
    }
}

public class ActRelive : BaseAction
{
    public ActRelive(GameActor actor) : base(actor, ActionType.Relive)
    {
    }
    public override void GetIn(params object[] list)
    {
        // Refilling HP makes EvnRelive's hp > 0 test true and EvnDead's test false.
        m_flags.SetHPToMax();
    }
    public override void GetOut()
    {
    }

    public override void Update(float dt)
    {
    }
}

public class ActRun : BaseAction
{
    /// <summary>
    /// Accumulates only while Run0 is playing.
    /// </summary>
    float m_timer = 0;
    public float m_changeAnimationCD = 5.0f; // 改变动作的时间间隔
    public int m_maxLookAnimationNum = 2;    // 多少动作
    UnityEngine.AnimatorStateInfo m_aniStateInfo;
    public ActRun(GameActor actor) : base(actor, ActionType.Run)
    {
    }

    public override void GetIn(params object[] list)
    {
        m_actor.m_animation.Run();
        if (!UImgr.isInFighting)
        {
            GameManager.instance.SetStopAutoAttackOnUI();
        }
    }

    public override void GetOut()
    {
    }

    public override void Update(float dt)
    {
        m_aniStateInfo = m_actor.m_animator.GetCurrentAnimatorStateInfo(0);

        if (m_aniStateInfo.IsName("Run0"))
        {
            // Outside a fight with player 1, the animator role is overwritten every Run0 frame
            // with the temporary player id.
            if (PlayerDataMgr.instance.curPlayerId == 1 && !UImgr.isInFighting)
            {
                m_actor.m_animator.SetInteger(PlayerAnimatorString.RoleI, PlayerDataMgr.instance.curTempPlayerId);
            }
            m_timer += dt;
            // A variant is picked after the cooldown and at least one full loop. Random.Range's
            // integer upper bound is exclusive, so with 2 the result is always 1.
            if (m_timer >= m_changeAnimationCD && m_aniStateInfo.normalizedTime > 1)
            {
                m_timer = 0;
                m_actor.m_animation.m_lookState = Random.Range(1, m_maxLookAnimationNum);
                m_actor.m_animation.Run();
            }
        }
        else if (m_aniStateInfo.IsName("Run1"))
        {
            // Once Run1 has played a full loop, the look state returns to 0.
            if (m_aniStateInfo.normalizedTime > 1)
            {
                m_actor.m_animation.m_lookState = 0;
                m_actor.m_animation.Run();
            }
        }
        m_physics.MoveForward();
    }
}

public class ActTransportShow : BaseAction
{
    UnityEngine.AnimatorStateInfo m_info;
    float previousTime;
    public ActTransportShow(GameActor actor) : base(actor, ActionType.TransportShow)
    {

    }

    public override void GetIn(params object[] list)
    {
        previousTime = 0;
        // The model rotation is reset so the show plays facing straight.
        m_actor.m_playerModelTran.transform.localEulerAngles = Vector3.zero;
        m_physics.m_rigid.useGravity = false;
        m_physics.m_rigid.velocity = Vector3.zero;
        m_flags.isHitTransport = false;
        m_flags.isInTransportShowState = true;
        m_actor.m_animation.TransportShow();
    }

    public override void GetOut()
    {
        m_flags.isInTransportShowState = false;
        m_physics.m_rigid.useGravity = true;
        m_flags.m_isUltraMode = false;
    }

    public override void Update(float dt)
    {
        m_info = m_actor.m_animator.GetCurrentAnimatorStateInfo(0);
        if (m_info.IsName("TransportShow"))
        {
            // This fires once, at 75%: there is a 30% chance to spawn a goblin, and otherwise the
            // camera offset changes for the award level. Camera follow is re-enabled in both
            // cases.
            if (m_info.normalizedTime > 0.75f && previousTime < 0.75f)
            {
                if (Random.value < 0.3f)
                {
                    GameManager.instance.isBornGoblin = true;
                }
                else
                {
                    GameManager.instance.isBornGoblin = false;
                    CameraFollow.instace.SetChangeOffsetOnAwardLevel();                  
                }
                GameManager.instance.m_mainCameraFollow.enabled = true;
            }
            // This block repeats on every frame at or past 98%, not just once.
            if (m_info.normalizedTime >= 0.98f)
            {
                m_physics.m_rigid.useGravity = true;
                m_flags.isInTransportShowState = false;
                GameManager.instance.SetDisappearEnterTransportEffect();
                Camera.main.clearFlags = CameraClearFlags.Depth;
            }
            previousTime = m_info.normalizedTime;
        }
    }
}
