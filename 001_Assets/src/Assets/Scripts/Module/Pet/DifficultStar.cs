/*
 * Pairs a LevelType, which is BUS until the constructor sets it, with a list of DifficultInfo
 * entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class DifficultStar
{
    public LevelType m_LevelType = LevelType.BUS;
    public List<DifficultInfo> m_DifficultInfoList = new List<DifficultInfo>();

    public DifficultStar(LevelType _type,List<DifficultInfo> _list)
    {
        m_LevelType = _type;
        m_DifficultInfoList = _list;
    }
}
