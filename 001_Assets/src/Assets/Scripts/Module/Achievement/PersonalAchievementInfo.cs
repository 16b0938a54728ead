/*
 * Per-player achievement record matched to a static table entry by m_id, holding a counter, an
 * unlock flag and a date that SetGetArchDate fills from the local clock.
 */
using UnityEngine;

public class PersonalAchievementInfo
{
    public int m_id;//与静态表的ID对应
    public int year;
    public int month;
    public int day;
    public int m_count;//成就的计步器

    public bool m_isUnlock;//是否已解锁成就

    public PersonalAchievementInfo()
    {
        
    }

    /// <summary>
    /// 设置成就解锁的时间
    /// </summary>
    public void SetGetArchDate()
    {
        year = System.DateTime.Now.Year;
        month = System.DateTime.Now.Month;
        day = System.DateTime.Now.Day;
    }

}
