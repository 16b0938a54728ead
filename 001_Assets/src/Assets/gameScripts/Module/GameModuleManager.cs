/*
 * Holds the game modules in one lazily created instance, kept both in registration order and keyed
 * by concrete type. Init discards all modules and lets GameModuleRegister add them again.
 * AddModule creates each module, calls its Init with this manager and stores it.
 * LoadAllLogicConfig and InitEvent then walk the modules in that order, and GetModule returns null
 * for a type never added.
 */
using System.Collections.Generic;
/// <summary>
/// 模块管理器
/// </summary>
public class GameModuleManager
{
    private static GameModuleManager m_instance;
    //按注册顺序保存的模块
    private List<GameModule> m_moduleList = new List<GameModule>();
    private Dictionary<System.Type, GameModule> m_moduleDic = new Dictionary<System.Type, GameModule>();

    public static GameModuleManager getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new GameModuleManager();
        }
        return m_instance;
    }

    /// <summary>
    /// 创建所有模块，每次进入主场景都重新创建
    /// </summary>
    public void Init()
    {
        m_moduleList = new List<GameModule>();
        m_moduleDic = new Dictionary<System.Type, GameModule>();
        new GameModuleRegister(this).Register();
    }

    /// <summary>
    /// 创建并注册模块
    /// </summary>
    public void AddModule<T>() where T : GameModule, new()
    {
        T module = new T();
        module.Init(this);
        m_moduleList.Add(module);
        // Adding the same type again replaces the lookup entry, while the list keeps both
        // instances.
        m_moduleDic[typeof(T)] = module;
    }

    /// <summary>
    /// 按注册顺序加载所有模块的配置
    /// </summary>
    public void LoadAllLogicConfig()
    {
        for (int i = 0; i < m_moduleList.Count; i++)
        {
            m_moduleList[i].LoadConfig();
        }
    }

    /// <summary>
    /// 初始化所有模块的事件
    /// </summary>
    public void InitEvent()
    {
        for (int i = 0; i < m_moduleList.Count; i++)
        {
            m_moduleList[i].InitEvent();
        }
    }

    public T GetModule<T>() where T : GameModule
    {
        GameModule module;
        if (m_moduleDic.TryGetValue(typeof(T), out module))
        {
            return (T)module;
        }
        return null;
    }
}
