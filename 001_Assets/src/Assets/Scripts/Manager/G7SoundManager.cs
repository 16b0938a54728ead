/*
 * Unity component whose only non-empty method asks the shared SoundManager instance to play
 * g1_BGM1.
 */
using UnityEngine;

public class G7SoundManager :MonoBehaviour {

    public G7SoundManager()
    {
    }

    public void InitSound()
    {
    }

    public void ClearSound()
    {
    }

    public void PlayBGM()
    {
        SoundManager.Instance().PlaySound(SoundType.g1_BGM1);
    }
}
