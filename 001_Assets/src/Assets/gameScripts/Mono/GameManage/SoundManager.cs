/*
 * Plays background music and effects through two AudioSources on one persistent object, and keeps
 * their volumes in the soundData XML file. The first Instance call creates the manager and reads
 * the saved volumes. The sources are made when the first clip is played and take the stored
 * volumes then. Each volume change updates the live source, if one exists, and rewrites the file.
 */
using System.Xml;
using UnityEngine;
/// <summary>
/// 声音管理：背景音乐和音效，音量 1 开 0 关，保存在 soundData.xml
/// </summary>
public class SoundManager
{
    /// <summary>
    /// 设置界面的声音开关类型
    /// </summary>
    public enum SoudType
    {
        SourceName = 0,  //音效
        BgmName = 1,     //背景音乐
    }

    private static SoundManager m_instance;
    private AudioSource m_bgSource;
    private AudioSource m_effectSource;
    private float m_effectVolume = 1;
    private float m_bgVolume = 1;

    public static SoundManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new SoundManager();
            m_instance.LoadSoundData();
        }
        return m_instance;
    }

    public float GetEffectSoundVolume
    {
        get { return m_effectVolume; }
    }

    public float GetBGSoundVolunme
    {
        get { return m_bgVolume; }
    }

    /// <summary>
    /// 播放声音，名字带 BGM/Bg 的是循环的背景音乐
    /// </summary>
    public void PlaySound(SoundType type)
    {
        // The clip path comes from the enum value's name; a missing clip returns before any source
        // is created.
        AudioClip clip = Resources.Load<AudioClip>(PathManager.Getpath(type.ToString(), PathEnum.aduio));
        if (clip == null)
        {
            return;
        }
        CheckAudioSource();
        string name = type.ToString();
        if (name.Contains("BGM") || name.Contains("Bg"))
        {
            m_bgSource.clip = clip;
            m_bgSource.loop = true;
            m_bgSource.Play();
        }
        else
        {
            // PlayOneShot lets effects overlap on one source without replacing the music clip.
            m_effectSource.PlayOneShot(clip);
        }
    }

    public void ChangeEffectSoundMusic(float volume)
    {
        m_effectVolume = volume;
        if (m_effectSource != null)
        {
            m_effectSource.volume = volume;
        }
        SaveSoundData();
    }

    public void ChangeBgSoundMusic(float volume)
    {
        m_bgVolume = volume;
        if (m_bgSource != null)
        {
            m_bgSource.volume = volume;
        }
        SaveSoundData();
    }

    /// <summary>
    /// 没有播放器时创建，切换场景不销毁
    /// </summary>
    private void CheckAudioSource()
    {
        // Both sources are created together, so checking one covers both.
        if (m_bgSource != null)
        {
            return;
        }
        GameObject go = new GameObject("SoundManager");
        // The object survives scene changes, so music and its volume settings carry on between
        // scenes.
        Object.DontDestroyOnLoad(go);
        m_bgSource = go.AddComponent<AudioSource>();
        m_bgSource.volume = m_bgVolume;
        m_effectSource = go.AddComponent<AudioSource>();
        m_effectSource.volume = m_effectVolume;
    }

    private void LoadSoundData()
    {
        XMLManager.CreateXml(xmlName.soundData, PathEnum.PerpetualTXT);
        XmlDocument xmlDoc = XMLManager.GetDocment(xmlName.soundData, PathEnum.PerpetualTXT);
        // Each child element overwrites both volumes, so the last element wins; float.Parse throws
        // if an attribute is not a number.
        foreach (XmlElement elem in xmlDoc.FirstChild.ChildNodes)
        {
            m_effectVolume = float.Parse(elem.GetAttribute("Effect"));
            m_bgVolume = float.Parse(elem.GetAttribute("Bg"));
        }
    }

    private void SaveSoundData()
    {
        string url = PathManager.Getpath(xmlName.soundData, PathEnum.PerpetualTXT);
        XmlDocument xmlDoc = XMLManager.GetDocment(xmlName.soundData, PathEnum.PerpetualTXT);
        XmlNode root = xmlDoc.FirstChild;
        // The root is emptied so that the saved file holds exactly one Sound element.
        root.RemoveAll();
        XmlElement elem = xmlDoc.CreateElement("Sound");
        elem.SetAttribute("Effect", m_effectVolume.ToString());
        elem.SetAttribute("Bg", m_bgVolume.ToString());
        root.AppendChild(elem);
        xmlDoc.Save(url);
    }
}
