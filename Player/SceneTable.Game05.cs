// The scene table, scene Game05: mini-game 5, hit the NPC at the door as often as you can in ten seconds (level 10004).
using DoorGame;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTable
    {
        static partial void RegisterGame05()
        {
            Engine.RegisterScene("Game05", BuildGame05);
        }

        static void BuildGame05()
        {
            LevelUI ui = BuildLevelUI();
            // 这一关用自己的十秒钟和分数，不用星星进度条、一分钟倒计时、分数框和三条命
            ui.Stars.gameObject.SetActive(false);
            ui.CountDown.gameObject.SetActive(false);
            ui.Score.gameObject.SetActive(false);
            ui.Lives.gameObject.SetActive(false);
            BuildScoreBoardPrefab();

            // 门口的画面：闪的灯、两边的人、门口的NPC，在界面最下层
            G5UIManager view = Add<G5UIManager>("G5UIManager", ui.Canvas);
            // Moved behind the level UI, so the door scene is drawn under the shared windows.
            view.transform.SetAsFirstSibling();
            view.m_lightChange = Add<G5LightChange>("Light", view.transform);
            view.m_lightChange.m_image = view.m_lightChange.gameObject.AddComponent<Image>();
            // The light gets its two sprites as an array, with m_waitTime 0.5. The NPC animation
            // below takes its three sprites from Sprites directly, without ToArray.
            view.m_lightChange.m_lightSprites = Sprites("ui/Game_05/DMJ_deng1", "ui/Game_05/DMJ_deng2").ToArray();
            view.m_lightChange.m_waitTime = 0.5f;
            view.m_imageLeft = Add<G5ImageLeftLoad>("Left", view.transform);
            view.m_imageRight = Add<G5ImageRightLoad>("Right", view.transform);

            // NPC：点它算打中一次；开始后先播敲门动画，打中后两张被打的图轮流出现
            GameObject npc = Obj("Npc", view.transform, typeof(Image), typeof(G5HitNpc), typeof(G5NpcDisplay));
            view.m_AnimPlay = Add<G5AnimPlay>("G5AnimPlay", npc.transform, false);
            view.m_AnimPlay.gameObject.AddComponent<Image>();
            view.m_AnimPlay.m_sprit = Sprites("ui/Game_05/DMJ_npc1", "ui/Game_05/DMJ_npc2", "ui/Game_05/DMJ_npc3");
            view.m_AnimPlay.HitImage = Panel("HitImage", npc.transform);
            view.m_AnimPlay.HitImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("ui/Game_05/DMJ_hit1");
            view.m_AnimPlay.HitImage1 = Panel("HitImage1", npc.transform);
            view.m_AnimPlay.HitImage1.GetComponent<Image>().sprite = Resources.Load<Sprite>("ui/Game_05/DMJ_hit2");
            view.m_npcDisplay = npc.GetComponent<G5NpcDisplay>();
            // m_Obj gets HitImage1 first and then HitImage, the reverse of the order in which they
            // were created.
            view.m_npcDisplay.m_Obj.Add(view.m_AnimPlay.HitImage1);
            view.m_npcDisplay.m_Obj.Add(view.m_AnimPlay.HitImage);

            // 十秒钟：四位数字；分数；每打十下的特效
            G5CountNum clock = Add<G5CountNum>("G5CountNum", view.transform);
            // The clock gets four child images, Digit1 to Digit4, in that order.
            for (int i = 1; i <= 4; i++) Add<Image>("Digit" + i, clock.transform);
            // The score number is created under the view, but its reference goes to the game
            // manager, not the view.
            NumTool score = Add<NumTool>("m_setNum", view.transform);
            view.m_effect = Add<G5PlayEffect>("G5PlayEffect", view.transform);
            view.m_effect.g5Effect = Resources.Load<GameObject>("Game_05/Prefabs/G5Effect");

            // 3-2-1倒计时、提示和挡住点击的遮罩
            G5CountDownWindow countDown = view.m_countDownWindow = Add<G5CountDownWindow>("G5CountDownWindow", view.transform);
            // m_LightImg sits one level deeper, under a CountDown child.
            countDown.m_LightImg = Add<Image>("m_LightImg", Obj("CountDown", countDown.transform).transform);
            countDown.m_CountNumList = Sprites("ui/Game_05/DMJ_3", "ui/Game_05/DMJ_2", "ui/Game_05/DMJ_1");
            countDown.m_Remiander = Add<Image>("m_Remiander", countDown.transform);
            countDown.m_Remiander.sprite = Resources.Load<Sprite>("ui/Game_05/DMJ_tishi");
            // The lock image is the last child added to the window, so it is drawn above the count
            // and the hint.
            countDown.m_LockUI = Add<Image>("m_LockUI", countDown.transform);
            view.m_setWidnow = ui.Set;

            G5GameManager manager = Obj("G5GameManager", ui.Canvas, typeof(G5GameManager), typeof(G5ScoreManager)).GetComponent<G5GameManager>();
            manager.m_uiManager = view;
            manager.m_setNum = score;
            // The score manager is the G5ScoreManager added together with the game manager on the
            // same object.
            manager.m_scoreWindow = manager.GetComponent<G5ScoreManager>();
            manager.m_playEffect = view.m_effect;
        }

        /// <summary>The result board prefab that the level code instantiates: like the shared board, with its score rows.</summary>
        static void BuildScoreBoardPrefab()
        {
            GameObject prefab = Resources.Load<GameObject>("Prefabs/ui/ScoreBoardWindow");
            // Returns early once the prefab has a ScoreBoardWindow, so its rows are built only
            // once.
            if (prefab.GetComponents<ScoreBoardWindow>().Length > 0) return;
            BuildScoreBoard(prefab.AddComponent<ScoreBoardWindow>());
        }
    }
}
