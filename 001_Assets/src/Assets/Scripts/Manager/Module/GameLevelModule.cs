/*
 * Loads level definitions and fail-board texts from bundled XML, and the player's saved per-level
 * records from a persistent XML file. It then merges saved high scores and fire icons into the
 * level entries. Callers select a level through SetCurrentLevelInfo or SetCurrentGameInfo, and
 * most other members read currentLevelInfo, so they throw if no level is selected. ChangeData
 * records a finished run: it raises the high score when it is beaten, stores the reached level in
 * memory and on disk, and reports new high scores through TakingDataManage. Saved records for
 * levels not seen before are created on first use, both in memory and as a new LevelInfo element
 * in the persistent file.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;


public class GameLevelModule : GameModule
{
    /// <summary>
    /// Set to true by ChangeData when a run beats the stored high score; nothing in this class sets
    /// it back to false.
    /// </summary>
    public bool m_isGetNewHighScore;
    /// <summary>
    /// The score that set the latest record; it is written only in the same branch that sets
    /// m_isGetNewHighScore.
    /// </summary>
    public int m_newHighScore;
    private LevelMenuInfo currentLevelInfo;
    private GameLevelInfo currentGameInfo;
    /// <summary>
    /// Level definitions keyed by LevelID, filled by LoadGameLevelXml. Its entries also carry the
    /// player's highScore, fireIcon and maxLevel, copied in by AttachInfo and ChangeData.
    /// </summary>
    private Dictionary<int, LevelMenuInfo> levelMenuInfoList = new Dictionary<int, LevelMenuInfo>();
    /// <summary>
    /// Player progress keyed by LevelID, mirrored in the persistent personalGameInfo XML file.
    /// </summary>
    private Dictionary<int, PersonalLevelInfo> personalLevelInfoList = new Dictionary<int, PersonalLevelInfo>();
    /// <summary>
    /// Fail-board text per LevelID, read from the bundled txt/FailBoardInfo resource.
    /// </summary>
    private Dictionary<int, FailBoardInfo> FailBoardList = new Dictionary<int, FailBoardInfo>();

    private DifficultInfo m_DifficultInfo;
    private int m_DifficultID;
    /// <summary>
    /// Kept together with m_DifficultID so that setNextLevelInfo can look up the next difficulty of
    /// the same level type.
    /// </summary>
    private LevelType currentLevelType;

    public override void LoadConfig()
    {
        // Order matters: AttachInfo copies values from personalLevelInfoList into
        // levelMenuInfoList, so both must be filled first. A duplicate LevelID in any of these
        // files makes Dictionary.Add throw.
        LoadGameLevelXml();
        LoadPresistentXml();
        LoadFailBoardInfo();
        AttachInfo();
    }

    public LevelMenuInfo GetCurrentLevelData {
        get { return currentLevelInfo; }
    }

    public string getCurrentLevelInfo()
    {
        // Throws if no level is selected (currentLevelInfo is null) or if the fail-board file has
        // no entry for the level's ID.
        return FailBoardList[currentLevelInfo.levelID].info;
    }

    public GameLevelInfo getCurrentGameInfo()
    {
        return currentGameInfo;
    }

    public DifficultInfo GetDifficultInfo()
    {
        return m_DifficultInfo;
    }

    private void LoadFailBoardInfo()
    {
        TextAsset _textAsset = Resources.Load<TextAsset>("txt/FailBoardInfo");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(new System.IO.StringReader(_textAsset.text));
        // Each child of the document's first node is read as one entry. A missing LevelID
        // attribute yields an empty string, and int.Parse then throws.
        XmlNodeList nodeList = xmlDoc.FirstChild.ChildNodes;
        foreach (XmlElement elem in nodeList)
        {
            FailBoardInfo info = new FailBoardInfo();
            info.levelID = int.Parse(elem.GetAttribute("LevelID"));
            info.info = elem.GetAttribute("Info");
            FailBoardList.Add(info.levelID, info);
        }
    }

    private void AttachInfo()
    {
        // Levels without a saved record keep the defaults of a new LevelMenuInfo: highScore 0 and
        // a null fireIcon.
        foreach (var item in levelMenuInfoList.Values)
        {
            if (personalLevelInfoList.ContainsKey(item.levelID))
            {
                item.highScore = personalLevelInfoList[item.levelID].highScore;
                item.fireIcon = personalLevelInfoList[item.levelID].fireIcon;
            }
        }

    }

    public void ClearCurrentInfo()
    {
        // Only the level selection is cleared; currentGameInfo and the difficulty fields keep
        // their values.
        currentLevelInfo = null;
    }

    public int getCurrentDifficult()
    {
        // -1 means that no level is selected.
        if (currentLevelInfo == null) return -1;
        return currentLevelInfo.difficulty;
    }

    public Dictionary<int, LevelMenuInfo> getLevelMenu()
    {
        return levelMenuInfoList;
    }

    /// <summary>
    /// Sets the current level info.
    /// </summary>
    /// <param name="levelID">Level ID.</param>
    public void SetCurrentLevelInfo(int levelID)
    {
        // An unknown ID is ignored, so the previous selection stays in place.
        if (levelMenuInfoList.ContainsKey(levelID))
        {
            currentLevelInfo = levelMenuInfoList[levelID];
        }
    }

    public void SetCurrentGameInfo(int _difficultId,DifficultInfo _difficultInfo, GameLevelInfo gameInfo, int levelID, LevelType levelType)
    {
        // All five values are stored only for a known levelID; for any other ID nothing changes,
        // including the game info.
        if (levelMenuInfoList.ContainsKey(levelID))
        {
            currentLevelInfo = levelMenuInfoList[levelID];
            currentGameInfo = gameInfo;
            m_DifficultInfo = _difficultInfo;
            m_DifficultID = _difficultId;
            currentLevelType = levelType;
        }
    }

    public void setNextLevelInfo()
    {
        // Needs a selected level; a null currentLevelInfo throws here.
        if (levelMenuInfoList.ContainsKey(currentLevelInfo.levelID))
        {
            // Asks DifficultModule for the entry one step above the stored difficulty ID. For
            // example, a stored ID of 2 asks for ID 3 of the same level type.
            m_DifficultInfo = GetModule<DifficultModule>().GetDifficultInfoByTypeID(currentLevelType, m_DifficultID + 1);
            
            // The active scene is reloaded when either the current game info or the next
            // difficulty exists; control goes back to the main scene only when both are null.
            if (currentGameInfo != null|| m_DifficultInfo != null)
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            else
                SceneManager.LoadScene("main");
        }
    }


    public void ChangeData(int totalScore, int maxLevel)
    {
        // Requires a selected level. For a level with no saved record, this call also creates one
        // in memory and in the persistent file.
        PersonalLevelInfo personalInfo = GetPersonalLevelInfo(currentLevelInfo.levelID);
        // Only a strictly greater score counts. For example, a stored 1200 and a total of 1200
        // leave the flag and the event untouched.
        if (personalInfo.highScore < totalScore)
        {
            personalInfo.highScore = totalScore;
			m_isGetNewHighScore = true;
			Dictionary<string, object> highData = new Dictionary<string, object >();
			// The event name and its single data key are both built from the active scene's name,
			// and the value is the new high score as a string.
			highData.Add ("GameHighScore_" + SceneManager.GetActiveScene().name, personalInfo.highScore.ToString());
			TakingDataManage.OnEvent ("GameHighScore_" + SceneManager.GetActiveScene().name , highData);

			m_newHighScore = totalScore;
        }

        // maxLevel is overwritten on every call, even when the new value is lower than the stored
        // one.
        personalInfo.maxLevel = maxLevel;

		// Keeps the level entry in step with the record, because AttachInfo copied values only at
		// load time.
		levelMenuInfoList [personalInfo.levelID].highScore = personalInfo.highScore;
		levelMenuInfoList [personalInfo.levelID].maxLevel = personalInfo.maxLevel;

        string path = PathManager.Getpath(xmlName.personalGameInfo, PathEnum.PerpetualTXT);
        XmlDocument xmlDoc = XMLManager.GetDocment(xmlName.personalGameInfo, PathEnum.PerpetualTXT);
        XmlNodeList nodeList = xmlDoc.FirstChild.ChildNodes;

        // Only the element whose LevelID matches is rewritten; the whole document is then saved
        // back to the persistent path.
        foreach (XmlElement elem in nodeList)
        {
            int levelID = int.Parse(elem.GetAttribute("LevelID"));
            if (levelID == personalInfo.levelID)
            {
                elem.SetAttribute("HighScore", personalInfo.highScore.ToString());
                elem.SetAttribute("FireIcon", personalInfo.fireIcon);
                elem.SetAttribute("MaxLevel", personalInfo.maxLevel.ToString());
            }
        }
        xmlDoc.Save(path);
    }
    /// <summary>
    /// Gets the level info.
    /// </summary>
    /// <returns>The level info.</returns>
    private PersonalLevelInfo GetPersonalLevelInfo(int levelID)
    {
        // Unlike GetLevelInfo, the in-memory record created here keeps maxLevel at its default of
        // 0, while the file entry gets MaxLevel 1; ChangeData sets maxLevel right after this call.
        if (!personalLevelInfoList.ContainsKey(levelID))
        {
            PersonalLevelInfo levelInfo = new PersonalLevelInfo();
            levelInfo.levelID = levelID;
            personalLevelInfoList.Add(levelInfo.levelID, levelInfo);
            CreateNewPersonalInfo(levelID);
        }
        return personalLevelInfoList[levelID];
    }

    /// <summary>
    /// 可以不传参，必须在已经初始化当前关卡为前提
    /// </summary>
    public PersonalLevelInfo GetLevelInfo()
    {
        // Requires a selected level, because a null currentLevelInfo throws. A new record starts
        // at maxLevel 1, matching the MaxLevel written to the file.
        if (!personalLevelInfoList.ContainsKey(currentLevelInfo.levelID))
        {
            PersonalLevelInfo levelInfo = new PersonalLevelInfo();
            levelInfo.levelID = currentLevelInfo.levelID;
            levelInfo.maxLevel = 1;
            personalLevelInfoList.Add(levelInfo.levelID, levelInfo);
            CreateNewPersonalInfo(currentLevelInfo.levelID);
        }

        return personalLevelInfoList[currentLevelInfo.levelID];
    }

    /// <summary>
    /// Works like the parameterless overload but for any ID, so no level needs to be selected.
    /// </summary>
    public PersonalLevelInfo GetLevelInfo(int levelID)
    {
        if (!personalLevelInfoList.ContainsKey(levelID))
        {
            PersonalLevelInfo levelInfo = new PersonalLevelInfo();
            levelInfo.levelID = levelID;
            levelInfo.maxLevel = 1;
            personalLevelInfoList.Add(levelInfo.levelID, levelInfo);
            CreateNewPersonalInfo(levelID);
        }

        return personalLevelInfoList[levelID];
    }

    /// <summary>
    /// 当以前没有记录该关卡时新建
    /// </summary>
    private void CreateNewPersonalInfo(int levelID)
    {
        string url = PathManager.Getpath(xmlName.personalGameInfo, PathEnum.PerpetualTXT);
        XmlDocument xmlDoc = XMLManager.GetDocment(xmlName.personalGameInfo, PathEnum.PerpetualTXT);
        XmlNode clueNode = xmlDoc.FirstChild;
        XmlNodeList nodeList = xmlDoc.FirstChild.ChildNodes;
        // The new entry holds zeroed defaults and is appended under the document's first node,
        // which is the node LoadPresistentXml iterates.
        XmlElement infoElem = xmlDoc.CreateElement("LevelInfo");
        infoElem.SetAttribute("LevelID", levelID.ToString());
        infoElem.SetAttribute("HighScore", "0");
        infoElem.SetAttribute("FireIcon", string.Empty);
        infoElem.SetAttribute("Unlock", "false");
        infoElem.SetAttribute("MaxLevel", "1");

        clueNode.AppendChild(infoElem);
        xmlDoc.AppendChild(clueNode);
        xmlDoc.Save(url);
    }

    private void LoadPresistentXml()
    {
        XmlDocument xmlDoc = XMLManager.GetDocment(xmlName.personalGameInfo, PathEnum.PerpetualTXT);
        XmlNodeList nodeList = xmlDoc.FirstChild.ChildNodes;

        foreach (XmlElement elem in nodeList)
        {
            PersonalLevelInfo levelInfo = new PersonalLevelInfo();
            levelInfo.levelID = int.Parse(elem.GetAttribute("LevelID"));
            // HighScore is parsed as a float and MaxLevel as an int. The Unlock attribute is not
            // read, so isUnlock stays false.
            levelInfo.highScore = float.Parse(elem.GetAttribute("HighScore"));
            levelInfo.fireIcon = elem.GetAttribute("FireIcon");
            levelInfo.maxLevel = int.Parse(elem.GetAttribute("MaxLevel"));
            personalLevelInfoList.Add(levelInfo.levelID, levelInfo);
        }
    }

    private void LoadGameLevelXml()
    {
        TextAsset txtAsset = ResourceManager.Load<TextAsset>(xmlName.levelMenuInfo, PathEnum.configureTXT);
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(new System.IO.StringReader(txtAsset.text));

        XmlNodeList nodeList = xmlDoc.FirstChild.ChildNodes;

        foreach (XmlElement elem in nodeList)
        {
            LevelMenuInfo levelMenuInfo = new LevelMenuInfo();
            levelMenuInfo.levelID = int.Parse(elem.GetAttribute("LevelID"));
            levelMenuInfo.levelName = elem.GetAttribute("LevelName");
            levelMenuInfo.sceneName = elem.GetAttribute("LevelSceneName");
            levelMenuInfo.GameIcon = elem.GetAttribute("GameIcon");
            levelMenuInfo.GameBackGround = elem.GetAttribute("GameBackGround");
            levelMenuInfo.vipIcon = bool.Parse(elem.GetAttribute("VipIcon"));
            // PictureIcon is a semicolon-separated list: "a;b" yields two icons, and ";" yields
            // two empty strings.
            string[] temp = elem.GetAttribute("PictureIcon").Split(';');
            levelMenuInfo.pictureIconList.AddRange(temp);
            levelMenuInfo.gameInfo = elem.GetAttribute("GameInfo");
            levelMenuInfo.difficulty = int.Parse(elem.GetAttribute("Difficulty"));
            // LevelType is kept as an int here; SetCurrentGameInfo receives the LevelType enum
            // separately.
            levelMenuInfo.m_LevelType = int.Parse(elem.GetAttribute("LevelType"));
            levelMenuInfoList.Add(levelMenuInfo.levelID, levelMenuInfo);
        }
    }


    /// <summary>
    /// Writes a one-entry template under a root element directly into the project's Resources/txt
    /// folder, with the path built from Application.dataPath.
    /// </summary>
    private void CreateGameLevelXml()
    {
        string url = Application.dataPath + "/Resources/txt/LevelMenuInfo.xml";
        XmlDocument xmlDoc = new XmlDocument();
        XmlElement rootElem = xmlDoc.CreateElement("root");
        XmlElement infoElem = xmlDoc.CreateElement("LevelInfo");

        infoElem.SetAttribute("LevelID", "10001");
        infoElem.SetAttribute("LevelName", string.Empty);
        infoElem.SetAttribute("LevelSceneName", "Level_01");
        infoElem.SetAttribute("GameIcon", string.Empty);
        infoElem.SetAttribute("GameBackGround", string.Empty);
        infoElem.SetAttribute("VipIcon", "true");
        infoElem.SetAttribute("PictureIcon", ";");
        infoElem.SetAttribute("GameInfo", string.Empty);
        infoElem.SetAttribute("Difficulty", "0");

        rootElem.AppendChild(infoElem);
        xmlDoc.AppendChild(rootElem);
        xmlDoc.Save(url);
    }

    public override void InitEvent()
    {
    }

    /// <summary>
    /// 根据Level数里的ID来查找数据
    /// </summary>
    public LevelMenuInfo GetLevelMenuInfoByID(int levelID)
    {
        // Scans the keys one by one; an unknown ID logs a message and returns null.
        Dictionary<int, LevelMenuInfo>.Enumerator tor = levelMenuInfoList.GetEnumerator();
        while (tor.MoveNext())
        {
            if (levelID == tor.Current.Key)
            {
                return tor.Current.Value;
            }
        }

        Debug.Log("此ID为空");
        return null;
    }
}

/// <summary>
/// One saved progress record per level, as held in personalLevelInfoList.
/// </summary>
public class PersonalLevelInfo
{
    public int levelID;
    public float highScore;
    public string fireIcon;
    public bool isUnlock;
    public int maxLevel;
}

/// <summary>
/// A level definition from configuration, plus the player's highScore, fireIcon and maxLevel merged
/// in at runtime.
/// </summary>
public class LevelMenuInfo
{
    public int levelID;
    public string levelName;
    public string sceneName;
    public float highScore;
    public string fireIcon;
    public string GameIcon;
    public string GameBackGround;
    public bool vipIcon;
    public List<string> pictureIconList = new List<string>();
    public string gameInfo;
    public int difficulty;
    public int maxLevel;
	public int m_LevelType;
}
