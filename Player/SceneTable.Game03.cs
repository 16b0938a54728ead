// The scene table, scene Game03: mini-game 3, press the arrow keys to wreck the car (level 10002).
using CarName;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTable
    {
        static partial void RegisterGame03()
        {
            Engine.RegisterScene("Game03", BuildGame03);
        }

        /// <summary>
        /// Loads a sprite by name from Game_03/Sprite through Resources. A missing name gives null.
        /// </summary>
        static Sprite Game03Sprite(string name) => Resources.Load<Sprite>("Game_03/Sprite/" + name);

        static void BuildGame03()
        {
            LevelUI ui = BuildLevelUI();

            // 大招时震动的摄像机
            GameObject camera = Obj("Main Camera", null, typeof(Camera), typeof(ShakeEffectTool));
            camera.tag = "MainCamera";

            // 车的预制体（对象池按名字 Car0..Car2 加载）：图片、抖动和车的状态机
            for (int i = 0; i < 3; i++)
            {
                GameObject car = Resources.Load<GameObject>("Game_03/Prefabs/Car" + i);
                // Each of the three car prefabs is configured once, and later builds that find a
                // CarContext leave it alone. All three start with the same sprite.
                if (car.GetComponents<CarContext>().Length == 0)
                {
                    car.AddComponent<Image>().sprite = Game03Sprite("WZ_chea1(1)");
                    car.AddComponent<ShakeEffectTool>();
                    car.AddComponent<CarContext>();
                }
            }

            // 游戏画面在界面最下层：车开进来的位置和打车的人
            GameObject stage = Obj("CarStage", ui.Canvas);
            // The stage is moved behind the level UI.
            stage.transform.SetAsFirstSibling();
            RefreshCar refresh = Add<RefreshCar>("RefreshCar", stage.transform);
            // New cars are created at the RefreshCar object's own position.
            refresh.createPos = refresh.transform;
            PlayerContext player = Obj("Player", stage.transform, typeof(Image), typeof(NpcAnim), typeof(PlayerContext)).GetComponent<PlayerContext>();
            player.transform.localPosition = new Vector3(-300, -200, 0);
            player.Camera = camera;

            CarGameManager manager = Obj("CarGameManager", ui.Canvas, typeof(CarGameManager), typeof(ScoreManager)).GetComponent<CarGameManager>();
            manager.setWindow = ui.Set;
            // The settings window is passed twice, once as its component and once as its
            // GameObject.
            manager.m_setWindow = ui.Set.gameObject;
            manager.gameCountDown = ui.CountDown;
            manager.scoreBoard = ui.Board;
            manager.m_StarWindow = ui.Stars.gameObject;
            manager.m_IllimitedStar = ui.Lives;
            ScoreManager score = manager.GetComponent<ScoreManager>();
            score.mSoreController = ui.Score;
            // ScoreManager writes to the shared score window and keeps a link back to the game
            // manager on its own object.
            score.carGameManager = manager;

            // 要按的一组方向键：Key1..Key8，每个键上有连击倒计时的图片
            ForKeyShow keys = Add<ForKeyShow>("ForKeyShow", ui.Canvas);
            keys.keyShowObj = Obj("KeyShow", keys.transform).transform;
            keys.keyShowObj.gameObject.SetActive(false);
            // Both the array size and the loop count come from ForKeyShow's own maxLength, so the
            // number of keys follows that field. With eight keys, x runs from -350 to 350 in steps
            // of 100.
            keys.images = new Image[keys.maxLength];
            for (int i = 0; i < keys.maxLength; i++)
            {
                Image key = Obj("Key" + (i + 1), keys.keyShowObj, typeof(Image), typeof(AllKeyEvent)).GetComponent<Image>();
                key.sprite = Game03Sprite("WZ_jiantou_up");
                key.transform.localPosition = new Vector3(-350 + i * 100, 300, 0);
                // Each key's CD child starts with fillAmount 0, so nothing of it is filled.
                Add<Image>("CD", key.transform).fillAmount = 0;
                keys.images[i] = key;
            }

            // 上、左、右三个按钮，一组按完时的遮挡
            CheckKey check = Add<CheckKey>("CheckKey", ui.Canvas);
            check.m_CarGameManager = manager;
            check.myButton = Obj("KeyButtons", check.transform);
            // The three buttons and the lock panel are children of myButton. Hiding it hides all
            // of them until it is shown again.
            check.myButton.SetActive(false);
            check.m_upButton = Btn("m_upButton", check.myButton.transform);
            check.m_leftButton = Btn("m_leftButton", check.myButton.transform);
            check.m_rightButton = Btn("m_rightButton", check.myButton.transform);
            check.lockPanel = Panel("lockPanel", check.myButton.transform);
        }
    }
}
