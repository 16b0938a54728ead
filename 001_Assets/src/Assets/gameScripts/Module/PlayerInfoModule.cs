/*
 * Keeps the player's account and chosen head icon. LoadConfig first reads the icon list (ID to
 * sprite name) from a config text asset, then reads the save, where the icon defaults to the first
 * listed id. SetPlayerAccountInfo and SetHeadIcon change the in-memory state, and each rewrites
 * the whole save file. The account password is stored as a salted PBKDF2 hash. GetHeadIconDataById
 * loads the sprite for an id on each call.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using UnityEngine;

/// <summary>
/// 玩家信息
/// </summary>
public class PlayerInfoData
{
    public int m_headIconId;
}

/// <summary>
/// 头像
/// </summary>
public class HeadIconData
{
    public int m_id;
    public Sprite m_headIconSprite;
}

/// <summary>
/// 玩家信息模块：账号和头像，保存在 playerInfoData.xml；头像列表配置 txt/playerIconData
/// </summary>
public class PlayerInfoModule : GameModule
{
    /// <summary>
    /// 账号信息
    /// </summary>
    public class PlayerAccoutInfo
    {
        public string m_account;
        /// <summary>
        /// Holds the password as given until SetPlayerAccountInfo replaces it with the stored
        /// "salt:hash" text; an account read from the save already holds that text.
        /// </summary>
        public string m_password;
    }

    //还没有注册时需要显示注册界面
    public bool m_isNeedShowSignIn;
    /// <summary>
    /// Null means no account; the save then writes empty Account and Password attributes.
    /// </summary>
    private PlayerAccoutInfo m_accountInfo;
    private PlayerInfoData m_playerInfoData;
    //头像ID和图片路径
    private Dictionary<int, string> m_headIconDic = new Dictionary<int, string>();

    public override void InitEvent()
    {
    }

    public override void LoadConfig()
    {
        LoadHeadIconData();
        LoadPlayerInfoData();
    }

    public PlayerInfoData GetPlayerInfoData()
    {
        return m_playerInfoData;
    }

    /// <summary>
    /// Returns the module's own dictionary, so a caller that changes it changes the icon list.
    /// </summary>
    public Dictionary<int, string> GetAllHeadIcon()
    {
        return m_headIconDic;
    }

    public HeadIconData GetHeadIconDataById(int id)
    {
        // An unknown id gives null; a known one builds a new HeadIconData and loads its sprite on
        // every call.
        if (!m_headIconDic.ContainsKey(id))
        {
            return null;
        }
        HeadIconData data = new HeadIconData();
        data.m_id = id;
        data.m_headIconSprite = ResourceManager.Load<Sprite>(m_headIconDic[id], PathEnum.playerIconData);
        return data;
    }

    public void SetPlayerAccountInfo(PlayerAccoutInfo info)
    {
        //密码只保存加盐哈希: 盐:哈希
        byte[] salt = RandomNumberGenerator.GetBytes(16);
        // Random 16-byte salt, 100000 PBKDF2-SHA256 rounds and a 32-byte key, both Base64 and
        // joined by a colon. The caller's info object is changed in place, so it too now holds
        // this text.
        info.m_password = System.Convert.ToBase64String(salt) + ":" + System.Convert.ToBase64String(Rfc2898DeriveBytes.Pbkdf2(info.m_password, salt, 100000, HashAlgorithmName.SHA256, 32));
        m_accountInfo = info;
        SavePlayerInfoData();
    }

    public void SetHeadIcon(int id)
    {
        // The id is not checked against the icon list.
        m_playerInfoData.m_headIconId = id;
        SavePlayerInfoData();
    }

    private void LoadHeadIconData()
    {
        // Cleared first so a reload does not throw on Add for ids already present; Add still
        // throws on an id repeated in the file, and int.Parse throws on a missing or non-numeric
        // ID.
        m_headIconDic.Clear();
        TextAsset asset = ResourceManager.Load<TextAsset>(xmlName.playerIconData, PathEnum.configureTXT);
        XmlDocument doc = new XmlDocument();
        doc.Load(new StringReader(asset.text));
        foreach (XmlElement elem in doc.FirstChild.ChildNodes)
        {
            m_headIconDic.Add(int.Parse(elem.GetAttribute("ID")), elem.GetAttribute("Icon"));
        }
    }

    /// <summary>
    /// 读取存档，没有时默认第一个头像
    /// </summary>
    private void LoadPlayerInfoData()
    {
        m_accountInfo = null;
        m_playerInfoData = new PlayerInfoData();
        // Takes the first key the dictionary enumerates and stops; with an empty icon list the id
        // stays 0. LoadHeadIconData must run first, as LoadConfig orders it.
        foreach (int id in m_headIconDic.Keys)
        {
            m_playerInfoData.m_headIconId = id;
            break;
        }
        XmlDocument xmlDoc = XMLManager.GetDocment(xmlName.playerInfoData, PathEnum.PerpetualTXT);
        // Each element overwrites the icon id, so the last one wins; a missing HeadIconId
        // attribute reads as an empty string and int.Parse throws.
        foreach (XmlElement elem in xmlDoc.FirstChild.ChildNodes)
        {
            m_playerInfoData.m_headIconId = int.Parse(elem.GetAttribute("HeadIconId"));
            // An empty Account attribute, as SavePlayerInfoData writes when there is no account,
            // leaves m_accountInfo null.
            if (elem.GetAttribute("Account").Length > 0)
            {
                m_accountInfo = new PlayerAccoutInfo();
                m_accountInfo.m_account = elem.GetAttribute("Account");
                m_accountInfo.m_password = elem.GetAttribute("Password");
            }
        }
        // Set only here; SetPlayerAccountInfo leaves it as it is.
        m_isNeedShowSignIn = m_accountInfo == null;
    }

    private void SavePlayerInfoData()
    {
        string url = PathManager.Getpath(xmlName.playerInfoData, PathEnum.PerpetualTXT);
        XmlDocument xmlDoc = XMLManager.GetDocment(xmlName.playerInfoData, PathEnum.PerpetualTXT);
        XmlNode root = xmlDoc.FirstChild;
        // All old content of the root goes, so after a save the file holds exactly one PlayerInfo
        // element.
        root.RemoveAll();
        XmlElement elem = xmlDoc.CreateElement("PlayerInfo");
        elem.SetAttribute("Account", m_accountInfo != null ? m_accountInfo.m_account : string.Empty);
        elem.SetAttribute("Password", m_accountInfo != null ? m_accountInfo.m_password : string.Empty);
        elem.SetAttribute("HeadIconId", m_playerInfoData.m_headIconId.ToString());
        root.AppendChild(elem);
        xmlDoc.Save(url);
    }
}
