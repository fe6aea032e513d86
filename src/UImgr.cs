/*
 * Holds the game-wide UI state: the chosen level, the user kind and the seven-day award status.
 * Start loads the award status from saved values after the SDK setup calls.
 */
using System;
using UnityEngine;

/// <summary>
/// 界面管理: the fight's level, the user's kind and the seven-day award state.
/// </summary>
public class UImgr : MonoBehaviour
{
    public enum UserType
    {
        SDK判断,
        默认非特殊用户,
        默认特殊用户
    }

    public static UImgr instance;

    // 是否在战斗中
    public static bool isInFighting = false;

    public int curLevelId;
    public UserType userType = UserType.SDK判断;
    public bool isSpecialUser;

    // 特殊用户购买时记录的物品和数量
    public int tempBuyItemId;
    public int tempBuyItemCount;

    // 七日奖励: 当前第几天, 今天是否可以领取
    public int dayIndex;
    public bool canGetAward;

    public int gotCoinThinsLevel;
    public GameObject closeBackImg;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        ShowBtUI.instance.GetShowBtUIParam();
        ShowBtUI.instance.SetIsSpecialUser();
        ShowGiftBox.instance.GetPackageParams();
        dayIndex = LPlayerUtils.GetInt("awardDayIndex", 0);
        // The award is claimable unless the saved yyyyMMdd number equals today's. The default 0
        // never matches, so a first launch can always claim.
        canGetAward = LPlayerUtils.GetInt("awardDate", 0) != int.Parse(DateTime.Now.ToString("yyyyMMdd"));
    }

    public void SetCloseBackImgForSDK()
    {
        GameHelper.SetActiveSafely(closeBackImg, true);
    }

    // 选关按钮
    public void SetBeginFight(int levelId)
    {
        // Sets the static fight flag and the chosen level before telling GameManager a game is
        // about to begin.
        isInFighting = true;
        curLevelId = levelId;
        GameManager.instance.stateBeforeBeginGame = true;
    }
}
