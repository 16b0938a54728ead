/*
 * Loads fixed assets from Resources by name and PathEnum folder. When nothing is found, it logs
 * the resolved path and returns null.
 */
using UnityEngine;
using UnityEngine.Events;
/// <summary>
/// ResourceManage
/// </summary>
public class ResourceManager 
{
    public ResourceManager()
    {

    }

    /// <summary>
    /// 加载非动态资源
    /// </summary>
    /// <param name="name"></param>
    /// <param name="pathenum"></param>
    /// <returns></returns>
    public static T Load<T>(string name, PathEnum pathenum) where T : Object
    {
        string path = PathManager.Getpath(name, pathenum);
        T t = Resources.Load<T>(path);
        if(t==null)
        {
            LogWrapper.LogInfo(path+" is null");
        }
        return t;
    }

}
