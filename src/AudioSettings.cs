/*
 * Toggles sound effects and music on or off through two exposed AudioMixer parameters and swaps
 * the matching button sprites. Each toggle changes the mixer at once, but only SaveChanges writes
 * the values to PlayerPrefs. DiscardChanges reloads the stored values and applies them again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class AudioSettings : MonoBehaviour
{
    public Sprite imageOn;
    public Sprite imageOff;

    public Image imageSound;
    public Image imageMusic;

    public AudioMixer mixer;

    const string SOUND = "SOUND";
    const string MUSIC = "MUSIC";

    /// <summary>
    /// A value of 1 means on; the setters treat any other value as off.
    /// </summary>
    int valueSound;
    int valueMusic;
    // Start is called before the first frame update
    void Start()
    {
        // With no stored key, both channels default to 1, so a first launch starts with everything
        // on.
        valueSound = PlayerPrefs.GetInt(SOUND, 1);
        valueMusic = PlayerPrefs.GetInt(MUSIC, 1);
        SetVolumenMixerSound();
        SetVolumenMixerMusic();
    }

    public void ChangeSound()
    {
        if (valueSound == 1)
            valueSound = 0;
        else
            valueSound = 1;
        SetVolumenMixerSound();
    }

    public void ChangeMusic()
    {
        if (valueMusic == 1)
            valueMusic = 0;
        else
            valueMusic = 1;
        SetVolumenMixerMusic();
    }

    public void SaveChanges()
    {
        PlayerPrefs.SetInt(MUSIC, valueMusic);
        PlayerPrefs.SetInt(SOUND, valueSound);
    }

    public void DiscardChanges()
    {
        valueSound = PlayerPrefs.GetInt(SOUND, 1);
        valueMusic = PlayerPrefs.GetInt(MUSIC, 1);
        SetVolumenMixerMusic();
        SetVolumenMixerSound();
    }

    void SetVolumenMixerMusic()
    {
        if (valueMusic == 1)
        {
            // 0 dB leaves the group at full level, while -80 dB is the mixer's lowest volume and
            // mutes it.
            mixer.SetFloat("MixerMusic", 0);
            imageMusic.sprite = imageOn;
        }
        else
        {
            mixer.SetFloat("MixerMusic", -80);
            imageMusic.sprite = imageOff;
        }
    }

    void SetVolumenMixerSound()
    {
        if (valueSound == 1)
        {
            mixer.SetFloat("MixerSound", 0);
            imageSound.sprite = imageOn;
        }
        else
        {
            imageSound.sprite = imageOff;
            mixer.SetFloat("MixerSound", -80);
        }
    }
}
