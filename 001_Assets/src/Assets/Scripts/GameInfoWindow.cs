/*
 * Builds the difficulty buttons for one chosen level each time the window is entered, and destroys
 * them when it leaves. EnterUI reads the level from the ChangeLevelButtonCacheData argument. It
 * then fetches the difficulty rows and the derived level list for that level's play type, and
 * creates a button only for rows whose level ID matches. A missing difficulty entry gives no
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 难度选择界面：地图关卡和关卡列表点开后，显示该关卡的各个难度
/// </summary>
public class GameInfoWindow : UIWindow
{
    public Button m_closeBtn;//关闭按钮
    public Transform m_levelBtnParent;//难度按钮的父节点
    public GameObject m_levelBtn;//难度按钮 G4LevelBtn

    List<GameObject> m_levelBtnList = new List<GameObject>();

    public override void Init(UIWindowManager manager, GameModuleManager moduleManager)
    {
        base.Init(manager, moduleManager);
        m_closeBtn.onClick.AddListener(Close);
    }

    public override void EnterUI(object o)
    {
        base.EnterUI(o);
        // Clearing first removes buttons left from an earlier entry that did not go through
        // LeaveUI.
        ClearLevelBtn();
        LevelMenuInfo levelMenuInfo = ((ChangeLevelButtonCacheData)o).m_LevelMenuInfo;
        LevelType type = (LevelType)levelMenuInfo.m_LevelType;
        DifficultStar star = GetModule<DifficultModule>().GetDifficultStarByType(type);
        List<GameLevelInfo> gameLevelList = GetModule<GameInfoModule>().getGameLevelList(type);
        int count = star != null ? star.m_DifficultInfoList.Count : 0;
        for (int i = 0; i < count; i++)
        {
            //同一玩法的难度表里也有别的关卡，只显示所选关卡自己的难度
            DifficultInfo info = star.m_DifficultInfoList[i];
            if (info.m_LevelID != levelMenuInfo.levelID)
            {
                continue;
            }
            //每个难度一个按钮，未解锁的由 G4LevelBtn 遮住
            GameObject btn = Instantiate(m_levelBtn, m_levelBtnParent);
            btn.name = "LevelBtn" + info.m_DifficultID;
            // gameLevelList is built with one entry per difficulty row, in the same order, so
            // index i holds this row's time and score.
            btn.GetComponent<G4LevelBtn>().Init(info, gameLevelList[i], levelMenuInfo, type);
            m_levelBtnList.Add(btn);
        }
    }

    public override void LeaveUI()
    {
        ClearLevelBtn();
        base.LeaveUI();
    }

    private void ClearLevelBtn()
    {
        for (int i = 0; i < m_levelBtnList.Count; i++)
        {
            Destroy(m_levelBtnList[i]);
        }
        m_levelBtnList.Clear();
    }
}
