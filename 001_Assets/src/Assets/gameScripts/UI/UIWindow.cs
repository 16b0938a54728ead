/*
 * Base for screens driven by UIWindowManager. Init stores the window and module managers, EnterUI
 * and LeaveUI show and hide the object, and subclasses extend these hooks. Close hands the window
 * to the manager only when it is the current window; otherwise it simply leaves. The helper
 * methods forward to the stored window manager, and GetModule falls back to the global module
 * manager when none was given.
 */
using UnityEngine;
/// <summary>
/// 界面基类
/// </summary>
public class UIWindow : MonoBehaviour
{
    /// <summary>
    /// 界面名称
    /// </summary>
    public UIName m_name;
    private UIWindowManager m_windowManager;
    private GameModuleManager m_moduleManager;

    /// <summary>
    /// 初始化界面
    /// </summary>
    public virtual void Init(UIWindowManager manager, GameModuleManager moduleManager)
    {
        m_windowManager = manager;
        m_moduleManager = moduleManager;
    }

    /// <summary>
    /// 所有界面初始化之后调用
    /// </summary>
    public virtual void InitHook()
    {
    }

    /// <summary>
    /// 进入界面
    /// </summary>
    public virtual void EnterUI(object o)
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 离开界面
    /// </summary>
    public virtual void LeaveUI()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 关闭界面：当前界面交给管理器关闭，其余（叠加显示或没有管理器）直接隐藏
    /// </summary>
    public virtual void Close()
    {
        if (m_windowManager != null && m_windowManager.GetCurrentWindow() == this)
        {
            m_windowManager.CloseWindow(m_name);
        }
        else
        {
            LeaveUI();
        }
    }

    /// <summary>
    /// 获得模块，关卡场景里没有初始化时用全局的模块管理器
    /// </summary>
    protected T GetModule<T>() where T : GameModule
    {
        GameModuleManager manager = m_moduleManager != null ? m_moduleManager : GameModuleManager.getInstance();
        return manager.GetModule<T>();
    }

    /// <summary>
    /// 切换到指定界面
    /// </summary>
    protected void ShowWindow(UIName name, object o)
    {
        // This and the two helpers below need Init to have supplied a window manager, since the
        // field is used directly.
        m_windowManager.ShowWindow(name, o);
    }

    /// <summary>
    /// 叠加显示指定界面
    /// </summary>
    protected void DisplayWindow(UIName name, object o)
    {
        m_windowManager.DisplayWindow(name, o);
    }

    /// <summary>
    /// 取消显示指定界面
    /// </summary>
    protected void UnDisplayWindow(UIName name)
    {
        m_windowManager.UnDisplayWindow(name);
    }
}
