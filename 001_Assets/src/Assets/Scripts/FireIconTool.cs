/*
 * Maps a score to a flame level by counting how many of three rising thresholds it reaches. That
 * level is used both to pick a flame sprite and to decide whether the next difficulty opens. The
 * two sprite arrays are loaded once, when the class is first used, with one entry per level from
 * unlit 0 to 3. CheckUnlock needs every level in the list to reach level 1, so a single low score
 * blocks it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 火苗工具：按分数给出火苗图片（分数越高火越大），检查下一难度是否解锁
/// </summary>
public static class FireIconTool
{
    //火苗的分数线，从低到高：够第几条线就点亮几级火苗，一条都不够是灭的（第0级）
    private static readonly float[] m_fireScores = new float[] { 100, 200, 300 };

    //下一难度解锁需要每个关卡达到的火苗等级
    private const int UNLOCK_FIRE_LEVEL = 1;

    /// <summary>
    /// 关卡列表里的火苗图片，下标就是火苗等级（0是灭的）
    /// </summary>
    public static readonly Sprite[] m_sltLvFire = LoadFireIcons("ui/Sprites/SeleteLevel/huomiao");

    /// <summary>
    /// 结算面板上的火苗图片，下标就是火苗等级（0是灭的）
    /// </summary>
    public static readonly Sprite[] m_scrBrdFire = LoadFireIcons("ui/Sprites/ScoreBoard/huomiao");

    /// <summary>
    /// 根据分数从一组火苗图片里取出对应等级的那张
    /// </summary>
    /// <param name="score">分数</param>
    /// <param name="fireIcons">m_sltLvFire 或 m_scrBrdFire</param>
    /// <returns></returns>
    public static Sprite getCurrentFireIcon(float score, Sprite[] fireIcons)
    {
        if (fireIcons == null || fireIcons.Length == 0)
        {
            return null;
        }
        // Clamping to the last index keeps a short array from being overrun; for example, a score
        // of 250 gives level 2 and the third sprite.
        int fireLevel = Mathf.Min(GetFireLevel(score), fireIcons.Length - 1);
        return fireIcons[fireLevel];
    }

    /// <summary>
    /// 检查下一难度是否解锁：这一难度的每个关卡最高分都点亮了火苗
    /// </summary>
    /// <param name="levelMenuInfoList">这一难度的关卡</param>
    /// <returns></returns>
    public static bool CheckUnlock(List<LevelMenuInfo> levelMenuInfoList)
    {
        //这一难度没有关卡，就没有可以解锁的
        if (levelMenuInfoList == null || levelMenuInfoList.Count == 0)
        {
            return false;
        }
        for (int i = 0; i < levelMenuInfoList.Count; i++)
        {
            if (GetFireLevel(levelMenuInfoList[i].highScore) < UNLOCK_FIRE_LEVEL)
            {
                return false;
            }
        }
        return true;
    }

    //分数够几条分数线就是几级火苗
    private static int GetFireLevel(float score)
    {
        int fireLevel = 0;
        for (int i = 0; i < m_fireScores.Length; i++)
        {
            if (score >= m_fireScores[i])
            {
                // The thresholds rise, so the last one passed wins: a score of 300 gives 3 and 99
                // gives 0.
                fireLevel = i + 1;
            }
        }
        return fireLevel;
    }

    //加载一组火苗图片：前缀0是灭的，前缀1~3是一到三级火苗
    private static Sprite[] LoadFireIcons(string path)
    {
        // There is one slot per threshold plus the unlit slot, so four sprites with suffixes 0 to
        // 3 are loaded.
        Sprite[] fireIcons = new Sprite[m_fireScores.Length + 1];
        for (int i = 0; i < fireIcons.Length; i++)
        {
            fireIcons[i] = Resources.Load<Sprite>(path + i);
        }
        return fireIcons;
    }
}
