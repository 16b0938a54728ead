/*
 * Shows the current score and the target score as rows of digit sprites. Init loads ten digit
 * sprites and collects the Images under both grids. It reverses both lists so index 0 is each
 * grid's last child. It then subscribes DisplayScore to the game module's score event. OnDestroy
 * removes that handler and the star window's handler through the static G4Manager instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ScoreWindow : MonoBehaviour
{
    public G4Manager m_GameManager;
    public Transform m_scoreGrid;
    public Transform m_targetGrid;
    private List<Image> m_scoreList = new List<Image>();
    private List<Image> m_targetList = new List<Image>();

    private List<Sprite> m_scoreSprite = new List<Sprite>();

    public void Init()
    {
        for (int i = 0; i < 10; i++)
        {
            // Sprite index equals the digit it shows, so m_scoreSprite[d] draws digit d.
            Sprite spr = Instantiate(Resources.Load<Sprite>("ui/Sprites/num/JM_fenshu" + i));
            m_scoreSprite.Add(spr);
        }
        for (int i = 0; i < m_scoreGrid.childCount; i++)
        {
            m_scoreList.Add(m_scoreGrid.GetChild(i).GetComponent<Image>());
        }
        for (int i = 0; i < m_targetGrid.childCount; i++)
        {
            m_targetList.Add(m_targetGrid.GetChild(i).GetComponent<Image>());
        }
        m_scoreList.Reverse();
        m_targetList.Reverse();

       m_GameManager.m_gameModule.m_scoreEvent += DisplayScore;
    }

    public void DisplayScore(int score)
    {
        List<int> scoreNum = ScoreTool.SplitNumber(score);
  
        for (int i = 0; i < m_scoreList.Count; i++)
        {
            // Positions past the number's digit count show 0, so the row is padded with zeros.
            // Digits beyond the image count are not shown.
            int num = i < scoreNum.Count ? scoreNum[i] : 0;
            m_scoreList[i].sprite = m_scoreSprite[num];
        }
    }

    public void DisplayTarget(int score)
    {
        // The target comes from the level's m_TotalScore.
        List<int> scoreNum = ScoreTool.SplitNumber(m_GameManager.m_gameModule.gameLevelInfo.m_TotalScore);

        for (int i = 0; i < m_targetList.Count; i++)
        {
            int num = i < scoreNum.Count ? scoreNum[i] : 0;
            m_targetList[i].sprite = m_scoreSprite[num];
        }

    }

    private void OnDestroy()
    {
        G4Manager.instance.m_gameModule.m_scoreEvent -= DisplayScore;
        G4Manager.instance.m_gameModule.m_scoreEvent -= G4Manager.instance.m_uiController.m_StarWindow.GetComponent<StarWindow>().ScoreSliderEvent;
    }
}
