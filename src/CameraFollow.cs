/*
 * Keeps the camera at its target's position plus the current follow info's offset, and sets the
 * camera's field of view from that info, every LateUpdate. Start selects the normal info.
 * KeepCloseFollow and SetChangeOffsetOnAwardLevel swap it later. Until Start runs, m_curFollowInfo
 * holds nothing.
 */
using UnityEngine;

/// <summary>
/// 相机跟随: keeps the camera at the target plus the followed offset.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public static CameraFollow instace;

    public Transform m_target;
    public CameraFollowInfo m_followInfo;
    // 奖励关的相机偏移
    public CameraFollowInfo m_awardLevelFollowInfo;

    private CameraFollowInfo m_curFollowInfo;

    void Awake()
    {
        instace = this;
    }

    void Start()
    {
        m_curFollowInfo = m_followInfo;
    }

    public void KeepCloseFollow(CameraFollowInfo info)
    {
        m_curFollowInfo = info;
    }

    public void SetChangeOffsetOnAwardLevel()
    {
        m_curFollowInfo = m_awardLevelFollowInfo;
    }

    void LateUpdate()
    {
        transform.position = m_target.position + m_curFollowInfo.m_offset;
        GetComponent<Camera>().fieldOfView = m_curFollowInfo.m_cameraFieldOfView;
    }
}
