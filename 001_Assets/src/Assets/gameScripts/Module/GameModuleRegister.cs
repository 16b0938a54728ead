/*
 * Adds the game's modules to the GameModuleManager it is given, with one AddModule call per module
 * type. The types fall into groups: data, detail, map, difficulty, unlimited mode, first play and
 * the individual games.
 */
using UnityEngine;

public class GameModuleRegister  {
    //创建管理模块
    GameModuleManager m_gameModuleManager;

    public GameModuleRegister(GameModuleManager manager)
    {
        m_gameModuleManager = manager;
    }

    /// <summary>
    /// StarMapModule and GameLevelModule, which GameManager and Level01ScoreModule fetch by type,
    /// are among the types added here.
    /// </summary>
    public void Register()
    {
        //数据模块
        m_gameModuleManager.AddModule<PlayerModule>();
        m_gameModuleManager.AddModule<GameLevelModule>();
        m_gameModuleManager.AddModule<AchievementModule>();
        m_gameModuleManager.AddModule<G4PlayerModule>();
        //详情模块
        m_gameModuleManager.AddModule<GameInfoModule>();
        m_gameModuleManager.AddModule<PlayerInfoModule>();
        //地图模块
        m_gameModuleManager.AddModule<MapModule>();
        m_gameModuleManager.AddModule<StarMapModule>();
        //难度
        m_gameModuleManager.AddModule<DifficultModule>();
        //无限模式
        m_gameModuleManager.AddModule<IllimitedTypeModule>();
        //初次游玩
        m_gameModuleManager.AddModule<introductionModule>();
        //1/2/3/4/6/7游戏模块
        m_gameModuleManager.AddModule<G1GameModule>();
        m_gameModuleManager.AddModule<G3GameLevelModule>();
        m_gameModuleManager.AddModule<G4GameModule>();
        m_gameModuleManager.AddModule<G6GameMoudle>();
        m_gameModuleManager.AddModule<G7GameModule>();
    }



}
