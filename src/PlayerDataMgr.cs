#region 模块信息

// 文件名:PlayerDataMgr
// 时间：2015/10/25

#endregion

using System.Collections.Generic;
using Mono.Xml;
using System.Security;
using UnityEngine;

/// <summary>
/// One row of data/PlayerProperty. The stat methods read each list as a base value at [0] plus a
/// per-grade step at [1].
/// </summary>
public class PlayerProperty : BaseProperty
{
    //角色id
    public int playerId;

    //角色名字
    public string playerName;

    //角色战力值
    public List<int> playerPower = new List<int>();

    //角色血量
    public List<int> maxHp = new List<int>();

    //角色攻击力
    public List<int> damage = new List<int>();

    //技能持续时间
    public float skillLastTime;
}

/// <summary>
///  创建时间:2015/10/25; 功能说明:角色属性数据
/// </summary>
public class PlayerDataMgr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance. DontDestroyOnLoad keeps the object alive across scene
    /// loads.
    /// </summary>
    public static PlayerDataMgr instance;

    //最大等级
    public static int maxGrade = 30; //策划定

    //当前角色id
    public int curPlayerId
    {
        // Backed by LPlayerUtils under the key "curPlayerId" with default 0, so every get and set
        // goes through saved player data.
        get { return LPlayerUtils.GetInt("curPlayerId", 0); }
        set { LPlayerUtils.Save("curPlayerId", value); }
    }
    /// <summary>
    /// Player id currently selected for display. GetCurPlayerData and GetCurPlayerTempPower read
    /// this instead of curPlayerId.
    /// </summary>
    public int curTempPlayerId;

    public int oldTempPlayerId; //上一个选择的id

    //所有角色属性字典
    public Dictionary<int, PlayerProperty> allPlayerProperties = new Dictionary<int, PlayerProperty>();

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        // Loading must come first because SetInitInfo reads allPlayerProperties[0].
        // oldTempPlayerId then starts at the saved player.
        SetLoadPlayerProperty();
        SetInitInfo();
        oldTempPlayerId = curPlayerId;
    }

    /// <summary>
    /// 创建时间:2015/11/20; 功能说明:设置初始信息
    /// </summary>
    private void SetInitInfo()
    {
        //初始化角色
        if (LItemManager.Instance.GetItem(allPlayerProperties[0].itemId).Count == 0)
        {
            // Grants one unit of player 0's item when the player owns none. The table must
            // therefore contain playerId 0, or the lookup throws KeyNotFoundException.
            LItemManager.Instance.AddItem(allPlayerProperties[0].itemId, 1);
        }

	    // Reads the saved id and writes it back through the property.
	    curPlayerId = LPlayerUtils.GetInt("curPlayerId", 0);
    }

    /// <summary>
    /// 创建时间:2015/11/19; 功能说明:设置读取角色属性xml表
    /// </summary>
    private void SetLoadPlayerProperty()
    {
        // Clearing lets a reload rebuild the table. Each XML child becomes one entry keyed by
        // playerId, and a repeated playerId makes Add throw.
        allPlayerProperties.Clear();
        var parser = new SecurityParser();
        var path = "data/PlayerProperty";
        parser.LoadXml(Resources.Load(path).ToString());
        var rootElement = parser.ToXml();
        foreach (SecurityElement se in rootElement.Children)
        {
            var thisPlayerProperty = new PlayerProperty();
            thisPlayerProperty.itemId = int.Parse(se.SearchForTextOfTag("itemId"));
            thisPlayerProperty.playerId = int.Parse(se.SearchForTextOfTag("playerId"));
            thisPlayerProperty.playerName = se.SearchForTextOfTag("playerName");
            string _tempData = se.SearchForTextOfTag("playerPower");
            // Values are comma separated, so "100,20" gives [100, 20]. Any part that is not an
            // integer makes int.Parse throw.
            string[] spliteStrings1 = _tempData.Split(',');
            for (int i = 0; i < spliteStrings1.Length; i++)
            {
                thisPlayerProperty.playerPower.Add(int.Parse(spliteStrings1[i]));
            }

            _tempData = se.SearchForTextOfTag("maxHp");
            string[] spliteStrings2 = _tempData.Split(',');
            for (int i = 0; i < spliteStrings2.Length; i++)
            {
                thisPlayerProperty.maxHp.Add(int.Parse(spliteStrings2[i]));
            }

            _tempData = se.SearchForTextOfTag("damage");
            string[] spliteStrings3 = _tempData.Split(',');
            for (int i = 0; i < spliteStrings3.Length; i++)
            {
                thisPlayerProperty.damage.Add(int.Parse(spliteStrings3[i]));
            }

            thisPlayerProperty.skillLastTime = float.Parse(se.SearchForTextOfTag("skillLastTime"));
            allPlayerProperties.Add(thisPlayerProperty.playerId, thisPlayerProperty);
        }
    }

    /// <summary>
    /// 创建时间:2015/11/19; 功能说明:得到当前用的玩家属性
    /// </summary>
    /// <returns></returns>
    public PlayerProperty GetCurPlayerData()
    {
        // Throws KeyNotFoundException when curTempPlayerId has no entry.
        return allPlayerProperties[curTempPlayerId];
    }

    /// <summary>
    /// 创建时间:2015/11/19; 功能说明:根据id得到属性信息
    /// </summary>
    /// <param name="playerid"></param>
    /// <returns></returns>
    public PlayerProperty GetPlayerData(int playerid)
    {
        return allPlayerProperties[playerid];
    }

    /// <summary>
    /// 创建时间:2015/11/19; 功能说明:得到角色的当前等级
    /// </summary>
    /// <param name="playerid"></param>
    /// <returns></returns>
    public int GetPlayerCurGrade(int playerid)
    {
        // The level comes from the inventory item and is capped at maxGrade, so a stored 45 reads
        // as 30.
        int level = LItemManager.Instance.GetItem(allPlayerProperties[playerid].itemId).Level;
        if (level > maxGrade)
        {
            level = maxGrade;
        }
        return level;
    }

    /// <summary>
    /// 创建时间:2015/11/19; 功能说明:玩家id 判断角色是否拥有
    /// </summary>
    /// <param name="playerid"></param>
    /// <returns></returns>
    public bool GetIsHavePlayer(int playerid)
    {
        // The player counts as owned when the item count is nonzero.
        return LItemManager.Instance.GetItem(allPlayerProperties[playerid].itemId).Count == 0 ? false : true;
    }

    /// <summary>
    /// 创建时间:2015/11/19; 功能说明:获取当前角色id
    /// </summary>
    /// <returns></returns>
    public int GetCurPlayerId()
    {
        return curPlayerId;
    }

    /// <summary>
    /// 创建时间:2015/11/19; 功能说明:得到当前角色的最大血量
    /// </summary>
    /// <returns></returns>
    public int GetCurPlayerMaxHp()
    {
        int curGrade = GetPlayerCurGrade(curPlayerId);
        // Linear in grade: maxHp "100,20" at grade 3 gives 100 + 20 * 3 = 160.
        return allPlayerProperties[curPlayerId].maxHp[0] + allPlayerProperties[curPlayerId].maxHp[1]*curGrade;
    }

    /// <summary>
    /// 创建时间:2015/11/19; 功能说明:根据玩家id得到血量
    /// </summary>
    /// <param name="playerid"></param>
    /// <returns></returns>
    public int GetPlayerMaxHp(int playerid)
    {
        int curGrade = GetPlayerCurGrade(playerid);
        return allPlayerProperties[playerid].maxHp[0] + allPlayerProperties[playerid].maxHp[1]*curGrade;
    }

    /// <summary>
    /// 创建时间:2015/11/19; 功能说明:当前玩家的真实战力
    /// </summary>
    /// <returns></returns>
    public int GetCurPlayerTruePower()
    {
        int curGrade = GetPlayerCurGrade(curPlayerId);
        return allPlayerProperties[curPlayerId].playerPower[0] + allPlayerProperties[curPlayerId].playerPower[1]*curGrade;
    }

    public int GetCurPlayerTempPower()
    {
        // Same formula as GetCurPlayerTruePower, but applied to curTempPlayerId, the displayed
        // selection.
        int curGrade = GetPlayerCurGrade(curTempPlayerId);
        return allPlayerProperties[curTempPlayerId].playerPower[0] + allPlayerProperties[curTempPlayerId].playerPower[1] * curGrade;
    }

    /// <summary>
    /// 根据玩家id获得技能持续时间
    /// </summary>
    /// <param name="playerid"></param>
    /// <returns></returns>
    public float GetSkillLastTime(int playerid)
    {
        // The playerid argument is not used. In a fight the role id from GameManager's player
        // decides; otherwise curPlayerId does.
        if (UImgr.isInFighting)
        {
            return GetPlayerData(GameManager.instance.Player.m_testRoleID).skillLastTime;
        }
        else
        {
            return GetPlayerData(curPlayerId).skillLastTime;
        }
    }

    /// <summary>
    /// 创建时间:2015/12/3;根据玩家id获得spritename
    /// </summary>
    /// <param name="playerid"></param>
    /// <returns></returns>
    public string GetPlayerSprite(int playerid)
    {
        return LItemManager.Instance.GetItem(allPlayerProperties[playerid].itemId).spriteName;
    }

    public int GetPlayerDamage(int playerid)
    {
        int curGrade = GetPlayerCurGrade(playerid);

        // damage[0] + damage[1] * grade; for "50,5" at the capped grade 30 this is 200.
        return allPlayerProperties[playerid].damage[0] + allPlayerProperties[playerid].damage[1]*curGrade;


    }

   

    public bool GetPlayerIsFullLevel(int playerid)
    {
        // Because the grade is capped, this is true exactly when the stored level is at least
        // maxGrade.
        if (GetPlayerCurGrade(playerid) >= maxGrade)
        {
            return true;
        }
        return false;
    }
}
