/*
 * Runs a per-frame countdown and shows the remaining whole seconds as a four-digit
 * minutes-and-seconds readout made of digit sprites. InitCountDown must be called first. It sets
 * the duration. When Consts.IS_MAPTYPE is false, it disables the object and stops the timer.
 * Otherwise it loads ten digit sprites and collects the child Images. Update then redraws through
 * ShowNum, subtracts frame time, and calls countDownEvent when the time reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public delegate void CountDownHandler();
[DefaultExecutionOrder(-100)]
public class G4GameCountDown : MonoBehaviour
{
    public CountDownHandler countDownEvent;
    public float CountDownNum;
    public static G4GameCountDown instance;

    [HideInInspector]
    public bool isCountDown;
    public List<Image> numberImageList = new List<Image>();

    private List<int> currentNum = new List<int>();

    private List<Sprite> numSpriteList = new List<Sprite>();

    private void Awake()
    {
        instance = this;
    }
    public void InitCountDown(float _time)
    {
        CountDownNum = _time;
        if (!Consts.IS_MAPTYPE)
        {
            isCountDown = false;
            gameObject.SetActive(false);
            return;
        }
        isCountDown = true;
  
        // Sprite index equals the digit it shows, so numSpriteList[d] draws digit d.
        for (int i = 0; i < 10; i++)
        {
            numSpriteList.Add(Resources.Load<Sprite>("ui/Sprites/num/JM_dianzi" + i));
        }
        // Children are appended in hierarchy order, and SetCurrentNumber needs at least four of
        // them: minute tens, minute units, second tens, second units.
        for (int i = 0; i < transform.childCount; i++)
        {
            numberImageList.Add(transform.GetChild(i).GetComponent<Image>());
        }
    }

    private void Update()
    {
        if (!isCountDown)
        {
            return;
        }
        
        if (isCountDown)
        {
            if (CountDownNum > 0)
            {
                // The cast truncates, so 4.7 seconds left shows as 4. The value is drawn before
                // this frame's subtraction.
                ShowNum((int)CountDownNum);

                CountDownNum -= Time.deltaTime;
            }
            else
            {
                // Clearing the flag first means the event fires once, and later Updates return
                // early.
                isCountDown = false;

                CountDownNum = 0;
                if (countDownEvent != null)
                {
                    countDownEvent();
                }
            }
        }
    }


    public void ShowNum(int number)
    {
        currentNum.Clear();
        SetCurrentNumber(number);
    }
    public void SetCurrentNumber(int number)
    {
        // Example: 125 gives minute 2 and miao 5, drawn as 0,2,0,5. Minutes must stay below 100
        // because minute / 10 indexes the ten-sprite list.
        int minute = number / 60;
        int miao = number % 60;
        foreach (var item in numberImageList)
        {
            item.sprite = numSpriteList[0];
        }
        numberImageList[0].sprite = numSpriteList[minute / 10];
        numberImageList[1].sprite = numSpriteList[minute % 10];
        numberImageList[2].sprite = numSpriteList[miao / 10];
        numberImageList[3].sprite = numSpriteList[miao % 10];
    }

    public void ProcessNumber()
    {
        foreach (var item in numberImageList)
        {
            item.sprite = numSpriteList[0];
        }
        for (int i = 0; i < currentNum.Count; i++)
        {
            int value = numberImageList.Count - 1 - i;
            if (value > 0)
            {
                numberImageList[value].sprite = numSpriteList[currentNum[i]];
            }
        }

    }
}
