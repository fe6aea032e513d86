#region 模块信息

// 文件名:WeaponDataMgr
// 时间：2015/10/25

#endregion

using System.Collections.Generic;
using Mono.Xml;
using System.Security;
using UnityEngine;

/// <summary>
/// One row of data/WeaponProperty. Unlike the player stats, weaponPower holds one value per level
/// and is read at index grade - 1.
/// </summary>
public class WeaponProperty : BaseProperty
{
    //武器id
    public int weaponId;

    //武器名字
    public string weaponName;

    //武器战力值
    public List<int> weaponPower = new List<int>();

    //武器攻击力值
    public List<int> attack = new List<int>();

    //武器技能时间减少值
    public List<float> reduceSkillTime = new List<float>();
}

/// <summary>
///  创建时间:2015/10/25; 功能说明:武器属性控制
/// </summary>
public class WeaponDataMgr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance; this manager does not call DontDestroyOnLoad.
    /// </summary>
    public static WeaponDataMgr instance;

    public Dictionary<int, WeaponProperty> allWeaponProperties = new Dictionary<int, WeaponProperty>();
    public static int maxGrade = 10;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // Loading must come before SetInitInfo, which iterates the loaded table.
        SetLoadWeaponProperty();
        SetInitInfo();
    }

    /// <summary>
    /// 创建时间:2015/11/20; 功能说明:设置初始信息
    /// </summary>
    private void SetInitInfo()
    {
        for (int i = 0; i < allWeaponProperties.Count; i++)
        {
            // Looks up keys 0 to Count - 1, so weapon ids must cover exactly that range. Each
            // weapon whose item count is zero gets one unit, so every weapon starts owned.
            if (LItemManager.Instance.GetItem(allWeaponProperties[i].itemId).Count == 0)
            {
                LItemManager.Instance.AddItem(allWeaponProperties[i].itemId, 1);
            }
        }
    }

    /// <summary>
    /// 创建时间:2015/11/19; 功能说明:设置读取武器属性xml表
    /// </summary>
    private void SetLoadWeaponProperty()
    {
        // Each XML child becomes one entry keyed by weaponId; a repeated id makes Add throw.
        allWeaponProperties.Clear();
        var parser = new SecurityParser();
        var path = "data/WeaponProperty";
        parser.LoadXml(Resources.Load(path).ToString());
        var rootElement = parser.ToXml();
        foreach (SecurityElement se in rootElement.Children)
        {
            var thisWeaponProperty = new WeaponProperty();
            thisWeaponProperty.itemId = int.Parse(se.SearchForTextOfTag("itemId"));
            thisWeaponProperty.weaponId = int.Parse(se.SearchForTextOfTag("weaponId"));
            thisWeaponProperty.weaponName = se.SearchForTextOfTag("weaponName");
            string _tempData = se.SearchForTextOfTag("weaponPower");
            // Comma-separated lists with one value per level, such as "10,20,30".
            string[] spliteStrings1 = _tempData.Split(',');
            for (int i = 0; i < spliteStrings1.Length; i++)
            {
                thisWeaponProperty.weaponPower.Add(int.Parse(spliteStrings1[i]));
            }

            _tempData = se.SearchForTextOfTag("attack");
            string[] spliteStrings2 = _tempData.Split(',');
            for (int i = 0; i < spliteStrings2.Length; i++)
            {
                thisWeaponProperty.attack.Add(int.Parse(spliteStrings2[i]));
            }

            _tempData = se.SearchForTextOfTag("reduceSkillTime");
            string[] spliteStrings3 = _tempData.Split(',');
            for (int i = 0; i < spliteStrings3.Length; i++)
            {
                // float.Parse uses the current culture's decimal separator.
                thisWeaponProperty.reduceSkillTime.Add(float.Parse(spliteStrings3[i]));
            }

            allWeaponProperties.Add(thisWeaponProperty.weaponId, thisWeaponProperty);
        }
    }

    /// <summary>
    /// 创建时间:2015/11/19; 功能说明:获取当前武器属性
    /// </summary>
    /// <returns></returns>
    public WeaponProperty GetCurWeaponData()
    {
        // Uses the current player id as the weapon key.
        return allWeaponProperties[PlayerDataMgr.instance.curPlayerId];
    }

    /// <summary>
    /// 创建时间:2015/11/19; 功能说明:根据武器id得到武器属性
    /// </summary>
    /// <param name="weaponid"></param>
    /// <returns></returns>
    public WeaponProperty GetWeaponData(int weaponid)
    {
        return allWeaponProperties[weaponid];
    }

    /// <summary>
    /// 创建时间:2015/11/19; 功能说明:获取当前武器等级
    /// </summary>
    /// <param name="weaponid"></param>
    /// <returns></returns>
    public int GetWeaponCurGrade(int weaponid)
    {
        // The stored level is capped at maxGrade 10, so a stored 12 reads as 10.
        int level = LItemManager.Instance.GetItem(allWeaponProperties[weaponid].itemId).Level;
        if (level > maxGrade)
        {
            level = maxGrade;
        }
        return level;
    }

    /// <summary>
    /// 创建时间:2015/12/10; 功能说明:根据等级判断武器是否升到满级
    /// </summary>
    /// <param name="playerid"></param>
    /// <returns></returns>
    public bool GetWeaponIsFullLevel(int playerid)
    {

        // Because the grade is capped, == maxGrade holds for any stored level of 10 or more. The
        // argument is used as a weapon id.
        return GetWeaponCurGrade(playerid) == maxGrade ? true : false;
    }

    /// <summary>
    /// 创建时间:2015/10/25; 功能说明:武器id 判断武器是否拥有
    /// </summary>
    /// <param name="weaponid"></param>
    /// <returns></returns>
    public bool GetIsHaveWeapon(int weaponid)
    {
        // The weapon counts as owned when the item count is nonzero.
        return LItemManager.Instance.GetItem(allWeaponProperties[weaponid].itemId).Count == 0 ? false : true;
    }

    /// <summary>
    /// 创建时间:2015/11/19; 功能说明:得到当前武器战力
    /// </summary>
    /// <returns></returns>
    public int GetCurWeaponTruePower()
    {
        // weaponPower "10,20,30" at grade 2 gives 20. Grade 0 would index -1 and throw
        // ArgumentOutOfRangeException. Full level needs at least maxGrade values in the list.
        int curGrade = GetWeaponCurGrade(PlayerDataMgr.instance.curPlayerId);
        return allWeaponProperties[PlayerDataMgr.instance.curPlayerId].weaponPower[curGrade - 1];
    }

    /// <summary>
    /// 拿到当前武器id 1 还是 0
    /// </summary>
    public int GetCurWeaponId()
    {
        // Reads the raw, uncapped level and returns 1 at maxGrade or above, otherwise 0.
        if (LItemManager.Instance.GetItem(allWeaponProperties[PlayerDataMgr.instance.curPlayerId].itemId).Level >=
            maxGrade)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
}
