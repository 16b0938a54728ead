using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// 各玩法的关卡详情，和难度表 txt/LevelDifficultInfo 一一对应
/// </summary>
public class GameInfoModule : GameModule
{
    private Dictionary<LevelType, List<GameLevelInfo>> m_gameLevelDic = new Dictionary<LevelType, List<GameLevelInfo>>();

    public override void InitEvent()
    {
    }

    public override void LoadConfig()
    {
        m_gameLevelDic.Clear();
        TextAsset txtAsset = Resources.Load<TextAsset>("txt/LevelDifficultInfo");
        XmlDocument doc = new XmlDocument();
        doc.Load(new StringReader(txtAsset.text));
        foreach (XmlElement topEle in doc.FirstChild.ChildNodes)
        {
            LevelType type = (LevelType)System.Enum.Parse(typeof(LevelType), topEle.GetAttribute("LevelType"), true);
            List<GameLevelInfo> list = new List<GameLevelInfo>();
            foreach (XmlElement ele in topEle)
            {
                GameLevelInfo info = new GameLevelInfo();
                info.level = int.Parse(ele.GetAttribute("DifficultInfoID"));
                info.time = int.Parse(ele.GetAttribute("LevelTime"));
                info.score = int.Parse(ele.GetAttribute("TotalScore"));
                list.Add(info);
            }
            m_gameLevelDic[type] = list;
        }
    }

    /// <summary>
    /// 获得一个玩法的所有关卡
    /// </summary>
    public List<GameLevelInfo> getGameLevelList(LevelType type)
    {
        if (!m_gameLevelDic.ContainsKey(type))
        {
            return new List<GameLevelInfo>();
        }
        return m_gameLevelDic[type];
    }
}

public class GameLevelInfo
{
    public int level;   //关卡
    public int time;    //关卡时间
    public int score;   //目标分数
}
