/*
 * Wires the player's sibling components into a state machine and drives it each frame. Awake
 * registers one action per type, then adds each state's transitions. The machine tries them in
 * insertion order, so in most states death is checked first, then hurt, transport and the devices,
 * and the plain jump, air and floor events last. Update first handles the side events that run
 * beside the current action (double jump, accelerate, attack, mount get and mount end). It then
 * lets the machine switch and update the action, and finally advances updateFrame and the flags.
 * Start fills HP and enters Idle.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色: owns the flags, physics, animation and the state machine with its actions and
/// transitions; Attack, MountGet, MountEnd and the boosts are handled beside the current action.
/// </summary>
public class GameActor : MonoBehaviour
{
    [HideInInspector]
    public GameActorFlags m_flags;
    [HideInInspector]
    public GameActorStateMachine m_stateMachine;
    [HideInInspector]
    public GameActorPhysics m_physics;
    [HideInInspector]
    public GameActorAnimation m_animation;
    [HideInInspector]
    public Animator m_animator;
    [HideInInspector]
    public Mount m_mount;

    public GameObject shieldEffect;
    public GameObject accelerateDragon;
    public GameObject m_springTrail;
    public GameObject m_wallTrail;
    public GameObject m_verticleShadow;
    public Transform m_playerModelTran;
    public List<SkinnedMeshRenderer> m_skinMeshRendererList;
    public float tempSkillLastTime;

    public int m_testRoleID;
    public int m_testPetID = -1;
    public int m_testMountID = -1;

    // 坐骑能量
    private float m_mountEnergy;

    // 与run并行的事件
    private BaseEvent m_evnDJump = new EvnDJump();
    private BaseEvent m_evnAccelerateHit = new EvnAccelerateHit();
    private BaseEvent m_evnAccelerateEnd = new EvnAccelerateEnd();
    private BaseEvent m_evnAttack = new EvnAttack();
    private BaseEvent m_evnMountGet = new EvnMountGet();
    private BaseEvent m_evnMountEnd = new EvnMountEnd();

    void Awake()
    {
        m_flags = GetComponent<GameActorFlags>();
        m_physics = GetComponent<GameActorPhysics>();
        m_animation = GetComponent<GameActorAnimation>();
        m_animator = GetComponent<Animator>();
        // Set before the state machine and its actions are created.
        m_flags.m_actor = this;
        m_stateMachine = new GameActorStateMachine(this);

        // Actions must be registered before transitions, because AddTransition indexes the list
        // that only AddAction creates. A transition from an unregistered type throws
        // KeyNotFoundException.
        m_stateMachine.AddAction(new ActIdle(this));
        m_stateMachine.AddAction(new ActRun(this));
        m_stateMachine.AddAction(new ActJump(this));
        m_stateMachine.AddAction(new ActFall(this));
        m_stateMachine.AddAction(new ActHurt(this));
        m_stateMachine.AddAction(new ActDead(this));
        m_stateMachine.AddAction(new ActRelive(this));
        m_stateMachine.AddAction(new ActOnSpring(this));
        m_stateMachine.AddAction(new ActOnRope(this));
        m_stateMachine.AddAction(new ActOnBallon(this));
        m_stateMachine.AddAction(new ActOnBounceSpring(this));
        m_stateMachine.AddAction(new ActOnCrossPlane(this));
        m_stateMachine.AddAction(new ActOnWalkableWall(this));
        m_stateMachine.AddAction(new ActTransportShow(this));

        // One instance of each of these events is shared by many transitions. Each AddTransition
        // binds it again to the same machine.
        BaseEvent dead = new EvnDead();
        BaseEvent jump = new EvnJump();
        BaseEvent onAir = new EvnOnAir();
        BaseEvent onFloor = new EvnOnFloor();
        BaseEvent idle = new EvnIdle();

        // Switching to the current type returns early, so this transition keeps Idle and only
        // stops the later jump and run checks for this frame.
        m_stateMachine.AddTransition(ActionType.Idle, idle, ActionType.Idle);
        m_stateMachine.AddTransition(ActionType.Idle, jump, ActionType.Jump);
        m_stateMachine.AddTransition(ActionType.Idle, new EvnIdleToRun(), ActionType.Run);

        // The special transitions come ahead of Run's own, so a hit or a device on the same frame
        // as a jump takes priority.
        AddSpecialTransitions(ActionType.Run, dead);
        m_stateMachine.AddTransition(ActionType.Run, idle, ActionType.Idle);
        m_stateMachine.AddTransition(ActionType.Run, jump, ActionType.Jump);
        m_stateMachine.AddTransition(ActionType.Run, onAir, ActionType.Fall);

        AddSpecialTransitions(ActionType.Jump, dead);
        m_stateMachine.AddTransition(ActionType.Jump, onAir, ActionType.Fall);
        m_stateMachine.AddTransition(ActionType.Jump, onFloor, ActionType.Run);

        AddSpecialTransitions(ActionType.Fall, dead);
        m_stateMachine.AddTransition(ActionType.Fall, jump, ActionType.Jump);
        m_stateMachine.AddTransition(ActionType.Fall, onFloor, ActionType.Run);

        AddSpecialTransitions(ActionType.OnBounceSpring, dead);
        m_stateMachine.AddTransition(ActionType.OnBounceSpring, jump, ActionType.Jump);
        m_stateMachine.AddTransition(ActionType.OnBounceSpring, onAir, ActionType.Fall);
        m_stateMachine.AddTransition(ActionType.OnBounceSpring, onFloor, ActionType.Run);

        // Hurt leaves only by death or landing. Dead has no outgoing transitions here, so leaving
        // it needs a direct SwitchCurAction call.
        m_stateMachine.AddTransition(ActionType.Hurt, dead, ActionType.Dead);
        m_stateMachine.AddTransition(ActionType.Hurt, onFloor, ActionType.Run);

        // 死亡后由复活界面切到Relive
        m_stateMachine.AddTransition(ActionType.Relive, new EvnRelive(), ActionType.Run);

        // The actor can jump off a rope, a cross plane or a walkable wall. Spring and balloon have
        // no jump transition, so a jump does not end them.
        foreach (ActionType type in new ActionType[] { ActionType.OnRope, ActionType.OnCrossPlane, ActionType.OnWalkableWall })
        {
            m_stateMachine.AddTransition(type, dead, ActionType.Dead);
            m_stateMachine.AddTransition(type, jump, ActionType.Jump);
            m_stateMachine.AddTransition(type, onFloor, ActionType.Run);
            m_stateMachine.AddTransition(type, onAir, ActionType.Fall);
        }
        foreach (ActionType type in new ActionType[] { ActionType.OnSpring, ActionType.OnBalloon })
        {
            m_stateMachine.AddTransition(type, dead, ActionType.Dead);
            m_stateMachine.AddTransition(type, onFloor, ActionType.Run);
            m_stateMachine.AddTransition(type, onAir, ActionType.Fall);
        }
        // TransportShow ends only when the actor lands.
        m_stateMachine.AddTransition(ActionType.TransportShow, onFloor, ActionType.Run);

        m_evnDJump.SetStateMachine(m_stateMachine);
        m_evnAccelerateHit.SetStateMachine(m_stateMachine);
        m_evnAccelerateEnd.SetStateMachine(m_stateMachine);
        m_evnAttack.SetStateMachine(m_stateMachine);
        m_evnMountGet.SetStateMachine(m_stateMachine);
        m_evnMountEnd.SetStateMachine(m_stateMachine);
    }

    // 死亡、受伤、传送和各种机关
    private void AddSpecialTransitions(ActionType from, BaseEvent dead)
    {
        // dead is shared, while the other events are created fresh for each source state.
        m_stateMachine.AddTransition(from, dead, ActionType.Dead);
        m_stateMachine.AddTransition(from, new EvnHurt(), ActionType.Hurt);
        m_stateMachine.AddTransition(from, new EvnTransport(), ActionType.TransportShow);
        m_stateMachine.AddTransition(from, new EvnOnSpring(), ActionType.OnSpring);
        m_stateMachine.AddTransition(from, new EvnOnRope(), ActionType.OnRope);
        m_stateMachine.AddTransition(from, new EvnOnBallon(), ActionType.OnBalloon);
        m_stateMachine.AddTransition(from, new EvnOnBounceSpring(), ActionType.OnBounceSpring);
        m_stateMachine.AddTransition(from, new EvnOnCrossPlane(), ActionType.OnCrossPlane);
        m_stateMachine.AddTransition(from, new EvnOnWalkableWall(), ActionType.OnWalkableWall);
    }

    /// <summary>
    /// Flags and animation are set up before HP is filled. Idle comes last, so the first state
    /// event fires with full HP. PlayerDataMgr.instance must already be set by its Awake.
    /// </summary>
    void Start()
    {
        m_flags.Init();
        m_testRoleID = PlayerDataMgr.instance.curPlayerId;
        m_animation.Initialize(this);
        m_flags.SetHPToMax();
        m_stateMachine.SwitchCurAction(ActionType.Idle);
    }

    void Update()
    {
        float dt = Time.deltaTime;
        if (m_evnDJump.Check())
        {
            // Sets the count to 2 and clears the request so it is not used again. Physics then
            // sets the vertical speed to m_jumpSpeed.
            m_flags.m_jumpTimes = 2;
            m_flags.m_jumpNow = false;
            m_physics.Jump();
            m_animation.DoubleJump();
        }
        if (m_evnAccelerateHit.Check())
        {
            // The speed becomes the original plus the boost, e.g. 8 + 4 = 12, for
            // m_accelerateDuration.
            m_flags.m_accelerateTime = m_flags.m_accelerateDuration;
            m_physics.Accelerate(m_flags.m_accelerateSpeed);
            m_flags.OnAccelerateHandled();
            m_animation.AccelerateAnim();
        }
        // The end of acceleration is checked only in ultra mode.
        if (m_flags.m_isUltraMode && m_evnAccelerateEnd.Check())
        {
            m_flags.EndAccelerate();
        }
        if (m_evnAttack.Check())
        {
            m_animation.AttackAnim();
            m_flags.m_isNextAttack = false;
        }
        if (m_evnMountGet.Check())
        {
            m_flags.OnMountHitHandled();
            // The new mount's HP starts at m_mountTime and counts down with its updates.
            m_mount = new Mount(this);
            m_animation.MountReady();
        }
        if (m_evnMountEnd.Check())
        {
            m_mount = null;
            m_flags.OnMountEndHandled();
            m_animation.Run();
        }
        // Runs after the side events, so an action entered this frame already sees their flag
        // changes. updateFrame advances after the action update.
        m_stateMachine.Update(dt);
        m_flags.updateFrame++;
        m_flags.UpdateFlags(dt);
    }

    public void ShowVerticleShadow()
    {
        GameHelper.SetActiveSafely(m_verticleShadow, true);
    }

    public void HideVerticleShadow()
    {
        GameHelper.SetActiveSafely(m_verticleShadow, false);
    }

    // 能量满了返回true
    public bool UpdateMountEnergy(float addnum)
    {
        // Adds without clamping. With m_mountCD 10, energy 6 plus 4 reaches 10 and returns true.
        // The energy stays until ClearMountEnery is called.
        m_mountEnergy += addnum;
        return m_mountEnergy >= m_flags.m_mountCD;
    }

    public void ClearMountEnery()
    {
        m_mountEnergy = 0;
    }
}
