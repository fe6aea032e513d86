/*
 * Shows one daily-reward slot in one of three states by comparing its dayIndex with
 * UImgr.instance.dayIndex. Earlier days show gotAward. The current day shows the claim button or
 * cannotGet, depending on canGetAward. Later days show cannotGet.
 */
using UnityEngine;

public class EveryDayController : MonoBehaviour {

    //params
    public int dayIndex;
    public GameObject cannotGet;
    public GameObject btnGetAward;
    public GameObject gotAward;

	void Start () {
        SetInitInfo();
	}

    public void SetInitInfo()
    {
        // Example with UImgr.instance.dayIndex 3: slot 2 shows gotAward, slot 3 depends on
        // canGetAward, and slot 4 shows cannotGet.
        if (dayIndex < UImgr.instance.dayIndex)
        {
            //已领取
            GameHelper.SetActiveSafely(gotAward, true);
            GameHelper.SetActiveSafely(cannotGet, false);
            GameHelper.SetActiveSafely(btnGetAward, false);
        }
        else if (dayIndex == UImgr.instance.dayIndex)
        {
            //判断今天是否领取
            if (UImgr.instance.canGetAward)
            {
                GameHelper.SetActiveSafely(btnGetAward, true);
                GameHelper.SetActiveSafely(cannotGet, false);
            }
            else
            {
                GameHelper.SetActiveSafely(btnGetAward, false);
                GameHelper.SetActiveSafely(cannotGet, true);
            }
            GameHelper.SetActiveSafely(gotAward, false);
        }
        else
        {
            //未达到
            GameHelper.SetActiveSafely(gotAward, false);
            GameHelper.SetActiveSafely(cannotGet, true);
            GameHelper.SetActiveSafely(btnGetAward, false);
        }
    }

    //领取奖励为true
    public void SetGetAward()
    {
        // SevenDaysAwardPanel handles the claim first. This slot then swaps the button for
        // gotAward and leaves cannotGet as it is.
        SevenDaysAwardPanel.instance.SetGetAward();
        GameHelper.SetActiveSafely(gotAward, true);
        GameHelper.SetActiveSafely(btnGetAward, false);
    }
}
