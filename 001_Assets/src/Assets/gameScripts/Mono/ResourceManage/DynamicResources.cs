/*
 * Offers a lazily created instance whose level setup only logs the level ID. It also offers a
 * static loader that resolves a DynamicData path, loads it from Resources, and logs the path when
 * nothing is found, returning null in that case.
 */
using UnityEngine;
/// <summary>
/// 动态资源：各玩法自己的资源
/// </summary>
public class DynamicResources
{
    private static DynamicResources m_instance;

    public static DynamicResources getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new DynamicResources();
        }
        return m_instance;
    }

    /// <summary>
    /// 切换场景前初始化关卡的资源
    /// </summary>
    public void ExecuteInitResources(int levelID)
    {
        LogWrapper.LogInfo("init resources of level " + levelID);
    }

    /// <summary>
    /// 加载动态资源
    /// </summary>
    public static T Load<T>(DynamicData dynamicData) where T : Object
    {
        string path = PathManager.Getpath(dynamicData);
        T t = Resources.Load<T>(path);
        if (t == null)
        {
            LogWrapper.LogInfo(path + " is null");
        }
        return t;
    }
}
