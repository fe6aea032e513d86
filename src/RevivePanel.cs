using UnityEngine;

/// <summary>
/// 复活界面: opened when the Dead clip passes its mark; may show a gift box.
/// </summary>
public class RevivePanel : MonoBehaviour
{
    private static RevivePanel instance;

    // 按GiftType排列的礼包, 0 (None) holds no box
    public GameObject[] giftBoxes;

    void Awake()
    {
        instance = this;
    }

    public static void SetOpenSelf()
    {
        instance.gameObject.SetActive(true);
        GiftType gift = ShowGiftBox.instance.GetGiftAutoShow(GiftPath.RevivePanel);
        for (int i = 0; i < instance.giftBoxes.Length; i++)
        {
            GameHelper.SetActiveSafely(instance.giftBoxes[i], i == (int)gift);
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
