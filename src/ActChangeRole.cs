/*
 * An action state whose constructor, entry, exit and per-frame update perform no work of their
 * own.
 */
using UnityEngine;

public class ActChangeRole : BaseAction
{
    public ActChangeRole(GameActor actor, ActionType type) : base(actor, type)
    {
    }

    public override void Update(float dt)
    {
    }

    public override void GetIn(params object[] list)
    {
    }

    public override void GetOut()
    {
    }
}
