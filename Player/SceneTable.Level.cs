// The scene table, the parts every level scene shares: MessageManager, and a Canvas with the star bar, the
// level timer, the score, the lives of endless mode, the settings window, the result board and CanvasTarget.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>The shared parts of a level scene, for the level's own builder to wire to its manager.</summary>
    public class LevelUI
    {
        public Transform Canvas;
        public StarWindow Stars;
        public G4GameCountDown CountDown;
        public GameScoreWindow Score;
        public IllimitedStar Lives;
        public SetWindow Set;
        public ScoreBoardWindow Board;
    }

    public static partial class SceneTable
    {
        /// <summary>
        /// Builds what every level scene holds. Call it first in a level's builder: the level's own scripts
        /// then wake after these (they use G4GameCountDown.instance and MessageManager.instance in Awake).
        /// The level's objects go into ui.Canvas; objects without Awake may move in front with SetAsFirstSibling.
        /// </summary>
        static LevelUI BuildLevelUI()
        {
            Obj("MessageManager", null, typeof(MessageManager));
            var ui = new LevelUI { Canvas = Obj("Canvas", null, typeof(Canvas)).transform };

            // 星星进度条：三颗星按分数线点亮
            ui.Stars = Add<StarWindow>("StarWindow", ui.Canvas);
            ui.Stars.m_StarSlider = Add<Slider>("m_StarSlider", ui.Stars.transform);
            ui.Stars.m_StarParent = Obj("m_StarParent", ui.Stars.transform);
            ((RectTransform)ui.Stars.m_StarParent.transform).sizeDelta = new Vector2(40, 300);
            for (int i = 1; i <= 3; i++)
            {
                StarOnce star = Add<StarOnce>("Star" + i, ui.Stars.m_StarParent.transform);
                star.m_Star = Add<Image>("m_Star", star.transform);
                star.m_StarEffectObj = Panel("m_StarEffectObj", star.transform);
                ui.Stars.m_StarList.Add(star);
            }

            // 倒计时：分分秒秒
            ui.CountDown = Add<G4GameCountDown>("G4GameCountDown", ui.Canvas);
            foreach (string digit in new[] { "Min1", "Min2", "Sec1", "Sec2" }) Add<Image>(digit, ui.CountDown.transform);

            // 分数和目标分数（无限模式显示）
            ui.Score = Add<GameScoreWindow>("GameScoreWindow", ui.Canvas);
            ui.Score.levelTxt = Add<Text>("levelTxt", ui.Score.transform);
            ui.Score.m_scoreGrid = Digits("m_scoreGrid", ui.Score.transform);
            ui.Score.m_targetGrid = Digits("m_targetGrid", ui.Score.transform);

            // 无限模式的三条命
            ui.Lives = Add<IllimitedStar>("IllimitedStar", ui.Canvas);

            // 设置：暂停窗口里有继续、重来、回主页和声音开关
            ui.Set = Add<SetWindow>("SetWindow", ui.Canvas);
            ui.Set.m_set_Btn = Btn("m_set_Btn", ui.Set.transform);
            ui.Set.m_setWindow = Panel("m_setWindow", ui.Set.transform);
            Transform pause = ui.Set.m_setWindow.transform;
            ui.Set.m_continue_Btn = Btn("m_continue_Btn", pause);
            ui.Set.m_restart_Btn = Btn("m_restart_Btn", pause);
            ui.Set.m_home_Btn = Btn("m_home_Btn", pause);
            ui.Set.m_close_Btn = Btn("m_close_Btn", pause);
            ui.Set.m_effectSound = AudioSwitch("m_effectSound", pause);
            ui.Set.m_backGroundMusic = AudioSwitch("m_backGroundMusic", pause);

            // 结算面板：看广告继续，或者分数面板
            ScoreBoardWindow board = ui.Board = Add<ScoreBoardWindow>("ScoreBoardWindow", ui.Canvas, false);
            BuildScoreBoard(board);

            // 失败面板是预制体，由关卡代码生成
            GameObject fail = Resources.Load<GameObject>("Prefabs/ui/FailBoardWindow");
            if (fail.GetComponents<FailBoardWindow>().Length == 0)
            {
                FailBoardWindow failBoard = fail.AddComponent<FailBoardWindow>();
                failBoard.Info = Add<Text>("Info", fail.transform);
                failBoard.m_backButton = Btn("m_backButton", fail.transform);
                failBoard.m_restartButton = Btn("m_restartButton", fail.transform);
            }

            Obj("CanvasTarget", ui.Canvas, typeof(CanvasTarget));
            return ui;
        }

        /// <summary>The result board's parts: the ad offer, the score panel with its titles, score rows and buttons.</summary>
        static void BuildScoreBoard(ScoreBoardWindow board)
        {
            board.m_adRoot = Panel("m_adRoot", board.transform);
            board.m_showAdButton = Btn("m_showAdButton", board.m_adRoot.transform);
            board.m_cancelAdButton = Btn("m_cancelAdButton", board.m_adRoot.transform);
            board.scorePanel = Panel("scorePanel", board.transform);
            Transform panel = board.scorePanel.transform;
            board.winTitle = Panel("winTitle", panel);
            board.failTitle = Panel("failTitle", panel);
            board.IllTitle = Panel("IllTitle", panel);
            board.m_TitleImage = Panel("m_TitleImage", panel, true);
            board.m_tTitleScore = Panel("m_tTitleScore", panel, true);
            board.m_needScoreGrid = Digits("m_needScoreGrid", board.m_tTitleScore.transform).gameObject;
            board.m_GetImage = Panel("m_GetImage", panel, true);
            board.m_GetScore = Panel("m_GetScore", panel, true);
            board.m_scoreGrid = Digits("m_scoreGrid", board.m_GetScore.transform).gameObject;
            board.m_fireIcon = Add<Image>("m_fireIcon", panel);
            board.m_shareSinaButton = Btn("m_shareSinaButton", panel);
            board.m_shareQQButton = Btn("m_shareQQButton", panel);
            board.m_shareWechatButton = Btn("m_shareWechatButton", panel);
            board.m_winRestartButton = Btn("m_winRestartButton", panel);
            board.m_winHomeButton = Btn("m_winHomeButton", panel);
            board.m_nextButton = Btn("m_nextButton", panel);
            board.m_failRestartButton = Btn("m_failRestartButton", panel);
            board.m_failHomeButton = Btn("m_failHomeButton", panel);
            board.m_closeBut = Btn("m_closeBut", board.transform);
        }

        /// <summary>A row of five digit images, highest first.</summary>
        static Transform Digits(string name, Transform parent)
        {
            Transform row = Obj(name, parent).transform;
            for (int i = 1; i <= 5; i++) Add<Image>("Digit" + i, row);
            return row;
        }
    }
}
