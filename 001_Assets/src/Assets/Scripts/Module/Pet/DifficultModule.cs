/*
 * Holds per-LevelType difficulty settings read from the LevelDifficultInfo XML text asset.
 * LoadConfig clears the dictionary before loading, because Dictionary.Add throws on a LevelType
 * that is already present. Each top element names a LevelType and holds DifficultInfo rows kept in
 * file order. GetDifficultInfoByTypeID addresses rows by their position in that list, not by their
 * DifficultInfoID, and returns null with a log line for an unknown type or an out-of-range index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Linq;

public class DifficultModule:GameModule
{

    private Dictionary<LevelType, DifficultStar> m_DifficultStarDic = new Dictionary<LevelType, DifficultStar>();
    public DifficultModule()
	{

	}

	public override void InitEvent ()
	{
		
	}

	public override void LoadConfig ()
	{
        ClearData();
        LoadDifficultData();
	}

    public void ClearData()
    {
        m_DifficultStarDic.Clear();
    }

    /// <summary>
    /// 加载存储的游戏难度数据
    /// </summary>
    public void LoadDifficultData()
    {
        TextAsset txtAsset = Resources.Load<TextAsset>("txt/LevelDifficultInfo");
        XmlDocument doc = new XmlDocument();
        doc.Load(new StringReader(txtAsset.text));
        // FirstChild must be the root element, and every child it iterates must be an element for
        // the XmlElement cast to succeed.
        XmlNodeList topList = doc.FirstChild.ChildNodes;
        foreach (XmlElement topEle in topList)
        {
            // LevelType is matched by name ignoring case. An unknown name throws, and so does a
            // type repeated across top elements, at the Add below.
            LevelType _type = (LevelType)System.Enum.Parse(typeof(LevelType), topEle.GetAttribute("LevelType"),true);
            List<DifficultInfo> _infoList = new List<DifficultInfo>();
            foreach (XmlElement secondEle in topEle)
            {
                int _id = int.Parse(secondEle.GetAttribute("DifficultInfoID"));
                string _description = secondEle.GetAttribute("Description");
                string _name = secondEle.GetAttribute("Name");
                int _time = int.Parse(secondEle.GetAttribute("LevelTime"));
                int _score = int.Parse(secondEle.GetAttribute("TotalScore"));
                // A semicolon list of integers, e.g. "60;80;100" gives three entries. Any entry
                // that is not a number throws in int.Parse.
                List<string> str = secondEle.GetAttribute("DifficultScore").Split(';').ToList<string>();
                List<int> _list = new List<int>();
                for (int i = 0; i < str.Count; i++)
                {
                    _list.Add(int.Parse(str[i]));
                }
                int _addScore = int.Parse(secondEle.GetAttribute("AddScore"));
                int _cutScore = int.Parse(secondEle.GetAttribute("DeductionScore"));
                int _areaID = int.Parse(secondEle.GetAttribute("AreaID"));
                int _levelID = int.Parse(secondEle.GetAttribute("LevelID"));
                DifficultInfo _info = new DifficultInfo(_id, _description, _name, _time, _score, _list, _addScore, _cutScore, _areaID, _levelID);
                _infoList.Add(_info);
            }
            DifficultStar _star = new DifficultStar(_type, _infoList);
            m_DifficultStarDic.Add(_type, _star);
        }
    }

    public DifficultStar GetDifficultStarByType(LevelType _type)
    {
        // Linear scan over the keys; an absent type is logged and returns null.
        Dictionary<LevelType, DifficultStar>.Enumerator enumerator = m_DifficultStarDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (_type == enumerator.Current.Key)
            {
                return enumerator.Current.Value;
            }
        }

        Debug.Log("游戏难度数据：此ID为空");
        return null;
    }

    public DifficultInfo GetDifficultInfoByTypeID(LevelType _type, int _index)
    {
        DifficultStar _star = GetDifficultStarByType(_type);
        List<DifficultInfo> _infoList = _star != null ? _star.m_DifficultInfoList : null;
        // Example: with three rows, indices 0 to 2 return a row, while -1 or 3 fall through to
        // null.
        if (_infoList != null && _index >= 0 && _index < _infoList.Count && _infoList[_index] != null)
        {
            return _infoList[_index];
        }

        Debug.Log("关卡难度数据：此ID为空");
        return null;
    }

    public int GetDifficultStarLenght()
    {
        return m_DifficultStarDic.Count;
    }

}
