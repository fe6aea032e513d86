/*
 * Holds the per-actor state that the state-machine events read and the action states write. Most
 * triggers are one-frame pulses: a setter such as Jump, AcceleratorHit, AttackHit, OnHurt or
 * BounceSpringHit raises a flag and records the current updateFrame. UpdateFlags then clears that
 * flag once updateFrame differs from the recorded value, so an event must poll it while the frame
 * still matches. updateFrame is not advanced in this class, so whatever advances it decides how
 * long a pulse lives. UpdateFlags also runs the countdowns for skill casting, acceleration,
 * shield, mount HP and dragon acceleration. The remaining methods handle distance and score, HP
 * refill, and mount energy.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameActorFlags : MonoBehaviour
{
    /// <summary>
    /// Must be assigned before EndAccelerate, EquipShield, UnEquipShield, UpdateFlags or the skill
    /// methods run, since each of them dereferences it.
    /// </summary>
    [HideInInspector]
    public GameActor m_actor;

    public int m_roleID;

    [HideInInspector]
    public bool m_isAcceleratorHit = false;
    /// <summary>
    /// The updateFrame value at the last AcceleratorHit call; UpdateFlags clears m_isAcceleratorHit
    /// once the two differ.
    /// </summary>
    public int accHitUpdateFrame;

    /// <summary>
    /// Counted down only in UpdateFlags and only while positive. EndAccelerate returns it to
    /// exactly 0, which EvnOnAir's == 0 test requires.
    /// </summary>
    [HideInInspector]
    public float m_accelerateTime;
    public float m_accelerateDuration;
    [HideInInspector]
    public float m_accelerateSpeed;

    /// <summary>
    /// ActJump sets this to 1, while idle, rope, wall, cross-plane and bounce-spring entry reset it
    /// to 0. EvnJump fires only at 0 and EvnDJump only at 1.
    /// </summary>
    [HideInInspector]
    public int m_jumpTimes = 0;
    public int m_maxJumpTimes = 2;
    [HideInInspector]
    public bool m_jumpNow = false;
    public int m_jumpUpdateFrame;

    [HideInInspector]
    public bool m_isOnSpring = false;
    [HideInInspector]
    public bool m_isOnWalkableWall = false;
    [HideInInspector]
    public bool m_isOnBallon = false;

    [HideInInspector]
    public bool m_isOnBounceSpring = false;
    public int m_bounceSpringUpdateFrame;
    [HideInInspector]
    public bool m_isOnCrossPlane = false;
    [HideInInspector]
    public bool m_isOnRope = false;

    public float m_guideLineMoveSpeed = 1f;

    [HideInInspector]
    public int updateFrame; // 用来标记每帧 主要用于控制撞击

    /// <summary>
    /// ActJump clears this on entry and sets it again near the end of the jump clip or on exit;
    /// EvnOnAir needs it true.
    /// </summary>
    public bool m_isFall = true;

    /// <summary>
    /// EvnDead fires at zero or below, unless the actor is on a spring or a walkable wall;
    /// EvnRelive fires above zero.
    /// </summary>
    public float m_hp;
    public float m_maxHp = 10;

    // 护盾相关变量
    [HideInInspector]
    public bool m_isEquipShield;
    [HideInInspector]
    public float m_shieldTime;
    /// <summary>
    /// Elapsed shield time, compared against m_shieldTime; both EquipShield and UnEquipShield reset
    /// it to 0.
    /// </summary>
    private float m_timerShield;

    // 坐骑
    public bool m_isTrialMount;
    public int m_mountID = -1;

    public bool m_isMountHit;
    public bool m_isEquipMount;
    public bool m_isMountDestroy;
    public bool m_isMountShowOver;
    public float m_mountTime = 10;

    public float m_mountCD = 10;


    // 扫堂腿
    public bool m_isAttack;
    public bool m_isNextAttack;
    public bool m_isAttackOver = true;
    public int m_nextAttackIndex;

    // 受伤

    public bool m_isHurt;
    public bool m_isHurtOver = true;
    public int m_hurtFrame;

    public int m_attackUpdateFrame;

    public int m_currentAttackI;
    public int[] m_maxAttackI;
    private float m_distance;
    /// <summary>
    /// Read-only outside the class; it grows only through AddDistance.
    /// </summary>
    public float Distance
    {
        get
        {
            return m_distance;
        }
        private set
        {
            m_distance = value;
        }
    }

    // 为龙增加的变量，比较杂乱
    public bool m_isUltraMode = false;

    public bool m_isHitWall = false;

    public bool isHitMagnet;
    [HideInInspector]
    public bool isDragonAcceState;
    [HideInInspector]
    public float dragonAcceLastTime;

    [HideInInspector]
    public bool isWin = false;

    [HideInInspector]
    public bool canCDInSkillState = true;

    [HideInInspector]
    public bool isCastingSkill = false;

    [HideInInspector]
    public float castSkillTimer = 0;

    public float m_coinCollectDistance = 1.5f;

    /// <summary>
    /// Indexed in parallel with m_actor.m_skinMeshRendererList when a skill cast ends, so it needs
    /// at least as many entries as that list.
    /// </summary>
    [HideInInspector]
    public List<Shader> playerShader;

    // 不仅是金币收集，这是一个用来判断特殊金币的变量 
    [HideInInspector]
    public bool isSpecialSkillState = false;

    [HideInInspector]
    public bool specialShootStateOne = false;

    [HideInInspector]
    public bool specialShootStateTwo = false;

    public int jumpTimesOnSkillShootState;

    [HideInInspector]
    public bool mountInvalid = false;

    public bool isHitTransport = false;

    public bool isInTransportShowState = false;

    [HideInInspector]
    public bool isBeginCalcDamageOnMoto = false;
    [HideInInspector]
    public bool isBeginShowEffectOnMoto = false;

    [HideInInspector]
    public bool isNaWaBeginNormalAttackMusic = false;
    [HideInInspector]
    public bool isNaWaBeginNormalAttackEffect = false;
    [HideInInspector]
    public bool isNaWaBeginNormalAttackDamage = false;

    [HideInInspector]
    public bool isNaWaBeginAppearWeapon = false;
    [HideInInspector]
    public bool isNaWaBeginDisappearWeapon = false;
    [HideInInspector]
    public bool isNaWaNormalAttackOver = false;

    #region MyRegion
    /// <summary>
    /// Clears only the mount-destroy flag; every other field keeps its value.
    /// </summary>
    public void Init()
    {
        m_isMountDestroy = false;
    }


    /// <summary>
    /// 可分2部分，一部分做单次hit，一部分做持续动作加速
    /// </summary>
    /// <param name="duration"></param>
    public void AcceleratorHit(float duration, float speed)
    {
        // Only the hit pulse, duration and speed are stored; m_accelerateTime is not set here.
        m_isAcceleratorHit = true;
        accHitUpdateFrame = updateFrame;
        m_accelerateDuration = duration;
        m_accelerateSpeed = speed;
    }

    public void AttackHit()
    {
        m_isAttack = true;
        m_attackUpdateFrame = updateFrame;
    }


    // 经历加速后 -->  速度恢复
    public void EndAccelerate()
    {
        // Clears every acceleration field, including ultra mode, and restores the physics speed.
        // UpdateFlags calls this when m_accelerateTime runs out.
        m_isUltraMode = false;
        m_isAcceleratorHit = false;
        m_accelerateDuration = 0;
        m_accelerateTime = 0;
        m_accelerateSpeed = 0;
        m_actor.m_physics.ResetSpeed();
    }

    public void BounceSpringHit()
    {
        m_isOnBounceSpring = true;
        m_bounceSpringUpdateFrame = updateFrame;
    }

    public void Jump()
    {
        // The pulse stays true only while updateFrame equals m_jumpUpdateFrame; ActJump also
        // clears it on entry so one press is consumed once.
        m_jumpNow = true;
        m_jumpUpdateFrame = updateFrame;
    }

    public void OnAccelerateHandled()
    {
        // Clears the hit pulse before its frame ends and turns on ultra mode, which lasts until
        // EndAccelerate or ActTransportShow.GetOut clears it.
        m_isAcceleratorHit = false;
        m_isUltraMode = true;
    }

    public void OnBounceSpringJumpHandled()
    {
        m_isOnBounceSpring = false;
    }

    public void EquipShield(float duration, bool showshieldeffect = true)
    {
        m_isEquipShield = true;
        // Restarting the timer gives a full new duration when re-equipping while shielded; a
        // duration of 0 or less is removed on the next UpdateFlags.
        m_timerShield = 0;
        m_shieldTime = duration;
        if (showshieldeffect)
            GameHelper.SetActiveSafely(m_actor.shieldEffect, true);
    }


    public void OnHurt()
    {
        m_isHurt = true;
        m_hurtFrame = updateFrame;
    }

    public void UnEquipShield()
    {
        m_isEquipShield = false;
        m_timerShield = 0;
        // The effect is hidden whether or not EquipShield showed it.
        GameHelper.SetActiveSafely(m_actor.shieldEffect, false);
    }


    public void OnMountHitHandled()
    {
        // Converts a pending mount hit into an equipped mount and has the actor clear the stored
        // mount energy.
        m_isMountHit = false;
        m_isEquipMount = true;
        m_actor.ClearMountEnery();
    }

    public void OnMountShowOver()
    {
        m_isMountShowOver = true;
    }

    public void OnMountEndHandled()
    {
        // Resets destroy, equipped and show-over together, so the next mount cycle starts from a
        // clean state.
        m_isMountDestroy = false;
        m_isEquipMount = false;
        m_isMountShowOver = false;
    }
    #endregion

    #region UpdateFrame
    public void AddDistance(float distance)
    {
        // Distance and score stop after a win and in Boss difficulty. Otherwise score rises by ten
        // per unit, so 0.5 units adds 5.
        if (isWin)
        { return; }
        if (GameManager.instance.endlessModeDifficulty == EndlessModeDifficulty.Boss) { return; }
        m_distance += distance;
        GameManager.instance.AddScore(10 * distance);

    }

    public void UpdateFlags(float dt)
    {
        // The skill timer advances by Time.deltaTime rather than dt. At expiry each renderer gets
        // back the shader stored at the same index in playerShader.
        if (isCastingSkill)
        {
            castSkillTimer += Time.deltaTime;
            if (castSkillTimer >= m_actor.tempSkillLastTime)
            {
                isCastingSkill = false;
                for (int i = 0; i < m_actor.m_skinMeshRendererList.Count; ++i)
                {
                    m_actor.m_skinMeshRendererList[i].material.shader = playerShader[i];
                }
            }
        }
        // Each pulse below is cleared once updateFrame no longer matches the frame recorded by its
        // setter.
        if (updateFrame != accHitUpdateFrame)
        {
            m_isAcceleratorHit = false;
        }
        if (updateFrame != m_hurtFrame)
        {
            m_isHurt = false;
        }

        // Example: 0.1 remaining with dt 0.16 leaves -0.06, so EndAccelerate runs and sets the
        // value back to 0. A value already at 0 is left untouched.
        if (m_accelerateTime > 0)
        {
            m_accelerateTime -= dt;
            if (m_accelerateTime <= 0)
            {

                EndAccelerate();
            }
        }

        if (updateFrame != m_jumpUpdateFrame)
        {
            m_jumpNow = false;
        }

        // The shield is removed on the first update where the accumulated time reaches
        // m_shieldTime.
        if (m_isEquipShield)
        {
            m_timerShield += dt;
            if (m_timerShield >= m_shieldTime)
                UnEquipShield();
        }

        // The mount loses HP only in a fight after the pre-game state, for a non-trial mount, and
        // before a win.
        if (m_isEquipMount && !GameManager.instance.stateBeforeBeginGame && UImgr.isInFighting && !m_isTrialMount && !m_actor.m_flags.isWin)
        {
            m_actor.m_mount.UpdateHP(dt);
        }
        if (m_attackUpdateFrame != updateFrame)
        {
            m_isAttack = false;
        }
        if (updateFrame != m_bounceSpringUpdateFrame)
        {
            m_isOnBounceSpring = false;
        }
        // On a spring, distance and the RunDistance achievement grow by m_guideLineMoveSpeed per
        // second. At speed 1 and 60 fps that is about 1/60 per frame.
        if (m_isOnSpring)
        {
            AddDistance(m_guideLineMoveSpeed * Time.deltaTime);
            GameManager.instance.AddAchievemetnNum(AchievementType.RunDistance, m_guideLineMoveSpeed * Time.deltaTime);

        }
        if (isDragonAcceState)
        {
            // When the countdown reaches zero, the speed is reset and the dragon acceleration
            // effect is hidden.
            dragonAcceLastTime -= Time.deltaTime;
            if (dragonAcceLastTime <= 0)
            {
                isDragonAcceState = false;
                m_actor.m_physics.ResetSpeed();
                GameHelper.SetActiveSafely(m_actor.accelerateDragon, false);
            }
        }
    }

    #endregion

    #region Skill

    public void SetHPToMax()
    {
        // Max HP is the sum of the role, pet and wing values, and HP is refilled to it. The panels
        // refresh only when RoleInfoPanelMgr.instance exists.
        m_maxHp = PlayerDataMgr.instance.GetPlayerMaxHp(m_actor.m_testRoleID)
            + PetDataMgr.instance.GetPetMaxHp(m_actor.m_testPetID) + WingDataMgr.instance.GetWingMaxHp(WingDataMgr.instance.curWingId);
        m_hp = m_maxHp;
        if (RoleInfoPanelMgr.instance != null)
        {
            FightUIPanelMgr.instance.SetPlayerSkillImg(m_actor.m_testRoleID);
            RoleInfoPanelMgr.instance.SetPlayerImg(m_actor.m_testRoleID);
            RoleInfoPanelMgr.instance.SetShowRoleInfo(m_actor.m_testRoleID, (int)m_hp, (int)m_maxHp);
        }
    }

    public void SetHitMagnet(float magnettime, float magnetradious)
    {
        isHitMagnet = true;
    }

    public void SetHitDragAcce(float dragonaccetime, float accespeed)
    {
        // UpdateFlags ends this state when dragonAcceLastTime reaches zero; the effect is shown
        // only when no goblin is present.
        dragonAcceLastTime = dragonaccetime;
        //发射技能状态
        m_actor.m_physics.Accelerate(accespeed);
        isDragonAcceState = true;
        //激活粒子 
        if (GameManager.instance.curGoblin == null)        
            GameHelper.SetActiveSafely(m_actor.accelerateDragon, true);
        
    }

    public void SetAddMountEnergy(float addnum)
    {
        // Energy is added only with a mount selected (ID above -1), none pending or equipped, no
        // trial mount, HP above zero and no win. When UpdateMountEnergy returns true, m_isMountHit
        // waits for EvnMountGet, which also needs the actor on the floor.
        if (m_actor.m_testMountID > -1 && !m_isMountHit && !m_actor.m_flags.isWin && m_hp > 0 && !m_isEquipMount && !m_isTrialMount)
        {
            if (m_actor.UpdateMountEnergy(addnum))
            {
                m_isMountHit = true;
                GameManager.instance.AddAchievemetnNum(AchievementType.CallMount, 1);
            }
        }
    }
    #endregion
}
