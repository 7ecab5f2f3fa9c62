/*
 * Stores and applies audio and background preferences in PlayerPrefs. An unset key reads as zero,
 * so a stored 0 means "never set" and becomes 1 (full volume or enabled), while -1 stands for a
 * deliberate zero or off. The slider and toggle callbacks write that encoding and apply volumes to
 * the shared AudioScript sources. LoadPreferences reads it back when GameState wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Options : MonoBehaviour {

    public UnityEngine.UI.Slider soundFXSlider;
    public UnityEngine.UI.Slider musicSlider;
    public Toggle backgroundToggle;

    const string soundFXKey = "soundFXVolume";
    const string musicKey = "MusicVolume";
    public const string backgroundKey = "backgroundsEnabled";

    public void Start()
    {
        // Controls start from the volumes already on the audio sources rather than reading
        // PlayerPrefs again.
        soundFXSlider.value = AudioScript.audioScript.fallingSource.volume;
        musicSlider.value = AudioScript.audioScript.songSource.volume;
        backgroundToggle.isOn = GetBoolUsingKey(backgroundKey);
    }

    public static float GetFloatUsingKey(string key)
    {
        // For example, a missing key gives 0, which is saved and returned as 1; a stored -1
        // returns 0; a stored 0.4 returns 0.4.
        float volume = PlayerPrefs.GetFloat(key);

        if (volume == 0f)
        {
            PlayerPrefs.SetFloat(key, 1f);
            PlayerPrefs.Save();
            return 1f;
        }
        else if (volume == -1f)
            return 0f;
        else
            return volume;
    }

    public static bool GetBoolUsingKey(string key)
    {
        int isTrue = PlayerPrefs.GetInt(key);

        if (isTrue == 0)
        {
            PlayerPrefs.SetInt(key, 1);
            PlayerPrefs.Save();
            return true;
        }
        else if (isTrue == -1)
            return false;
        else
            return true;
    }

    public void SoundFXSlider(float value)
    {
        // Zero is saved as -1 so it is not mistaken for an unset key on the next load.
        if(value == 0f)
        {
            PlayerPrefs.SetFloat(soundFXKey, -1f);
            Debug.Log(" set to 0");
        }
        else
        {
            PlayerPrefs.SetFloat(soundFXKey, value);
        }

        PlayerPrefs.Save();

        SetSFXVolume(value);
    }

    public void MusicSlider(float value)
    {
        if(value == 0f)
        {
            PlayerPrefs.SetFloat(musicKey, -1f);
        }
        else
        {
            PlayerPrefs.SetFloat(musicKey, value);
        }
        PlayerPrefs.Save();

        // Music is applied directly, while sound effects go through SetSFXVolume to cover both
        // effect sources.
        AudioScript.audioScript.songSource.volume = value;
    }

    public void BackgroundsCheckBox(bool value)
    {
        if(value)
        {
            PlayerPrefs.SetInt(backgroundKey, 1);
        }
        else
        {
            PlayerPrefs.SetInt(backgroundKey, -1);
        }

        PlayerPrefs.Save();
    }

    public static void SetSFXVolume(float value)
    {
        AudioScript.audioScript.fallingSource.volume = value;
        AudioScript.audioScript.slideSource.volume = value;
    }

    public static void LoadPreferences()
    {
        float sfxVolume = GetFloatUsingKey(soundFXKey);

        SetSFXVolume(sfxVolume);

        float musicVolume = GetFloatUsingKey(musicKey);

        AudioScript.audioScript.songSource.volume = musicVolume;
    }
}
