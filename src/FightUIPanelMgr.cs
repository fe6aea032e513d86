/*
 * Shows the skill picture at the given role id, hides the others, and toggles the over-wall tip.
 * Every change goes through SetActiveSafely, so null entries are skipped, and an id outside the
 * array hides every picture.
 */
using UnityEngine;

/// <summary>
/// 战斗界面: the role's skill picture and the over-wall tip.
/// </summary>
public class FightUIPanelMgr : MonoBehaviour
{
    public static FightUIPanelMgr instance;

    public GameObject[] skillImgs;
    public GameObject overWallTip;

    void Awake()
    {
        instance = this;
    }

    public void SetPlayerSkillImg(int roleId)
    {
        for (int i = 0; i < skillImgs.Length; i++)
        {
            GameHelper.SetActiveSafely(skillImgs[i], i == roleId);
        }
    }

    public void SetBeginOverWall()
    {
        GameHelper.SetActiveSafely(overWallTip, true);
    }

    public void SetEndOverWall()
    {
        GameHelper.SetActiveSafely(overWallTip, false);
    }
}
