using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the game's music and effects and keeps the saved volumes. The first instance is kept
/// across scene loads.
/// </summary>
public class SoundManager_Script : MonoBehaviour
{
    public static SoundManager_Script _instance;

    public AudioSource musicSource;
    public AudioSource soundSource;
    public AudioClip mmSound;
    public AudioClip buttonClip;
    public AudioClip slidingClip;
    public AudioClip characterSelectClip;

    // Handed in by the menu, which owns the sliders.
    public Slider volumeSilder;
    public Slider musicSilder;

    void Awake()
    {
        // Only a root object outlives a scene load, so GamePlaySceneLoad unparents this one first.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void playMusic_Sound(AudioClip clip)
    {
        musicSource.clip = clip;
        musicSource.loop = true;
        musicSource.Play();
    }

    public void buttonClickSound()
    {
        soundSource.PlayOneShot(buttonClip);
    }

    public void slidingClickSound()
    {
        soundSource.PlayOneShot(slidingClip);
    }

    public void CharacterSelectSound()
    {
        soundSource.clip = characterSelectClip;
        soundSource.Play();
    }

    public void CharacterSelectSoundStop()
    {
        soundSource.Stop();
    }

    public void set_AudioListinerVolume(float volume)
    {
        AudioListener.volume = volume;
        volumeSilder.value = volume;
        PlayerPrefs.SetFloat("savedVolume", volume);
    }

    public void set_AudioListinerMusic(float volume)
    {
        musicSource.volume = volume;
        musicSilder.value = volume;
        PlayerPrefs.SetFloat("savedMusicVolume", volume);
    }
}
