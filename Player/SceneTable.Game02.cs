// The scene table, scene Game02: mini-game 2, garbage dropped from windows, sorted into slots (level 10003).
using System.Collections.Generic;
using DropGame;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTable
    {
        /// <summary>
        /// Implements the partial declaration by registering BuildGame02 under the scene name
        /// Game02.
        /// </summary>
        static partial void RegisterGame02()
        {
            Engine.RegisterScene("Game02", BuildGame02);
        }

        static void BuildGame02()
        {
            LevelUI ui = BuildLevelUI();

            // NPC预制体：窗户、人、挥手和报复的图，垃圾从窗下出现
            GameObject npcPref = Resources.Load<GameObject>("Game_02/Prefabs/Npc");
            // Set-up runs only while the prefab has no NpcItem, so a rebuilt scene reuses the
            // prefab as already configured.
            if (npcPref.GetComponents<NpcItem>().Length == 0)
            {
                NpcItem npc = npcPref.AddComponent<NpcItem>();
                npc.m_windowImage = Add<Image>("m_windowImage", npcPref.transform);
                npc.m_npcImage = Add<Image>("m_npcImage", npcPref.transform);
                npc.m_revengeImage = Add<Image>("m_revengeImage", npcPref.transform, false);
                npc.m_handMoveImage = Add<Image>("m_handMoveImage", npcPref.transform, false);
                npc.m_garbageTrans = Obj("m_garbageTrans", npcPref.transform).transform;
                // Garbage appears 60 units below the NPC's centre.
                npc.m_garbageTrans.localPosition = new Vector3(0, -60, 0);
                npc.m_openWindowSprite = Resources.Load<Sprite>("ui/Game_02/window_open");
                npc.m_closeWindowSprite = Resources.Load<Sprite>("ui/Game_02/window_close");
            }

            // 掉下的垃圾：先判断碰到的垃圾位（有类型就消失），再计分；1秒后开始加速下落
            GameObject garbagePref = Resources.Load<GameObject>("Game_06/Sprite/GarbageImage");
            // Guarded by GarbageItem in the same way, so m_addSpeed 300 and the 25 by 25 collider
            // are set only once.
            if (garbagePref.GetComponents<GarbageItem>().Length == 0)
            {
                garbagePref.AddComponent<G6Grid>().SetImage(ImageType.GarbageImage);
                garbagePref.AddComponent<GarbageItem>().m_addSpeed = 300;
                garbagePref.AddComponent<BoxCollider>().size = new Vector3(25, 25, 1);
            }

            // 四种垃圾按钮按下时生成的可拖动垃圾块
            foreach (GarbageType type in new[] { GarbageType.Dry, GarbageType.Wet, GarbageType.Recyclable, GarbageType.Harmful })
            {
                GameObject piece = Resources.Load<GameObject>("Game_06/Sprite/" + type);
                // Each piece is checked on its own: a piece that already holds a G6Grid is skipped
                // while the others are still set up.
                if (piece.GetComponents<G6Grid>().Length > 0) continue;
                G6Grid grid = piece.AddComponent<G6Grid>();
                grid.SetImage(ImageType.RubberImage);
                grid.SetGarbage(type);
                piece.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
                // The texture path is built from the enum name, so GarbageType.Dry loads
                // ui/Game_06/box_Dry.
                piece.AddComponent<Renderer>().material.mainTexture = Resources.Load<Texture>("ui/Game_06/box_" + type);
            }

            // 游戏画面在界面最下层：楼上的窗户、垃圾层、四个垃圾位、地面、剩余个数和垃圾按钮
            Transform world = Obj("G2World", ui.Canvas).transform;
            // Moved to first sibling so the game world is drawn behind the level UI.
            world.SetAsFirstSibling();
            GameObject building = Obj("Building", world, typeof(ShakeEffectTool));
            Transform layer = Obj("GarbageLayer", world).transform;
            GameObject buttons = Obj("GarbageButtons", world, typeof(G6DropGrabgeButton));
            G6DropGrabgeButton garbageButtons = buttons.GetComponent<G6DropGrabgeButton>();
            garbageButtons.m_GarbageBoxParent = buttons.transform;
            // The manager shares its object with the UI manager and the drag controller manager,
            // which are fetched below with GetComponent.
            DropGameManager manager = Obj("DropGameManager", ui.Canvas, typeof(DropGameManager), typeof(G6DrapUIManager), typeof(G6DrapControllerManager)).GetComponent<DropGameManager>();
            // A fresh list is filled by the loop below, with one NPC position per column.
            manager.m_npcPosTransList = new List<Transform>();
            string[] buttonNames = { "DryButton", "WetButton", "RecyclableButton", "HarmfulButton" };
            for (int i = 0; i < 4; i++)
            {
                // The columns at x -300, -100, 100 and 300 are shared by the window above, the
                // slot and the button below. Windows alternate between y 600 and 450.
                float x = -300 + i * 200;
                Transform pos = Obj("NpcPos" + (i + 1), building.transform).transform;
                pos.localPosition = new Vector3(x, i % 2 == 0 ? 600 : 450, 0);
                manager.m_npcPosTransList.Add(pos);

                GameObject slot = Obj("Slot" + (i + 1), world, typeof(G6Grid), typeof(Renderer));
                slot.GetComponent<G6Grid>().SetImage(ImageType.GarbagePos);
                // Slots start as GarbageType.none at y -300, scaled to 100 by 100, with a collider
                // of the same size.
                slot.GetComponent<G6Grid>().SetGarbage(GarbageType.none);
                slot.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
                slot.transform.localPosition = new Vector3(x, -300, 0);
                slot.transform.localScale = new Vector3(100, 100, 1);
                garbageButtons.m_G6GridPos.Add(slot);

                ButtonTool button = Add<ButtonTool>(buttonNames[i], buttons.transform);
                // The sprite name comes from casting i to GarbageType, so the picture follows the
                // enum's numbering. The object name follows the order of the buttonNames array.
                button.gameObject.AddComponent<Image>().sprite = Resources.Load<Sprite>("ui/Game_02/btn_" + (GarbageType)i);
                button.transform.localPosition = new Vector3(x, -750, 0);
                garbageButtons.m_GrabgeButtonList.Add(button);
            }
            GameObject floor = Obj("floor", world);
            // The floor is a 1080-wide collider at y -500, below the slots at -300 and above the
            // buttons at -750.
            floor.AddComponent<BoxCollider>().size = new Vector3(1080, 100, 1);
            floor.transform.localPosition = new Vector3(0, -500, 0);

            // 剩余个数：数字图片
            NumTool remain = Add<NumTool>("m_remainNum", world);
            remain.transform.localPosition = new Vector3(400, 800, 0);
            // As last sibling, the buttons are drawn over the rest of the world, including the
            // floor and the remaining-count number added after them.
            buttons.transform.SetAsLastSibling();

            // 管理者：连上关卡共用的部分
            manager.m_npcPref = npcPref;
            manager.m_ObjLayer = layer;
            manager.m_garbagePrf = garbagePref;
            manager.m_bulletPref = Resources.Load<GameObject>("Game_02/Prefabs/Bullet");
            manager.m_garbageBoomPref = Resources.Load<GameObject>("Game_02/Prefabs/GarbageBoom");
            manager.m_garbageDropPref = Resources.Load<GameObject>("Game_02/Prefabs/GarbageDrop");
            manager.m_shakeEffectTool = building.GetComponent<ShakeEffectTool>();
            manager.m_remainNum = remain;
            manager.m_G6DropGrabgeButton = garbageButtons;
            // These two managers are the components added together with DropGameManager on the
            // same object.
            manager.m_G6DrapUIManager = manager.GetComponent<G6DrapUIManager>();
            manager.m_G6DrapControllerManager = manager.GetComponent<G6DrapControllerManager>();
            manager.m_G4GameCountDown = ui.CountDown;
            manager.m_SetWindow = ui.Set;
            manager.m_GameScoreWindow = ui.Score;
            manager.m_StarWindow = ui.Stars;
            manager.m_ScoreBoardWindow = ui.Board;
            manager.m_IllimitedStar = ui.Lives;
            // The UI manager gets the GameObjects of the same shared windows that the manager
            // holds as components.
            manager.m_G6DrapUIManager.m_ScoreBoardWindow = ui.Board.gameObject;
            manager.m_G6DrapUIManager.m_GarbageParent = buttons;
            manager.m_G6DrapUIManager.m_GameSettingWindow = ui.Set.gameObject;
            manager.m_G6DrapUIManager.m_ScoreWindow = ui.Score.gameObject;
            manager.m_G6DrapControllerManager.m_Canvas = ui.Canvas;
        }
    }
}
