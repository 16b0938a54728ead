/*
 * Drives the login screen. EnterUI wires each menu button, places the two sound toggles from the
 * SoundManager volumes, and then either closes at once or leaves an opening slideshow to Update.
 * Update calls ShowOpenView every frame while m_IsOpen is true and Consts.IS_GAME is false.
 * ShowOpenView fades each sprite of m_OpenViewSprtieList in and out in turn, and closes the window
 * after the last one. The settings, rank and achievement panels are shown and hidden by button
 * pairs, and LeaveUI removes every listener that EnterUI added.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoginWindow : UIWindow
{
    //黑幕
    public GameObject m_BlackBg;

    //开屏动画
    public GameObject m_OpenView;

    //开屏背景
    public List<Sprite> m_OpenViewSprtieList;

    //开屏背景次数
    public int m_ViewTimes;

    //进入游戏按钮
    public Button m_openGameBtn;

    //设置按钮
    public Button m_setBtn;

    //排行榜按钮 
    public Button m_rankBtn;

    //成就按钮
    public Button m_achievenmentBtn;

    //设置UI
    public GameObject m_setGameobject;

    //背景音的开关
    public Button m_openOrBgSound;

    //音效开关
    public Button m_openOrEffectSound;

    //关闭
    public Button m_closeSetBtn;

    //排行榜UI
    public GameObject m_rankGameobject;

    //关闭排行榜按钮
    public Button m_rankCloseBtn;

    //成就UI
    public GameObject m_achievementGameobject;

    //成就关闭按钮
    public Button m_achievementCloseBtn;

    //开屏动画是否开始
    public bool m_IsOpen;

    //资源是否在显示
    public bool m_IsLight;

    //背景音开启的位置
    Vector3 m_bgSoundOnPos = new Vector3(9f, 189f, 0f);

    //背景音关闭的位置
    Vector3 m_bgSoundOffPos = new Vector3(287f, 189f, 0f);

    //音效开启的位置
    Vector3 m_effectSoundOnPos = new Vector3(9f, -242f, 0f);

    //音效关闭的位置
    Vector3 m_effectSoundOffPos = new Vector3(287f, -242f, 0f);

    public override void EnterUI(object o)
    {
        base.EnterUI(o);
        SoundManager.Instance().PlaySound(SoundType.main_BGM);
        // LeaveUI removes this same set of listeners, so entering again after leaving does not
        // stack duplicate handlers on the buttons.
        m_openGameBtn.onClick.AddListener(ClickOpenGameBtn);
        m_setBtn.onClick.AddListener(ClickSetBtn);
        m_rankBtn.onClick.AddListener(ClickRankBtn);
        m_achievenmentBtn.onClick.AddListener(ClickAchievementBtn);
        m_openOrBgSound.onClick.AddListener(ClickOpenOrCloseBgSound);
        m_openOrEffectSound.onClick.AddListener(ClickOpenOrCloseEffectSound);
        m_closeSetBtn.onClick.AddListener(ClickCloseSetBtn);
        m_rankCloseBtn.onClick.AddListener(ClickRankCloseBtn);
        m_achievementCloseBtn.onClick.AddListener(ClickAchievementCloseBtn);

        // A volume of exactly 1 counts as on and puts the toggle at x 9. Any other value puts it
        // at x 287 on the same row, which is y 189 for music and y -242 for effects.
        m_openOrEffectSound.GetComponent<RectTransform>().anchoredPosition = SoundManager.Instance().GetEffectSoundVolume == 1 ? m_effectSoundOnPos : m_effectSoundOffPos;
        m_openOrBgSound.GetComponent<RectTransform>().anchoredPosition = SoundManager.Instance().GetBGSoundVolunme == 1 ? m_bgSoundOnPos : m_bgSoundOffPos;

        // m_ViewTimes must be a valid index into the sprite list whenever this window is entered.
        m_OpenView.GetComponent<Image>().sprite = m_OpenViewSprtieList[m_ViewTimes];
        //如果是第一次开屏
        if (m_IsOpen == false && Consts.IS_GAME == true)
        {
            // This runs only when the slideshow has not started and Consts.IS_GAME is true: it
            // hides the black cover and closes the window without any fade.
            HideOpenView();
        }
        m_IsOpen = true;


    }

    // Update is called once per frame
    void Update()
    {

        if (m_IsOpen == true && Consts.IS_GAME == false)
        {
            ShowOpenView(m_OpenViewSprtieList[m_ViewTimes]);
        }

    }


    public void HideOpenView()
    {
        m_BlackBg.SetActive(false);
        Close();
    }

    /// <summary>
    /// 开启开屏动画
    /// </summary>
    /// <param name="_view">需要显示的图片</param>
    public void ShowOpenView(Sprite _view)
    {
        //当显示资源少于0.98的时候增加
        if (m_IsLight == false && m_OpenView.GetComponent<CanvasGroup>().alpha <= 0.98f)
        {
            // Alpha rises by 0.008 per call, so from 0 it passes 0.98 after 123 calls, at about
            // 0.984.
            m_OpenView.GetComponent<CanvasGroup>().alpha += 0.008f;
        }
        //显示资源大于0.98的时候进入退出状态
        if (m_IsLight == false && m_OpenView.GetComponent<CanvasGroup>().alpha >= 0.98f)
        {
            // The four checks are separate ifs, so one call can cross states. At 0.976 the alpha
            // climbs to 0.984, m_IsLight flips here, and the fade-out branch takes it straight
            // back to 0.976 in the same call.
            m_IsLight = true;
            if (m_ViewTimes == m_OpenViewSprtieList.Count - 1)
            {
                // The black cover is dropped only at the peak of the last sprite, so that sprite
                // fades out over whatever lies behind it.
                m_BlackBg.SetActive(false);
            }
        }
        //当退出状态大于0.02
        if (m_IsLight == true && m_OpenView.GetComponent<CanvasGroup>().alpha > 0.02f)
        {
            m_OpenView.GetComponent<CanvasGroup>().alpha -= 0.008f;
        }
        //当退出状态小于0.02
        if (m_IsLight == true && m_OpenView.GetComponent<CanvasGroup>().alpha <= 0.02f)
        {
            // Alpha snaps to exactly 0 before the next sprite is swapped in, so each fade-in
            // starts from zero.
            m_OpenView.GetComponent<CanvasGroup>().alpha = 0;
            m_ViewTimes++;
            // Past the last sprite, clearing m_IsOpen stops Update, and returning here avoids
            // indexing the list at Count.
            if (m_ViewTimes == m_OpenViewSprtieList.Count)
            {
                m_IsOpen = false;
                Close();
                return;
            }
            m_OpenView.GetComponent<Image>().sprite = m_OpenViewSprtieList[m_ViewTimes];
            m_IsLight = false;
        }
    }

    private void ClickAchievementCloseBtn()
    {
        m_achievementGameobject.SetActive(false);
    }

    private void ClickRankCloseBtn()
    {
        m_rankGameobject.SetActive(false);
    }

    private void ClickCloseSetBtn()
    {
        m_setGameobject.SetActive(false);
    }

    public override void LeaveUI()
    {
        base.LeaveUI();
        m_openGameBtn.onClick.RemoveListener(ClickOpenGameBtn);
        m_setBtn.onClick.RemoveListener(ClickSetBtn);
        m_rankBtn.onClick.RemoveListener(ClickRankBtn);
        m_achievenmentBtn.onClick.RemoveListener(ClickAchievementBtn);
        m_openOrBgSound.onClick.RemoveListener(ClickOpenOrCloseBgSound);
        m_openOrEffectSound.onClick.RemoveListener(ClickOpenOrCloseEffectSound);
        m_closeSetBtn.onClick.RemoveListener(ClickCloseSetBtn);
        m_rankCloseBtn.onClick.RemoveListener(ClickRankCloseBtn);
        m_achievementCloseBtn.onClick.RemoveListener(ClickAchievementCloseBtn);
    }

    /// <summary>
    /// 效果音效关闭打开按钮
    /// </summary>
    private void ClickOpenOrCloseEffectSound()
    {
        // Flips the effect volume between 1 and 0, where any value other than 1 becomes 1. The
        // toggle is then placed from the value read back after the change.
        SoundManager.Instance().ChangeEffectSoundMusic(SoundManager.Instance().GetEffectSoundVolume == 1 ? 0 : 1);
        m_openOrEffectSound.GetComponent<RectTransform>().anchoredPosition = SoundManager.Instance().GetEffectSoundVolume == 1 ? m_effectSoundOnPos : m_effectSoundOffPos;
    }

    /// <summary>
    /// 背景音关闭或打开按钮
    /// </summary>
    private void ClickOpenOrCloseBgSound()
    {
        // Same toggle for background music, with its own on and off positions.
        SoundManager.Instance().ChangeBgSoundMusic(SoundManager.Instance().GetBGSoundVolunme == 1 ? 0 : 1);
        m_openOrBgSound.GetComponent<RectTransform>().anchoredPosition = SoundManager.Instance().GetBGSoundVolunme == 1 ? m_bgSoundOnPos : m_bgSoundOffPos;
    }

    private void ClickAchievementBtn()
    {
        m_achievementGameobject.SetActive(true);
    }

    private void ClickRankBtn()
    {
        m_rankGameobject.SetActive(true);
    }

    private void ClickSetBtn()
    {
        m_setGameobject.SetActive(true);
    }

    private void ClickOpenGameBtn()
    {
        Close();
        return;
    }




}
