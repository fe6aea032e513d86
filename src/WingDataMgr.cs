#region 模块信息

// 文件名:WingDataMgr
// 时间:2015/10/25

#endregion

using System.Collections.Generic;
using Mono.Xml;
using System.Security;
using UnityEngine;

/// <summary>
/// 创建时间:2015/10/25; 功能说明:翅膀属性
/// </summary>
public class WingProperty:BaseProperty
{
    //翅膀id
    public int wingId;
    //翅膀名字
    public string wingName;
    //翅膀战力值
    public List<int> wingPower = new List<int>();
    //翅膀增加生命值
    public List<int> maxHp = new List<int>();
    //得分增加百分比
    public List<float> scoreAddition = new List<float>();
    //得金币增加百分比
    public List<float> coinAddition = new List<float>();
}

/// <summary>
/// 创建时间:2015/11/20; 功能说明:翅膀属性控制
/// </summary>
public class WingDataMgr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance.
    /// </summary>
    public static WingDataMgr instance;

    //最大等级 策划定
    public static int maxGrade = 10;

    /// <summary>
    /// Keyed by wingId. allWingPropertiesByItemId holds the same objects keyed by itemId.
    /// </summary>
    public Dictionary<int, WingProperty> allWingProperties = new Dictionary<int, WingProperty>();

    //根据itemId 获得属性
    public Dictionary<int, WingProperty> allWingPropertiesByItemId = new Dictionary<int, WingProperty>(); 

    //当前选择翅膀id
    public int curWingId
    {
        // Persisted through LPlayerUtils under "curWingId" with default -1. A negative id means no
        // wing, which the power and bonus methods turn into 0.
        get { return LPlayerUtils.GetInt("curWingId", -1); }
        set { LPlayerUtils.Save("curWingId", value); }
    }

    //临时id
    public int curTempWingId;

    
    void Awake()
    {
        instance = this;
    }

    void Start()
    {


        // The table must be loaded before the index loop below reads it.
        SetLoadWingProperty();

        // Reads keys 0 to Count - 1, so wing ids must cover exactly that range. A repeated itemId
        // makes Add throw.
        for (int i = 0; i < allWingProperties.Count; i++)
        {
            allWingPropertiesByItemId.Add(allWingProperties[i].itemId,allWingProperties[i]);
        }

        SetInitInfo();
        curTempWingId = curWingId;
    }

    /// <summary>
    /// 创建时间:2015/11/19; 功能说明:设置读取翅膀属性xml表
    /// </summary>
    private void SetLoadWingProperty()
    {
        // Each XML child becomes one entry keyed by wingId. Every list is comma separated, with
        // one value per level.
        allWingProperties.Clear();
        var parser = new SecurityParser();
        var path = "data/WingProperty";
        parser.LoadXml(Resources.Load(path).ToString());
        var rootElement = parser.ToXml();
        foreach (SecurityElement se in rootElement.Children)
        {
            var thisWingProperty = new WingProperty();
            thisWingProperty.itemId = int.Parse(se.SearchForTextOfTag("itemId"));
            thisWingProperty.wingId = int.Parse(se.SearchForTextOfTag("wingId"));
            thisWingProperty.wingName = se.SearchForTextOfTag("wingName");
            string _tempData = se.SearchForTextOfTag("wingPower");
            string[] spliteStrings1 = _tempData.Split(',');
            for (int i = 0; i < spliteStrings1.Length; i++)
            {
                thisWingProperty.wingPower.Add(int.Parse(spliteStrings1[i]));
            }

            _tempData = se.SearchForTextOfTag("maxHp");
            string[] spliteStrings2 = _tempData.Split(',');
            for (int i = 0; i < spliteStrings2.Length; i++)
            {
                thisWingProperty.maxHp.Add(int.Parse(spliteStrings2[i]));
            }

            _tempData = se.SearchForTextOfTag("scoreAddition");
            string[] spliteStrings3 = _tempData.Split(',');
            for (int i = 0; i < spliteStrings3.Length; i++)
            {
                thisWingProperty.scoreAddition.Add(float.Parse(spliteStrings3[i]));
            }

            _tempData = se.SearchForTextOfTag("coinAddition");
            string[] spliteStrings4 = _tempData.Split(',');
            for (int i = 0; i < spliteStrings4.Length; i++)
            {
                thisWingProperty.coinAddition.Add(float.Parse(spliteStrings4[i]));
            }


            allWingProperties.Add(thisWingProperty.wingId, thisWingProperty);
        }
    }

    /// <summary>
    /// 创建时间:2015/11/19; 功能说明:得到当前翅膀属性
    /// </summary>
    /// <returns></returns>
    public WingProperty GetCurWingData()
    {
        // Throws KeyNotFoundException when curTempWingId has no entry, including while it is -1.
        return allWingProperties[curTempWingId];
    }

    /// <summary>
    /// 创建时间:2015/11/19; 功能说明:根据翅膀id得到属性信息
    /// </summary>
    /// <param name="wingid"></param>
    /// <returns></returns>
    public WingProperty GetWingData(int wingid)
    {
        return allWingProperties[wingid];
    }

    /// <summary>
    /// 创建时间:2015/11/19; 功能说明:获取翅膀当前等级
    /// </summary>
    /// <param name="wingid"></param>
    /// <returns></returns>
    public int GetWingCurGrade(int wingid)
    {
        // The stored level is capped at maxGrade 10.
        int level = LItemManager.Instance.GetItem(allWingProperties[wingid].itemId).Level;
        if (level > maxGrade)
        {
            level = maxGrade;
        }
        return level;
    }

    /// <summary>
    /// 创建时间:2015/10/25; 功能说明:翅膀id 判断翅膀是否拥有
    /// </summary>
    /// <param name="wingid"></param>
    /// <returns></returns>
    public bool GetIsHaveWing(int wingid)
    {
        return LItemManager.Instance.GetItem(allWingProperties[wingid].itemId).Count == 0 ? false : true;
    }

    private void SetInitInfo()
    {
       // Writes back whatever GetInt returns for the saved id.
       curWingId = LPlayerUtils.GetInt("curWingId", -1);
    }
    /// <summary>
    /// 获得当前翅膀战力值
    /// </summary>
    /// <returns></returns>
    public int GetCurWingTruePower()
    {
        // Any negative id skips the lookup and returns 0.
        if (curWingId < 0)
        {
            return 0;
        }
        int curGrade = GetWingCurGrade(curWingId);
        // The level's entry is multiplied by the level: wingPower "5,8,12" at grade 3 gives 12 * 3
        // = 36. Grade 0 would index -1 and throw.
        return allWingProperties[curWingId].wingPower[curGrade - 1]*curGrade;
    }

    /// <summary>
    /// 获得当前临时翅膀战力值(主要用于UI显示战力值)
    /// </summary>
    /// <returns></returns>
    public int GetCurWingTempPower()
    {
        // Same rule as GetCurWingTruePower, but applied to curTempWingId, the UI selection.
        if (curTempWingId < 0)
        {
            return 0;
        }
        int curGrade = GetWingCurGrade(curTempWingId);
        return allWingProperties[curTempWingId].wingPower[curGrade - 1]*curGrade;
    }

    /// <summary>
    /// 获取相应翅膀ID
    /// </summary>
    /// <returns></returns>
    public int GetCurWingId()
    {
        return curWingId;
    }

    /// <summary>
    /// 获取翅膀位置晶核所能得到的分数
    /// </summary>
    /// <param name="wingid"></param>
    /// <returns></returns>
    public float GetWingScoreAddition(int wingid)
    {
        // A negative id means no wing and yields 0.
        if (wingid < 0)
        {
            return 0;
        }
        // Same per-level-times-level rule: scoreAddition "0.1,0.2" at grade 2 gives 0.2 * 2 = 0.4.
        // GetWingCurGrade is called twice.
        return allWingProperties[wingid].scoreAddition[GetWingCurGrade(wingid) - 1] * GetWingCurGrade(wingid);
    }

    /// <summary>
    /// 获取翅膀位置晶核所能得到的金币
    /// </summary>
    /// <param name="wingid"></param>
    /// <returns></returns>
    public float GetWingCoinAddi(int wingid)
    {
        if (wingid < 0)
        {
            return 0;
        }
        // coinAddition[grade - 1] * grade, as for the score bonus.
        return allWingProperties[wingid].coinAddition[GetWingCurGrade(wingid) - 1] * GetWingCurGrade(wingid);
    }

    /// <summary>
    /// 得到相应翅膀血量值
    /// </summary>
    /// <param name="wingid"></param>
    /// <returns></returns>
    public int GetWingMaxHp(int wingid)
    {
        if (wingid < 0)
        {
            return 0;
        }
        // maxHp "50,60,80" at grade 3 gives 80 * 3 = 240.
        return allWingProperties[wingid].maxHp[GetWingCurGrade(wingid) - 1]*GetWingCurGrade(wingid);
    }
}
