/*
 * Drives the example scene through text input lines and frame steps, then checks the actor's
 * state, flags, physics and panels. Each test starts with Launch, which builds the scene and runs
 * one frame. heardStates lists the states heard in order, and the tests index it from both ends.
 * Fifty frames make one second of game time, as the distance and gameLastTime checks show.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The Player's actor, through the example's scene, its host loop and its input lines.
public class ActorTests
{
    private static GameActorFlags Flags
    {
        // This is read through GameScene.player on each use, so it follows the player of the
        // latest Build.
        get { return GameScene.player.m_flags; }
    }

    private static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            // The scene's input must accept each line, and the line itself is the failure message.
            Assert.True(GameScene.Input(line), line);
        }
    }

    private static void Launch()
    {
        GameScene.Build();
        GameScene.Frames(1);
        // The later GetRange(2, 5) skips these two entries.
        Assert.Equal(new[] { ActionType.Idle, ActionType.Run }, GameScene.heardStates);
    }

    [Fact]
    public void RunsJumpsDoubleJumpsFallsAndLandsThenJumpsAgain()
    {
        Launch();
        float z = GameScene.player.transform.position.z;
        Play("frames 10", "jump", "frames 1");
        Assert.True(GameScene.player.transform.position.z > z);
        Assert.Equal(ActionType.Jump, GameScene.state);
        Play("frames 10", "jump", "frames 1");
        Assert.Equal(2, Flags.m_jumpTimes);
        // The second jump gives an upward speed above 7; NoThirdJumpUntilALanding uses that figure
        // to tell a real jump from an ignored one.
        Assert.True(GameScene.player.m_physics.m_rigid.velocity.y > 7);
        Play("frames 150");
        Assert.Equal(ActionType.Run, GameScene.state);

        // A single jump turns into Fall within 50 frames (one second) and lands as Run within the
        // next 50.
        Play("jump", "frames 50");
        Assert.Equal(ActionType.Fall, GameScene.state);
        Play("frames 50");
        Assert.Equal(ActionType.Run, GameScene.state);
        Assert.Equal(new[] { ActionType.Jump, ActionType.Run, ActionType.Jump, ActionType.Fall, ActionType.Run },
            GameScene.heardStates.GetRange(2, 5));
    }

    [Fact]
    public void NoThirdJumpUntilALanding()
    {
        Launch();
        // The third jump comes 25 frames after the first, with no landing between. The count stays
        // at 2 and the upward speed is already below 7.
        Play("jump", "frames 5", "jump", "frames 20", "jump", "frames 1");
        Assert.Equal(2, Flags.m_jumpTimes);
        Assert.True(GameScene.player.m_physics.m_rigid.velocity.y < 7);
        Assert.Equal(ActionType.Jump, GameScene.state);
        // After landing, a jump is heard again and the count starts over at 1.
        Play("frames 150", "jump", "frames 1");
        Assert.Equal(ActionType.Jump, GameScene.heardStates[GameScene.heardStates.Count - 1]);
        Assert.Equal(1, Flags.m_jumpTimes);
    }

    [Fact]
    public void LevelPiecesHoldTheirStateWhileOnAndJumpingLeavesRopePlaneAndWall()
    {
        Launch();
        // Each piece must hold its state for 30 frames while on, and give Run within 150 frames
        // once off.
        var pieces = new (string name, ActionType state)[]
        {
            ("spring", ActionType.OnSpring), ("rope", ActionType.OnRope), ("balloon", ActionType.OnBalloon),
            ("crossplane", ActionType.OnCrossPlane), ("wall", ActionType.OnWalkableWall)
        };
        foreach (var piece in pieces)
        {
            Play(piece.name + " on", "frames 30");
            Assert.Equal(piece.state, GameScene.state);
            Play(piece.name + " off", "frames 150");
            Assert.Equal(ActionType.Run, GameScene.state);
        }
        // bounce takes no off line, because OnBounceSpring ends by itself within 100 frames.
        Play("bounce", "frames 1");
        Assert.Equal(ActionType.OnBounceSpring, GameScene.state);
        Play("frames 100");
        Assert.Equal(ActionType.Run, GameScene.state);

        // No off line is sent in this loop, so the jump alone takes the actor off the piece; Jump
        // is heard third from last.
        foreach (string piece in new[] { "rope", "crossplane", "wall" })
        {
            Play(piece + " on", "frames 5");
            Play("jump", "frames 150");
            Assert.Equal(ActionType.Run, GameScene.state);
            Assert.Equal(ActionType.Jump, GameScene.heardStates[GameScene.heardStates.Count - 3]);
        }
    }

    [Fact]
    public void TheWallShowsItsTrailShadowAndTipWhileOn()
    {
        Launch();
        GameActor actor = GameScene.player;
        Play("wall on", "frames 2");
        // The wall trail, vertical shadow and the fight UI's over-wall tip all show within two
        // frames of getting on, and all hide two frames after getting off.
        Assert.True(actor.m_wallTrail.activeSelf && actor.m_verticleShadow.activeSelf && FightUIPanelMgr.instance.overWallTip.activeSelf);
        Play("wall off", "frames 2");
        Assert.False(actor.m_wallTrail.activeSelf || actor.m_verticleShadow.activeSelf || FightUIPanelMgr.instance.overWallTip.activeSelf);
    }

    [Fact]
    public void DeathIsHeldOffOnASpringOrAWall()
    {
        foreach (string piece in new[] { "spring", "wall" })
        {
            Launch();
            // A hit of 500 leads to Dead, but not during 10 frames on the piece; Dead follows
            // within 2 frames of leaving it.
            Play(piece + " on", "frames 2", "hit 500", "frames 10");
            Assert.NotEqual(ActionType.Dead, GameScene.state);
            Play(piece + " off", "frames 2");
            Assert.Equal(ActionType.Dead, GameScene.state);
        }
    }

    [Fact]
    public void HurtThenRunAndDeathOpensTheRevivePanelOnceThenReviveRefillsHp()
    {
        Launch();
        Play("hit 30", "frames 1");
        Assert.Equal(ActionType.Hurt, GameScene.state);
        // A hit of 30 leaves 90 hp and plays Hurt, which gives way to Run within 50 frames.
        Assert.Equal(90, Flags.m_hp);
        Play("frames 50");
        Assert.Equal(ActionType.Run, GameScene.state);

        // Pet and wing ids are set to 0 before the death, and the max hp checked after revive is
        // taken with both at 0.
        GameScene.player.m_testPetID = 0;
        WingDataMgr.instance.curWingId = 0;
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // Output is captured to count the lines LLogSender.sendPlayLog prints. It is restored in
        // finally so a failed assert leaves later output alone.
        Console.SetOut(output);
        try
        {
            // The last 90 hp reaches Dead within 28 frames, yet the revive panel opens only within
            // the 30 frames after.
            Play("hit 90", "frames 28");
            Assert.Equal(ActionType.Dead, GameScene.state);
            Assert.False(GameScene.revivePanel.gameObject.activeSelf);
            Play("frames 30");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.True(GameScene.revivePanel.gameObject.activeSelf);
        // Exactly one play log line is printed, so the death is reported once.
        Assert.Single(output.ToString().Split('\n'), line => line.StartsWith("playlog:"));

        Play("revive", "frames 1");
        Assert.Equal(ActionType.Run, GameScene.state);
        // Revive switches through Relive, heard just before the Run it ends in. It counts one
        // revive and refills hp to the new max.
        Assert.Equal(ActionType.Relive, GameScene.heardStates[GameScene.heardStates.Count - 2]);
        Assert.Equal(1, GameManager.instance.reviveTimes);
        Assert.Equal(120 + 25 + 5, Flags.m_maxHp);
        Assert.Equal(Flags.m_maxHp, Flags.m_hp);
        Assert.False(GameScene.revivePanel.gameObject.activeSelf);
    }

    [Fact]
    public void TransportShowEndsWithTheCameraFollowingAndTheEffectHidden()
    {
        Launch();
        Play("transport", "frames 1");
        Assert.Equal(ActionType.TransportShow, GameScene.state);
        Assert.True(GameManager.instance.enterTransportEffect.activeSelf);
        // During the show the main camera stops following. Following resumes within 40 frames
        // while the state holds, and 15 more frames hide the effect and return to Run.
        Assert.False(GameManager.instance.m_mainCameraFollow.enabled);
        Play("frames 40");
        Assert.True(GameManager.instance.m_mainCameraFollow.enabled);
        Assert.Equal(ActionType.TransportShow, GameScene.state);
        Play("frames 15");
        Assert.False(GameManager.instance.enterTransportEffect.activeSelf);
        Assert.Equal(ActionType.Run, GameScene.state);
    }

    [Fact]
    public void BoostsAndShieldLastTheirTime()
    {
        Launch();
        GameActor actor = GameScene.player;
        Play("accelerator 1 5", "frames 1");
        // Speed goes from 8 to 13 with the accelerator and to 12 with the dragon. Each returns to
        // 8 within 50 frames (one second), and the dragon and shield effects hide again.
        Assert.Equal(13, actor.m_physics.m_moveSpeed);
        Play("frames 50");
        Assert.Equal(8, actor.m_physics.m_moveSpeed);

        Play("dragon 1 4", "shield 1", "frames 1");
        Assert.Equal(12, actor.m_physics.m_moveSpeed);
        Assert.True(actor.accelerateDragon.activeSelf && actor.shieldEffect.activeSelf);
        Play("frames 50");
        Assert.Equal(8, actor.m_physics.m_moveSpeed);
        Assert.False(actor.accelerateDragon.activeSelf || actor.shieldEffect.activeSelf);
    }

    [Fact]
    public void FullEnergyMountsTheRideDrainsOnlyInAFightAndNoAttackWhileMounted()
    {
        Launch();
        GameActor actor = GameScene.player;
        Play("energy 6", "frames 1");
        // Energy 6 does not mount, a further 4 does, and that counts one CallMount achievement.
        Assert.Null(actor.m_mount);
        Play("energy 4", "frames 1");
        Assert.NotNull(actor.m_mount);
        Assert.Equal(1, GameManager.instance.achievementNums[AchievementType.CallMount]);
        // Outside a fight, 600 frames leave the mount on, and an attack while mounted does not
        // reach the Attack state.
        Play("frames 600", "attack", "frames 1");
        Assert.NotNull(actor.m_mount);
        Assert.False(actor.m_animator.GetCurrentAnimatorStateInfo(0).IsName("Attack"));

        // In a fight the mount lasts between 499 and 501 frames, about ten seconds; once it is
        // gone, the attack plays.
        Play("fight 0", "begin", "frames 499");
        Assert.NotNull(actor.m_mount);
        Play("frames 2");
        Assert.Null(actor.m_mount);
        Assert.False(Flags.m_isEquipMount);
        Play("attack", "frames 1");
        Assert.True(actor.m_animator.GetCurrentAnimatorStateInfo(0).IsName("Attack"));
    }

    [Fact]
    public void TenPointsAUnitRunAndNoneInBossDifficulty()
    {
        Launch();
        float distance = Flags.Distance;
        Play("frames 50");
        // 50 frames cover 8 units, speed 8 for one second, and the score is 10 a unit, so about 80
        // points for those frames.
        Assert.Equal(8, Flags.Distance - distance, 3);
        Assert.Equal(10 * Flags.Distance, GameManager.instance.GetScore(), 0);
        Assert.Equal(Flags.Distance, GameManager.instance.achievementNums[AchievementType.RunDistance], 3);

        // In boss difficulty the score stays the same over the next 50 frames.
        GameManager.instance.endlessModeDifficulty = EndlessModeDifficulty.Boss;
        int score = GameManager.instance.GetScore();
        Play("frames 50");
        Assert.Equal(score, GameManager.instance.GetScore());
    }

    [Fact]
    public void InAFightTheActorIdlesUntilItBegins()
    {
        Launch();
        // A fight level holds Idle and gameLastTime at 0 until begin. 50 frames after begin, the
        // actor runs and gameLastTime reads one second.
        Play("fight 1", "frames 50");
        Assert.Equal(ActionType.Idle, GameScene.state);
        Assert.Equal(0, GameManager.instance.gameLastTime);
        Play("begin", "frames 50");
        Assert.Equal(ActionType.Run, GameScene.state);
        Assert.Equal(1, GameManager.instance.gameLastTime, 2);
    }
}
