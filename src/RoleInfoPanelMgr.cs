/*
 * Fills the role info panel with one image per role id, the role's name from PlayerDataMgr and an
 * hp/max text.
 */
using UnityEngine;

/// <summary>
/// 角色信息界面: the role's picture, name and hp.
/// </summary>
public class RoleInfoPanelMgr : MonoBehaviour
{
    public static RoleInfoPanelMgr instance;

    public GameObject[] playerImgs;
    public TextMesh nameText;
    public TextMesh hpText;

    void Awake()
    {
        instance = this;
    }

    public void SetPlayerImg(int roleId)
    {
        for (int i = 0; i < playerImgs.Length; i++)
        {
            // Only index roleId stays active, so an id outside the array hides every image.
            GameHelper.SetActiveSafely(playerImgs[i], i == roleId);
        }
    }

    public void SetShowRoleInfo(int roleId, int hp, int maxHp)
    {
        nameText.text = PlayerDataMgr.instance.GetPlayerData(roleId).playerName;
        // Shown as, for example, 90/120.
        hpText.text = hp + "/" + maxHp;
    }
}
