/*
 * Keeps the player's star count per level and the unlock flag per map area, each mirrored in its
 * own persistent XML file. Stars earned in a level are summed into m_CacheStar by OnStarMapCache.
 * OnStarMapHandle then writes that total for an area and level, either creating a record or
 * raising an existing one, and the save resets the cache. Level records use areaIndex * 10 +
 * levelIndex as their key, and area records use the area index. LoadConfig loads both files, makes
 * sure area 0 is recorded as unlocked, and copies the first-game flag into Consts.IS_FIRST_GAME.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StarMapModule : GameModule
{
    public int m_CacheStar;
    /// <summary>
    /// Read from the FirstGame attribute; it is true while the stored value is 0.
    /// </summary>
    private bool m_IsFirst = true; //第一次玩游戏
    
    private Dictionary<int, StarLevel> m_LevelStarDic = new Dictionary<int, StarLevel>();
    private Dictionary<int, MapUnLock> m_MapUnLockDic = new Dictionary<int, MapUnLock>();

    public override void InitEvent()
    {
    }

    public override void LoadConfig()
    {
        // Areas are loaded before UnLockFirstArea so that its existence check sees areas already
        // on disk and does not append a duplicate element. The second load skips any key already
        // present.
        InitLevelStarData();
        LoadMapUnLockData();
        UnLockFirstArea();
        LoadMapUnLockData();
    }

    public void InitLevelStarData()
    {
        m_LevelStarDic.Clear();
        LoadLevelStarData();
    }

    public void ClearData()
    {
        m_MapUnLockDic.Clear();
    }

    public void UnLockFirstArea()
    {
        // Area 0 is created and flagged as unlocked whenever it is missing, on every start.
        OnMapUnLockHandle(0, true);
        LoadFirstGameData();
    }

    #region 事件
    public void OnStarMapCache(int _starNumber)
    {
        // The total grows across calls until a save or create resets it; for example, caching 1
        // and then 2 stores 3.
        m_CacheStar += _starNumber;
    }

    public void ClearCache()
    {
        m_CacheStar = 0;
    }

    public void OnStarMapHandle(int _areaIndex,int _levelIndex)
    {
        // For example, area 2, level 3 gives key 23. Level indexes of 10 or more would collide
        // with keys from another area.
        int id = _areaIndex * 10 + _levelIndex;

        Dictionary<int, StarLevel>.Enumerator tor = m_LevelStarDic.GetEnumerator();
        while (tor.MoveNext()) {
            if (id == tor.Current.Key) {
                // An existing record is only raised, never lowered.
                SaveStarMapData(_areaIndex, _levelIndex, m_CacheStar);
                return;
            }
        }
        CreateStarMapData(_areaIndex, _levelIndex, m_CacheStar);
    }

    public void OnMapUnLockHandle(int _areaINdex,bool _isUnLock)
    {
        // A new area is created with the given flag and is then also passed to SaveMapUnLockData.
        if(!m_MapUnLockDic.ContainsKey(_areaINdex))
        {
            CreateMapUnLockData(_areaINdex, _isUnLock);
        }
        SaveMapUnLockData(_areaINdex, _isUnLock);
    }
    #endregion

    #region 存储方法
    public void SaveStarMapData(int _areaIndex , int _levelIndex , int _starNumber)
    {
        string _url = PathManager.Getpath(xmlName.starMapInfo, PathEnum.PerpetualTXT);
        XmlDocument _xmlDoc = XMLManager.GetDocment(xmlName.starMapInfo, PathEnum.PerpetualTXT);
        XmlNode _clueNode = _xmlDoc.SelectSingleNode("root");
        XmlNodeList _nodeList = _clueNode.ChildNodes;

        foreach(XmlElement _elem in _nodeList)
        {
            // Matches on the StarLevelID and LevelID attributes rather than the combined key, and
            // checks every element.
            if (int.Parse(_elem.GetAttribute("StarLevelID")) == _areaIndex &&
                int.Parse(_elem.GetAttribute("LevelID")) == _levelIndex)
            {
                int number = int.Parse(_elem.GetAttribute("LevelStar"));
                // Only a strictly greater count is saved: equal or fewer stars leave the file and
                // m_LevelStarDic unchanged, but m_CacheStar is still reset below.
                if (_starNumber > number)               {
                    _elem.SetAttribute("LevelStar", _starNumber.ToString());
                    StarLevel _starLevel = new StarLevel(_areaIndex, _levelIndex, _starNumber);
                    int index = _areaIndex * 10 + _levelIndex;
                    m_LevelStarDic[index] = _starLevel;
                }
            }
        }
        _xmlDoc.AppendChild(_clueNode);
        _xmlDoc.Save(_url);
        m_CacheStar = 0;
    }

    public void SaveMapUnLockData(int _areaIndex , bool _isUnLock)
    {
        string _url = PathManager.Getpath(xmlName.starUnLockInfo, PathEnum.PerpetualTXT);
        XmlDocument _xmlDoc = XMLManager.GetDocment(xmlName.starUnLockInfo, PathEnum.PerpetualTXT);
        XmlNode _clueNode = _xmlDoc.SelectSingleNode("root");
        XmlNodeList _nodeList = _clueNode.ChildNodes;

        foreach (XmlElement _elem in _nodeList)
        {
            if (int.Parse(_elem.GetAttribute("AreaID")) == _areaIndex)
            {
                // Writes "1" whatever _isUnLock is, and writes only to the file; the MapUnLock in
                // m_MapUnLockDic keeps its earlier value.
                _elem.SetAttribute("IsUnLock", "1");
            }
        }
        _xmlDoc.AppendChild(_clueNode);
        _xmlDoc.Save(_url);
    }

    public void SaveFirstGameData()
    {
        string _url = PathManager.Getpath(xmlName.firstGame, PathEnum.PerpetualTXT);
        XmlDocument _xmlDoc = XMLManager.GetDocment(xmlName.firstGame, PathEnum.PerpetualTXT);
        XmlNode _clueNode = _xmlDoc.SelectSingleNode("root");
        XmlNodeList _nodeList = _clueNode.ChildNodes;

        foreach (XmlElement _elem in _nodeList)
        {
            // Every element is marked, so LoadFirstGameData reads false on the next start.
            _elem.SetAttribute("FirstGame", "1");
        }
        _xmlDoc.AppendChild(_clueNode);
        _xmlDoc.Save(_url);
    }

    public void CreateStarMapData(int _areaIndex,int _levelIndex,int _starNumber)
    {
        int index = _areaIndex * 10 + _levelIndex;

        string _url = PathManager.Getpath(xmlName.starMapInfo, PathEnum.PerpetualTXT);
        XmlDocument _xmlDoc = XMLManager.GetDocment(xmlName.starMapInfo, PathEnum.PerpetualTXT);
        XmlNode _clueNode = _xmlDoc.SelectSingleNode("root");
        XmlElement _infoElem = _xmlDoc.CreateElement("clue");
        _infoElem.SetAttribute("StarLevelID", _areaIndex.ToString());
        _infoElem.SetAttribute("LevelID", _levelIndex.ToString());
        _infoElem.SetAttribute("LevelStar", _starNumber.ToString());

        _clueNode.AppendChild(_infoElem);
        _xmlDoc.AppendChild(_clueNode);
        _xmlDoc.Save(_url);

        StarLevel _starLevel = new StarLevel(_areaIndex, _levelIndex, _starNumber);
        // Add throws if the key already exists; OnStarMapHandle calls this only after finding no
        // such key.
        m_LevelStarDic.Add(index, _starLevel);
        m_CacheStar = 0;
    }

    public void CreateMapUnLockData(int _areaIndex , bool _isUnLock)
    {
        MapUnLock _mapUnLink = new MapUnLock(_areaIndex, _isUnLock);
        // Add throws for an area that is already present; OnMapUnLockHandle checks for it first.
        m_MapUnLockDic.Add(_areaIndex, _mapUnLink);

        string _url = PathManager.Getpath(xmlName.starUnLockInfo, PathEnum.PerpetualTXT);
        XmlDocument _xmlDoc = XMLManager.GetDocment(xmlName.starUnLockInfo, PathEnum.PerpetualTXT);
        XmlNode _clueNode = _xmlDoc.SelectSingleNode("root");
        XmlElement _infoElem = _xmlDoc.CreateElement("clue");

        _infoElem.SetAttribute("AreaID", _areaIndex.ToString());
        // true is stored as 1 and false as 0, which is the form LoadMapUnLockData expects.
        int num = 0;
        if (_isUnLock == false) {
            num = 0;
        }
        else if (_isUnLock == true) {
            num = 1;
        }
        _infoElem.SetAttribute("IsUnLock", num.ToString());

        _clueNode.AppendChild(_infoElem);
        _xmlDoc.AppendChild(_clueNode);
        _xmlDoc.Save(_url);
    }

    public void CreateFirstGameData()
    {
        string _url = PathManager.Getpath(xmlName.firstGame, PathEnum.PerpetualTXT);
        XmlDocument _xmlDoc = XMLManager.GetDocment(xmlName.firstGame, PathEnum.PerpetualTXT);
        XmlNode _clueNode = _xmlDoc.SelectSingleNode("root");
        XmlElement _infoElem = _xmlDoc.CreateElement("clue");

        // 0 marks a first game; SaveFirstGameData later turns it into 1.
        _infoElem.SetAttribute("FirstGame", "0");

        _clueNode.AppendChild(_infoElem);
        _xmlDoc.AppendChild(_clueNode);
        _xmlDoc.Save(_url);
    }
    #endregion

    #region 读取方法
    public void LoadLevelStarData()
    {
        XmlDocument _xmlDoc = XMLManager.GetDocment(xmlName.starMapInfo, PathEnum.PerpetualTXT);
        XmlNodeList _nodeList = _xmlDoc.FirstChild.ChildNodes;

        foreach(XmlElement _elem in _nodeList)
        {
            int _starLevelID = int.Parse(_elem.GetAttribute("StarLevelID"));
            int _levelID = int.Parse(_elem.GetAttribute("LevelID"));
            int _levelStar = int.Parse(_elem.GetAttribute("LevelStar"));
            int _id = _starLevelID * 10 + _levelID;

            StarLevel _starLevelMap = new StarLevel(_starLevelID, _levelID, _levelStar);
            // If the file holds a duplicate key, the first record is kept.
            if (!m_LevelStarDic.ContainsKey(_id))
                m_LevelStarDic.Add(_id, _starLevelMap);
        }
    }

    public void LoadMapUnLockData()
    {
        XmlDocument _xmlDoc = XMLManager.GetDocment(xmlName.starUnLockInfo, PathEnum.PerpetualTXT);
        XmlNodeList _nodeList = _xmlDoc.FirstChild.ChildNodes;

        foreach (XmlElement _elem in _nodeList)
        {
            int areaIndex = int.Parse(_elem.GetAttribute("AreaID"));
            // Only 1 counts as unlocked; any other number reads as locked.
            bool unLock = int.Parse(_elem.GetAttribute("IsUnLock")) == 1;

            MapUnLock _mapUnLock = new MapUnLock(areaIndex, unLock);
            if(!m_MapUnLockDic.ContainsKey(areaIndex))
                m_MapUnLockDic.Add(areaIndex, _mapUnLock);
        }
    }

    public void LoadFirstGameData()
    {
        string _url = PathManager.Getpath(xmlName.firstGame, PathEnum.PerpetualTXT);
        XmlDocument _xmlDoc = XMLManager.GetDocment(xmlName.firstGame, PathEnum.PerpetualTXT);
        XmlNode _clueNode = _xmlDoc.SelectSingleNode("root");
        XmlNodeList _nodeList = _clueNode.ChildNodes;

        // When there is no element yet, CreateFirstGameData writes one with FirstGame set to 0.
        if (_nodeList.Count == 0)
        {
            CreateFirstGameData();
        }
        foreach (XmlElement _elem in _nodeList)
        {
            // If several elements exist, the last one decides m_IsFirst and Consts.IS_FIRST_GAME.
            m_IsFirst = int.Parse(_elem.GetAttribute("FirstGame")) == 0;
            Consts.IS_FIRST_GAME = m_IsFirst;
        }
    }
    #endregion

    /// <summary>
    /// 根据关卡ID和区域ID查找数据
    /// </summary>
    public int GetLevelStarByIDID(int _areaIndex, int _levelIndex)
    {
        // Scans the records and compares their stored area and level fields; -1 means there is no
        // record.
        Dictionary<int, StarLevel>.Enumerator tor = m_LevelStarDic.GetEnumerator();
        while (tor.MoveNext()) {
            if (_areaIndex == tor.Current.Value.m_StarLevelID) {
                if (_levelIndex == tor.Current.Value.m_LevelID) {
                    return tor.Current.Value.m_StarNumber;
                }
            }
        }
        Debug.Log("关卡成就：此ID为空");
        return -1;
    }

    /// <summary>
    /// 根据区域ID获取星星数量
    /// </summary>
    public int GetAreaAllStarByID(int _index)
    {
        // Sums the stars of every level in the area; an area without records gives 0.
        int starNum = 0;
        Dictionary<int, StarLevel>.Enumerator tor = m_LevelStarDic.GetEnumerator();
        while (tor.MoveNext()) {
            if (_index == tor.Current.Value.m_StarLevelID) {
                starNum += tor.Current.Value.m_StarNumber;
            }
        }

        Debug.Log("区域星星数量：此ID为空");
        return starNum;
    }

    /// <summary>
    /// 按ID获得区域解锁状态
    /// </summary>
    public bool GetMapUnLockByID(int _index)
    {
        // Returns true for any area that has an entry, whatever its m_IsUnLock flag.
        Dictionary<int, MapUnLock>.Enumerator tor = m_MapUnLockDic.GetEnumerator();
        while (tor.MoveNext()) {
            if (_index == tor.Current.Key) {
                return true;
            }
        }
        return false;
    }
}

/// <summary>
/// One level's best star count; m_StarLevelID holds the area index.
/// </summary>
public class StarLevel
{
    public int m_StarLevelID;
    public int m_LevelID;
    public int m_StarNumber;

    public StarLevel(int _index, int _levelId, int _number)
    {
        m_StarLevelID = _index;
        m_LevelID = _levelId;
        m_StarNumber = _number;
    }
}

public class MapUnLock
{
    public int m_AreaID;
    public bool m_IsUnLock;
    public MapUnLock(int _Index, bool _isUnLock)
    {
        m_AreaID = _Index;
        m_IsUnLock = _isUnLock;
    }
}
