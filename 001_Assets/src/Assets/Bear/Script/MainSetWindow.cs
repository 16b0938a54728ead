/*
 * Settings window. On entry it hands two AudioController instances the current effect and music
 * volumes, the SoundManager methods that change them, and a sound-type id, and it releases them on
 * leave.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainSetWindow : UIWindow
{
    public AudioController m_sourceController;

    public AudioController m_bgmController;

    public Button m_closeBtn;


    public override void Init(UIWindowManager manager, GameModuleManager moduleManager)
    {
        base.Init(manager, moduleManager);
        // Calls LeaveUI right after setup so the window begins in its left state.
        LeaveUI();
    }

    public override void EnterUI(object o)
    {
        base.EnterUI(o);
        m_closeBtn.onClick.AddListener(OnCloseBtnClick);
        //设置音乐控制
        m_sourceController.Init
            ((int)SoundManager.Instance().GetEffectSoundVolume, SoundManager.Instance().ChangeEffectSoundMusic, (int)SoundManager.SoudType.SourceName);
        m_bgmController.Init
            ((int)SoundManager.Instance().GetBGSoundVolunme,SoundManager.Instance().ChangeBgSoundMusic, (int)SoundManager.SoudType.BgmName);
        
    }

    public override void LeaveUI()
    {
        base.LeaveUI();
        m_closeBtn.onClick.RemoveListener(OnCloseBtnClick);

        m_sourceController.LeaveWindow();
        m_bgmController.LeaveWindow();

    }




    public void OnCloseBtnClick()
    {
        // The close button goes through LeaveUI directly rather than Close.
        LeaveUI();
    }

}
