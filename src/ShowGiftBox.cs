/*
 * Chooses which limited gift box, if any, a panel pops up automatically. GetPackageParams reads
 * the server string "ShowGiftsbox", parses it into giftParams with one int array per entry, and
 * resets the per-entry show counts. GetGiftAutoShow then scans the entries for a given GiftPath,
 * rolls a percentage chance and returns the matching GiftType. While giftParams is null it returns
 * None.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShowGiftBox : MonoBehaviour {

    public static ShowGiftBox instance;

    //该限购礼包限购几次
    public string showGiftsbox = string.Empty;
    //解析出来的礼包参数
    public int[][] giftParams;
    //已经显示的次数计数
    int[] giftsShowTimes;
    //已经显示的限购礼包
    public List<int> hadShowGiftIndexs;

    void Awake () {
        instance = this;
	}

    //获得服务器下发的顺序参数
    public void GetPackageParams()
    {
        showGiftsbox = LBaseData.GetServerParamS("ShowGiftsbox", string.Empty);
        SetAnalyGiftParam(showGiftsbox);
    }

    //设置礼包参数
    void SetAnalyGiftParam(string gdata)
    {
        // An empty string keeps the previous giftParams, but the show counts below are still reset
        // if entries exist.
        if (gdata == string.Empty)
        {
        }
        else
        {
            if (gdata.Contains(","))
            {
                string[] gnums = gdata.Split(',');
                giftParams = new int[gnums.Length][];
                for (int i = 0; i < gnums.Length; i++)
                {
                    giftParams[i] = GetIntData(gnums[i]);
                }
            }
            else
            {
                giftParams = new int[1][];
                giftParams[0] = GetIntData(gdata);
            }
        }
        //获得到参数后初始化显示次数为0
        if (giftParams != null && giftParams.Length > 0)
        {
            giftsShowTimes = new int[giftParams.Length];
            for (int i = 0; i < giftsShowTimes.Length; i++)
            {
                giftsShowTimes[i] = 0;
            }
        }
    }

    //获得字符串转换成int[]
    int[] GetIntData(string idata)
    {
        //解析成含有全部参数的int[]
        if (idata.Contains("_"))
        {
            string[] _giftFields = idata.Split('_');
            int[] _listIdata = new int[_giftFields.Length];
            for (int i = 0; i < _giftFields.Length; i++)
            {
                _listIdata[i] = int.Parse(_giftFields[i]);
            }
            return _listIdata;
        }
        else
        {
            // An entry without "_" becomes null. GetGiftAutoShow reads fields 0 to 3 of every
            // entry, so each entry needs four underscore-separated integers.
            return null;
        }
    }

    public GiftType GetGiftAutoShow(GiftPath panelpath)
    {
        if (giftParams != null)
        {
            for (int i = 0; i < giftParams.Length; i++)
            {
                // Only entries for this panel that are still under their show limit are
                // considered. Entries are checked in order, and the first one to pass wins.
                if (giftParams[i][1] == (int)panelpath && giftsShowTimes[i] < giftParams[i][3])
                {
                    if (hadShowGiftIndexs.Count != 0)
                    {
                        bool isExist = false;
                        for (int j = 0; j < hadShowGiftIndexs.Count; j++)
                        {
                            if (hadShowGiftIndexs[j] == giftParams[i][0])
                            {
                                isExist = true;
                                break;
                            }
                        }
                        if(isExist)
                        {
                            continue;
                        }
                    }
                    // Range(1, 101) gives 1 to 100, so a chance of 100 always passes and a chance
                    // of 0 never does.
                    int percent = UnityEngine.Random.Range(1, 101);
                    if (percent <= giftParams[i][2])
                    {
                        // Kinds 1, 2 and 3 map to the three gift types. Any other kind passes the
                        // roll but is skipped without being counted. Each hit records its kind in
                        // hadShowGiftIndexs, so a kind is returned at most once while that list
                        // holds it.
                        switch (giftParams[i][0])
                        {
                            case 1:
                                {
                                    giftsShowTimes[i]++;
                                    hadShowGiftIndexs.Add(1);
                                    return GiftType.VipGift;
                                }
                            case 2:
                                {
                                    giftsShowTimes[i]++;
                                    hadShowGiftIndexs.Add(2);
                                    return GiftType.PackageGift;
                                }
                            case 3:
                                {
                                    giftsShowTimes[i]++;
                                    hadShowGiftIndexs.Add(3);
                                    return GiftType.OneYuanGift;
                                }
                        }
                    }
                }
            }
        }
        return GiftType.None;
    }
}

// 礼包种类, also the index of its box on a panel
public enum GiftType
{
    /// <summary>
    /// Returned when no entry passes.
    /// </summary>
    None,
    VipGift,
    PackageGift,
    OneYuanGift
}

// 弹出礼包的界面
public enum GiftPath
{
    /// <summary>
    /// Matched against field [1] of each gift entry.
    /// </summary>
    RevivePanel = 1
}
