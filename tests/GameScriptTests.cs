/*
 * Drives the example's scene through text commands and checks what the SDK, pay UI, award, gift
 * and role panels expose afterwards. Each test starts with GameScene.Build; a later
 * Build(newDevice: false) rebuilds while keeping saved data, which is how the award and role tests
 * see a second launch. The scene, the item manager and the UI managers are static singletons, and
 * some tests set process environment variables, so these tests depend on the assembly running them
 * one at a time.
 */
using System;
using Xunit;

// The SDK's callbacks, the seven-day award, the pay UI, the gift pop-up and the role info, through
// the example's scene.
public class GameScriptTests
{
    /// <summary>
    /// Each command must be accepted by GameScene.Input; the command itself is the assertion
    /// message, so a rejected line names itself in the failure.
    /// </summary>
    private static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Assert.True(GameScene.Input(line), line);
        }
    }

    /// <summary>
    /// The variable is cleared to null (unset) afterwards rather than restored to any earlier
    /// value, even when the action throws.
    /// </summary>
    private static void WithEnvironment(string name, string value, Action action)
    {
        Environment.SetEnvironmentVariable(name, value);
        try
        {
            action();
        }
        finally
        {
            Environment.SetEnvironmentVariable(name, null);
        }
    }

    [Fact]
    public void SdkCallbacksAnswerLevelsItemsAndThePackage()
    {
        GameScene.Build();
        LSDKInf sdk = GameScene.sdk;
        // Adding item 4 with count 7 must reach the scene's item listener as "4,7".
        LItemManager.Instance.AddItem(4, 7);
        Assert.Contains("4,7", GameScene.heardItems);
        Assert.Equal(7, sdk.GetGameLevel(true));
        // Before any fight, passing false yields -9999; after "fight 2" the same call gives 3.
        Assert.Equal(-9999, sdk.GetGameLevel(false));
        Play("fight 2");
        Assert.Equal(3, sdk.GetGameLevel(false));

        LItemManager.Instance.GetItem(101).Level = 6;
        LItem info = sdk.GetPlayerItemInfo(101);
        Assert.Equal((101, "剑士", 1, 6), (info.itemId, info.name, info.Count, info.Level));
        // The level set on the stored item shows in the returned info, yet the info is a separate
        // object, so changing it leaves the manager's item alone.
        Assert.NotSame(LItemManager.Instance.GetItem(101), info);
        // Entries are separated by ';' and each reads id,count,level; item 4 carries the count 7
        // added above, and 101 shows the level 6 just set.
        Assert.Equal("4,7,1;101,1,6;201,1,1;202,1,1;203,1,1", sdk.getPackageData());
    }

    [Fact]
    public void BuyConfirmationShowsTheTipAndHandsTheChoiceBack()
    {
        GameScene.Build();
        Play("buy 1 100 6");
        Assert.True(GameScene.confirmPanel.gameObject.activeSelf);
        Assert.True(UImgr.instance.closeBackImg.activeSelf);
        Assert.Equal("金币不足，是否花费<size=44><color=#ffff00>6</color></size>元购买 100金币？", GameScene.confirmPanel.tipText.text);
        Assert.True(GameScene.confirmPanel.strictObj.activeSelf);
        Assert.False(GameScene.confirmPanel.looseObj.activeSelf);
        // The first purchase, made before the pay SDK flag is set, leaves the pending count at 0.
        Assert.Equal(0, UImgr.instance.tempBuyItemCount);
        Play("ok");
        Assert.True(GameScene.buyAnswer);
        Assert.False(GameScene.confirmPanel.gameObject.activeSelf || UImgr.instance.closeBackImg.activeSelf);

        LPayment.Instance.paySDK.IsSpecialUser = true;
        // The rebuild keeps saved data but starts after the pay SDK's flag has been set to true.
        GameScene.Build(newDevice: false);
        Play("buy 2 5 3", "cancel");
        Assert.False(GameScene.buyAnswer);
        // This time the pending purchase's id and count are kept as 2 and 5, and cancelling
        // reports false.
        Assert.Equal((2, 5), (UImgr.instance.tempBuyItemId, UImgr.instance.tempBuyItemCount));
    }

    [Fact]
    public void SevenDayAwardOffersTodayOnceAndTheNextDayOnALaterLaunch()
    {
        GameScene.Build();
        EveryDayController[] days = GameScene.days;
        // On a fresh device only day one offers the claim button; every later day shows as locked.
        Assert.True(days[0].btnGetAward.activeSelf);
        Assert.False(days[0].cannotGet.activeSelf || days[0].gotAward.activeSelf);
        Assert.True(days[1].cannotGet.activeSelf && days[6].cannotGet.activeSelf);
        Assert.False(days[1].btnGetAward.activeSelf || days[1].gotAward.activeSelf);

        Play("claim");
        Assert.Equal(100, LItemManager.Instance.GetItem(1).Count);
        Assert.True(days[0].gotAward.activeSelf);
        Assert.False(days[0].btnGetAward.activeSelf);

        // Relaunching on the same day keeps day one claimed and day two locked.
        GameScene.Build(newDevice: false);
        Assert.True(GameScene.days[0].gotAward.activeSelf);
        Assert.True(GameScene.days[1].cannotGet.activeSelf);
        Assert.False(GameScene.days[1].btnGetAward.activeSelf);

        // Saving yesterday's date as a yyyyMMdd integer makes the next launch treat a day as
        // passed, so day two becomes claimable.
        LPlayerUtils.Save("awardDate", int.Parse(DateTime.Now.AddDays(-1).ToString("yyyyMMdd")));
        GameScene.Build(newDevice: false);
        Assert.True(GameScene.days[1].btnGetAward.activeSelf);
        Play("claim");
        Assert.Equal(10, LItemManager.Instance.GetItem(2).Count);
    }

    [Fact]
    public void StrictChannelsKeepTheStrictUiAndOthersFollowTheValidateFlag()
    {
        // With the validate flag set to false the loose UI is chosen, and a purchase shows the
        // loose object instead of the strict one.
        WithEnvironment("USE_VALIDATE_UI", "false", () =>
        {
            GameScene.Build();
            Assert.True(ShowBtUI.instance.isLooseUI);
            Play("buy 1 1 1");
            Assert.True(GameScene.confirmPanel.looseObj.activeSelf);
            Assert.False(GameScene.confirmPanel.strictObj.activeSelf);
            // Channel "0002160" forces the strict UI even with the flag false; GetShowBtUIParam is
            // called again so the new variable is read.
            WithEnvironment("CHANNEL_ID", "0002160", () =>
            {
                ShowBtUI.instance.GetShowBtUIParam();
                Assert.False(ShowBtUI.instance.isLooseUI);
            });
        });
        // Once both variables are cleared, a fresh build picks the strict UI.
        GameScene.Build();
        Assert.False(ShowBtUI.instance.isLooseUI);
    }

    [Fact]
    public void SpecialUserFollowsTheUserTypeAndThePaySdkOnlyWhenAsked()
    {
        GameScene.Build();
        Assert.False(UImgr.instance.isSpecialUser);
        // The pay SDK's flag is followed while userType is left at its value from Build.
        LPayment.Instance.paySDK.IsSpecialUser = true;
        ShowBtUI.instance.SetIsSpecialUser();
        Assert.True(UImgr.instance.isSpecialUser);
        // Setting 默认非特殊用户 gives false even though the pay SDK says true, and 默认特殊用户 then gives
        // true even though it says false.
        UImgr.instance.userType = UImgr.UserType.默认非特殊用户;
        ShowBtUI.instance.SetIsSpecialUser();
        Assert.False(UImgr.instance.isSpecialUser);
        LPayment.Instance.paySDK.IsSpecialUser = false;
        UImgr.instance.userType = UImgr.UserType.默认特殊用户;
        ShowBtUI.instance.SetIsSpecialUser();
        Assert.True(UImgr.instance.isSpecialUser);
    }

    [Fact]
    public void TheRevivePanelShowsTheFirstGiftUnderItsLimitAndNoKindTwice()
    {
        // Three comma-separated gift entries, each four numbers joined by underscores.
        WithEnvironment("ShowGiftsbox", "1_1_100_1,2_1_100_1,1_1_100_5", () =>
        {
            GameScene.Build();
            // A 500 hit against 120 hp kills the player, and 40 frames later the revive panel
            // opens with the VIP gift box.
            Play("frames 1", "hit 500", "frames 40");
            Assert.True(GameScene.revivePanel.giftBoxes[(int)GiftType.VipGift].activeSelf);
            Assert.False(GameScene.revivePanel.giftBoxes[(int)GiftType.PackageGift].activeSelf);
            Play("revive", "frames 5");
            Assert.EndsWith("open=-", GameScene.Status());
            Play("hit 500", "frames 40");
            // After reviving, the second death shows the package gift, and the third shows no gift
            // at all.
            Assert.EndsWith("open=RevivePanel,PackageGift", GameScene.Status());
            Play("revive", "frames 5", "hit 500", "frames 40");
            Assert.EndsWith("open=RevivePanel", GameScene.Status());
        });
        GameScene.Build();
        // Without the variable, no gift is chosen for the revive panel.
        Assert.Equal(GiftType.None, ShowGiftBox.instance.GetGiftAutoShow(GiftPath.RevivePanel));
    }

    [Fact]
    public void FillingHpShowsTheRolesPictureNameHpAndSkill()
    {
        GameScene.Build();
        // The role panel is checked after a second, non-new-device build.
        GameScene.Build(newDevice: false);
        RoleInfoPanelMgr roleInfo = RoleInfoPanelMgr.instance;
        Assert.True(roleInfo.playerImgs[0].activeSelf);
        Assert.Equal(("剑士", "120/120"), (roleInfo.nameText.text, roleInfo.hpText.text));

        PlayerDataMgr.instance.curPlayerId = 2;
        // Saving role 2 and rebuilding moves both the picture and the skill image to index 2, with
        // hp 145.
        GameScene.Build(newDevice: false);
        roleInfo = RoleInfoPanelMgr.instance;
        Assert.False(roleInfo.playerImgs[0].activeSelf);
        Assert.True(roleInfo.playerImgs[2].activeSelf);
        Assert.True(FightUIPanelMgr.instance.skillImgs[2].activeSelf);
        Assert.False(FightUIPanelMgr.instance.skillImgs[0].activeSelf);
        Assert.Equal(("法师", "145/145"), (roleInfo.nameText.text, roleInfo.hpText.text));
    }
}
