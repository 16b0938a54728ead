/*
 * Spawns garbage sprites from button presses. InitGarbageButton must run first: it binds each
 * button to the GarbageType equal to its list index, and puts the ui/Game_02/touMing texture on
 * each grid object. OnClickGarbageButton loads the prefab named after that type, places it in
 * front of its button, and sizes it to its texture.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DropGame;

/*
 * 玩法6 垃圾按钮点击类
 * */
public class G6DropGrabgeButton : MonoBehaviour
{
    /// <summary>
    /// Order must match GarbageType values, since index i maps to (GarbageType)i and back.
    /// </summary>
    public List<ButtonTool> m_GrabgeButtonList = new List<ButtonTool>();             //垃圾装备按钮   
    public Transform m_GarbageBoxParent;         //垃圾初始位置父类   垃圾杯的时候用到  

    public List<GameObject> m_G6GridPos = new List<GameObject>();                //垃圾箱初始位置

    // Use this for initialization

    public void InitGarbageButton()
    {

        for (int i = 0; i < m_GrabgeButtonList.Count; i++)
        {
            // A per-iteration copy gives each lambda its own index; capturing i would leave every
            // button seeing the final count.
            int temp = i;
            m_GrabgeButtonList[temp].ButtonDownAction(() => { OnClickGarbageButton((GarbageType)temp); });
        }

        for (int i = 0; i < m_G6GridPos.Count; i++)
        {
            m_G6GridPos[i].GetComponent<Renderer>().material.mainTexture = Resources.Load<Texture>("ui/Game_02/touMing");
        }
    }

    //点击生成垃圾    
    public void OnClickGarbageButton(GarbageType _type)
    {
        //生成 设置 
        GameObject _newGarbage = Instantiate(Resources.Load<GameObject>("Game_06/Sprite/" + _type), m_GarbageBoxParent);
        // The button's local position is reused under another parent, so both parents must share
        // one space.
        _newGarbage.transform.localPosition = m_GrabgeButtonList[(int)_type].transform.localPosition + new Vector3(0f, 0f, -100f);
        Texture _tempTexture = _newGarbage.GetComponent<Renderer>().material.mainTexture;
        // A 128×64 texture gives scale (128, 64, 1).
        _newGarbage.transform.localScale = new Vector3(_tempTexture.width, _tempTexture.height, 1f);
    }
}
