/*
 * Loads the saved music volume and brightness into two sliders, applies them, and then saves every
 * later slider change to PlayerPrefs. The reset methods only move a slider and let its listener
 * apply and save the value.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsManager : MonoBehaviour
{
    [Header("Volume Settings")]
    public Slider volumeSlider;
    public AudioSource musicPlayer;

    [Header("Brightness Settings")]
    public Slider brightnessSlider; 
    public float minBrightness = 0.5f;
    public float maxBrightness = 1.5f; 

    private const string VolumeKey = "MusicVolume";
    private const string BrightnessKey = "Brightness";

    void Start()
    {
        InitializeVolumeSlider();
        InitializeBrightnessSlider();
    }

    private void InitializeVolumeSlider()
    {
        float savedVolume = PlayerPrefs.GetFloat(VolumeKey, 0.75f); // Default to 75%
        // The value is set before the listener is added, so this assignment does not call
        // SetVolume through the event; the explicit call below applies it once.
        volumeSlider.value = savedVolume;
        SetVolume(savedVolume);
        volumeSlider.onValueChanged.AddListener(SetVolume);
    }

    private void InitializeBrightnessSlider()
    {
        float savedBrightness = PlayerPrefs.GetFloat(BrightnessKey, 0.5f); // Default to the midpoint, as reset
        brightnessSlider.value = savedBrightness;
        SetBrightness(savedBrightness);
        brightnessSlider.onValueChanged.AddListener(SetBrightness);
    }

    public void SetVolume(float volume)
    {
        if (musicPlayer != null)
        {
            musicPlayer.volume = volume; // Adjust volume in real-time
        }

        PlayerPrefs.SetFloat(VolumeKey, volume); // Save preference
        PlayerPrefs.Save();
    }
        /// <summary>
        /// Mathf.Lerp clamps the slider value to 0–1, so the default 0.5 gives 1.0, while 0 or 1
        /// give minBrightness or maxBrightness.
        /// </summary>
        public void SetBrightness(float brightnessValue)
    {
        // Map slider value (0-1) to brightness range (0.5 - 1.5)
        Screen.brightness = Mathf.Lerp(minBrightness, maxBrightness, brightnessValue);

        PlayerPrefs.SetFloat(BrightnessKey, brightnessValue); // Save preference
        PlayerPrefs.Save();
    }

    public void ResetVolume()
    {
        // Changing the value fires onValueChanged, which runs SetVolume and saves it; if the
        // slider is already at 0.75, nothing fires.
        volumeSlider.value = 0.75f; // Reset to 75%
    }

    public void ResetBrightness()
    {
        brightnessSlider.value = 0.5f; // Reset to 50%
    }
}
