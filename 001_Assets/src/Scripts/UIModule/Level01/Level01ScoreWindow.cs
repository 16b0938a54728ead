/*
 * Sends a digit sprite flying along a Bezier path to the score or honor display, then refreshes
 * that display when the sprite arrives. Each Create method instantiates a prefab, parents it
 * beside the window, and hands BesselControl a PointInfo with ProcessNumber or ProcessHonor as the
 * arrival callback. Those callbacks read the current value from LevelManager01 when the flight
 * lands, split it into digits, swap each digit's sprite and pulse its ScoreNode scale. Init has to
 * run once first, because it sets the list order the callbacks index into.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level01ScoreWindow : MonoBehaviour
{
    public RectTransform m_controlPoint;
    public RectTransform m_scorePoint;
    public RectTransform m_honorPoint;
    public GameObject m_scoreBoardEffect;
    public List<Image> m_scoreImageList = new List<Image>();
    public List<Image> m_honorImageList = new List<Image>();
    public List<GameObject> m_scoreEffectList = new List<GameObject>();

    /// <summary>
    /// Reversing flips the inspector order of all three lists, so calling Init a second time would
    /// flip them back.
    /// </summary>
    public void Init()
    {
        m_scoreImageList.Reverse();
        m_honorImageList.Reverse();
        m_scoreEffectList.Reverse();
        m_scoreBoardEffect.SetActive(false);
        foreach (var item in m_scoreEffectList)
        {
            item.SetActive(false);
        }
    }

    /// <summary>
    /// 积分动数字动态效果
    /// </summary>
    /// <param name="startPos"></param>
    public void CreateScoreDynamicEffect(Vector3 startPos)
    {
        GameObject flyScore = Instantiate(DynamicResources.Load<GameObject>(new DynamicData(GameType.Game_01,DataTpye.Prefabs,"FlyScore")));
        // Parenting to the window's parent makes the flying element a sibling of the window, not a
        // child of it.
        flyScore.transform.SetParent(transform.parent);
        flyScore.GetComponent<BesselControl>().ExecuteFly(new PointInfo(startPos, m_controlPoint.anchoredPosition3D, m_scorePoint.anchoredPosition, Level01Consts.SCORE_FLY_TIME), ProcessNumber);
    }

    /// <summary>
    /// 功勋数字动态效果
    /// </summary>
    /// <param name="startPos"></param>
    public void CreateHonorDynamicEffect(Vector3 startPos)
    {
        GameObject flyScore = Instantiate(DynamicResources.Load<GameObject>(new DynamicData(GameType.Game_01, DataTpye.Prefabs, "HonorScore")));
        flyScore.transform.SetParent(transform.parent);
        flyScore.GetComponent<BesselControl>().ExecuteFly(new PointInfo(startPos, m_controlPoint.anchoredPosition3D, m_honorPoint.anchoredPosition3D, Level01Consts.SCORE_FLY_TIME), ProcessHonor);
    }

    /// <summary>
    /// 数字动态改变
    /// </summary>
    void ProcessNumber()
    {
        // Switching the effect off and then on restarts it even when it is already active.
        m_scoreBoardEffect.SetActive(false);
        m_scoreBoardEffect.SetActive(true);
        // The score is read when the flight lands, not when it starts, so several overlapping
        // flights all show the latest total. Digit i goes to entry i of the reversed lists, so the
        // image and effect lists need at least as many entries as there are digits.
        List<int> number = new List<int>(ScoreTool.SplitNumber(LevelManager01.instance.scoreModule.getScore()));
        for (int i = 0; i < number.Count; i++)
        {
            m_scoreEffectList[i].SetActive(false);
            m_scoreEffectList[i].SetActive(true);
            m_scoreImageList[i].sprite = ResourceManager.Load<Sprite>("JM_dianzi" + number[i],PathEnum.uinum);
            m_scoreImageList[i].GetComponent<ScoreNode>().ChangeScale();
        }
    }
    /// <summary>
    /// 动态改变功勋
    /// </summary>
    void ProcessHonor()
    {
        // Works like ProcessNumber but for honor, without restarting the board effect or the
        // per-digit effects.
        List<int> number = new List<int>(ScoreTool.SplitNumber(LevelManager01.instance.scoreModule.getHonorScore()));
        for (int i = 0; i < number.Count; i++)
        {
            m_honorImageList[i].sprite = ResourceManager.Load<Sprite>("JM_gongxun" + number[i],PathEnum.uinum);
            m_honorImageList[i].GetComponent<ScoreNode>().ChangeScale();
        }
    }
}
