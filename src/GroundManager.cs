/*
 * Publishes itself as the static instance on Awake and holds the test-mode flag.
 */
using UnityEngine;

public class GroundManager : MonoBehaviour
{
    public static GroundManager instance;

    // 测试模式下不显示战斗UI提示
    public bool m_isTestMode = false;

    void Awake()
    {
        instance = this;
    }
}
