/*
 * Builds the world map screen from MapModule layout data and StarMapModule progress. EnterUI
 * fetches both modules, builds the grids and hooks the close button, and LeaveUI tears down the
 * mask, clouds and grids. InitMapGrid creates one MapGrid per map index with a button per level.
 * Each button opens GameInfoWindow with a ChangeLevelButtonCacheData. Each grid is stored in
 * m_MapObjDic by index, which ClearMap later walks to drop button listeners and destroy the grids.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// @功能 整体地图模块
/// </summary>
public class MapWinodw : UIWindow
{
    // 星星地图模块
    private StarMapModule m_StarMapModule = null;
    // 地图世界模块
    private MapModule m_MapModule = null;
    // 地图的父节点
    public Transform m_MapParent;
    // 未解锁地图的遮罩
    public MapMask m_Mask;
    // 地图上的云层
    public CloudGrid m_CloudGrid;
    // 获取总星星数量的text
    public Text m_StarNUmberText;
    public Button m_CloseButton;
    // 构建的地图对象
    private Dictionary<int, GameObject> m_MapObjDic = new Dictionary<int, GameObject>();
	public override void EnterUI (object o)
	{
		base.EnterUI (o);
        m_MapModule = GetModule<MapModule>();
        m_StarMapModule = GetModule<StarMapModule>();
        InitMapGrid();

        m_CloseButton.onClick.AddListener(OnClickCloseButton);
    }

    public override void LeaveUI ()
	{
		base.LeaveUI ();
        m_Mask.LeaveMask();
        m_CloudGrid.LeaveCloudGrid();
        m_CloseButton.onClick.RemoveListener(OnClickCloseButton);
        ClearMap();
	}


    public void InitMapGrid()
    {
        m_Mask.InitMask();
        int num = 0;
        // Map indices are used directly as MapIDs, so the loaded MapIDs must run from 0 upward
        // with no gaps, or the lookups below return null.
        for (int i = 0; i < m_MapModule.GetDatalength(); i++)
        {
            num += m_StarMapModule.GetAreaAllStarByID(i);
        }
        m_StarNUmberText.text = num.ToString()+"/45";
        // Maps are created from last to first, and each new grid is appended as the last child, so
        // map 0 ends up as the last sibling and draws above the others.
        for (int j = m_MapModule.GetDatalength()-1; j >= 0; j--)
        {
            int index = j;
            //生成 MAPGrid
            GameObject Map = Resources.Load<GameObject>("Prefabs/ui/Map/MapGrid");
            Map = Instantiate(Map, m_MapParent);
            MapGrid mg = Map.GetComponent<MapGrid>();
            // 根据ID获取该地图的信息
            MapInfoOnce mo = m_MapModule.GetMapInfoOnceByID(index);
            // 初始化Grid
            mg.InitMapGrid(index, mo);

            int mapID = mo.m_MapID;
            //获取该地图解锁状态
            bool UnLock = m_StarMapModule.GetMapUnLockByID(mo.m_MapID);

            // 生成 LevelButton
            for (int z = 0; z < mo.m_LeveDifficultList.Count; z++)
            {
                int n = z;
                int levelid = mo.m_LeveDifficultList[n].m_LevelID;
                int difficultid = mo.m_LeveDifficultList[n].m_LevelDifficultID;
                GameObject MapLevelButton = Resources.Load<GameObject>("Prefabs/ui/Map/MapButton");
                MapLevelButton = Instantiate(MapLevelButton, Map.transform);
                MapLevelButtonGrid Mlbg = MapLevelButton.GetComponent<MapLevelButtonGrid>();
                // 获取MapLevelButton的位置
                Vector2 temp = mo.m_LeveDifficultList[n].m_LevelButtonPos;
                // 获取按钮的图片名字
                string sprite = mo.m_LeveDifficultList[n].m_LevelButtonSprite;
                // 获取数据
                StarMapModule starMapModule = GameModuleManager.getInstance().GetModule<StarMapModule>();
                //获取MapID以及levelID获取星数
                int StarNumber = starMapModule.GetLevelStarByIDID(mapID, mo.m_LeveDifficultList[n].m_LevelMenuInfo.levelID);

                // A new cache object is created on each iteration, so each button's lambda
                // captures its own map, difficulty and level data.
                ChangeLevelButtonCacheData ButtonCacheData = new ChangeLevelButtonCacheData(mapID, difficultid, mo.m_LeveDifficultList[n].m_LevelMenuInfo);
                //初始化按钮
                Mlbg.InitLevelButton(temp, sprite, StarNumber,UnLock);
                Button temMapButton = MapLevelButton.GetComponent<Button>();
                // 添加按钮事件
                temMapButton.onClick.AddListener(()=> { OnClickMapButton(ButtonCacheData); });
                // 缓存一下 关卡 方便Destory
                mg.m_MapButtonList.Add(temMapButton);
            }
            m_MapObjDic.Add(index, Map);
        }
        // The cloud grid must be initialised with the built map objects before the per-map cloud
        // states are set below.
        m_CloudGrid.Init(OnClickLockMapButton, m_MapObjDic);
        for (int i = 0; i < m_MapModule.GetDatalength(); i++)
        {
            MapInfoOnce mo = m_MapModule.GetMapInfoOnceByID(i);
            int mapID = mo.m_MapID;
            bool UnLock = m_StarMapModule.GetMapUnLockByID(mo.m_MapID);
            // Map 0 has no cloud; each later map sets the cloud at mapID - 1 from its own unlock
            // state. For example, unlocked map 2 initialises cloud 1 as unlocked.
            if (i >= 1)
            {
                m_CloudGrid.InitCloudGrid(mapID - 1, UnLock);
            }
        }
    }
    /// <summary>
    /// 打开关卡游戏设置界面
    /// </summary>
    /// <param name="_data">Data.</param>
    public void OnClickMapButton(ChangeLevelButtonCacheData _data)
    {
        DisplayWindow(UIName.GameInfoWindow, _data);
    }
    /// <summary>
    /// 点击未解锁的地图，显示遮罩
    /// </summary>
    public void OnClickLockMapButton(int _areaIndex, System.Action _action)
    {
        m_Mask.gameObject.SetActive(true);
        m_Mask.ShowMask(_areaIndex, _action);
    }
    public void OnClickCloseButton()
    {
        // LeaveUI calls ClearMap again, but by then the dictionary is empty, so the second pass
        // does nothing.
        ClearMap();
        Close();
    }
    public void ClearMap()
    {
        // Indexes the dictionary by count - 1 down to 0, which matches the keys InitMapGrid adds.
        for (int i = m_MapObjDic.Count-1; i >=0;i--)
        {
            for(int j = m_MapObjDic[i].GetComponent<MapGrid>().m_MapButtonList.Count-1; j >= 0; j--)
            {
                m_MapObjDic[i].GetComponent<MapGrid>().m_MapButtonList[j].onClick.RemoveAllListeners();
            }
            Destroy(m_MapObjDic[i]);
        }
        m_MapObjDic.Clear();
    }
}
