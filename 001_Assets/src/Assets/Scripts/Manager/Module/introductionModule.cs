/*
 * Tracks which garbage types have an unlock record by mirroring the child elements of a persistent
 * XML file's root in a dictionary keyed by type. LoadConfig clears the dictionary and refills it
 * from the file. GetGarbageImageIsBeing answers from the dictionary alone. On a miss it appends an
 * unlocked record to the file and caches it, so the first query for a type returns false and later
 * ones return true.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// 图鉴管理
/// </summary>
public class introductionModule : GameModule
{
    private Dictionary<GarbageType, GarbageImageUnLockOnce> m_GarbageImageUnLockOnceDic = new Dictionary<GarbageType, GarbageImageUnLockOnce>();

    public override void InitEvent()
    {
       
    }

    public override void LoadConfig()
    {
        // Clearing first stops a reload from calling Dictionary.Add with a key already present,
        // which throws.
        ClearData();
        LoadGarbageImageData();
    }

    public void ClearData()
    {
        m_GarbageImageUnLockOnceDic.Clear();
    }

    private void SaveGarbageImageData(GarbageType _type)
    {
        string _url = PathManager.Getpath(xmlName.GarbageImageUnLock, PathEnum.PerpetualTXT);
        XmlDocument _xmlDoc = XMLManager.GetDocment(xmlName.GarbageImageUnLock, PathEnum.PerpetualTXT);
        XmlNode _clueNode = _xmlDoc.SelectSingleNode("root");
        XmlElement _infoElem = _xmlDoc.CreateElement("GarbageImage");
        _infoElem.SetAttribute("GarbageType", _type.ToString());
        _infoElem.SetAttribute("IsUnLock", "1");

        _clueNode.AppendChild(_infoElem);
        _xmlDoc.AppendChild(_clueNode);
        _xmlDoc.Save(_url);

        GarbageImageUnLockOnce _imageOnce = new GarbageImageUnLockOnce(_type, true);
        // This is reached only when the key is missing, so this Add does not collide.
        m_GarbageImageUnLockOnceDic.Add(_type, _imageOnce);
    }

    public void LoadGarbageImageData()
    {
        string _url = PathManager.Getpath(xmlName.GarbageImageUnLock, PathEnum.PerpetualTXT);
        XmlDocument _xmlDoc = XMLManager.GetDocment(xmlName.GarbageImageUnLock, PathEnum.PerpetualTXT);
        XmlNode _clueNode = _xmlDoc.SelectSingleNode("root");
        XmlNodeList _nodeList = _clueNode.ChildNodes;

        foreach (XmlElement _elem in _nodeList)
        {
            // The name match ignores case; a name that matches no GarbageType throws.
            GarbageType _type = (GarbageType)System.Enum.Parse(typeof(GarbageType), _elem.GetAttribute("GarbageType"), true);
            // Only "1" unlocks: "0" or "2" gives false, and non-numeric text throws.
            bool _IsUnLock = int.Parse(_elem.GetAttribute("IsUnLock"))==1?true:false;

            GarbageImageUnLockOnce _imageOnce = new GarbageImageUnLockOnce(_type, _IsUnLock);
            m_GarbageImageUnLockOnceDic.Add(_type, _imageOnce);
        }
    }


    public bool GetGarbageImageIsBeing(GarbageType _type)
    {
        // Presence alone counts, so a stored record whose IsUnLock is false still returns true.
        if (m_GarbageImageUnLockOnceDic.ContainsKey(_type))
        {
            return true;
        }
        else {
            SaveGarbageImageData(_type);
            return false;
        }
    }

    public GarbageImageUnLockOnce GetGarbageImageUnLockOnceByType(GarbageType _type)
    {
        // Scans every entry, so a type that is absent yields null after the log.
        Dictionary<GarbageType, GarbageImageUnLockOnce>.Enumerator tor = m_GarbageImageUnLockOnceDic.GetEnumerator();
        while (tor.MoveNext())
        {
            if (_type == tor.Current.Key)
            {
                return tor.Current.Value;
            }
        }
        Debug.Log("垃圾图鉴是否解锁：此ID为空");
        return null;
    }

}
public class GarbageImageUnLockOnce
{
    public GarbageType m_GarbageType;
    public bool m_IsUnLock;

    public GarbageImageUnLockOnce(GarbageType _type, bool _isUnLock)
    {
        m_GarbageType = _type;
        m_IsUnLock = _isUnLock;
    }
}
