// The scene table, scene Game06: mini-game 6, sort the garbage into the right bin (level 10001).
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTable
    {
        static partial void RegisterGame06()
        {
            Engine.RegisterScene("Game06", BuildGame06);
        }

        static void BuildGame06()
        {
            LevelUI ui = BuildLevelUI();

            // 管理器：游戏、界面、拖动控制和声音
            GameObject game = Obj("G6GameManager", ui.Canvas, typeof(G6GameManager), typeof(G6UIManager), typeof(G6contrallerManager), typeof(G6SoundManager), typeof(ShakeEffectTool));
            G6UIManager view = game.GetComponent<G6UIManager>();
            view.m_GameSettingWindow = ui.Set.gameObject;
            view.m_ScoreWindow = ui.Score.gameObject;
            view.m_StarWindow = ui.Stars.gameObject;
            view.m_ScoreBoardWindow = ui.Board.gameObject;
            game.GetComponent<G6contrallerManager>().m_Canvas = ui.Canvas;

            // 要分类的垃圾（面片）和它的名字；在垃圾桶前面排，松手时射线打到桶盖
            view.m_GarbageImage = Obj("m_GarbageImage", game.transform, typeof(Renderer), typeof(G6Grid), typeof(BoxCollider));
            view.m_GarbageImage.transform.localPosition = new Vector3(0, 300, 0);
            view.m_GarbageImage.GetComponent<BoxCollider>().size = new Vector3(100, 100, 1);
            view.m_GarbageImage.GetComponent<G6Grid>().SetImage(ImageType.GarbageImage);
            view.m_GarbageName = Add<Text>("m_GarbageName", game.transform);
            view.m_GarbageName.transform.localPosition = new Vector3(0, 180, 0);

            // 四个垃圾桶的盖子：干垃圾、湿垃圾、可回收、有害
            foreach (GarbageType type in new[] { GarbageType.Dry, GarbageType.Wet, GarbageType.Recyclable, GarbageType.Harmful })
            {
                // Each lid's name comes from the enum name, for example DryLid.
                GameObject lid = Obj(type + "Lid", game.transform, typeof(G6Grid), typeof(BoxCollider));
                // x is -375 plus 250 times the enum value, so values 0 to 3 give -375, -125, 125
                // and 375. The 200-wide colliders leave 50 units between neighbouring lids.
                lid.transform.localPosition = new Vector3(-375 + 250 * (int)type, -300, 0);
                lid.GetComponent<BoxCollider>().size = new Vector3(200, 100, 1);
                lid.GetComponent<G6Grid>().SetImage(ImageType.LidImage);
                // Each lid is tagged with the GarbageType of its loop pass.
                lid.GetComponent<G6Grid>().SetGarbage(type);
            }
        }
    }
}
