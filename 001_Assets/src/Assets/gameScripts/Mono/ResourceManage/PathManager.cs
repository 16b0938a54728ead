/*
 * Turns resource names into paths. One overload joins a DynamicData's game type, data type and
 * name with slashes. The other picks a folder prefix by PathEnum.
 */
using UnityEngine;
using UnityEngine.Events;
/// <summary>
/// 路径管理类
/// </summary>
public class PathManager   {
    /// <summary>
    /// 获得动态资源路径
    /// </summary>
    /// <returns></returns>
    public static string Getpath(DynamicData dynamicData)
    {
        // Example: game type A, data type B and name c give A/B/c.
        return dynamicData.m_gameType.ToString()+"/"+dynamicData.m_dataType.ToString()+"/"+dynamicData.m_name;
    }
    /// <summary>
    /// 获得固定资源路径
    /// </summary>
    /// <param name="name"></param>
    /// <param name="pathenum"></param>
    /// <returns></returns>
    public static string Getpath(string name, PathEnum pathenum)
    {
        switch (pathenum)
        {
            // These paths are relative and carry no extension, which is the form ResourceManager
            // passes to Resources.Load.
            case PathEnum.configureTXT:
                return "txt/" + name;
            // This is the only case that gives an absolute path with an extension. For example,
            // playerInfoData becomes persistentDataPath/playerInfoData.xml, which XMLManager
            // passes straight to File and XmlDocument.
            case PathEnum.PerpetualTXT:
                return Application.persistentDataPath + "/" + name + ".xml";
            case PathEnum.ui:
                return "ui/" + name;
            case PathEnum.uiicon:
                return "ui/itemIcon/" + name;
            case PathEnum.aduio:
                return "audio/" + name;
            case PathEnum.uiAnimation:
                return "Animation/" + name;
            case PathEnum.uiSeleteLevel:
                return "ui/Sprites/SeleteLevel/" + name;
            case PathEnum.pfbLevel_01:
                return "Prefabs/Level_01/" + name;
            case PathEnum.uinum:
                return "ui/Sprites/num/" + name;
            case PathEnum.level_02UI:
                return "ui/Level_02/" + name;
            case PathEnum.soundPref:
                return "Prefabs/Sound/" + name;
        }
        // Any other PathEnum value returns the name unchanged.
        return name;
    }
}
