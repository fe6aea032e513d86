using UnityEngine;

/// <summary>
/// 复活界面: opened when the Dead clip passes its mark; may show a gift box.
/// </summary>
public class RevivePanel : MonoBehaviour
{
    private static RevivePanel instance;

    // 按GiftType排列的礼包, 0 (None) is never shown
    public GameObject[] giftBoxes;

    void Awake()
    {
        instance = this;
    }

    public static void SetOpenSelf()
    {
        instance.gameObject.SetActive(true);
        GiftType gift = ShowGiftBox.instance.GetGiftAutoShow(GiftPath.RevivePanel);
        if (gift != GiftType.None)
        {
            GameHelper.SetActiveSafely(instance.giftBoxes[(int)gift], true);
        }
    }

    // 复活按钮
    public void OnClickRevive()
    {
        gameObject.SetActive(false);
        GameManager.instance.reviveTimes++;
        GameManager.instance.Player.m_stateMachine.SwitchCurAction(ActionType.Relive);
    }
}
