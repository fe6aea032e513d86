// The host's part of a Unity scene, and no more: builds the objects a scene would hold with their
// inspector references, sends Start, runs frames of 1/50 s, and turns input lines into the calls a
// button, a collider or the SDK would make. The tests use it too.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class GameScene
{
    /// <summary>
    /// One frame lasts 0.02 s. Frames sets Time.deltaTime and the physics step to this value, so 50
    /// frames make one second. At speed 8, MoveForward advances the actor 0.16 per frame.
    /// </summary>
    public const float FrameTime = 1f / 50;

    /// <summary>
    /// Lists the objects that receive Start, Update and LateUpdate, in the order they were added.
    /// Objects made by Hidden are not in it, so they only ever change state when code toggles them.
    /// </summary>
    public static List<GameObject> objects;
    public static GameActor player;
    public static LSDKInf sdk;
    /// <summary>
    /// Holds the last state heard from GameActorChangeState. heardStates keeps every change in
    /// order, and heardItems keeps "itemId,count" from the SDK callback. Build resets both lists.
    /// </summary>
    public static ActionType state;
    public static List<ActionType> heardStates;
    public static List<string> heardItems;
    /// <summary>
    /// Stays null until the SDK answers a "buy" line, and every Build clears it again.
    /// </summary>
    public static bool? buyAnswer;
    public static RevivePanel revivePanel;
    public static SecondConfirmPanel confirmPanel;
    public static EveryDayController[] days;

    /// <summary>A new launch; a new device also forgets what the SDK held and saved.</summary>
    public static void Build(bool newDevice = true)
    {
        SdkStandIn.NewLaunch(newDevice);
        // The flag is static, so without this reset it would carry over from an earlier Build in
        // the same process.
        UImgr.isInFighting = false;
        objects = new List<GameObject>();
        heardStates = new List<ActionType>();
        heardItems = new List<string>();
        buyAnswer = null;

        GameObject managers = Add("Managers");
        managers.AddComponent<PlayerDataMgr>();
        managers.AddComponent<WeaponDataMgr>();
        managers.AddComponent<WingDataMgr>();
        managers.AddComponent<PetDataMgr>();
        GameManager gameManager = managers.AddComponent<GameManager>();
        UImgr uiMgr = managers.AddComponent<UImgr>();
        managers.AddComponent<ShowBtUI>();
        managers.AddComponent<ShowGiftBox>();
        managers.AddComponent<GroundManager>();
        MusicMgr music = managers.AddComponent<MusicMgr>();
        music.soundSource = managers.AddComponent<AudioSource>();
        music.musicSource = managers.AddComponent<AudioSource>();
        // Adds 52 clips named fight0 to fight51, so an index into audioClipsFight below 52 finds a
        // clip.
        for (int i = 0; i < 52; i++)
        {
            music.audioClipsFight.Add(new AudioClip { name = "fight" + i });
        }
        uiMgr.closeBackImg = Hidden("CloseBackImg");
        gameManager.enterTransportEffect = Hidden("EnterTransportEffect");

        // Made with new GameObject rather than Add so that it is appended only at the end of
        // Build, after every panel.
        GameObject playerObject = new GameObject("Player");
        playerObject.AddComponent<Rigidbody>();
        playerObject.AddComponent<Animator>();
        // These are added before GameActor, because GameActor's Awake looks them up with
        // GetComponent. GameActorFlags also comes before GameActorPhysics, whose Awake needs it.
        playerObject.AddComponent<GameActorFlags>();
        playerObject.AddComponent<GameActorPhysics>();
        playerObject.AddComponent<PlayerAnimation>();
        player = playerObject.AddComponent<GameActor>();
        player.shieldEffect = Hidden("ShieldEffect");
        player.accelerateDragon = Hidden("AccelerateDragon");
        player.m_springTrail = Hidden("SpringTrail");
        player.m_wallTrail = Hidden("WallTrail");
        player.m_verticleShadow = Hidden("VerticleShadow");
        player.m_playerModelTran = new GameObject("PlayerModel").transform;
        player.m_testMountID = 0;
        gameManager.Player = player;

        GameObject cameraObject = Add("Main Camera");
        cameraObject.AddComponent<Camera>();
        CameraFollow follow = cameraObject.AddComponent<CameraFollow>();
        follow.m_target = playerObject.transform;
        // CameraFollow.LateUpdate puts the camera at the target plus this offset. With the player
        // at (0,0,10), the camera goes to (0,3,4).
        follow.m_followInfo = new CameraFollowInfo(new Vector3(0, 3, -6));
        follow.m_awardLevelFollowInfo = new CameraFollowInfo(new Vector3(0, 6, -9), 70);
        gameManager.m_mainCameraFollow = follow;

        RoleInfoPanelMgr roleInfo = Add("RoleInfoPanel").AddComponent<RoleInfoPanelMgr>();
        roleInfo.playerImgs = new GameObject[] { Hidden("PlayerImg0"), Hidden("PlayerImg1"), Hidden("PlayerImg2") };
        roleInfo.nameText = new GameObject("NameText").AddComponent<TextMesh>();
        roleInfo.hpText = new GameObject("HpText").AddComponent<TextMesh>();
        FightUIPanelMgr fightUI = Add("FightUIPanel").AddComponent<FightUIPanelMgr>();
        // SetPlayerSkillImg shows only the entry at the role id. Ids 0 to 2 each get a picture,
        // and any other id hides all three.
        fightUI.skillImgs = new GameObject[] { Hidden("SkillImg0"), Hidden("SkillImg1"), Hidden("SkillImg2") };
        fightUI.overWallTip = Hidden("OverWallTip");

        revivePanel = Add("RevivePanel").AddComponent<RevivePanel>();
        // Deactivated right after Add. Build's Start loop and Send skip inactive objects, so this
        // panel gets no Start from Build and no frame messages while it is hidden.
        revivePanel.gameObject.SetActive(false);
        // Entry 0 is null. Status skips null boxes and SetActiveSafely ignores them.
        revivePanel.giftBoxes = new GameObject[] { null, Hidden("VipGift"), Hidden("PackageGift"), Hidden("OneYuanGift") };
        confirmPanel = Add("SecondConfirmPanel").AddComponent<SecondConfirmPanel>();
        confirmPanel.gameObject.SetActive(false);
        confirmPanel.tipText = new GameObject("TipText").AddComponent<TextMesh>();
        confirmPanel.strictObj = Hidden("Strict");
        confirmPanel.looseObj = Hidden("Loose");

        SevenDaysAwardPanel award = Add("SevenDaysAwardPanel").AddComponent<SevenDaysAwardPanel>();
        // Item ids and counts pair up by day index. Day 0 gives item 1 with count 100, and day 6
        // gives item 2 with count 50.
        award.awardItemIds = new int[] { 1, 2, 1, 2, 1, 2, 2 };
        award.awardCounts = new int[] { 100, 10, 200, 20, 300, 30, 50 };
        days = new EveryDayController[7];
        for (int i = 0; i < days.Length; i++)
        {
            days[i] = Add("Day" + i).AddComponent<EveryDayController>();
            days[i].dayIndex = i;
            days[i].cannotGet = Hidden("CannotGet" + i);
            days[i].btnGetAward = Hidden("BtnGetAward" + i);
            days[i].gotAward = Hidden("GotAward" + i);
        }
        objects.Add(playerObject);

        // Runs on every SwitchCurAction that changes the action. A switch to the action already
        // current dispatches nothing, so no entry is added for it.
        LGameEventDispatcher.addListener(GameActorChangeState.NAME, (sender, e) =>
        {
            state = ((GameActorChangeState)e).m_currentState.GetActionType();
            heardStates.Add(state);
            Console.WriteLine("state: " + state);
            if (state == ActionType.Jump)
            {
                // The rope and the wall let go of an actor that jumps off them (their colliders' exit).
                player.m_flags.m_isOnRope = false;
                player.m_flags.m_isOnWalkableWall = false;
            }
        });
        sdk = new DefaultSDKInfImpl();
        sdk.RegisterItemCountChanged((itemId, count, log) =>
        {
            heardItems.Add(itemId + "," + count);
            Console.WriteLine("item: " + itemId + " +" + count);
        });

        // Managers first, the Player last.
        foreach (GameObject gameObject in objects)
        {
            // The revive and confirm panels are inactive here, so they get no Start.
            if (gameObject.activeSelf)
            {
                gameObject.SendMessage("Start");
            }
        }
    }

    /// <summary>
    /// Each frame runs physics, then Update on active objects in list order, then the animators,
    /// then LateUpdate. CameraFollow therefore follows the position the player reached in the same
    /// frame.
    /// </summary>
    public static void Frames(int count)
    {
        for (int frame = 0; frame < count; frame++)
        {
            Time.deltaTime = FrameTime;
            Physics.Simulate(FrameTime);
            Send("Update");
            foreach (GameObject gameObject in objects)
            {
                Animator animator = gameObject.GetComponent<Animator>();
                if (animator != null)
                {
                    animator.Update(FrameTime);
                }
            }
            Send("LateUpdate");
        }
    }

    /// <summary>One input line; false when it is not known.</summary>
    public static bool Input(string line)
    {
        // Repeated spaces give no empty words. A blank line yields command "", which reaches
        // default and returns false.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameActorFlags flags = player.m_flags;
        string command = words.Length > 0 ? words[0] : string.Empty;
        // Only the exact word "on" counts. A missing or any other second word means off.
        bool on = words.Length > 1 && words[1] == "on";
        switch (command)
        {
            // Commands that take arguments index words directly and parse them. A line missing an
            // argument, or holding a non-number, throws instead of returning false.
            case "frames": Frames(int.Parse(words[1])); break;
            case "fight": UImgr.instance.SetBeginFight(int.Parse(words[1])); break;
            case "begin": GameManager.instance.SetBeginGame(); break;
            case "jump": flags.Jump(); break;
            case "attack": flags.AttackHit(); break;
            case "hit":
                // The value comes from Number, so the decimal point is '.' on any machine. "hit
                // 2.5" with hp 10 leaves 7.5 before OnHurt runs.
                flags.m_hp -= Number(words[1]);
                flags.OnHurt();
                break;
            case "spring": flags.m_isOnSpring = on; break;
            case "balloon": flags.m_isOnBallon = on; break;
            case "wall": flags.m_isOnWalkableWall = on; break;
            case "rope":
                flags.m_isOnRope = on;
                // Turning the flag on also lifts the actor. Turning it off leaves the position as
                // it is.
                LiftOnto(on);
                break;
            case "crossplane":
                flags.m_isOnCrossPlane = on;
                LiftOnto(on);
                break;
            case "bounce": flags.BounceSpringHit(); break;
            case "accelerator": flags.AcceleratorHit(Number(words[1]), Number(words[2])); break;
            case "dragon": flags.SetHitDragAcce(Number(words[1]), Number(words[2])); break;
            case "shield": flags.EquipShield(Number(words[1])); break;
            case "energy": flags.SetAddMountEnergy(Number(words[1])); break;
            case "transport":
                // The transport door shows its effect and takes the camera until the show ends.
                GameHelper.SetActiveSafely(GameManager.instance.enterTransportEffect, true);
                GameManager.instance.m_mainCameraFollow.enabled = false;
                flags.isHitTransport = true;
                break;
            case "revive":
                // A revive while the panel is closed does nothing, yet the line still counts as
                // known and returns true.
                if (revivePanel.gameObject.activeSelf)
                {
                    revivePanel.OnClickRevive();
                }
                break;
            case "claim":
                foreach (EveryDayController day in days)
                {
                    if (day.btnGetAward.activeSelf)
                    {
                        day.SetGetAward();
                    }
                }
                break;
            case "buy":
                // Passes the first two arguments as ints, then 0, then the third argument as a
                // float. The callback stores the answer for tests to read.
                sdk.OnConfirmBuyCurrenty(int.Parse(words[1]), int.Parse(words[2]), 0, Number(words[3]), answer =>
                {
                    buyAnswer = answer;
                    Console.WriteLine("buy answer: " + answer);
                });
                break;
            case "ok":
            case "cancel":
                // Like revive, ok and cancel are ignored while the confirm panel is closed.
                if (confirmPanel.gameObject.activeSelf)
                {
                    if (command == "ok") confirmPanel.OnClickOk(); else confirmPanel.OnClickCancel();
                }
                break;
            case "sdk":
                LItem item = sdk.GetPlayerItemInfo(PlayerDataMgr.instance.GetPlayerData(PlayerDataMgr.instance.curPlayerId).itemId);
                Console.WriteLine("sdk: maxLevel=" + sdk.GetGameLevel(true) + " level=" + sdk.GetGameLevel(false)
                    + " item=" + item.itemId + "," + item.name + "," + item.Count + "," + item.Level
                    + " package=" + sdk.getPackageData());
                break;
            default:
                return false;
        }
        return true;
    }

    /// <summary>
    /// Builds the line printed after each input. open lists the active panels first, then the
    /// active gift boxes, and the boxes only while the revive panel is open; it shows "-" when
    /// empty. hp prints with up to two decimals (7.5 as 7.5, 10 as 10) and distance with one.
    /// </summary>
    public static string Status()
    {
        GameActorFlags flags = player.m_flags;
        List<string> open = new List<string>();
        foreach (GameObject panel in new GameObject[] { revivePanel.gameObject, confirmPanel.gameObject })
        {
            if (panel.activeSelf)
            {
                open.Add(panel.name);
            }
        }
        foreach (GameObject box in revivePanel.giftBoxes)
        {
            if (box != null && box.activeSelf && revivePanel.gameObject.activeSelf)
            {
                open.Add(box.name);
            }
        }
        return FormattableString.Invariant($"status: state={state} hp={flags.m_hp:0.##}/{flags.m_maxHp:0.##} distance={flags.Distance:0.0} score={GameManager.instance.GetScore()} open={(open.Count > 0 ? string.Join(",", open) : "-")}");
    }

    /// <summary>
    /// Creates an active object that takes part in Start and the frame messages.
    /// </summary>
    private static GameObject Add(string name)
    {
        GameObject gameObject = new GameObject(name);
        objects.Add(gameObject);
        return gameObject;
    }

    /// <summary>
    /// Creates an inactive object that is kept only as a reference and is never added to objects.
    /// </summary>
    private static GameObject Hidden(string name)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    /// <summary>
    /// Each frame, the active state is checked anew, so a panel opened mid-run starts getting
    /// messages on the next frame.
    /// </summary>
    private static void Send(string message)
    {
        foreach (GameObject gameObject in objects)
        {
            if (gameObject.activeSelf)
            {
                gameObject.SendMessage(message);
            }
        }
    }

    // A rope or a cross plane holds the actor above the ground.
    private static void LiftOnto(bool on)
    {
        if (on)
        {
            // Keeps z, the forward progress, sets x to 0 and places the actor 2 units up.
            player.transform.position = new Vector3(0, 2, player.transform.position.z);
        }
    }

    private static float Number(string word)
    {
        // The invariant culture makes "1.5" parse the same whatever the machine's locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
