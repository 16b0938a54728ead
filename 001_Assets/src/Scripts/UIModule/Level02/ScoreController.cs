/*
 * Shows an integer on a row of digit Images, with the ones digit in the last Image. Init loads
 * digit sprites 0–9 by name when fewer than ten are assigned, then shows 0. DisplayNumber caps the
 * value, SetCurrentNumber splits it into a digit list, and ProcessNumber writes that list to the
 * Images, pulsing each one through its ScoreNode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 积分动态脚本编写类
/// </summary>
public class ScoreController : MonoBehaviour
{
    /** 7个数字活动位置*/
    public List<Image> NumberList = new List<Image>();
    /** 当前数字列表缓存*/
    List<int> currentNumberList = new List<int>();
    /** 数字精灵显示列表*/
    public List<Sprite> spriteList = new List<Sprite>();

	/// <summary>
    /// 初始化
    /// </summary>
	public void Init()
    {
        // GetSpriteResources uses spriteList[k] as the sprite for digit k.
        if (spriteList.Count < 10)
        {
            for (int i = 0; i < 10; i++)
            {
                spriteList.Add(DynamicResources.Load<Sprite>(new DynamicData(GameType.Game_02,DataTpye.Sprite, i.ToString())));
            }
        }
        DisplayNumber(0);
	}
    public void DisplayNumber(int number) {
		currentNumberList.Clear ();
		// Values of one million or more are shown as 999999.
		if (number >= 1000000) {
			number = 999999;
		}
		SetCurrentNumber (number);
		ProcessNumber ();
	}
	public void SetCurrentNumber(int number) {
        Debug.Log (number);
		currentNumberList = new List<int>();
		for (int i = 0; i < NumberList.Count; i++) {
			currentNumberList.Add (0);
		}
		// Digits are stored ones-first with zero padding, so 305 with seven Images becomes
		// [5,0,3,0,0,0,0].
		int position = 0;
		int r;
		while (number > 0) {
			r = number % 10;
			number = number / 10;
			currentNumberList [position] = r;
			position++;
		}
	}
    /// <summary>
    /// 处理数字
    /// </summary>
	public void ProcessNumber ()
    {
		for (int i = 0; i < currentNumberList.Count; i++)
        {
            // The index is mirrored so digit i lands i places from the right end. Image 0 still
            // gets the scale pulse, but its sprite is left unchanged.
            var index = NumberList.Count - 1 - i;
            if (index > 0)
            {
                NumberList[index].sprite = GetSpriteResources(currentNumberList[i]);
            }
            
            NumberList [index].GetComponent<ScoreNode>().ChangeScale();//改变scale 动态显示数字动态
        }
	}

    private Sprite GetSpriteResources(int index)
    {
        return spriteList[index];
    }
}
