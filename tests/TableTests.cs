/*
 * Checks the role, weapon and wing tables through the managers that GameScene.Build sets up,
 * tracing each formula with chosen levels. The assembly attribute turns off parallel tests for the
 * whole test assembly, since every test shares static managers, the console and environment
 * variables.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The role, weapon and wing tables, through the managers as the scene starts them.
public class TableTests
{
    [Fact]
    public void RoleTableGrantsRoleZeroGrowsByGradeStopsAtThirtyAndSavesTheRole()
    {
        GameScene.Build();
        PlayerDataMgr roles = PlayerDataMgr.instance;
        Assert.Equal(3, roles.allPlayerProperties.Count);
        Assert.Contains("101,1", GameScene.heardItems);
        Assert.True(roles.GetIsHavePlayer(0));
        Assert.False(roles.GetIsHavePlayer(1));

        LItemManager.Instance.GetItem(101).Level = 3;
        // Role 0 gains 20 hp per grade: at level 3, 100 + 60 = 160, which is also the current
        // role's power. Its damage is 10 + 2 × 3 = 16.
        Assert.Equal(100 + 20 * 3, roles.GetPlayerMaxHp(0));
        Assert.Equal(100 + 20 * 3, roles.GetCurPlayerTruePower());
        Assert.Equal(10 + 2 * 3, roles.GetPlayerDamage(0));
        LItemManager.Instance.GetItem(101).Level = 45;
        // Level 45 is capped at grade 30 and counts as full level.
        Assert.Equal(30, roles.GetPlayerCurGrade(0));
        Assert.True(roles.GetPlayerIsFullLevel(0));

        roles.curPlayerId = 2;
        GameScene.Build(newDevice: false);
        Assert.Equal(2, PlayerDataMgr.instance.curPlayerId);
        Assert.Equal(2, GameScene.player.m_testRoleID);
        // Role 2 at grade 1 has 120 + 25 = 145 max hp after the rebuild.
        Assert.Equal(120 + 25, GameScene.player.m_flags.m_maxHp);
    }

    [Fact]
    public void PlayerDamageTakesTheAskedRolesListAtItsGrade()
    {
        GameScene.Build();
        PlayerDataMgr.instance.curTempPlayerId = 0;
        LItemManager.Instance.GetItem(102).Level = 5;
        // Role 1's list is used at item 102's level 5, giving 15 + 15 = 30, regardless of
        // curTempPlayerId being 0.
        Assert.Equal(15 + 3 * 5, PlayerDataMgr.instance.GetPlayerDamage(1));
        Assert.Equal(10 + 2 * 1, PlayerDataMgr.instance.GetPlayerDamage(0));
    }

    [Fact]
    public void WeaponTableGrantsEveryWeaponAndPowerFollowsTheGrade()
    {
        GameScene.Build();
        WeaponDataMgr weapons = WeaponDataMgr.instance;
        for (int id = 0; id < 3; id++)
        {
            Assert.True(weapons.GetIsHaveWeapon(id));
        }
        Assert.Equal(0.1f, weapons.GetWeaponData(0).reduceSkillTime[0]);
        // Power is 40 + 10 per level: 50 at level 1, 80 at level 4 and 140 at level 10.
        Assert.Equal(50, weapons.GetCurWeaponTruePower());
        Assert.Equal(0, weapons.GetCurWeaponId());

        LItemManager.Instance.GetItem(201).Level = 4;
        Assert.Equal(80, weapons.GetCurWeaponTruePower());
        LItemManager.Instance.GetItem(201).Level = 10;
        Assert.Equal(140, weapons.GetCurWeaponTruePower());
        Assert.True(weapons.GetWeaponIsFullLevel(0));
        // At level 10 weapon 0 counts as full, and the current weapon id then reads 1.
        Assert.Equal(1, weapons.GetCurWeaponId());
    }

    [Fact]
    public void NoWingGivesNothingAndAChosenWingGivesItsEntryTimesGrade()
    {
        GameScene.Build();
        WingDataMgr wings = WingDataMgr.instance;
        // An id of -1 means no wing, and every getter returns 0 for it.
        Assert.Equal(-1, wings.curWingId);
        Assert.Equal(0, wings.GetCurWingTruePower());
        Assert.Equal(0, wings.GetWingScoreAddition(wings.curWingId));
        Assert.Equal(0, wings.GetWingCoinAddi(wings.curWingId));
        Assert.Equal(0, wings.GetWingMaxHp(wings.curWingId));

        wings.curWingId = 1;
        // Wing 1 at item 302's level 3 gives 52 × 3 = 156 power, 0.24 score, 0.15 coin and 30 hp;
        // the floats are compared to four decimals.
        LItemManager.Instance.GetItem(302).Level = 3;
        Assert.Equal(52 * 3, wings.GetCurWingTruePower());
        Assert.Equal(0.08f * 3, wings.GetWingScoreAddition(1), 4);
        Assert.Equal(0.05f * 3, wings.GetWingCoinAddi(1), 4);
        Assert.Equal(10 * 3, wings.GetWingMaxHp(1));

        GameScene.Build(newDevice: false);
        Assert.Equal(1, WingDataMgr.instance.curWingId);
        Assert.Equal(1, WingDataMgr.instance.curTempWingId);
        // Role 0's 120 hp at grade 1 plus the wing's 30 gives 150.
        Assert.Equal(120 + 30, GameScene.player.m_flags.m_maxHp);
    }
}
