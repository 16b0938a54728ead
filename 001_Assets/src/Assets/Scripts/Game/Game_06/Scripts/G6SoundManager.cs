/*
 * Plays the background music and success or fail sounds through the shared SoundManager singleton.
 * The success cue is picked at random from two sounds.
 */
using System.Collections.Generic;
using UnityEngine;

public class G6SoundManager : MonoBehaviour
{

    public GameObject m_SoundBox;

    public List<AudioClip> m_SuccessSoundeClipList = new List<AudioClip>();

    public List<AudioClip> m_FailSoundeClipList = new List<AudioClip>();

    public void PlayeBGM()
    {
        SoundManager.Instance().PlaySound(SoundType.g4_BGM3);
    }


    public void RandomSuccessSound()
    {
        // The integer Random.Range excludes its upper bound, so this yields only 0 or 1.
        int _random = Random.Range(0, 2);
        switch (_random)
        {
            case 0:
                SoundManager.Instance().PlaySound(SoundType.Success_1);
                break;
            case 1:
                SoundManager.Instance().PlaySound(SoundType.Success_2);
                break;
        }
    }

    public void RandomFailSound()
    {
        SoundManager.Instance().PlaySound(SoundType.Fail);
    }

}
