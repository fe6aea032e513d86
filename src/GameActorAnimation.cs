/*
 * A MonoBehaviour base for actor animation. Initialize caches the actor's flags component, and the
 * action states call the virtual hooks (Run, Jump, Fall, Hurt, Dead and the rest) on state entry
 * or exit. Here every hook is empty, so a subclass supplies only the ones it overrides.
 */
using UnityEngine;

// 基类
public class GameActorAnimation : MonoBehaviour
{
    // 动画行为只有自身可知
    protected Transform avatarGameObjectTransform;
    [HideInInspector]
    public GameActorFlags m_flags;
    /// <summary>
    /// Selects the run look variant: ActRun sets it to 0 or to Random.Range(1,
    /// m_maxLookAnimationNum) before calling Run again.
    /// </summary>
    public int m_lookState = 0;

    public virtual void Initialize(GameActor actor)
    {
        // The reference is taken once, so the actor's m_flags must already be assigned when
        // Initialize runs.
        m_flags = actor.m_flags;

    }

    public virtual void AttackAnim()
    { }
    public virtual void ShootAnim()
    { }

    public virtual void UpdateAnimation()
    { }

    public virtual void Run()
    { }

    public virtual void MountReady()
    { }

    public virtual void AccelerateAnim()
    {
    }

    public virtual void Jump()
    {
    }

    public virtual void OnRope()
    {
    }

    public virtual void OnSpring()
    {
    }

    public virtual void DoubleJump()
    {
    }

    public virtual void WalkOnWall()
    {
    }

    public virtual void Fall()
    {
    }

    public virtual void EndFall()
    {
    }

    public virtual void OnMountAttack()
    { }

    public virtual void Dead()
    {
    }

    public virtual void Idle()
    {
    }


    public virtual void Hurt()
    {
    }

    public virtual void TransportShow()
    {
    }
}
