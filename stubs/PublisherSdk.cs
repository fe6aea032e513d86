// Small working replacement of the publisher SDK (the L classes), an outside framework that is not
// here: items, events, device storage and server parameters kept in memory or read from the
// environment. The pay SDK and the play-log server are plain stand-ins: nobody is a special user
// unless a test says so, and the play log is only printed.
using System;
using System.Collections.Generic;
using System.Security;
using Mono.Xml;
using UnityEngine;

public class LItem
{
    public int itemId;
    public string name;
    public string spriteName;
    public int Count { get; set; }
    public int Level { get; set; }
}

public class LItemCountChangeEvent
{
    public int itemId;
    public int nums;
}

public class LogData
{
}

public enum LOpenLevelType
{
    Normal
}

public class LItemManager
{
    internal static LItemManager s_instance = new LItemManager();
    private readonly SortedDictionary<int, LItem> m_items = new SortedDictionary<int, LItem>();
    private SecurityElement m_table;

    public static LItemManager Instance
    {
        get { return s_instance; }
    }

    /// <summary>The held item, made on first ask from the item table with count 0 and level 1.</summary>
    public LItem GetItem(int itemId)
    {
        LItem item;
        if (!m_items.TryGetValue(itemId, out item))
        {
            item = new LItem { itemId = itemId, Count = 0, Level = 1 };
            foreach (SecurityElement row in ItemTable().Children)
            {
                if (row.SearchForTextOfTag("itemId") == itemId.ToString())
                {
                    item.name = row.SearchForTextOfTag("name");
                    item.spriteName = row.SearchForTextOfTag("spriteName");
                }
            }
            m_items.Add(itemId, item);
        }
        return item;
    }

    public void AddItem(int itemId, int count)
    {
        GetItem(itemId).Count += count;
        LGameEventDispatcher.dispatchEvent("LItemCountChangeEvent", this, new LItemCountChangeEvent { itemId = itemId, nums = count });
    }

    /// <summary>Every held item as itemId,Count,Level, joined by ';'.</summary>
    public string GetItemDataString()
    {
        List<string> parts = new List<string>();
        foreach (LItem item in m_items.Values)
        {
            parts.Add(item.itemId + "," + item.Count + "," + item.Level);
        }
        return string.Join(";", parts);
    }

    private SecurityElement ItemTable()
    {
        if (m_table == null)
        {
            SecurityParser parser = new SecurityParser();
            parser.LoadXml(Resources.Load("data/ItemData").ToString());
            m_table = parser.ToXml();
        }
        return m_table;
    }
}

public static class LGameEventDispatcher
{
    internal static readonly Dictionary<string, List<Action<object, object>>> s_listeners = new Dictionary<string, List<Action<object, object>>>();

    public static void addListener(string eventName, Action<object, object> listener)
    {
        if (!s_listeners.ContainsKey(eventName))
        {
            s_listeners[eventName] = new List<Action<object, object>>();
        }
        s_listeners[eventName].Add(listener);
    }

    public static void dispatchEvent(string eventName, object sender, object e)
    {
        List<Action<object, object>> listeners;
        if (s_listeners.TryGetValue(eventName, out listeners))
        {
            foreach (Action<object, object> listener in listeners.ToArray())
            {
                listener(sender, e);
            }
        }
    }
}

/// <summary>Device storage, kept in memory.</summary>
public static class LPlayerUtils
{
    internal static readonly Dictionary<string, int> s_saved = new Dictionary<string, int>();

    public static int GetInt(string key, int defaultValue)
    {
        int value;
        return s_saved.TryGetValue(key, out value) ? value : defaultValue;
    }

    public static void Save(string key, int value)
    {
        s_saved[key] = value;
    }
}

/// <summary>The server's parameters: here the environment variable of that name.</summary>
public static class LBaseData
{
    public static string GetServerParamS(string key, string defaultValue)
    {
        return Environment.GetEnvironmentVariable(key) ?? defaultValue;
    }
}

public class LJoymeng
{
    public static readonly LJoymeng Instance = new LJoymeng();

    public string getChannelID()
    {
        return Environment.GetEnvironmentVariable("CHANNEL_ID") ?? string.Empty;
    }

    public bool UseValidateUI()
    {
        return Environment.GetEnvironmentVariable("USE_VALIDATE_UI") != "false";
    }
}

/// <summary>Billing stand-in: never a special user unless a test sets it.</summary>
public class LPayment
{
    internal static LPayment s_instance = new LPayment();
    public LPaySDK paySDK = new LPaySDK();

    public static LPayment Instance
    {
        get { return s_instance; }
    }
}

public class LPaySDK
{
    public bool IsSpecialUser { get; set; }
}

/// <summary>Play-log server stand-in: prints the log line.</summary>
public class LAldenia
{
    public static readonly LAldenia Instance = new LAldenia();
    public LLogSender logSender = new LLogSender();
}

public class LLogSender
{
    public void sendPlayLog(bool isWin, int reviveTimes, float distance, int score, int gameLastTime, int gotCoinThinsLevel)
    {
        Console.WriteLine(FormattableString.Invariant($"playlog: win={isWin} revives={reviveTimes} distance={distance:0.0} score={score} time={gameLastTime} coinLevel={gotCoinThinsLevel}"));
    }
}

/// <summary>The callbacks the SDK calls into the game.</summary>
public interface LSDKInf
{
    bool ChangeItemCount(int itemId, int count, bool state);
    int GetCoinCollection();
    int GetGameLevel(bool isMaxLevel);
    LItem GetPlayerItemInfo(int itemId);
    void OpenLevel(int levelCount, LOpenLevelType type);
    void ShowAlertTip(string tip);
    void UpgradeItem(int itemId, int changeLevel, bool isBasicDataAlreadyChanged);
    string getPackageData();
    void OnConfirmBuyCurrenty(int itemId, int count, int chargeId, float moeny, Action<bool> callback);
    int GetGamingMode();
    int GetGamingPetId();
    int GetGamingRiderId();
    int GetGamingRoleId();
    int getGamingWeaponId();
    void RegisterItemCountChanged(Action<int, int, LogData> callback);
    void OnGotServerItemReward(string serverData);
}

/// <summary>Stand-in only: a new launch drops the listeners; a new device also drops what was held.</summary>
public static class SdkStandIn
{
    public static void NewLaunch(bool newDevice)
    {
        LGameEventDispatcher.s_listeners.Clear();
        if (newDevice)
        {
            LItemManager.s_instance = new LItemManager();
            LPlayerUtils.s_saved.Clear();
            LPayment.s_instance = new LPayment();
        }
    }
}
