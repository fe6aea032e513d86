/*
 * Turns each animation hook of GameActorAnimation into an Animator.Play call on the actor's
 * Animator. Most hooks use a state named after the hook. Initialize must run before any hook,
 * because every hook plays through the animator it caches.
 */
using UnityEngine;

/// <summary>
/// 玩家动画: each hook plays the animator state of its name.
/// </summary>
public class PlayerAnimation : GameActorAnimation
{
    private Animator m_animator;

    public override void Initialize(GameActor actor)
    {
        base.Initialize(actor);
        // This is copied once from the actor, so a hook called before Initialize dereferences
        // null.
        m_animator = actor.m_animator;
    }

    public override void Run()
    {
        // The state name is Run plus the inherited m_lookState, so the controller needs one Run
        // state for each look state.
        m_animator.Play("Run" + m_lookState);
    }

    /// <summary>
    /// Not every state name matches its hook: this one plays DJump, and AttackAnim and
    /// AccelerateAnim drop the Anim suffix.
    /// </summary>
    public override void DoubleJump()
    {
        m_animator.Play("DJump");
    }

    public override void WalkOnWall()
    {
        m_animator.Play("WalkOnWall");
    }

    public override void OnRope()
    {
        m_animator.Play("OnRope");
    }

    public override void OnSpring()
    {
        m_animator.Play("OnSpring");
    }

    public override void Jump()
    {
        m_animator.Play("Jump");
    }

    public override void Fall()
    {
        m_animator.Play("Fall");
    }

    public override void Idle()
    {
        m_animator.Play("Idle");
    }

    public override void Hurt()
    {
        m_animator.Play("Hurt");
    }

    public override void Dead()
    {
        m_animator.Play("Dead");
    }

    public override void TransportShow()
    {
        m_animator.Play("TransportShow");
    }

    public override void AttackAnim()
    {
        m_animator.Play("Attack");
    }

    public override void AccelerateAnim()
    {
        m_animator.Play("Accelerate");
    }

    public override void MountReady()
    {
        m_animator.Play("MountReady");
    }
}
