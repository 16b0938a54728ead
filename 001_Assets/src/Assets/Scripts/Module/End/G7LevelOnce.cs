/*
 * Level settings record holding an interval time, a score time, an added-score amount and the
 * level's needle groups as NeedleGroupOnce entries keyed by integer.
 */
using UnityEngine;
using System.Collections.Generic;

public class G7LevelOnce
{
    public int m_LevelID;
    public int m_IntervalsTime;
    public int m_ScoreTime;
    public int m_AddScore;
    public Dictionary<int,NeedleGroupOnce> m_NeedleDic = new Dictionary<int, NeedleGroupOnce>(); 

    public G7LevelOnce(int _id, int _time, int _scoreTime, int _addScore,Dictionary<int,NeedleGroupOnce> _dic)
    {
        m_LevelID = _id;
        m_IntervalsTime = _time;
        m_ScoreTime = _scoreTime;
        m_AddScore = _addScore;
        // The passed dictionary replaces the empty default rather than being copied.
        m_NeedleDic = _dic;
	}
}
