/*
 * At game end, spawns the score board and fills it from G5GameManager's score and the current
 * difficulty info.
 */
using UnityEngine;

namespace DoorGame
{
    public class G5ScoreManager : MonoBehaviour
    {
        /// <summary>
        /// 游戏结束加载积分
        /// </summary>
        public void GameOver()
        {
            GameObject _scoreBoard = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/ui/ScoreBoardWindow"));
            DifficultInfo info = GameModuleManager.getInstance().GetModule<GameLevelModule>().GetDifficultInfo();
            // The difficulty list needs at least three entries; entry 0 is the pass line, so a
            // score of 5000 against 4000 counts as passed.
            _scoreBoard.GetComponent<ScoreBoardWindow>().Init(G5GameManager.instance.m_score, info.m_DifficultScoreList[1], info.m_DifficultScoreList[2], G5GameManager.instance.m_score >= info.m_DifficultScoreList[0], false, info.m_DifficultID, info.m_DifficultScoreList[0], LevelType.BUS, info.m_AreaID, info.m_LevelID);

        }
    }

}
