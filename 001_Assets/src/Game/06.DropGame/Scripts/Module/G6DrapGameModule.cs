/*
 * Game module whose InitData clears, then loads, level data. GetG6DrapOnceByID scans the
 * dictionary for a matching key, and logs and returns null when none matches.
 */
using System.Collections.Generic;
using UnityEngine;


public class G6DrapGameModule : GameModule
{
    Dictionary<int, G6DrapLevelOnce> m_G6DrapLevelOnceDic = new Dictionary<int, G6DrapLevelOnce>();

    public override void InitEvent()
    {
    }

    public override void LoadConfig()
    {
    }
    public void InitData()
    {
        ClearData();
        LoadData();
    }
    public void ClearData()
    {
    }
    void LoadData()
    {
    }
    public G6DrapLevelOnce GetG6DrapOnceByID(int _id)
    {
        Dictionary<int, G6DrapLevelOnce>.Enumerator m_enum = m_G6DrapLevelOnceDic.GetEnumerator();
        while (m_enum.MoveNext())
        {
            if (_id == m_enum.Current.Key)
            {
                return m_enum.Current.Value;
            }
        }
        // Callers must handle a null result.
        Debug.Log("此ID为空");
        return null;
    }
}
public class G6DrapLevelOnce
{
}
