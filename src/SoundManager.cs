using UnityEngine;

/// <summary>
/// Plays the BGM and sound effects loaded from Resources through two AudioSources on its own object.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Inst;

    AudioSource BGMSource;
    AudioSource SFXSource;
    bool IsSFXOn = true;

    void Awake()
    {
        Inst = this;
        BGMSource = gameObject.AddComponent<AudioSource>();
        BGMSource.loop = true;
        SFXSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlayBGM(string path)
    {
        BGMSource.clip = Resources.Load(path) as AudioClip;
        BGMSource.Play();
    }

    public void PlaySFX(string path)
    {
        // With sound effects off, nothing is played.
        if (IsSFXOn)
        {
            SFXSource.PlayOneShot(Resources.Load(path) as AudioClip);
        }
    }

    public void BGMState(bool state)
    {
        // The BGM keeps running while off, only muted, so switching it on resumes it.
        BGMSource.mute = !state;
    }

    public void SFXState(bool state)
    {
        IsSFXOn = state;
    }
}
