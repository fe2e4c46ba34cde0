using UnityEngine;

/// <summary>
/// Plays the sounds from Resources/Sound: channel 1 is the looping music, the others play effects
/// once. The switches mute music and effects; their PlayerPrefs are kept by the callers.
/// </summary>
public class SoundHelper : MonoBehaviour
{
    private static SoundHelper self;
    private AudioSource music;
    private AudioSource effects;

    [HideInInspector]
    public static SoundHelper Self
    {
        get { return self; }
    }

    void Awake()
    {
        self = this;
        music = gameObject.AddComponent<AudioSource>();
        music.loop = true;
        effects = gameObject.AddComponent<AudioSource>();
    }

    public void PlaySound(string name, int channel = 2, float volume = 1f)
    {
        AudioClip clip = Resources.Load<AudioClip>("Sound/" + name);
        if (channel == 1)
        {
            music.clip = clip;
            music.volume = volume;
            music.Play();
        }
        else
        {
            effects.PlayOneShot(clip, volume);
        }
    }

    public void SetBackSound(bool on)
    {
        music.mute = !on;
    }

    public void SetPlayerAndOtherSound(bool on)
    {
        effects.mute = !on;
    }
}
