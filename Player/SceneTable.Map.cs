// The scene table, scene main: the star map and the level list.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTable
    {
        /// <summary>Star map and level list (the windows the main menu opens to play), the difficulty choice and the loading window.</summary>
        static void BuildMapWindows(Transform canvas)
        {
            MapWinodw map = Window<MapWinodw>(canvas, UIName.MapWindow);
            map.m_CloudGrid = Add<CloudGrid>("m_CloudGrid", map.transform);
            for (int i = 1; i <= 2; i++) map.m_CloudGrid.m_CloudOnce.Add(Add<CloudOnce>("Cloud" + i, map.m_CloudGrid.transform));
            // 遮罩：第一次游戏的说明，广告解锁面板在点了锁住的云时才显示
            map.m_Mask = Add<MapMask>("m_Mask", map.transform);
            map.m_Mask.m_AreaLockImage = Add<AreaLockPanel>("AreaLockPanel", map.m_Mask.transform, false);
            // 关卡按钮预制体（缓存着，只建一次）：按钮本身就是 m_LevelButton，下面三颗星
            MapLevelButtonGrid mapButton = Resources.Load<MapLevelButtonGrid>("Prefabs/ui/Map/MapButton");
            mapButton.m_LevelButton = mapButton.gameObject;
            if (mapButton.m_StarList.Count == 0) for (int i = 1; i <= 3; i++) mapButton.m_StarList.Add(Add<Image>("Star" + i, mapButton.transform));
            SeleteLevelWindow levels = Window<SeleteLevelWindow>(canvas, UIName.SeleteWindow);
            levels.difficultSpt = new[] { Resources.Load<Sprite>("ui/Sprites/SeleteLevel/difficult_0"), Resources.Load<Sprite>("ui/Sprites/SeleteLevel/difficult_1"), Resources.Load<Sprite>("ui/Sprites/SeleteLevel/difficult_2") };
            levels.m_seletItem = Resources.Load<GameObject>("Prefabs/ui/SeleteItem");
            GameInfoWindow gameInfo = Window<GameInfoWindow>(canvas, UIName.GameInfoWindow);
            gameInfo.m_levelBtn = Resources.Load<GameObject>("Prefabs/ui/G4LevelBtn");
            Window<LoadingWindow>(canvas, UIName.LoadingWindow);
        }
    }
}
