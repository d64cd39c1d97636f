using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public AudioSource bgmSource;
    public AudioSource sfxSource;
    public List<AudioClip> sfxClips;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Plays the clip of that name once; an unknown name plays nothing.
    /// </summary>
    public void PlaySFX(string name)
    {
        AudioClip clip = sfxClips.Find(c => c.name == name);
        if (clip != null)
        {
            sfxSource.PlayOneShot(clip);
        }
    }

    public void PauseBGM()
    {
        bgmSource.Pause();
    }
}
