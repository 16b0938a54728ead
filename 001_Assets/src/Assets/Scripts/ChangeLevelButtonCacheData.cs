/*
 * Bundles the area id, difficulty id and level info that a level button passes when it opens
 * GameInfoWindow.
 */
using UnityEngine;
public class ChangeLevelButtonCacheData{
    public int m_AreaID;
    public int m_DifficultID;
    public LevelMenuInfo m_LevelMenuInfo;

    public ChangeLevelButtonCacheData(int _areaIndex, int _difficultID, LevelMenuInfo _info)
    {
        m_AreaID = _areaIndex;
        m_DifficultID = _difficultID;
        m_LevelMenuInfo = _info;
    }
}
