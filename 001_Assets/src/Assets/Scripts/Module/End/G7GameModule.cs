/*
 * Loads the vaccine game's level table and baby animation table from XML text assets in Resources
 * into two dictionaries, keyed by level ID and by baby index, and answers lookups over them.
 * InitDate must run before any getter. It clears both dictionaries and then reloads them; the
 * clear is needed because Dictionary.Add throws on a key that is already present. Level rows hold
 * nested needle-group rows, and animation rows hold nested per-type animation rows. ContinueGame
 * forwards to whatever handler has been assigned to m_ContinueG7GameEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Linq;
using System.Globalization;

public class G7GameModule:GameModule
{
	private Dictionary<int,G7LevelOnce> m_G7LevelOnceDic = new Dictionary<int,G7LevelOnce>();

	private Dictionary<int,G7BabyAniOnce> m_G7BabyOnceDic = new Dictionary<int,G7BabyAniOnce>();

    public ContinueG7GameEvent m_ContinueG7GameEvent;

    public G7GameModule ()
	{

	}

	public override void InitEvent ()
	{
		
	}

	public override void LoadConfig ()
	{
		
	}

	public void InitDate()
	{
		ClearData ();
		LoadLevelData ();
		LoadAniData ();
	}

	/// <summary>
	/// 清空数据
	/// </summary>
	public void ClearData()
	{
		m_G7LevelOnceDic.Clear ();
		m_G7BabyOnceDic.Clear ();
	}

	/// <summary>
	/// 继续游戏
	/// </summary>
	public void ContinueGame()
	{
		// The event is null when no handler is assigned, so the call is skipped instead of
		// throwing.
		if (m_ContinueG7GameEvent != null) {
			m_ContinueG7GameEvent ();
		}
	}

	/// <summary>
	/// 加载疫苗数据
	/// </summary>
	private void LoadLevelData()
	{
		TextAsset txtAsset = Resources.Load<TextAsset>("txt/G7LevelInfo");
		XmlDocument doc = new XmlDocument();
		doc.Load(new StringReader(txtAsset.text));
		// FirstChild must be the root element. The foreach casts every child to XmlElement, so any
		// other kind of node there would fail the cast.
		XmlNodeList topList = doc.FirstChild.ChildNodes;
		foreach (XmlElement topEle in topList)
		{
			int levelID = int.Parse(topEle.GetAttribute("LevelID"));
			int inter = int.Parse(topEle.GetAttribute("IntervalsTime"));
			int scoretime = int.Parse(topEle.GetAttribute("ScoreTime"));
			int score = int.Parse(topEle.GetAttribute("AddScore"));
			Dictionary<int,NeedleGroupOnce> dic = new Dictionary<int, NeedleGroupOnce> ();
			foreach (XmlElement secondEle in topEle)
			{
				int needleID = int.Parse(secondEle.GetAttribute("NeedleID"));
				int needleTimes = int.Parse(secondEle.GetAttribute("NeedleTimes"));
				// A semicolon list of enum integers, e.g. "0;1;1" gives three needle types.
				// CreateAllNeedle reads one type for each needle it spawns.
				string[] str = secondEle.GetAttribute("NeedleType").Split(';');
				List<NeedleType> needleTypeList = new List<NeedleType> ();
				for (int i = 0; i < str.Length; i++) {
					needleTypeList.Add((NeedleType)(int.Parse(str[i])));
				}
				// The direction name is matched to EmissionType ignoring case; an unknown name
				// throws.
				EmissionType emissionType = (EmissionType)System.Enum.Parse(typeof(EmissionType), secondEle.GetAttribute("NeedleDircetion"), true);
                // InvariantCulture makes a value like "1.5" parse the same on devices whose locale
                // uses a decimal comma.
                float needleMinSpeed = float.Parse(secondEle.GetAttribute("NeedleMinSpeed"), CultureInfo.InvariantCulture);
                float needleMaxSpeed = float.Parse(secondEle.GetAttribute("NeedleMaxSpeed"), CultureInfo.InvariantCulture);
				int weight = int.Parse(secondEle.GetAttribute("Weight"));
                NeedleGroupOnce needleGroup = new NeedleGroupOnce(needleID, needleTimes, needleTypeList, emissionType, needleMinSpeed, needleMaxSpeed, weight);
				// A NeedleID repeated within one level throws here.
				dic.Add(needleID,needleGroup);
			}
            G7LevelOnce levelOnce = new G7LevelOnce(levelID,inter,scoretime,score,dic);
			m_G7LevelOnceDic.Add(levelID,levelOnce);
		}
	}

    private void LoadAniData()
    {
        TextAsset txtAsset = Resources.Load<TextAsset>("txt/G7AniInfo");
        XmlDocument doc = new XmlDocument();
        doc.Load(new StringReader(txtAsset.text));
        XmlNodeList topList = doc.FirstChild.ChildNodes;
        foreach (XmlElement topEle in topList)
        {
            int babyIndex = int.Parse(topEle.GetAttribute("BabyIndex"));
            Dictionary<BabyAniType,BabyAni> dic = new Dictionary<BabyAniType, BabyAni>();
            foreach (XmlElement secondEle in topEle)
            {
                int aniIndex = int.Parse(secondEle.GetAttribute("AniIndex"));
                int aniNum = int.Parse(secondEle.GetAttribute("AniNum"));
                BabyAniType babyAniType = (BabyAniType)System.Enum.Parse(typeof(BabyAniType), secondEle.GetAttribute("AniType"), true);
                // Frame names are kept as strings, split on semicolons.
                List<string> aniFrame = secondEle.GetAttribute("AniFrame").Split(';').ToList<string>();
                float timeF = float.Parse(secondEle.GetAttribute("AniTime"), CultureInfo.InvariantCulture);
                BabyAni babyAni = new BabyAni(aniIndex, aniNum, babyAniType, aniFrame,timeF);
                // Each baby holds one animation per BabyAniType; a second row of the same type
                // throws at this Add.
                dic.Add(babyAniType,babyAni);
            }
            G7BabyAniOnce babyAniOnce = new G7BabyAniOnce(babyIndex,dic);
            m_G7BabyOnceDic.Add(babyIndex,babyAniOnce);
        }
    }

	public G7LevelOnce GetG7LevelOnceByID(int _index)
	{
		// Linear scan over the keys. Returns null and logs an error when the ID is absent.
		Dictionary<int, G7LevelOnce>.Enumerator enumerator = m_G7LevelOnceDic.GetEnumerator();
		while (enumerator.MoveNext())
		{
			if (_index == enumerator.Current.Key)
			{
				return enumerator.Current.Value;
			}
		}

		Debug.LogError("此ID为空");
		return null;
	}

    public G7BabyAniOnce GetG7BabyAniOnceByID(int _index)
    {
        Dictionary<int, G7BabyAniOnce>.Enumerator enumerator = m_G7BabyOnceDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (_index == enumerator.Current.Key)
            {
                return enumerator.Current.Value;
            }
        }

        // A missing baby index is logged at normal level, not as an error.
        Debug.Log("此ID为空");
        return null;
    }

	public int GetG7LevelDateLenght(int _index)
	{
		// Unlike the lookup methods, this indexer throws KeyNotFoundException for an unknown level
		// ID. The result is the number of needle groups in that level.
		return m_G7LevelOnceDic[_index].m_NeedleDic.Count; 
	}

    public int GetG7AniDataLenght()
    {
        return m_G7BabyOnceDic.Count;
    }
}
