/*
 * Tracks achievement progress against a static table read from the AchievementDate text asset and
 * a per-player XML record file obtained through XMLManager and PathManager. LoadConfig loads the
 * static table first and the player records second, into two dictionaries keyed by achievement id.
 * OnAchievementHandle is the write path. It creates a missing player record and adds progress.
 * Once the static count is reached, it unlocks the achievement, shows a popup and sends an
 * analytics event, and it saves the record back to the file. The save and create paths find the
 * record list through an element named "root".
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// 成就系统，记录了游戏内的所有成就信息
/// </summary>
public class AchievementModule : GameModule
{
    /// <summary>
    /// 静态成就表
    /// </summary>
    private Dictionary<int, AchievementInfo> m_gameAchievementDic = new Dictionary<int, AchievementInfo>();

    /// <summary>
    /// 用来保存成就的解锁状态和完成度
    /// </summary>
    private Dictionary<int, PersonalAchievementInfo> m_personalAchievementDic = new Dictionary<int, PersonalAchievementInfo>();
    public AchievementModule()
	{

	}

	public override void InitEvent ()
	{
		
	}

	public override void LoadConfig ()
	{
        LoadGameAchieveXml();
        LoadPersonalAchieveXml();
    }

    /// <summary>
    /// 判断成就是否解锁
    /// </summary>
    public bool CheckAchievementIsUnlock(int id)
    {
        bool result = false;
        // An id with no player record counts as locked.
        if (m_personalAchievementDic.ContainsKey(id)&&m_personalAchievementDic[id].m_isUnlock)
        {
            result = true;
        }
        return result;
    }

    public PersonalAchievementInfo GetPersonalAchievementInfoByID(int id)
    {
        if (m_personalAchievementDic.ContainsKey(id))
        {
            return m_personalAchievementDic[id];
        }
        // An unknown id returns null after logging.
        Debug.Log("成就：此ID为空");
        return null;
    }

    public Dictionary<int, PersonalAchievementInfo> getPersonalDic()
    {
        // Returns the live dictionary, so changes made by callers alter this module's state.
        return m_personalAchievementDic;
    }

    public Dictionary<int, AchievementInfo> getAchievementDic()
    {
        return m_gameAchievementDic;
    }

    /// <summary>
    /// 处理成就数据
    /// </summary>
    public void OnAchievementHandle(int archid, int count)
    {
        if (!m_personalAchievementDic.ContainsKey(archid))
        {
            // Adds the record in memory and writes a zeroed clue to the file, so the lookup below
            // finds it.
            CreatePersonalData(archid);
        }
        PersonalAchievementInfo pai = m_personalAchievementDic[archid];
        if (pai.m_isUnlock)
        {
            // An achievement that is already unlocked stops here, so its count and file entry no
            // longer change.
            return;
        }
        pai.m_count = pai.m_count + count;
        // The threshold comes from the static table, so the id must exist there or the indexer
        // throws. Example: threshold 5, stored 3 and count 2 give 5, which unlocks.
        if (pai.m_count >= m_gameAchievementDic[archid].m_count)
        {
            pai.m_isUnlock = true;
            CreateArchMoveWindow(m_gameAchievementDic[archid].m_name, m_gameAchievementDic[archid].m_icon);
            pai.SetGetArchDate();

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("GetAchieve", archid.ToString());
            // Reports the unlocked id as a parameter of the GetAchieve event.
            TakingDataManage.OnEvent("GetAchieve", parameters);
        }
        // The record is saved on every call that reaches this point, whether or not the
        // achievement unlocked.
        SavePersonalAchieveXml(pai);
    }

    /// <summary>
    /// 记录成就数据
    /// </summary>
    private void SavePersonalAchieveXml(PersonalAchievementInfo cP)
    {
        string xmlPath = PathManager.Getpath(xmlName.personalAchievementInfo, PathEnum.PerpetualTXT);
        XmlDocument doc = XMLManager.GetDocment(xmlName.personalAchievementInfo, PathEnum.PerpetualTXT);
        XmlNode rootNode = doc.SelectSingleNode("root");
        XmlNodeList clueList = rootNode.ChildNodes;
        foreach (XmlElement clueNode in clueList)
        {
            // Matched by comparing the id attribute text with m_id as a string, so "07" would not
            // match 7.
            if (clueNode.GetAttribute("id") == cP.m_id.ToString())
            {
                clueNode.SetAttribute("count", cP.m_count.ToString());
                // The date fields and the unlock flag are written only once the achievement is
                // unlocked; before that only count changes.
                if (cP.m_isUnlock)
                {
                    clueNode.SetAttribute("day", cP.day.ToString());
                    clueNode.SetAttribute("month", cP.month.ToString());
                    clueNode.SetAttribute("year", cP.year.ToString());
                    clueNode.SetAttribute("isUnlock", "1");

                }
                rootNode.AppendChild(clueNode);

            }
        }
        doc.AppendChild(rootNode);
        // Writes the whole document back to the path PathManager returns for the record file.
        doc.Save(xmlPath);
    }

    /// <summary>
    /// 加载个人的成就记录
    /// </summary>
    private void LoadPersonalAchieveXml()
    {
        XmlDocument xd = XMLManager.GetDocment(xmlName.personalAchievementInfo, PathEnum.PerpetualTXT);
        // Every clue must carry all six attributes as integers, and a repeated id throws at Add.
        XmlNodeList clueList = xd.FirstChild.ChildNodes;
        foreach (XmlElement clueNode in clueList)
        {
            PersonalAchievementInfo pai = new PersonalAchievementInfo();
            pai.m_id = int.Parse(clueNode.GetAttribute("id"));
            pai.year = int.Parse(clueNode.GetAttribute("year"));
            pai.month = int.Parse(clueNode.GetAttribute("month"));
            pai.day = int.Parse(clueNode.GetAttribute("day"));
            pai.m_count = int.Parse(clueNode.GetAttribute("count"));
            // Only the value 1 counts as unlocked.
            pai.m_isUnlock = int.Parse(clueNode.GetAttribute("isUnlock")) == 1;
            m_personalAchievementDic.Add(pai.m_id, pai);
        }

    }

    /// <summary>
    /// 新建个人成就存档文件
    /// </summary>
    private void CreatePersonalData(int archID)
    {
        PersonalAchievementInfo pai = new PersonalAchievementInfo();
        pai.m_id = archID;
        m_personalAchievementDic.Add(pai.m_id, pai);
        string xmlPath = PathManager.Getpath(xmlName.personalAchievementInfo, PathEnum.PerpetualTXT);
        XmlDocument doc = XMLManager.GetDocment(xmlName.personalAchievementInfo, PathEnum.PerpetualTXT);
        XmlNode rootNode = doc.SelectSingleNode("root");

        // All six attributes are written so that LoadPersonalAchieveXml can parse this entry on a
        // later load.
        XmlElement clueNode = doc.CreateElement("clue");
        clueNode.SetAttribute("id", archID.ToString());
        clueNode.SetAttribute("year", "0");
        clueNode.SetAttribute("month", "0");
        clueNode.SetAttribute("day", "0");
        clueNode.SetAttribute("count", "0");
        clueNode.SetAttribute("isUnlock", "0");
        rootNode.AppendChild(clueNode);

        doc.AppendChild(rootNode);
        doc.Save(xmlPath);
    }

    /// <summary>
    /// 生成该弹出来的成就物体
    /// </summary>
    private void CreateArchMoveWindow(string name, string icon)
    {
        // The popup prefab is instantiated from Resources and given the achievement's name and
        // icon.
        GameObject archMove = GameObject.Instantiate(Resources.Load("Prefabs/ui/ArchMoveWindow")) as GameObject;
        archMove.GetComponent<ArchMoveWindow>().Init(name, icon);
    }

    /// <summary>
    /// 加载游戏内成就静态表
    /// </summary>
    private void LoadGameAchieveXml()
    {
        TextAsset txtAsset = Resources.Load<TextAsset>("txt/AchievementDate");
        XmlDocument xd = new XmlDocument();
        xd.Load(new StringReader(txtAsset.text));
        XmlNodeList nodeList = xd.SelectSingleNode("root").ChildNodes;
        foreach (XmlElement node in nodeList)
        {
            AchievementInfo info = new AchievementInfo();
            info.m_id = int.Parse(node.GetAttribute("id"));
            // Only 1 sets m_unlock. This static flag is separate from the player's own unlock
            // state.
            info.m_unlock = int.Parse(node.GetAttribute("unlock")) == 1;
            info.m_page = int.Parse(node.GetAttribute("page"));
            info.m_name = node.GetAttribute("name");
            info.m_icon = node.GetAttribute("icon");
            info.m_des = node.GetAttribute("des");
            info.m_unlockdes = node.GetAttribute("unlockdes");
            // GameCount becomes the threshold that OnAchievementHandle compares the player's
            // accumulated count against.
            info.m_count = int.Parse(node.GetAttribute("GameCount")); //成就游戏次数满足条件
            m_gameAchievementDic.Add(info.m_id, info);
        }
    }

}
