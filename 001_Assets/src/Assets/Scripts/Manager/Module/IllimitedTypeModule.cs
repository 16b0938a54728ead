/*
 * Tracks which required levels the player has finished, and unlocks the unlimited mode once enough
 * of them are recorded. The required pairs of area and level come from the bundled
 * txt/UnlockillimitedLevel resource; finished pairs are kept in a persistent XML file and loaded
 * at start. Both dictionaries use areaId * 10 + levelId as their key. At runtime,
 * Event_UnLockIllimited messages carrying an UnlockLevelOnce reach OnUnLockLevelHandle. That
 * handler records the pair only if it is required and not yet recorded, then checks the unlock
 * condition again.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// 无限开启
/// </summary>
public class IllimitedTypeModule : GameModule
{

    /// <summary>
    /// Set to true once the recorded count reaches the required count; this class never sets it
    /// back to false.
    /// </summary>
    public bool m_IsUnLockIllimited;

    // 已解锁关卡记录
    private Dictionary<int, UnlockLevelOnce> m_UnlockLevelDic = new Dictionary<int, UnlockLevelOnce>();
    //  存储需要解锁关卡数
    private Dictionary<int, UnlockIllimitedLevelOnce> m_UnlockIllimitedLevelDic = new Dictionary<int, UnlockIllimitedLevelOnce>();

    public override void InitEvent()
    {
       
    }

    public override void LoadConfig()
    {
        // Clearing first lets LoadConfig run again without duplicate keys making Dictionary.Add
        // throw. The required list must load before the recorded one, because LoadUnlockLevelData
        // ends by comparing the two counts.
        ClearData();
        LoadUnlockIllimitedLevelData();
        LoadUnlockLevelData();
        MessageManager.instance.Register(MessageID.Event_UnLockIllimited, OnUnLockLevelHandle);
    }

    public void ClearData()
    {
        m_UnlockLevelDic.Clear();
        m_UnlockIllimitedLevelDic.Clear();
    }

    public void LoadUnlockIllimitedLevelData()
    {
        UnityEngine.TextAsset _textAsset = UnityEngine.Resources.Load<UnityEngine.TextAsset>("txt/UnlockillimitedLevel");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(new System.IO.StringReader(_textAsset.text));
        XmlNodeList nodeList = xmlDoc.FirstChild.ChildNodes;

        foreach (XmlElement elem in nodeList)
        {
            int _areaId = int.Parse(elem.GetAttribute("AreaId"));
            int _levelID = int.Parse(elem.GetAttribute("LevelID"));
            int _overTimes = int.Parse(elem.GetAttribute("OverTimes"));

            UnlockIllimitedLevelOnce _unlockLevel = new UnlockIllimitedLevelOnce(_areaId, _levelID, _overTimes);
            // The key stays unique only while LevelID is below 10. For example, area 2, level 3
            // gives 23, which area 1, level 13 would also give, and Add would then throw.
            m_UnlockIllimitedLevelDic.Add(_areaId * 10 + _levelID , _unlockLevel);
        }
    }

    public void OnUnLockLevelHandle(object o)
    {
        // Any payload other than an UnlockLevelOnce throws InvalidCastException.
        UnlockLevelOnce unlockLevel = (UnlockLevelOnce)o;
        int index = unlockLevel.m_AreaID * 10 + unlockLevel.m_LevelID;
       
        if (m_UnlockLevelDic.ContainsKey(index)) {
            return;
        }          

        // Only pairs listed in the required resource get recorded; any other pair is dropped
        // without notice.
        Dictionary<int, UnlockIllimitedLevelOnce>.Enumerator tor = m_UnlockIllimitedLevelDic.GetEnumerator();
        while (tor.MoveNext())
        {
            if(unlockLevel.m_AreaID == tor.Current.Value.m_AreaID)
            {
                if(unlockLevel.m_LevelID == tor.Current.Value.m_LevelID)
                {
                    CreateUnLockLevelData(unlockLevel.m_AreaID, unlockLevel.m_LevelID);
                }
            }
        }
    }

    public void CreateUnLockLevelData(int _areaIndex, int _levelIndex)
    {
        // Appends the pair under the root element and saves the file, then mirrors the pair in
        // memory. Calling this for a pair that is already recorded makes the final Add throw after
        // the file has been written.
        string _url = PathManager.Getpath(xmlName.UnLockIllimited, PathEnum.PerpetualTXT);
        XmlDocument _xmlDoc = XMLManager.GetDocment(xmlName.UnLockIllimited, PathEnum.PerpetualTXT);
        XmlNode _clueNode = _xmlDoc.SelectSingleNode("root");
        XmlElement _infoElem = _xmlDoc.CreateElement("UnlockIllimitedLevel");
        _infoElem.SetAttribute("AreaId", _areaIndex.ToString());
        _infoElem.SetAttribute("LevelID", _levelIndex.ToString());

        _clueNode.AppendChild(_infoElem);
        _xmlDoc.AppendChild(_clueNode);
        _xmlDoc.Save(_url);

        int index = _areaIndex * 10 + _levelIndex;
        UnlockLevelOnce _unLockLevel = new UnlockLevelOnce(_areaIndex, _levelIndex);
        m_UnlockLevelDic.Add(index, _unLockLevel);
        UnLockIllimitedType();
    }

    public void LoadUnlockLevelData()
    {
        XmlDocument xmlDoc = XMLManager.GetDocment(xmlName.UnLockIllimited, PathEnum.PerpetualTXT);
        XmlNodeList nodeList = xmlDoc.FirstChild.ChildNodes;

        foreach (XmlElement elem in nodeList)
        {
            int _areaId = int.Parse(elem.GetAttribute("AreaId"));
            int _levelID = int.Parse(elem.GetAttribute("LevelID"));
            int _index = _areaId * 10 + _levelID;

            UnlockLevelOnce _unlockLevel = new UnlockLevelOnce(_areaId, _levelID);
            m_UnlockLevelDic.Add(_index, _unlockLevel);
        }
        // Checking at load time unlocks the mode for saves that already meet the condition, and it
        // calls the achievement handler again on each load.
        UnLockIllimitedType();
    }

    /// <summary>
    /// 达到解锁条件
    /// </summary>
    public void UnLockIllimitedType()
    {
        // Compares counts only. For example, 5 required and 5 recorded unlocks the mode. An empty
        // required list unlocks at once, since 0 >= 0.
        if(m_UnlockLevelDic.Count >= m_UnlockIllimitedLevelDic.Count)
        {
            //解锁无限模式 成就触发
            m_IsUnLockIllimited = true;
            AchievementModule _moudle = GameModuleManager.getInstance().GetModule<AchievementModule>();
            _moudle.OnAchievementHandle(1002,1);         
        }
    }
}

/// <summary>
/// One required pair from the resource; m_OverTimes holds its OverTimes attribute.
/// </summary>
public class UnlockIllimitedLevelOnce
{
    public int m_AreaID;
    public int m_LevelID;
    public int m_OverTimes;

    public UnlockIllimitedLevelOnce(int _areaIndex , int _levelIndex , int _times)
    {
        m_AreaID = _areaIndex;
        m_LevelID = _levelIndex;
        m_OverTimes = _times;
    }
}

/// <summary>
/// One finished pair, used both as the message payload and as the recorded entry.
/// </summary>
public class UnlockLevelOnce
{
    public int m_AreaID;
    public int m_LevelID;

    public UnlockLevelOnce(int _areaIndex, int _levelIndex)
    {
        m_AreaID = _areaIndex;
        m_LevelID = _levelIndex;
    }
}
