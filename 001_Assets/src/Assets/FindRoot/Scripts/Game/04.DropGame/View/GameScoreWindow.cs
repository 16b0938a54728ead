/*
 * Shows a level's current score and target score as digit sprites, and the level number as text.
 * Init must run first. It loads the ten digit sprites and collects the Image children of both
 * grids into lists, reversed so index 0 holds the last child. DisplayScore and DisplayTarget then
 * pair index i of the digit list from ScoreTool.SplitNumber with image i, and fill unused slots
 * with the zero sprite.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class GameScoreWindow : MonoBehaviour
{
    private int m_LevelScore;
    private List<Image> m_scoreList = new List<Image>();
    private List<Image> m_targetList = new List<Image>();
    private List<Sprite> m_scoreSprite = new List<Sprite>();
    public Transform m_scoreGrid;
    public Transform m_targetGrid;
    public Text levelTxt;


    public void Init()
    {
        // In map mode the window is hidden, but the lists are still filled, so later Display calls
        // keep working.
        if (Consts.IS_MAPTYPE)
        {
            this.gameObject.SetActive(false);
        }
        for (int i = 0; i < 10; i++)
        {
            // Entry k of m_scoreSprite is the sprite loaded with suffix k, so a digit value
            // indexes its own sprite directly.
            Sprite _spr = GameObject.Instantiate<Sprite>(Resources.Load<Sprite>("ui/Sprites/num/JM_fenshu" + i));
            m_scoreSprite.Add(_spr);
        }
        for (int i = 0; i < m_scoreGrid.childCount; i++)
        {
            m_scoreList.Add(m_scoreGrid.GetChild(i).GetComponent<Image>());
        }
        for (int i = 0; i < m_targetGrid.childCount; i++)
        {
            m_targetList.Add(m_targetGrid.GetChild(i).GetComponent<Image>());
        }
        //翻转列表
        m_scoreList.Reverse();
        m_targetList.Reverse();
    }

    /// <summary>
    /// 游戏当前得分接口
    /// </summary>
    public void DisplayScore(int score)
    {
        m_LevelScore = score;

        Debug.Log("输入分数======>" + score);
        List<int> _list = new List<int>();

        if (score >= 0)
        {
            _list = ScoreTool.SplitNumber(score);

            for (int i = 0; i < m_scoreList.Count; i++)
            {
                int j = i < _list.Count ? _list[i] : 0;
                m_scoreList[i].sprite = m_scoreSprite[j];
                m_scoreList[i].SetNativeSize();
            }
        }
        else
        {
            // A negative score draws the digits of its absolute value, then puts the sign sprite
            // in the first slot after them; with five slots and two digits, slot 2 gets the sign.
            score = Mathf.Abs(score);
            _list.Clear();
            _list = ScoreTool.SplitNumber(score);
            for (int i = 0; i < m_scoreList.Count; i++)
            {
                int j = i < _list.Count ? _list[i] : 0;
                m_scoreList[i].sprite = m_scoreSprite[j];
                m_scoreList[i].SetNativeSize();
            }
            //位数占满时没有负号的位置
            if (_list.Count < m_scoreList.Count)
            {
                m_scoreList[_list.Count].sprite = Resources.Load<Sprite>("ui/Sprites/num/fuhao");
                m_scoreList[_list.Count].SetNativeSize();
            }
        }
    }
    /// <summary>
    /// 游戏目标分数接口
    /// </summary>
    public void DisplayTarget(int score)
    {
        List<int> _list = ScoreTool.SplitNumber(score);

        for (int i = 0; i < m_targetList.Count; i++)
        {
            int j = i < _list.Count ? _list[i] : 0;
            m_targetList[i].sprite = m_scoreSprite[j];
        }
    }

    /// <summary>
    /// 游戏关卡接口
    /// </summary>
    public void DisplayLevel(int level)
    {
        levelTxt.text = "第 " + level + " 关";
    }
    void OnDestroy()
    {
    }
}
