/*
 * Loads and creates the XML documents the game stores its data in, and resolves file paths through
 * PathManager.Getpath. GetDocment loads an existing file. CreateXml writes a new document that
 * holds only an empty root element, and it does not replace a file already on disk. xmlName holds
 * the strings passed in as the name argument; with PathEnum.PerpetualTXT, each becomes a .xml file
 * under persistent data.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using System;

public class XMLManager {

	public XMLManager()
    {

    }
    public static XmlDocument GetDocment(string name,PathEnum pathEnum)
    {
        LogWrapper.LogInfo(PathManager.Getpath(name, pathEnum));
        // A missing file is only logged. The Load call below still runs, and XmlDocument.Load
        // throws for a path that does not exist.
        bool result = File.Exists(PathManager.Getpath(name, pathEnum));
        if (!result)
        {
            LogWrapper.LogInfo("xmlmanager GetDocment error "+name+pathEnum);
        }
        XmlDocument doc = new XmlDocument();
        doc.Load(PathManager.Getpath(name, pathEnum));
        return doc;
    }
    /// <summary>
    /// 创建XML并填充
    /// </summary>
    /// <param name="name">xml名称</param>
    /// <param name="pathEnum"></param>
    /// <returns></returns>
    public static bool CreateXml(string name,PathEnum pathEnum)
    {
        try
        {
            string path = PathManager.Getpath(name, pathEnum);
            // Returning false here means stored data is never overwritten by a document with only
            // an empty root.
            if (File.Exists(path))
            {
                LogWrapper.LogInfo("xmlmanager createxml"+name+pathEnum);
                return false;
            }
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement root = xmlDoc.CreateElement("root");
            xmlDoc.AppendChild(root);
           
            xmlDoc.Save(path);
            return true;
        }
        catch (Exception e)
        {
            // Any exception while building the path or saving is logged by its message and
            // reported as false instead of being thrown.
            LogWrapper.LogInfo(e.Message);
            return false;
        }

    }

   
}
/// <summary>
/// xml 名称
/// </summary>
public class xmlName
{
    public static string soundData = "soundData";
    public static string personalGameInfo = "personalGameInfo";
    public static string personalAchievementInfo = "personalAchievementInfo";
    public static string starMapInfo = "starMapInfo";
    public static string starUnLockInfo = "starUnLockInfo";
    public static string firstGame = "firstGame";
    public static string UnLockIllimited = "UnlockIllimited";
    public static string GarbageImageUnLock = "GarbageImageUnLock";
    public static string playerInfoData = "playerInfoData";
    public static string playerIconData = "playerIconData";
    public static string getAchieveGameData = "GetAchieveGameData";
    public static string m_MapInfo = "MapInfo";
    public static string levelMenuInfo = "LevelMenuInfo";
    public static string achievementDate = "AchievementDate";
    public static string playerAni = "playerAni";
    public static string g2_levlData = "g2_levelData";
    public static string g2_npcAnim = "g2_npcAnim";
    public static string g3_CarAni = "g3_CarAni";
    public static string g4_playerAni = "g4_NpcAnim";
}
