// The scene table, scene Game01: mini-game 1, hit the NPCs (level 10005).
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTable
    {
        static void RegisterGame01()
        {
            Engine.RegisterScene("Game01", BuildGame01);
        }

        static void BuildGame01()
        {
            LevelUI ui = BuildLevelUI();

            // NPC预制体：身体和头两个按钮，真动作和被打中的特效
            GameObject prefab = Resources.Load<GameObject>("Game_01/Prefabs/NPC");
            // The prefab is set up only while it has no NPCController. Building the scene again
            // therefore does not stack a second set of components and child buttons on it. The
            // head button sits 60 units above the body.
            if (prefab.GetComponents<NPCController>().Length == 0)
            {
                NPCController npc = prefab.AddComponent<NPCController>();
                prefab.AddComponent<Image>();
                prefab.AddComponent<NpcAnim>();
                npc.m_NpcHandButton = Btn("Body", prefab.transform);
                npc.m_NpcHeadButton = Btn("Head", prefab.transform);
                npc.m_NpcHeadButton.transform.localPosition = new Vector3(0, 60, 0);
                npc.m_realEffect = Panel("m_realEffect", prefab.transform);
                npc.m_hitEffectt = Panel("m_hitEffectt", prefab.transform);
            }

            // NPC站的位置：先出现三个，20秒后再出现两个；在界面最下层
            NPCManager npcs = Obj("NPCManager", ui.Canvas, typeof(NPCManager), typeof(ShakeEffectTool)).GetComponent<NPCManager>();
            // As first sibling, the NPC area is drawn behind the rest of the level UI.
            npcs.transform.SetAsFirstSibling();
            for (int i = 0; i < 5; i++)
            {
                RectTransform pos = Add<RectTransform>("NpcPos" + (i + 1), npcs.transform);
                // x steps by 200 from -400 to 400. Even indices sit at y -150 and odd ones at -50,
                // so positions 1, 3 and 5 are lower than 2 and 4.
                pos.anchoredPosition = new Vector2(-400 + i * 200, i % 2 == 0 ? -150 : -50);
                npcs.npcPos.Add(pos);
            }
            npcs.m_StarWindow = ui.Stars.gameObject;

            // One object carries the level manager and both of its modules. The cut-down window
            // and the lock UI are made its children.
            LevelManager01 level = Obj("LevelManager01", ui.Canvas, typeof(LevelManager01), typeof(NPCAdimationModule), typeof(Level01ScoreModule)).GetComponent<LevelManager01>();
            level.cutDownWindow = Add<Level01CutdownWindow>("Level01CutdownWindow", level.transform, false);
            level.lockUIwindow = Obj("lockUIwindow", level.transform);
            level.scoreBoard = ui.Board.gameObject;
        }
    }
}
