/*
 * Derives a list of levels for a play type from the difficulty module on each call. Each
 * difficulty row's ID, time and target score are copied, in row order, into a new GameLevelInfo.
 * The module loads no config and registers no events, and an unknown type yields an empty list.
 */
using System.Collections.Generic;

/// <summary>
/// 各玩法的关卡详情，由难度模块 DifficultModule 里的各行得来
/// </summary>
public class GameInfoModule : GameModule
{
    public override void InitEvent()
    {
    }

    public override void LoadConfig()
    {
    }

    /// <summary>
    /// 获得一个玩法的所有关卡，和难度模块里该玩法的各行一一对应
    /// </summary>
    public List<GameLevelInfo> getGameLevelList(LevelType type)
    {
        List<GameLevelInfo> list = new List<GameLevelInfo>();
        DifficultStar star = GetModule<DifficultModule>().GetDifficultStarByType(type);
        if (star == null)
        {
            return list;
        }
        foreach (DifficultInfo difficultInfo in star.m_DifficultInfoList)
        {
            GameLevelInfo info = new GameLevelInfo();
            info.level = difficultInfo.m_DifficultID;
            info.time = difficultInfo.m_LevelTime;
            info.score = difficultInfo.m_TotalScore;
            list.Add(info);
        }
        return list;
    }
}

public class GameLevelInfo
{
    public int level;   //关卡
    public int time;    //关卡时间
    public int score;   //目标分数
}
