/*
 * Tracks the score, the medal count and a count of non-positive scores for level 01, and ends the
 * game through m_NPCManager. Scores at or below zero are counted only outside map mode. In map
 * mode, reaching the level's total score ends the game.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Level01ScoreModule : MonoBehaviour
{
    public NPCManager m_NPCManager;
    /// <summary>
    /// 当前总得分
    /// </summary>
    private int m_score;
    /// <summary>
    /// 奖杯数量
    /// </summary>
    private int m_honorScore;
    /// <summary>
    /// 错误数量
    /// </summary>
    private int m_AllCountScore;
    #region Public funcs
    public int getCurrentScore()
    {
        return m_score;
    }
    public void addScore(int value)
    {
        if (value<=0 && !Consts.IS_MAPTYPE ) {
            m_NPCManager.m_IllimitedStar.CountHpEvent(m_AllCountScore);
            m_AllCountScore++;
        }
        
        m_score = m_score + value;
        if (m_score >= m_NPCManager.curGameInfo.m_TotalScore && Consts.IS_MAPTYPE)
        {
            m_NPCManager.gameOver();
        }
        // Example: outside map mode, a third non-positive value raises the count to 3. That zeroes
        // the first difficulty score, ends the game, and sets the count back to 2.
        if (m_AllCountScore >= 3)
        {
            m_NPCManager.curGameInfo.m_DifficultScoreList[0] = 0;
            m_NPCManager.gameOver();
            m_AllCountScore = 2;
        }
    }
    public void addHonorScore()
    {
        m_honorScore++;
        Dictionary<string, object> customEventObject = new Dictionary<string, object>();
        customEventObject.Add("GetMedal" + SceneManager.GetActiveScene().name, (m_honorScore).ToString());
        TakingDataManage.OnEvent("GetMedal" + SceneManager.GetActiveScene().name, customEventObject);
    }
   
    public int getScore()
    {
        return m_score;
    }
    public int getHonorScore()
    {
        return m_honorScore;
    }
    /// <summary>
    /// calculate nethernal score
    /// </summary>
    public void CalculateScore()
    {
        // Each medal adds five percent. For example, 1000 points with 4 medals becomes 1000 * 1.2
        // = 1200; any fraction is cut off by the int cast.
        m_score = (int)(m_score * (1 + (m_honorScore * 0.05f)));
    }
    public void SaveLevelData()
    {
        GameModuleManager.getInstance().GetModule<GameLevelModule>().ChangeData(m_score, 1);
    }

    #endregion
}
