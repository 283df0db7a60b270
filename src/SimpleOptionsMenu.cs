using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// A simple options menu manager that handles game pausing, options panel display, volume settings, and exit functionality.
/// To use: Add this to a GameObject in your scene and assign the panel and UI references.
/// </summary>
public class SimpleOptionsMenu : MonoBehaviour
{
    // Instance that can be accessed from anywhere
    public static SimpleOptionsMenu Instance { get; private set; }

    /// <summary>
    /// Keys are read through the legacy Input class, so this menu needs the legacy or both input
    /// backends enabled in Player settings.
    /// </summary>
    [Header("Settings")]
    public KeyCode toggleKey = KeyCode.Escape;

    [Header("Menu References")]
    public GameObject optionsPanel;
    public Slider volumeSlider;
    public Button exitButton;

    // Remembers whether the cursor was locked before opening so closing can put it back
    private bool wasLocked = false;

    // Initialize singleton
    private void Awake()
    {
        // Singleton pattern
        if (Instance == null)
        {
            // Only the first instance survives; it persists across scene loads, and copies found
            // in later scenes are destroyed with their own panel references.
            Instance = this;
            DontDestroyOnLoad(gameObject);

            // Setup UI if needed
            SetupUI();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Set up UI listeners
    private void SetupUI()
    {
        // Hide panel at start
        if (optionsPanel != null)
        {
            optionsPanel.SetActive(false);
        }

        // Set up volume slider if it exists
        if (volumeSlider != null)
        {
            // Get saved volume or use default
            float savedVolume = PlayerPrefs.GetFloat("MasterVolume", 1f);

            // The value is assigned before the listener exists, so this line does not reach
            // OnVolumeChanged; the explicit call below applies the saved volume once.
            volumeSlider.value = savedVolume;
            volumeSlider.onValueChanged.AddListener(OnVolumeChanged);

            // Apply initial volume
            OnVolumeChanged(savedVolume);
        }

        // Setup exit button if it exists
        if (exitButton != null)
        {
            exitButton.onClick.AddListener(ExitGame);
        }
    }

    // Toggle options menu on keypress
    private void Update()
    {
        if (Input.GetKeyDown(toggleKey))
        {
            ToggleOptionsMenu();
        }
    }

    // Toggle the options menu
    public void ToggleOptionsMenu()
    {
        if (optionsPanel != null)
        {
            // The panel's own active state is the open flag; nothing else tracks it.
            bool isOpen = !optionsPanel.activeSelf;

            // Show/hide panel
            optionsPanel.SetActive(isOpen);

            // Pause/unpause game
            Time.timeScale = isOpen ? 0 : 1;

            if (isOpen)
            {
                wasLocked = Cursor.lockState == CursorLockMode.Locked;
            }

            // Make cursor visible when menu is open
            Cursor.visible = isOpen || !wasLocked;
            // Closing restores the cursor state from before opening. Update keeps running at
            // timeScale 0, so the key still closes the menu.
            Cursor.lockState = isOpen || !wasLocked ? CursorLockMode.None : CursorLockMode.Locked;
        }
    }

    // Called when volume slider changes
    public void OnVolumeChanged(float volume)
    {
        AudioListener.volume = volume;
        // Same key as VolumeSlider's default, so both share one stored volume. Every slider step
        // writes to disk.
        PlayerPrefs.SetFloat("MasterVolume", volume);
        PlayerPrefs.Save();
    }

    // Exit the game
    public void ExitGame()
    {
        // Quit is ignored in the Editor, so the log is the only visible result there.
        Application.Quit();
        Debug.Log("Exiting game");
    }

    // Static method so it can be called from other scripts
    public static void Toggle()
    {
        if (Instance != null)
        {
            Instance.ToggleOptionsMenu();
        }
    }
}
