/*
 * Connects the first three G4 buttons to the NPC manager. Button 0, 1 and 2 report indices 1, 2
 * and 3, which are matched against each ready NPC's action index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// G4玩家操作类。
/// </summary>
public class G4PlayController : MonoBehaviour
{
    /// <summary>
    /// G4玩家操作Button的集合。
    /// </summary>
    public List<Button> m_buttonList = new List<Button>();

    //注册3个按钮事件
    public void Init()
    {
        // m_buttonList needs at least three entries.
        m_buttonList[0].onClick.AddListener(OnButtonClick01);
        m_buttonList[1].onClick.AddListener(OnButtonClick02);
        m_buttonList[2].onClick.AddListener(OnButtonClick03);
    }
    private void OnButtonClick01()
    {
        G4Manager.instance.m_NpcManager.CheckCurrentClickButton(1);
    }

    private void OnButtonClick02()
    {
        G4Manager.instance.m_NpcManager.CheckCurrentClickButton(2);
    }

    private void OnButtonClick03()
    {
        G4Manager.instance.m_NpcManager.CheckCurrentClickButton(3);
    }
}
