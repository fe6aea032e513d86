/*
 * Grants today's seven-day award and records the claim.
 */
using System;
using UnityEngine;

/// <summary>
/// 七日奖励界面: one award a day.
/// </summary>
public class SevenDaysAwardPanel : MonoBehaviour
{
    public static SevenDaysAwardPanel instance;

    public int[] awardItemIds;
    public int[] awardCounts;

    void Awake()
    {
        instance = this;
    }

    // 领取今天的奖励
    public void SetGetAward()
    {
        int day = UImgr.instance.dayIndex;
        // dayIndex indexes both arrays, so each array needs an entry for every day reached.
        LItemManager.Instance.AddItem(awardItemIds[day], awardCounts[day]);
        UImgr.instance.canGetAward = false;
        LPlayerUtils.Save("awardDate", int.Parse(DateTime.Now.ToString("yyyyMMdd")));
        // UImgr.Start reads back the saved date and next index.
        LPlayerUtils.Save("awardDayIndex", day + 1);
    }
}
