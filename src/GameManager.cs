/*
 * Holds the fight's shared state for other scripts through the static instance: the Player, the
 * camera follow, the score and a running total per achievement type. Update adds elapsed time to
 * gameLastTime only while a fight is on and the start button has been pressed.
 */
using System.Collections.Generic;
using UnityEngine;

// 无尽模式难度
public enum EndlessModeDifficulty
{
    Normal,
    Boss
}

// 成就类型
public enum AchievementType
{
    RunDistance,
    CallMount
}

/// <summary>
/// 战斗管理: the Player, the score and the fight's start.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public GameActor Player;
    public CameraFollow m_mainCameraFollow;
    public EndlessModeDifficulty endlessModeDifficulty = EndlessModeDifficulty.Normal;

    // 进入战斗后、点击开始之前为true
    public bool stateBeforeBeginGame = false;
    public GameObject curGoblin;
    public bool isBornGoblin;
    public int reviveTimes;
    public float gameLastTime;
    public GameObject enterTransportEffect;

    private float m_score;
    // 每种成就的累计数量
    public Dictionary<AchievementType, float> achievementNums = new Dictionary<AchievementType, float>();

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (UImgr.isInFighting && !stateBeforeBeginGame)
        {
            gameLastTime += Time.deltaTime;
        }
    }

    public void AddScore(float score)
    {
        m_score += score;
    }

    public int GetScore()
    {
        // Math.Round rounds halves to even by default, so 2.5 gives 2, 3.5 gives 4 and 3.6 gives
        // 4.
        return (int)System.Math.Round(m_score);
    }

    public float GetRunDistance()
    {
        return Player.m_flags.Distance;
    }

    public void AddAchievemetnNum(AchievementType type, float num)
    {
        float total;
        // A type with no entry yet leaves total at 0, so its first add simply stores num.
        achievementNums.TryGetValue(type, out total);
        achievementNums[type] = total + num;
    }

    public void SetStopAutoAttackOnUI()
    {
        Player.m_flags.m_isNextAttack = false;
    }

    public void SetDisappearEnterTransportEffect()
    {
        GameHelper.SetActiveSafely(enterTransportEffect, false);
    }

    // 开始按钮
    public void SetBeginGame()
    {
        stateBeforeBeginGame = false;
    }
}
