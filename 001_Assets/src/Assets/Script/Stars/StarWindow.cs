/*
 * Places star markers along a score slider at fractions of a total score. InitStarWindow stores
 * the total, thresholds, area and level, loads two star sprites, positions and initialises each
 * StarOnce, and registers SaveStar for Event_Star. ScoreSliderEvent then moves the slider and
 * passes the score to every star. SaveStar reports the stored area and level to StarMapModule.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class StarWindow : UIWindow
{
    public Slider m_StarSlider;
    public GameObject m_StarParent;
    public int m_TotleScore = 0;
    public List<int> m_DifficultScoreList = new List<int>();
    public List<StarOnce> m_StarList = new List<StarOnce>();

    //图片列表
    List<Sprite> m_StarSpriteList = new List<Sprite>();

    //当前进度
    int m_AreaID;
    int m_LevelID;

    private int m_CacheIndex = 0;

    //初始化
    public void InitStarWindow(int _totleScore, List<int> _list, int _areaIndex, int _levelIndex)
    {
        // When Consts.IS_MAPTYPE is false the window hides itself, and nothing is stored, loaded
        // or registered.
        if (!Consts.IS_MAPTYPE)
        {
            gameObject.SetActive(false);
            return;
        }
        m_TotleScore = _totleScore;
        m_DifficultScoreList = _list;
        m_AreaID = _areaIndex;
        m_LevelID = _levelIndex;

        Object spriteOb_01 = Resources.Load("ui/Sprites/Map/weidianliang", typeof(Sprite));
        Sprite sprite_01 = Instantiate(spriteOb_01) as Sprite;
        m_StarSpriteList.Add(sprite_01);

        Object spriteOb_02 = Resources.Load("ui/Sprites/Map/huangxingxing", typeof(Sprite));
        Sprite sprite_02 = Instantiate(spriteOb_02) as Sprite;
        m_StarSpriteList.Add(sprite_02);

        for (int i = 0; i < m_DifficultScoreList.Count; i++)
        {
            int index = i;
            // Each star sits at its threshold's share of the total times the parent's height: 30
            // out of 120 on a parent 400 high gives y = 100. m_StarList needs an entry for each
            // threshold.
            float tempHight = (float)m_DifficultScoreList[index] / (float)m_TotleScore;
            tempHight = tempHight * m_StarParent.GetComponent<RectTransform>().rect.height;
            m_StarList[index].transform.localPosition = new Vector2(0, tempHight);
            m_StarList[index].InitOnce(index, m_DifficultScoreList[index], m_StarSpriteList);
        }

        MessageManager.instance.Register(MessageID.Event_Star, new System.Action<object>(SaveStar));
    }

    //初始化星星星星显示进度条
    public void ScoreSliderEvent(int _score)
    {
        float currentScore = (float)_score / m_TotleScore;
        m_StarSlider.value = currentScore;
        // Star updates are skipped when the score is 0 or less, or when m_CacheIndex has reached
        // the threshold count. With m_CacheIndex at 0, that second case happens only for an empty
        // list.
        if (m_CacheIndex >= m_DifficultScoreList.Count || _score <= 0)
        {
            return;
        }
        for (int i = 0; i < m_StarList.Count; i++)
        {
            m_StarList[i].ChangeStarStatus(_score);
        }
    }

    public void InitStar()
    {
        for (int i = 0; i < m_StarList.Count; i++)
        {

        }
    }

    public void SaveStar(object o)
    {
        GameModuleManager.getInstance().GetModule<StarMapModule>().OnStarMapHandle(m_AreaID, m_LevelID);
    }
}
