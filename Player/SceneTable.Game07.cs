// The scene table, scene Game07: mini-game 7, move the baby to catch the good vaccines and dodge the bad ones (level 10007).
using UnityEngine;

namespace Player
{
    public static partial class SceneTable
    {
        static partial void RegisterGame07()
        {
            // Pairs the name Game07 with BuildGame07 in the engine's scene list.
            Engine.RegisterScene("Game07", BuildGame07);
        }

        static void BuildGame07()
        {
            // Built first so the level's own scripts, added below, wake after the shared UI they
            // look up in Awake.
            LevelUI ui = BuildLevelUI();

            // 疫苗预制体：针头脚本（好坏、每秒速度）和触发盒子
            G7Vaccine("Game_07/Sprite/GoodVaccine_1", NeedleType.GoodNeedle);
            G7Vaccine("Game_07/Sprite/GoodVaccine_2", NeedleType.GoodNeedle);
            G7Vaccine("Game_07/Sprite/BadVaccine_1", NeedleType.BadNeedle);

            // 3D场景：原点在屏幕左下角，背景铺满 1080x1920 的屏幕，宝宝在下方，疫苗从屏幕上沿一带飞入；
            // 背景和宝宝的盒子够厚，碰得到 z=-10 的疫苗（每拖一次宝宝往前移 1）
            Transform game = Obj("G7Game", null).transform;
            BoxCollider bg = Add<BoxCollider>("BackGround", game);
            bg.tag = "BackGround";
            bg.transform.localPosition = new Vector3(540, 960, 0);
            bg.size = new Vector3(1080, 1920, 100);
            BabyGrid baby = Obj("Baby", game, typeof(Renderer), typeof(BoxCollider), typeof(BabyGrid)).GetComponent<BabyGrid>();
            baby.tag = "Baby";
            // With the 240x320 box set below, the baby covers x 420 to 660 and y 340 to 660.
            baby.transform.localPosition = new Vector3(540, 500, 0);
            baby.GetComponent<BoxCollider>().size = new Vector3(240, 320, 100);
            Transform vaccines = Obj("VaccineParent", game).transform;
            // This is 200 units below the screen's top edge at 1920.
            vaccines.localPosition = new Vector3(0, 1720, 0);

            // The controller, UI, sound and game manager share one object, so each can reach the
            // others with GetComponent.
            GameObject manager = Obj("G7GameManager", game, typeof(G7GameController), typeof(G7UIManager), typeof(G7SoundManager), typeof(G7GameManager));
            G7UIManager uiManager = manager.GetComponent<G7UIManager>();
            uiManager.m_VaccineParent = vaccines;
            uiManager.m_ScoreBoardWindow = ui.Board.gameObject;
            uiManager.m_GameSettingWindow = ui.Set.gameObject;
            uiManager.m_ScoreWindow = ui.Score.gameObject;
            uiManager.m_BabyObject = baby.gameObject;
            manager.GetComponent<G7GameController>().m_UICmaera = Obj("UICamera", game, typeof(Camera)).GetComponent<Camera>();
        }

        static void G7Vaccine(string path, NeedleType type)
        {
            GameObject prefab = Resources.Load<GameObject>(path);
            // The loaded prefab is edited in memory; this check keeps a rebuilt scene from adding
            // a second NeedleGrid and BoxCollider to it.
            if (prefab.GetComponents<NeedleGrid>().Length > 0) return;
            NeedleGrid needle = prefab.AddComponent<NeedleGrid>();
            needle.m_NeedleType = type;
            // Every vaccine gets the same speed of 300; only the needle type differs.
            needle.m_EmissionSpeed = 300;
            prefab.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
        }
    }
}
