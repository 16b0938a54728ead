// The scene table, scene main: the achievements and their detail.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTable
    {
        /// <summary>Achievements and their detail.</summary>
        static void BuildAchievementWindows(Transform canvas)
        {
            AchievementWindow achievements = Window<AchievementWindow>(canvas, UIName.AchievementWindow);
            achievements.m_pageItemCount = 4;
            achievements.m_packgeTool = Add<InfinityPackgeTool>("m_packgeTool", achievements.transform);
            // Each list item is a group prefab loaded from Resources. A missing asset leaves
            // m_item null.
            achievements.m_packgeTool.m_item = Resources.Load<GameObject>("Prefabs/ui/AchievementItemGroup");
            achievements.m_pageTool = Add<ScrollPageTool>("m_pageTool", achievements.transform);
            // The chained assignment makes each arrow button a single object shared by the page
            // tool and the window.
            achievements.m_pageTool.m_leftButton = achievements.LeftButton = Btn("LeftButton", achievements.transform);
            achievements.m_pageTool.m_rightButton = achievements.RightButton = Btn("RightButton", achievements.transform);
            // The detail window is built beside the list on the same canvas, and no reference to
            // it is kept here.
            Window<IntroduceWindow>(canvas, UIName.IntroduceWindow);
        }
    }
}
