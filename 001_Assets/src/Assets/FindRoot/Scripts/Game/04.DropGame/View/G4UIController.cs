/*
 * Holds the drop game's window references, fills the star window from the current level's score
 * data, and shows or hides the fail window or spawns a fail board.
 */
using System.Collections.Generic;
using UnityEngine;

public class G4UIController : MonoBehaviour
{
    public GameObject m_StarWindow;
    public GameObject m_lockUI;
    public G4CountTime m_countDown;
    public GameObject m_failWindow;
    public GameScoreWindow m_scoreWindow;
    public G4WaveWindow m_waveWindow;

    public void Init()
    {
        m_scoreWindow.Init();

        // Total score, difficulty thresholds, area and level all come from the G4Manager
        // singleton, so its game module must be ready before Init runs.
        int _totalScore = G4Manager.instance.m_gameModule.gameLevelInfo.m_TotalScore;
        List<int> _diffScore = G4Manager.instance.m_gameModule.gameLevelInfo.m_DifficultScoreList;
        int _areaid = G4Manager.instance.m_gameModule.gameLevelInfo.m_AreaID;
        int _levelid = G4Manager.instance.m_gameModule.gameLevelInfo.m_LevelID;
        m_StarWindow.GetComponent<StarWindow>().InitStarWindow(_totalScore, _diffScore, _areaid, _levelid);
    }

    public void ShowFailWindow()
    {
        m_failWindow.SetActive(true);
    }
    public void hideFailWindiw()
    {
        m_failWindow.SetActive(false);
    }
    /// <summary>
    /// 游戏失败，感谢参与
    /// </summary>
    public void ShowFailBoard()
    {
        // Loads and instantiates a new board from Resources on every call; nothing here keeps or
        // removes it.
        GameObject _failboard = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/ui/FailBoardWindow"));
        _failboard.GetComponent<FailBoardWindow>().Init();
    }
}
