// The scene table, scene main: the star map and the level list.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTable
    {
        /// <summary>Star map and level list (the windows the main menu opens to play).</summary>
        static void BuildMapWindows(Transform canvas)
        {
            MapWinodw map = Window<MapWinodw>(canvas, UIName.MapWindow);
            map.m_CloudGrid = Add<CloudGrid>("m_CloudGrid", map.transform);
            for (int i = 1; i <= 2; i++) map.m_CloudGrid.m_CloudOnce.Add(Add<CloudOnce>("Cloud" + i, map.m_CloudGrid.transform));
            SeleteLevelWindow levels = Window<SeleteLevelWindow>(canvas, UIName.SeleteWindow);
            levels.difficultSpt = new[] { Resources.Load<Sprite>("ui/Sprites/SeleteLevel/difficult_0"), Resources.Load<Sprite>("ui/Sprites/SeleteLevel/difficult_1"), Resources.Load<Sprite>("ui/Sprites/SeleteLevel/difficult_2") };
            levels.m_seletItem = Resources.Load<GameObject>("Prefabs/ui/SeleteItem");
        }
    }
}
