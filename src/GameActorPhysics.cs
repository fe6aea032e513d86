/*
 * Moves the actor forward by setting its position, and makes it jump by setting the rigidbody's
 * vertical velocity. Each forward step adds its distance to the flags and to the RunDistance
 * achievement total. Update resets the jump count to 0 whenever GetIsOnFloor holds.
 */
using UnityEngine;

/// <summary>
/// 简易物理: forward moves by position, jumps by the rigidbody's velocity.
/// </summary>
public class GameActorPhysics : MonoBehaviour
{
    [HideInInspector]
    public Rigidbody m_rigid;
    public float m_originalMoveSpeed = 8;
    public float m_moveSpeed = 8;
    public float m_jumpSpeed = 8;

    private GameActorFlags m_flags;

    void Awake()
    {
        m_rigid = GetComponent<Rigidbody>();
        m_flags = GetComponent<GameActorFlags>();
    }

    void Update()
    {
        // 落地后才能重新跳跃
        if (GetIsOnFloor())
        {
            m_flags.m_jumpTimes = 0;
        }
    }

    public void ResetSpeed()
    {
        m_moveSpeed = m_originalMoveSpeed;
    }

    public void Accelerate(float speed)
    {
        m_moveSpeed = m_originalMoveSpeed + speed;
    }

    public void MoveForward()
    {
        MoveForward(m_moveSpeed);
    }

    public void MoveForward(float speed)
    {
        // At speed 8 and 0.02 s per frame, the actor moves 0.16 forward.
        float distance = speed * Time.deltaTime;
        transform.position = transform.position + Vector3.forward * distance;
        m_flags.AddDistance(distance);
        GameManager.instance.AddAchievemetnNum(AchievementType.RunDistance, distance);
    }

    public void Jump()
    {
        // Only the vertical speed changes; x and z velocity are kept. LittleJump uses half of it.
        m_rigid.velocity = new Vector3(m_rigid.velocity.x, m_jumpSpeed, m_rigid.velocity.z);
    }

    public void LittleJump()
    {
        m_rigid.velocity = new Vector3(m_rigid.velocity.x, m_jumpSpeed / 2, m_rigid.velocity.z);
    }

    public bool GetIsOnFloor()
    {
        // 向下短距离检测地面, 上升中不算落地
        return Physics.Raycast(transform.position + Vector3.up * 0.1f, Vector3.down, 0.2f) && m_rigid.velocity.y <= 0;
    }
}
