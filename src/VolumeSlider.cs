using UnityEngine;
using UnityEngine.UI;

public class VolumeSlider : MonoBehaviour
{
    [Header("Settings")]
    [Range(0f, 1f)]
    public float defaultVolume = 0.75f;
    public bool saveVolumePreference = true;
    /// <summary>
    /// Default matches SimpleOptionsMenu's key, so both read and write one stored value.
    /// </summary>
    public string volumePrefsKey = "MasterVolume";

    private Slider volumeSlider;

    private void Start()
    {
        // Get reference to slider component
        volumeSlider = GetComponent<Slider>();

        if (volumeSlider == null)
        {
            Debug.LogError("No Slider component found on this GameObject!");
            // volumeSlider stays null, so SetVolume and ToggleMute do nothing afterwards.
            return;
        }

        InitializeSlider();
    }

    private void InitializeSlider()
    {
        // Load previously saved volume or use default
        float savedVolume = saveVolumePreference ?
            PlayerPrefs.GetFloat(volumePrefsKey, defaultVolume) :
            defaultVolume;

        // Initialize slider value without triggering event
        volumeSlider.value = savedVolume;
        // Applied directly since the listener is not attached yet; nothing is written to
        // PlayerPrefs on startup.
        AudioListener.volume = savedVolume;

        // Add listener for value changes
        volumeSlider.onValueChanged.AddListener(OnVolumeChanged);

        Debug.Log($"Volume slider initialized. Starting volume: {savedVolume}");
    }

    public void OnVolumeChanged(float volume)
    {
        // Update Unity's audio system
        AudioListener.volume = volume;

        // Save preference
        if (saveVolumePreference)
        {
            PlayerPrefs.SetFloat(volumePrefsKey, volume);
            PlayerPrefs.Save();
        }
    }

    // Optional: Add method to directly set volume programmatically
    public void SetVolume(float volume)
    {
        if (volumeSlider != null)
        {
            // Goes through the slider so its listener applies and saves the volume; 1.4 becomes 1.
            // An unchanged value raises no event.
            volumeSlider.value = Mathf.Clamp01(volume);
        }
    }

    // Optional: Add mute functionality
    public void ToggleMute()
    {
        if (volumeSlider != null)
        {
            // Mute state is inferred from the listener volume, so a slider dragged to 0 counts as
            // muted and toggling restores the stored PreviousVolume. That key is fixed and shared
            // by all instances.
            if (AudioListener.volume > 0)
            {
                // Store current volume before muting
                PlayerPrefs.SetFloat("PreviousVolume", AudioListener.volume);
                SetVolume(0);
            }
            else
            {
                // Restore previous volume
                float previousVolume = PlayerPrefs.GetFloat("PreviousVolume", defaultVolume);
                SetVolume(previousVolume);
            }
        }
    }
}
