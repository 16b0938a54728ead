using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

namespace DoorGame
{
    public class G5CountNum : MonoBehaviour
    {
        public float countNum;
        public Image[] numberImage = new Image[4];
        string strArray;

        List<Sprite> numSpriteList = new List<Sprite>();
        void Start()
        {
            countNum = 10;

            for (int i = 0; i < 10; i++)
            {
                numSpriteList.Add(Resources.Load<Sprite>("ui/Game_05/JM_dianzi" + i));
            }
            for (int i = 0; i < 4; i++)
            {
                numberImage[i] = transform.GetChild(i).GetComponent<Image>();
            }
        }
        void Update()
        {
            if (countNum >= 0 && G5GameManager.instance.m_isStart)
            {
                countNum -= Time.deltaTime;
                string countStr = countNum.ToString("#00.00", System.Globalization.CultureInfo.InvariantCulture);
                string[] strSplit = countStr.Split('.');
                string str1 = strSplit[0];
                string str2 = strSplit[1];
                string str4 = str1 + str2;
                strArray = str4;
                ShowNum();
            }
            else
            {
                strArray = "0000";
                ShowNum();
                G5GameManager.instance.m_isStart = false;
            }
        }
        void ShowNum()
        {
            for (int i = 0; i < strArray.Length; i++)
            {

                char str = strArray[i];
                string str1 = str.ToString();
                if (strArray.Length <= 4)
                {
                    int intStr1 = int.Parse(str1);
                    numberImage[i].sprite = numSpriteList[intStr1];
                }
            }
        }
    }
}
