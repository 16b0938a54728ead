/*
 * Keeps a registry of every UIWindow found through Resources.FindObjectsOfTypeAll, keyed by each
 * window's m_name, and tracks one current window. ShowWindow leaves the current window, enters the
 * named one and turns off scene clicks. CloseWindow turns them back on only when the named window
 * is the current one. DisplayWindow and UnDisplayWindow enter or leave a window without touching
 * the current window or the click flag. Init must run first, because it creates the dictionary
 * that every other lookup uses.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// UIWindowManager
/// </summary>
public class UIWindowManager : MonoBehaviour {
    /// <summary>
    /// 目前界面
    /// </summary>
    private UIWindow m_currentWindow;
    private Dictionary<UIName, UIWindow> m_windows;
    GameModuleManager m_gameModuleManager;
    [SerializeField]
    LockWindow m_lockWindow = null;
    [SerializeField]
    MsgBoxWindow m_msgBoxWindow = null;
    
    public LookForwardControl m_lookForwardWindow = null;
    /// <summary>
    /// 获得当前界面
    /// </summary>
    /// <returns></returns>
    public UIWindow GetCurrentWindow()
    {
        return m_currentWindow;
    }

    /// <summary>
    /// 初始化窗口管理器
    /// </summary>
    public void Init(GameModuleManager gameModuleManager)
    {
        m_gameModuleManager = gameModuleManager;
        m_windows = new Dictionary<UIName, UIWindow>();
        //加载所有子面板
        UIWindow[] windows = Resources.FindObjectsOfTypeAll<UIWindow>();
        for (int i = 0; i < windows.Length; i++)
        {
            windows[i].Init(this, m_gameModuleManager);
            // Two windows sharing an m_name make Add throw ArgumentException, which stops
            // registration of the remaining windows.
            m_windows.Add(windows[i].m_name, windows[i]);
        }
    }
    /// <summary>
    /// Expects Init to have run, since it walks the windows that Init registered.
    /// </summary>
    public void InitHook()
    {
        foreach (UIWindow window in m_windows.Values)
        {
            window.InitHook();
        }
    }
    /// <summary>
    /// 显示指定界面
    /// </summary>
    /// <param name="name"></param>
    public void ShowWindow(UIName name,object o)
    {
        if (m_currentWindow!=null)
        {
            LogWrapper.LogInfo("lastwindow is "+ m_currentWindow);
            m_currentWindow.LeaveUI();
        }
        // An unregistered name throws KeyNotFoundException at this point, after the previous
        // window has already been left.
        m_currentWindow = m_windows[name];
        GameManager.GetManager().isCanClickScence = false;
       
        m_currentWindow.EnterUI(o);
        LogWrapper.LogInfo("openwindow is " + name);
    }

    /// <summary>
    /// 显示指定界面
    /// </summary>
    /// <param name="name"></param>
    public void DisplayWindow(UIName name,object o)
    {
        // Leaves m_currentWindow unchanged, so a later ShowWindow will not call LeaveUI on a
        // window opened this way.
        m_windows[name].EnterUI(o);
    }
    /// <summary>
    /// 取消显示指定界面
    /// </summary>
    /// <param name="name"></param>
    public void UnDisplayWindow(UIName name)
    {
       
        m_windows[name].LeaveUI();
    }
    /// <summary>
    /// 关闭指定界面
    /// </summary>
    /// <param name="name"></param>
    public void CloseWindow(UIName name)
    {
        // Asking to close a window that is not current does nothing, so scene clicks stay
        // disabled.
        if (m_currentWindow!= null && m_currentWindow.m_name==name)
        {
            m_currentWindow.LeaveUI();   
            GameManager.GetManager().isCanClickScence = true;
            m_currentWindow = null;
        }
        
    }
    public UIWindow GetWindowByName(UIName name)
    {
        return m_windows[name];
    }

    public void Lock(string name)
    {
        m_lockWindow.Lock(name);
    }
    public void UnLock(string name)
    {
        m_lockWindow.Unlock(name);
    }
    public void ShowDialog(ClickButton rightBtn, object rightO, ClickButton leftBtn, object leftO)
    {
        m_msgBoxWindow.ShowDialog(rightBtn,rightO,leftBtn,leftO);
    }
    public void CloseDialog()
    {
        m_msgBoxWindow.CloseDialog();
    }

    
}
