/*
 * Drives one level card in the level list. Init packs the difficulty and level info into a
 * ChangeLevelButtonCacheData with area 0 and wires the click. It fills the name and info texts,
 * places the VIP icon just right of the measured name, and loads the icon and background sprites.
 * A click shows the look-forward window when the level's scene name is empty; otherwise it opens
 * GameInfoWindow with the cached data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ChangeLevelButton : MonoBehaviour
{
    public Image GameIcon;
    public Image FireIcon;
    public Image vipIcon;
    public Image m_BackGround;
    public Image m_GameIcon;
    public Text gameName;
    public Text gameInfo;
    public Button button;//每个关卡按钮
    public List<Image> digitalList;//当前分数
    public Image[] pictures;//图标
    public Text levelNum;
    private string sceneName;//各个按钮所对应的关卡

    List<int> digtal = new List<int>();
    LevelMenuInfo m_levelInfo;
    ClickSleteLevelItem m_ClickSleteLevelItem;

    ChangeLevelButtonCacheData m_ChangeLevelButtonCacheData;

    /// <summary>
    ///初始化函数，传入是那种难度以及关卡内容
    /// </summary>
    /// <param name="_difficultID"></param>
    /// <param name="levelMenuInfo"></param>
    public void Init(int _difficultID, LevelMenuInfo levelMenuInfo,ClickSleteLevelItem clickSleteLevel)
    {
        m_ChangeLevelButtonCacheData = new ChangeLevelButtonCacheData(0, _difficultID, levelMenuInfo);
        m_ClickSleteLevelItem = clickSleteLevel;
        m_levelInfo = levelMenuInfo;
        button.onClick.AddListener(OnButtonClick);
        InitNode();
        ChangeVipIconPos();
        SetGameExterior(m_levelInfo.GameIcon, m_levelInfo.GameBackGround);
    }

    public void InitNode()
    {
        gameName.text = m_levelInfo.levelName;
        gameInfo.text = m_levelInfo.gameInfo;
        sceneName = m_levelInfo.sceneName;
        vipIcon.gameObject.SetActive(m_levelInfo.vipIcon);
    }

    /// <summary>
    /// 图片的替换
    /// </summary>
    /// <param name="_icon"></param>
    /// <param name="_backGround"></param>
    private void SetGameExterior(string _icon, string _backGround)
    {
        m_GameIcon.sprite = Resources.Load<Sprite>("ui/Sprites/SeleteLevel/new/" + _icon);
        m_BackGround.sprite = Resources.Load<Sprite>("ui/Sprites/SeleteLevel/new/" + _backGround);
    }

    /// <summary>
    /// 游戏预览的图片添加
    /// </summary>
    /// <param name="picPathList"></param>
    private void AddPictures(List<string> picPathList)
    {
        // pictures must hold at least as many images as picPathList has paths, or indexing throws.
        for (int i = 0; i < picPathList.Count; i++)
        {
            pictures[i].sprite = Resources.Load<Sprite>("ui/Sprites/SeleteLevel/" + picPathList[i]);
        }
    }


    public void OnButtonClick()
    {
        if(m_levelInfo.sceneName == string.Empty )
        {
            GameManager.GetManager().GetUIWindowManager().m_lookForwardWindow.ShowWindow();
            return;
        }
        GameManager.GetManager().GetUIWindowManager().DisplayWindow(UIName.GameInfoWindow, m_ChangeLevelButtonCacheData);
    }

    /// <summary>
    /// 从个位开始将得到的score依次添加到list中
    /// </summary>
    /// <param name="socre"></param>
    private void ProcessNumber(int score)
    {
        // Digits come out least significant first and are appended to digtal without clearing it:
        // 305 adds 5, 0, 3, while zero or a negative score adds nothing.
        while (score > 0)
        {
            int gewei = score % 10;
            score = score / 10;
            digtal.Add(gewei);
        }
    }

    /// <summary>
    /// 根据进过 处理的得到的分数，替换tupian进行显示
    /// </summary>
    private void DisplayScore()
    {
        // Digit i goes to digitalList[i], so the first image shows the units digit; digitalList
        // needs at least as many images as digtal holds.
        for (int i = 0; i < digtal.Count; i++)
        {
            Sprite sp = Resources.Load<Sprite>("ui/Sprites/SeleteLevel/" + "00" + digtal[i]);

            digitalList[i].sprite = sp;
        }
    }

    private void ChangeVipIconPos()
    {
        Vector2 posT = vipIcon.rectTransform.anchoredPosition;
        // Example: a name anchored at x 100 and measured 240 wide puts the VIP icon at x 390,
        // leaving a 50 unit gap after the text.
        posT.x = gameName.rectTransform.anchoredPosition.x + CalculateGameNameLegth() + 50;
        vipIcon.rectTransform.anchoredPosition = posT;
    }

    private int CalculateGameNameLegth()
    {
        int width = 0;
        Font myFont = gameName.font;
        // Glyphs must be requested into the font texture at this size and style before
        // GetCharacterInfo can report their advance. The width is the sum of the advances of every
        // character.
        myFont.RequestCharactersInTexture(gameName.text, gameName.fontSize, gameName.fontStyle);
        CharacterInfo characterInfo = new CharacterInfo();

        foreach (char c in gameName.text)
        {
            myFont.GetCharacterInfo(c, out characterInfo, gameName.fontSize);
            width += characterInfo.advance;
        }

        return width;
    }

    private void ChangeFireIcon(float score)
    {
        FireIcon.sprite = FireIconTool.getCurrentFireIcon(score, FireIconTool.m_sltLvFire);
    }
}
