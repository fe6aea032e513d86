/*
 * Implements LSDKInf from local game data instead of a platform SDK. Item and level queries read
 * LItemManager and UImgr. The purchase prompt opens SecondConfirmPanel and hands it the caller's
 * callback. Item count changes are forwarded from LGameEventDispatcher. Many members are fixed
 * stubs that return true, 0, 1 or -1, or do nothing.
 */
using UnityEngine;
using System;

public class DefaultSDKInfImpl : LSDKInf
{
    public bool ChangeItemCount(int itemId, int count, bool state)
    {
        return true;
    }

    ///底包这个接口未实现
    public int GetCoinCollection()
    {
        return 0;
    }

    public int GetGameLevel(bool isMaxLevel)
    {
        // There are three cases. The max level is item 4's Count. A fight in progress reports
        // curLevelId + 1, so level id 0 reports 1. Otherwise -9999 marks that no level applies.
        if (isMaxLevel)
        {
            return LItemManager.Instance.GetItem(4).Count;
        }
        else if (UImgr.isInFighting)
        {
            return UImgr.instance.curLevelId + 1;
        }
        else
        {
            return -9999;
        }
    }

    /// <summary>
    /// 创建时间:2016/3/31; 功能说明: itemid 拿到玩家基本信息
    /// </summary>
    /// <returns></returns>
    public LItem GetPlayerItemInfo(int itemId)
    {
        // Builds a new LItem holding only itemId, name, Count and Level from the manager's item;
        // its other fields keep their defaults.
        LItem _tempPlayerItemInfo = new LItem();
        LItem _tempLItem = LItemManager.Instance.GetItem(itemId);
        _tempPlayerItemInfo.itemId = itemId;
        _tempPlayerItemInfo.name = _tempLItem.name;
        _tempPlayerItemInfo.Count = _tempLItem.Count;
        _tempPlayerItemInfo.Level = _tempLItem.Level;
        return _tempPlayerItemInfo;
    }

    public void OpenLevel(int levelCount, LOpenLevelType type)
    {

    }

    public void ShowAlertTip(string tip)
    {

    }

    public void UpgradeItem(int itemId, int changeLevel, bool isBasicDataAlreadyChanged)
    {
    }

    public string getPackageData()
    {
        return LItemManager.Instance.GetItemDataString();
    }

    //保证打开购买二次弹出框的时候，返回键不影响游戏状态
    public void OnConfirmBuyCurrenty(int itemId, int count, int chargeId, float moeny, Action<bool> callback)
    {
        //返回键不影响游戏状态
        if (UImgr.instance != null)
        {
            UImgr.instance.SetCloseBackImgForSDK();
        }

        BundleInfo tempBundle = new BundleInfo();
        // Rich-text tip: the price is wrapped in size and color tags, and the item name is looked
        // up twice through GetPlayerItemInfo.
        tempBundle.tipInfo = GetPlayerItemInfo(itemId).name + "不足，" + "是否花费" +
                             "<size=44><color=#ffff00>" + moeny + "</color></size>" +
                             "元购买 " + count + GetPlayerItemInfo(itemId).name + "？";
        // The confirm panel gets the caller's callback through the bundle and is opened with it.
        tempBundle.SetAddParam<Action<bool>>(callback);
        SecondConfirmPanel.SetOpenSelf(tempBundle);

        //购买二次弹出页面 记录id和数量
        if (UImgr.instance.isSpecialUser)
        {
            // For special users, the pending item id and count are stored on UImgr after the panel
            // has opened.
            UImgr.instance.tempBuyItemId = itemId;
            UImgr.instance.tempBuyItemCount = count;
        }
    }

    public int GetGamingMode()
    {
        return 1;
    }

    public int GetGamingPetId()
    {
        return -1;
    }

    public int GetGamingRiderId()
    {
        return -1;
    }

    public int GetGamingRoleId()
    {
        return -1;
    }

    public int getGamingWeaponId()
    {
        return -1;
    }

    public void RegisterItemCountChanged(Action<int, int, LogData> callback)
    {
        // Each call adds another listener. Callbacks get the item id and evt.nums, with null in
        // place of log data. The cast assumes this event name always carries an
        // LItemCountChangeEvent.
        LGameEventDispatcher.addListener("LItemCountChangeEvent", (sender, e) =>
        {
            LItemCountChangeEvent evt = (LItemCountChangeEvent)e;
            if (callback != null)
            {
                callback(evt.itemId, evt.nums, null);
            }
        });
    }

    public void OnGotServerItemReward(string serverData)
    {
    }
}
