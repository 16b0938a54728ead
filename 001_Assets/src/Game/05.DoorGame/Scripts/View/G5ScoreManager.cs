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

        }
    }

}
