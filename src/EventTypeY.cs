// 状态机事件类型
public enum EventTypeY
{
    /// <summary>
    /// Members are numbered in declaration order, so inserting one shifts the value of every member
    /// after it.
    /// </summary>
    Accelerate,
    AccelerateEnd,
    Attack,
    Dead,
    Djump,
    Hurt,
    Idle,
    Jump,
    MountEnd,
    MountGet,
    OnAir,
    OnBallon,
    OnBounceSpring,
    OnCrossPlane,
    OnFloor,
    OnRope,
    OnSpring,
    OnWalkableWall,
    Relive,
    TransportShow
}
