/*
 * Drives the vaccine game's on-screen setup. InitUI initialises the settings and score windows,
 * then InitLevel shows the current level's target score and level number and sets the countdown
 * from G7GameManager's level info. CreateAllNeedle spawns one needle group, spreading its needles
 * across the direction's span through GetNeedlePos and tracking them in m_NeedleGridList.
 */
using UnityEngine;
using System.Collections.Generic;

public class G7UIManager : MonoBehaviour
{
    [SerializeField]
	private G7GameManager m_G7GameManager;
    [SerializeField]
    private G7GameController m_G7GameController;

    public Transform m_VaccineParent;
	public G4GameCountDown m_G4GameCountDown;
    public GameScoreWindow m_GameScoreWindow;
    public GameObject m_ScoreBoardWindow;
    public GameObject m_GameSettingWindow;
    public GameObject m_ScoreWindow;
    public GameObject m_BabyObject;

    private List<GameObject> m_NeedleGridList = new List<GameObject>();

	public G7UIManager ()
	{
	}

      public void InitUI()
	{
        m_GameSettingWindow.GetComponent<SetWindow>().Init(0, 0);
        m_ScoreWindow.GetComponent<GameScoreWindow>().Init();
		InitLevel ();
      }

	public void LeaveUI()
	{
		// Only drops the references; the instantiated needles are not destroyed here.
		m_NeedleGridList.Clear ();
	}

	public void InitLevel()
	{
		m_GameScoreWindow.DisplayTarget (m_G7GameManager.m_GameLevelInfo.score);
		m_GameScoreWindow.DisplayLevel (m_G7GameManager.m_GameLevelInfo.level);
		m_G4GameCountDown.CountDownNum = m_G7GameManager.m_GameLevelInfo.time;
	}

    public void CreateAllNeedle(NeedleGroupOnce _once)
    {
        // Returns one offset per needle. m_NeedleTypeList must have at least as many entries as
        // there are offsets.
        List<float> posList = GetNeedlePos(_once.m_NeedleTimes,_once.m_EmissionType);
        for (int i = 0; i < posList.Count; i++)
        {
            GameObject tempGame = UnityEngine.GameObject.Instantiate(UnityEngine.Resources.Load(G7GameTool.GetVaccinePath(_once.m_NeedleTypeList[i]))) as GameObject;
            tempGame.transform.localScale = new Vector3(0.32f, 1.0f, 0.01f);
            tempGame.transform.SetParent(m_VaccineParent);

            // Rotation and position are set after SetParent, so both are relative to
            // m_VaccineParent. The random offset moves the needle along local X from the
            // direction's base position.
            tempGame.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, G7GameTool.GetVaccineAngle(_once.m_EmissionType)));
            tempGame.transform.localPosition = G7GameTool.GetVaccinePos(_once.m_EmissionType)+new Vector3(posList[i], 0, -10);
            m_NeedleGridList.Add(tempGame);
        }
    }

	private List<float> GetNeedlePos(int _needleNum, EmissionType _type)
	{
		// Integer division: 1080 across 4 needles gives 270, and across 7 gives 154 with the
		// remainder dropped. _needleNum must be positive.
		float spacing = G7GameTool.GetScreenWeight(_type) / _needleNum;
        float baseNum = 50;
		List<float> posList = new List<float>();
		for (int i = 0; i < _needleNum; i++) {
             // Each needle falls at random within its own slot, starting at 50. With 4 needles on
             // 1080 the slots are 50–320, 320–590, 590–860 and 860–1130.
             float _item = Random.Range (baseNum,baseNum+spacing);
			// A value past the span is pulled back to the span minus 50 (1030 for a span of 1080)
			// and ends the loop, so fewer positions than requested can be returned.
			if (_item >= G7GameTool.GetScreenWeight (_type)) {
                _item = G7GameTool.GetScreenWeight(_type) - 50;
				posList.Add(_item);
				break;
			} else {
                baseNum += spacing;
				posList.Add (_item);
			}
		}
		return posList;
	}

}
