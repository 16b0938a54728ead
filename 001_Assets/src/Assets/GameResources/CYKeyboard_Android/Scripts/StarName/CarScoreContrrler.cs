/*
 * Draws a non-negative number as digit sprites across the child Image slots, right-aligned, and
 * bounces each slot it changes. Init must run once before any DisplayNumber call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CarName
{
    public class CarScoreContrrler : MonoBehaviour
    {
        //数字的显示序号图片
        public List<Image> NumberList = new List<Image>();
        //当前的数字
        List<int> currentNumberList = new List<int>();
        //加载图片资源
        List<Sprite> spriteList = new List<Sprite>();

        public void Init()
        {
            // Loads sprites for digits 0–9 in order, so a digit can be used directly as the list
            // index. Calling Init twice appends duplicate entries.
            for (int i = 0; i < 10; i++)
            {                
                spriteList.Add(Resources.Load<Sprite>("ui/Sprites/num/JM_fenshu" + i));
            }
            // Slots are collected in child order, so the last child shows the units digit.
            for (int j = 0; j < this.transform.childCount; j++)
            {
                NumberList.Add(this.transform.GetChild(j).GetComponent<Image>());
            }
        }
        //显示目标分
        public void DisplayNumber(long number)
        {
            currentNumberList.Clear();
            SetCurrentNumber(number);
            ProcessNumber();
        }
        //显示目标分
        public void DisplayNumber(int number)
        {
            currentNumberList.Clear();
            SetCurrentNumber(number);
            ProcessNumber();
        }
        //设置当前数字
        public void SetCurrentNumber(long number)
        {
            // Collects digits from least significant up: 305 becomes [5,0,3]. Zero or a negative
            // number adds no digits, so the slots keep their old sprites.
            while (number > 0)
            {
                int n = (int)(number % 10);
                number /= 10;
                currentNumberList.Add(n);
            }
        }
        //显示当前的数字
        public  void ProcessNumber()
        {
            for (int i = 0; i < currentNumberList.Count; i++)
            {
                // Digit i goes to slot Count-1-i. With three slots, 305 fills them as 3,0,5.
                // Digits beyond the slot count are dropped, and slots to the left of a shorter
                // number are not cleared.
                int j = NumberList.Count - 1 - i;
                if(j >= 0)
                {
                    NumberList[j].sprite = GetSpriteResources(currentNumberList[i]);
                    //添加弹跳效果
                    NumberList[j].GetComponent<ScoreNode>().ChangeScale();
                }               
            }
        }
        //返回图片
        Sprite GetSpriteResources(int index)
        {
            return spriteList[index];
        }
    }
}
