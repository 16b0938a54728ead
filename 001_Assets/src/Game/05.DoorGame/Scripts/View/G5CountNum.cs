/*
 * Shows a ten-second countdown on four digit images while G5GameManager reports the game as
 * started, and ends the game by clearing that start flag once time runs out. Each frame the
 * remaining time is formatted as two whole and two fraction digits and drawn by ShowNum.
 */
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
        string digits;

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
                // For example, 9.537 formats as 09.54 and becomes the digits 0954. A value just
                // below zero formats with a minus sign and gives five characters, which ShowNum
                // skips.
                string countStr = countNum.ToString("#00.00", System.Globalization.CultureInfo.InvariantCulture);
                string[] strSplit = countStr.Split('.');
                string wholePart = strSplit[0];
                string fractionPart = strSplit[1];
                digits = wholePart + fractionPart;
                ShowNum();
            }
            else
            {
                // This branch also runs every frame before the start, keeping the display at zero.
                digits = "0000";
                ShowNum();
                G5GameManager.instance.m_isStart = false;
            }
        }
        void ShowNum()
        {
            for (int i = 0; i < digits.Length; i++)
            {

                char digitChar = digits[i];
                string digitText = digitChar.ToString();
                if (digits.Length <= 4)
                {
                    int digit = int.Parse(digitText);
                    numberImage[i].sprite = numSpriteList[digit];
                }
            }
        }
    }
}
