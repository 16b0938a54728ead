/*
 * Builds the level selection list. EnterUI starts at difficulty 0 and restores a saved difficulty
 * from GameLevelModule when one exists. It then spawns one ChangeLevelButton card per entry of
 * m_LevelMenuInfoList into grids, resets the scrollbar after a short delay and clears the module's
 * new-high-score flag. LeaveUI destroys the spawned cards and removes the close listener, so each
 * entry rebuilds the list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 游戏关卡的内容
/// </summary>
public class SeleteLevelWindow : UIWindow {

	public Button closeBtn;//关闭按钮
	public Button leftBtn;//左按钮
	public Button rightBtn;//右按钮
	public Image difficultImg;//难度提示
	public Scrollbar verticalBar;

    public RectTransform grids;
    public Sprite[] difficultSpt;
    private int currentIndex;

	float heightDis = 494;
	float[] valueArray = new []{0.01549f,0.5f ,0.98451f };
	public GameObject m_seletItem;

    List<GameObject> nodes = new List<GameObject>();
    public List<LevelMenuInfo> m_LevelMenuInfoList = new List<LevelMenuInfo>();

    public Image m_fireImage;

    public NumTool m_scoreItem;


	public override void EnterUI (object o)
	{
		base.EnterUI (o);
        currentIndex = 0;
		closeBtn.onClick.AddListener(OnCloseButtonClick);
      ChangeDifficultIcon();
        ChangeCurrentLevel();

      InitLevelNode();

		Invoke ("ResetVerticalBarValue",0.01f);
        CheckIsGetNewHighScore();
	}
    
    private void ClickClose()
    {
    }

    private void CheckIsGetNewHighScore()
    {
        this.GetModule<GameLevelModule>().m_isGetNewHighScore = false;
    }

	public override void LeaveUI ()
	{
        ResetVerticalBarValue();

        for (int i = 0; i < nodes.Count; i++)
        {
            Destroy(nodes[i]);
        }
        nodes.Clear();
		closeBtn.onClick.RemoveListener(OnCloseButtonClick);
		base.LeaveUI ();
	}

	private void OnCloseButtonClick()
	{
		// Non-map mode closes this window, while map mode shows MapWindow instead; both clear the
		// module's current level info.
		if (!Consts.IS_MAPTYPE) {
			Close ();
			
		} else {
			ShowWindow (UIName.MapWindow,null);
		}
        this.GetModule<GameLevelModule>().ClearCurrentInfo();
	}

    /// <summary>
    /// 检查一下下一个关卡是否解锁
    /// </summary>
    /// <returns></returns>
    private bool CheckNextLevelUnlock()
    {
        Dictionary<int, LevelMenuInfo> levelMenuDic = this.GetModule<GameLevelModule>().getLevelMenu();

        List<LevelMenuInfo> levelMenuInfoList = new List<LevelMenuInfo>();
        foreach (var item in levelMenuDic.Values)
        {
            // Only levels whose difficulty matches currentIndex are passed to
            // FireIconTool.CheckUnlock.
            if (item.difficulty == currentIndex)
            {
                levelMenuInfoList.Add(item);
            }
        }

        return FireIconTool.CheckUnlock(levelMenuInfoList);
    }

    private void InitLevelNode()
    {
        //得到不同关卡的信息
        Dictionary<int, LevelMenuInfo> dic = GameModuleManager.getInstance().GetModule<GameLevelModule>().getLevelMenu();
        // The list is filled from the module only when it is empty, so a list set in the inspector
        // or kept from an earlier entry is used as is.
        if (m_LevelMenuInfoList.Count == 0)
        {
            m_LevelMenuInfoList = new List<LevelMenuInfo>();
            foreach (LevelMenuInfo item in dic.Values)
            {
                m_LevelMenuInfoList.Add(item);
            }
        }
        
        // Grid height grows with the card count: 3 levels at 494 each give 1482.
        grids.sizeDelta = new Vector2(1080, heightDis * m_LevelMenuInfoList.Count);
        for (int i = 0; i < m_LevelMenuInfoList.Count; i++)
        {
            // Cards are appended after the existing children, so child 0 stays the same anchor.
            // For example, with its y at -250, card 2 sits at -250 - 2 * 494 = -1238.
            Vector3 Originalpos = grids.transform.GetChild(0).GetComponent<RectTransform>().localPosition;
            //显示出这一页面
            GameObject newGameObj = Instantiate(m_seletItem);
            newGameObj.transform.SetParent(grids);
            newGameObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, Originalpos.y - i * heightDis);
            newGameObj.GetComponent<RectTransform>().localScale = Vector3.one;
            // Every card gets currentIndex as its difficulty, whatever the level's own difficulty
            // field holds.
            newGameObj.GetComponent<ChangeLevelButton>().Init(currentIndex, m_LevelMenuInfoList[i],ClickSeleteItem);
            nodes.Add(newGameObj);
        }
	}



    private void ClickSeleteItem(LevelMenuInfo info)
    {
    }

    private void ResetVerticalBarValue()
    {
        verticalBar.value = 1f;
    }

    /// <summary>
    /// 改变当前的level
    /// </summary>
    private void ChangeCurrentLevel()
    {
        //再次进入要通过保存的值来确定重新定位到关卡页
        if (GameModuleManager.getInstance().GetModule<GameLevelModule>().getCurrentDifficult() == -1)
        {
            return;
        }
        // Reached only when a difficulty was saved; -1 means none, which leaves currentIndex at
        // the 0 set by EnterUI.
        currentIndex = GameModuleManager.getInstance().GetModule<GameLevelModule>().getCurrentDifficult();
        ChangeDifficultIcon();
    }

    private void ChangeDifficultIcon()
    {
        // difficultSpt needs a sprite for every difficulty index that can be stored in
        // currentIndex.
        difficultImg.sprite = difficultSpt[currentIndex];
    }
}
