using UnityEngine;

/// <summary>
/// Plays the music and the sound effects, each silent while its setting is off.
/// </summary>
public class AudioController : BaseController
{
    private AudioSource _music;
    private AudioSource _effect;

    // Made on first use: MainController.Awake starts the music before this script's Awake.
    private AudioSource Music
    {
        get
        {
            if (_music == null)
            {
                _music = gameObject.AddComponent<AudioSource>();
                _music.loop = true;
            }
            return _music;
        }
    }

    private AudioSource Effect
    {
        get
        {
            if (_effect == null)
            {
                _effect = gameObject.AddComponent<AudioSource>();
            }
            return _effect;
        }
    }

    void Update()
    {
        Music.mute = !DataManager.Instance.SettingData.Music;
    }

    public void PlayLoop(string path)
    {
        Music.clip = Resources.Load<AudioClip>(path);
        Music.mute = !DataManager.Instance.SettingData.Music;
        Music.Play();
    }

    public void PlayOneShot(string path, float volume)
    {
        Effect.mute = !DataManager.Instance.SettingData.Sound;
        Effect.PlayOneShot(Resources.Load<AudioClip>(path), volume);
    }
}
