using UnityEngine;

/// <summary>
/// 游戏想要记录的总成就
/// </summary>
public class AchievementInfo
{

    public int m_id;//每个游戏内的计步器成就ID
    public string m_name;//成就名字
    public string m_icon;//成就icon
    public string m_des;//主要信息文字
    public string m_unlockdes;//解锁成就的文字
    public bool m_unlock;//是否上架（对孩子）
    public int m_page;//所在成就的游戏（页面）
    public int m_count;//解锁成就的条件数量

    public AchievementInfo()
    {
     
    }
}
