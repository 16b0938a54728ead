/*
 * Keeps the running score, sends every change to the star window's slider and the score display,
 * and decides through checkScore when the level ends. checkScore runs when the countdown event
 * fires, when map mode reaches the level's total score, and in Subtraction once the penalty
 * counter reaches three. The result counts as a success only in map mode.
 */
using CarName;
using UnityEngine;

namespace CarName
{
    public class ScoreManager : MonoBehaviour
    {
        //单例
        static ScoreManager instance;
        //显示分数的对象
        public GameScoreWindow mSoreController;
        //驾驶网游的管理器
        public CarGameManager carGameManager;
        public float tempScore = 0;
        //计时的分数
        public int m_AllCountScore = 0;
        //当前的分数
        [HideInInspector]
        public int MyScore;
        //单例
        public static ScoreManager Instance
        {
            get { return instance; }
        }

        void Awake()
        {
            instance = this;
            // G4GameCountDown.instance must already exist when this Awake runs, or the
            // subscription fails.
            G4GameCountDown.instance.countDownEvent += checkScore;
        }
        // Use this for initialization
        void Start()
        {
            mSoreController.Init();
            // The first entry of m_DifficultScoreList is the target that checkScore compares
            // against.
            mSoreController.DisplayTarget(carGameManager.gameLevelInfo.m_DifficultScoreList[0]);
            mSoreController.DisplayLevel(carGameManager.gameLevelInfo.m_DifficultID);
        }

        // Update is called once per frame
        void Update()
        {

        }
        //增加分数
        public void AddScore(int score)
        {
            MyScore += score;
            //设置分数条
            carGameManager.m_StarWindow.GetComponent<StarWindow>().ScoreSliderEvent(MyScore);
            mSoreController.DisplayScore(MyScore);

            // Only map mode can end the level early by reaching the total score.
            if (MyScore >= carGameManager.gameLevelInfo.m_TotalScore && Consts.IS_MAPTYPE)
            {
                checkScore();
            }

        }
        public void Subtraction(int score)
        {
            // Outside map mode, each penalty sends the current count to CountHpEvent before the
            // count goes up, so the first penalty sends 0.
            if (!Consts.IS_MAPTYPE)
            {
                carGameManager.m_IllimitedStar.CountHpEvent(m_AllCountScore);
                m_AllCountScore++;
            }

            MyScore -= score;
            carGameManager.m_StarWindow.GetComponent<StarWindow>().ScoreSliderEvent(MyScore);
            mSoreController.DisplayScore(MyScore);
            //计算log的分数大于等于3，最后时间到，游戏结束
            if (m_AllCountScore >= 3)
            {
                // Lowering the target to one below the score makes the map-mode comparison in
                // checkScore succeed. Outside map mode, the result is failure either way.
                carGameManager.gameLevelInfo.m_DifficultScoreList[0] = MyScore - 1;
                checkScore();
            }
        }
        //计算分数
        public void CalculateScore(int carStateNum, bool isbatter)
        {
            // tempScore is only stored here, for example 30*5+700 = 850 with a bonus of ×2.2 =
            // 1870. In both branches, the score actually added is the level's fixed m_AddScore.
            if (isbatter)
            {
                tempScore = (30 * carStateNum + 700) * 2.2f;
                AddScore(carGameManager.gameLevelInfo.m_AddScore);
            }
            else
            {
                tempScore = 30 * carStateNum + 700;
                AddScore(carGameManager.gameLevelInfo.m_AddScore);
            }

        }

        //检查当前分数是否达到目标，并判断通关或者结束
        private void checkScore()
        {
            bool isSuccess = false;
            if (Consts.IS_MAPTYPE)
                isSuccess = MyScore >= carGameManager.gameLevelInfo.m_DifficultScoreList[0] ? true : false;

            carGameManager.gameOver(MyScore, isSuccess);
            // Within this class, setting the counter to 2 means one more penalty outside map mode
            // reaches 3 and calls checkScore again.
            m_AllCountScore = 2;
        }
    }
}
