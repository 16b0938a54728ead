// The scene table, scene Game04: mini-game 4, hit the NPC whose action matches the button (level 10006).
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTable
    {
        static partial void RegisterGame04()
        {
            Engine.RegisterScene("Game04", BuildGame04);
        }

        static void BuildGame04()
        {
            LevelUI ui = BuildLevelUI();

            // NPC预制体：帧动画；打中的特效预制体：飞向NPC的拳头图
            GameObject npc = Resources.Load<GameObject>("Game_04/Prefabs/Npc");
            // The NPC prefab and the effect prefab are each set up once, guarded by their own
            // controller component.
            if (npc.GetComponents<G4NpcController>().Length == 0)
            {
                npc.AddComponent<Image>();
                npc.AddComponent<G4NpcController>();
                npc.AddComponent<NpcAnim>();
            }
            GameObject effect = Resources.Load<GameObject>("Game_04/Prefabs/EffectPoint");
            if (effect.GetComponents<G4Props>().Length == 0)
            {
                // G4Props.m_image is a child Image created in the same statement.
                effect.AddComponent<G4Props>().m_image = Add<Image>("m_image", effect.transform);
            }

            // 影院的座位：每排三个，NPC按节点号放进各排（后排先画）；错了抖动整个影院
            G4NpcManager npcs = Obj("G4NpcManager", ui.Canvas, typeof(G4NpcManager), typeof(ShakeEffectTool)).GetComponent<G4NpcManager>();
            // Moved behind the level UI. The ShakeEffectTool on the same object is stored in
            // shakeTool and later handed to G4Manager, so both shake the same object.
            npcs.transform.SetAsFirstSibling();
            npcs.shakeTool = npcs.GetComponent<ShakeEffectTool>();
            // Rows are added in the order NpcRow1, NpcRow2, NpcRow3 as children of the manager,
            // and later children are drawn on top.
            for (int i = 1; i <= 3; i++) npcs.m_npcLayer.Add(Obj("NpcRow" + i, npcs.transform));

            // 三个动作按钮
            G4PlayController play = Add<G4PlayController>("G4PlayController", ui.Canvas);
            for (int i = 1; i <= 3; i++)
            {
                // Button i uses sprite DJS_Attack(i-1), so buttons 1 to 3 show Attack0 to Attack2.
                // They sit at x -300, 0 and 300 on y -700.
                Button button = Btn("ActionButton" + i, play.transform);
                button.gameObject.AddComponent<Image>().sprite = Resources.Load<Sprite>("Game_04/Sprite/DJS_Attack" + (i - 1));
                button.transform.localPosition = new Vector3(-300 + (i - 1) * 300, -700, 0);
                play.m_buttonList.Add(button);
            }

            G4UIController uiController = Add<G4UIController>("G4UIController", ui.Canvas);
            uiController.m_StarWindow = ui.Stars.gameObject;
            uiController.m_scoreWindow = ui.Score;
            // The UI controller owns its lock, fail, countdown and wave windows as children. It
            // reuses the shared star and score windows.
            uiController.m_lockUI = Panel("m_lockUI", uiController.transform);
            uiController.m_failWindow = Panel("m_failWindow", uiController.transform);
            uiController.m_countDown = Add<G4CountTime>("m_countDown", uiController.transform, false);
            uiController.m_waveWindow = Add<G4WaveWindow>("m_waveWindow", uiController.transform, false);

            G4Manager manager = Add<G4Manager>("G4Manager", ui.Canvas);
            manager.shakeTool = npcs.shakeTool;
            manager.m_NpcManager = npcs;
            manager.m_playController = play;
            manager.m_uiController = uiController;
            manager.m_setWindow = ui.Set;
            manager.scoreWindow = ui.Score;
            manager.m_IllimitedStar = ui.Lives;
            manager.m_sBoard = ui.Board.gameObject;
            // Effects are placed on the level canvas.
            manager.effectCanvas = ui.Canvas;
        }
    }
}
