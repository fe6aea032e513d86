/*
 * A MonoBehaviour base whose virtual animation hooks do nothing by default, and whose wall-hit
 * check reports finished unless a subclass overrides it.
 */
using DG.Tweening;
using UnityEngine;

public class AvatarAnimation : MonoBehaviour
{
    protected Transform avatarGameObjectTransform;
    public virtual void Initialize()
    {
    }
    public virtual void UpdateAnimation()
    { }

    public virtual bool IsHitWallAnimationFinished()
    {
        return true;
    }

    public virtual void EnterDeadState()
    {

    }

    public virtual void ExitDeadState()
    {

    }
}
