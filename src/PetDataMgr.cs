/*
 * Loads pet rows from the data/PetProperty resource on Start into a map keyed by pet id. It then
 * computes the HP a pet adds from the level of its item. Each row's maxHp text holds
 * comma-separated integers, of which the first two are used as base and step.
 */
using System.Collections.Generic;
using Mono.Xml;
using System.Security;
using UnityEngine;

/// <summary>
/// 宠物属性
/// </summary>
public class PetProperty : BaseProperty
{
    //宠物id
    public int petId;
    //宠物增加生命值 "base,step"
    public List<int> maxHp = new List<int>();
}

/// <summary>
/// 宠物属性控制
/// </summary>
public class PetDataMgr : MonoBehaviour
{
    public static PetDataMgr instance;

    //最大等级
    public static int maxGrade = 10;

    public Dictionary<int, PetProperty> allPetProperties = new Dictionary<int, PetProperty>();

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        SetLoadPetProperty();
    }

    private void SetLoadPetProperty()
    {
        // Clearing first lets a second load rebuild the map instead of failing on keys already
        // present.
        allPetProperties.Clear();
        var parser = new SecurityParser();
        parser.LoadXml(Resources.Load("data/PetProperty").ToString());
        foreach (SecurityElement se in parser.ToXml().Children)
        {
            var thisPetProperty = new PetProperty();
            thisPetProperty.itemId = int.Parse(se.SearchForTextOfTag("itemId"));
            thisPetProperty.petId = int.Parse(se.SearchForTextOfTag("petId"));
            foreach (string hp in se.SearchForTextOfTag("maxHp").Split(','))
            {
                thisPetProperty.maxHp.Add(int.Parse(hp));
            }
            // Add throws on a duplicate petId within one file.
            allPetProperties.Add(thisPetProperty.petId, thisPetProperty);
        }
    }

    /// <summary>
    /// 得到宠物增加的血量, 0 when no pet is taken
    /// </summary>
    public int GetPetMaxHp(int petid)
    {
        if (petid < 0)
        {
            return 0;
        }
        // Levels above maxGrade count as maxGrade. A pet id that was never loaded throws
        // KeyNotFoundException here.
        int grade = LItemManager.Instance.GetItem(allPetProperties[petid].itemId).Level;
        if (grade > maxGrade)
        {
            grade = maxGrade;
        }
        // With maxHp "50,10" and item level 3, this gives 50 + 10 × 3 = 80. Level 12 is capped to
        // 10 and gives 150. A row with fewer than two numbers throws at index 1.
        return allPetProperties[petid].maxHp[0] + allPetProperties[petid].maxHp[1] * grade;
    }
}
