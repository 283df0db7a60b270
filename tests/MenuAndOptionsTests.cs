/*
 * Exercises the menu and options scripts. They cover a clickable notice board, the options
 * manager's volume and brightness sliders with their PlayerPrefs keys, the options panel, and the
 * pause menu singleton that stops time and frees the cursor. The rest are the master volume
 * slider, the dropdown sample and a guide that walks a path of points. Changes are made by setting
 * a slider's value, so the scripts have to react through the sliders' change events, and saved
 * values are read back from PlayerPrefs.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuAndOptionsTests : SceneTest
{
    static OptionsManager Options()
    {
        OptionsManager options = Add<OptionsManager>("Options");
        options.volumeSlider = Add<Slider>("Volume");
        options.brightnessSlider = Add<Slider>("Brightness");
        options.musicPlayer = Add<AudioSource>("Music");
        // After this one frame the saved values have been loaded into the sliders.
        Frames(1);
        return options;
    }

    // A pause menu whose references are set before it wakes, as a scene's are.
    static SimpleOptionsMenu PauseMenu()
    {
        GameObject go = new GameObject("Pause Menu");
        go.SetActive(false);
        SimpleOptionsMenu menu = go.AddComponent<SimpleOptionsMenu>();
        menu.optionsPanel = new GameObject("Panel");
        menu.volumeSlider = Add<Slider>("Volume");
        menu.exitButton = Add<Button>("Exit");
        menu.optionsPanel.transform.SetParent(go.transform);
        menu.volumeSlider.transform.SetParent(go.transform);
        menu.exitButton.transform.SetParent(go.transform);
        go.SetActive(true);
        return menu;
    }

    [Fact]
    public void ClickingTheBoardTogglesItsInstructions()
    {
        // The camera sits at the origin, and the board's box collider is 5 units ahead on its view
        // axis, under a pointer at the screen centre.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        NoticeBoardInteraction board = Add<NoticeBoardInteraction>("Board");
        board.gameObject.AddComponent<BoxCollider>();
        board.transform.position = new Vector3(0f, 0f, 5f);
        board.instructionsPanel = new GameObject("Instructions");
        board.instructionsPanel.SetActive(false);
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);

        Input.PressMouseButton(0);
        Frames(1);
        // The left click hits the board and turns the hidden panel on.
        Assert.True(board.instructionsPanel.activeSelf);
        // The box at z = 3 stands in front of the board, so the second click hits it instead, and
        // the panel is not toggled back off.
        Add<BoxCollider>("Sign").transform.position = new Vector3(0f, 0f, 3f);
        Input.PressMouseButton(0);
        Frames(1);
        Assert.True(board.instructionsPanel.activeSelf);
    }

    [Fact]
    public void OptionsLoadSavedValuesAndSaveSliderMoves()
    {
        PlayerPrefs.SetFloat("MusicVolume", 0.4f);
        OptionsManager options = Options();
        // A saved volume of 0.4 reaches both the slider and the music source.
        Assert.Equal((0.4f, 0.4f), (options.volumeSlider.value, options.musicPlayer.volume));
        // With no saved brightness, the slider starts at 0.5 and the screen brightness at 1.
        Assert.Equal((0.5f, 1f), (options.brightnessSlider.value, Screen.brightness));

        options.volumeSlider.value = 0.2f;

        // Moving the slider on its own updates the music volume and saves it under MusicVolume.
        Assert.Equal(0.2f, options.musicPlayer.volume);
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("MusicVolume", 0f));
    }

    [Fact]
    public void BrightnessMapsOntoItsRangeAndResetsGoThroughTheSliders()
    {
        OptionsManager options = Options();
        options.brightnessSlider.value = 0.25f;
        // Slider 0.25 gives brightness 0.75 and slider 0.5 gives 1; both points fit brightness =
        // slider + 0.5. The slider value is what gets saved, not the brightness.
        Assert.Equal(0.75f, Screen.brightness);
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("Brightness", 0f));
        options.volumeSlider.value = 0.1f;

        options.ResetVolume();
        options.ResetBrightness();

        // The resets end at volume 0.75 and slider 0.5, with brightness 1 and a saved 0.5, so the
        // reset values go through the sliders' handlers.
        Assert.Equal(0.75f, options.musicPlayer.volume);
        Assert.Equal(1f, Screen.brightness);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("Brightness", 0f));
    }

    [Fact]
    public void OptionsPanelOpensAndCloses()
    {
        OptionsMenuUI menu = Add<OptionsMenuUI>("Menu");
        menu.optionsPanel = new GameObject("Panel");
        menu.CloseOptions();
        Assert.False(menu.optionsPanel.activeSelf);
        menu.OpenOptions();
        Assert.True(menu.optionsPanel.activeSelf);
    }

    [Fact]
    public void PauseMenuPausesOnEscapeSetsVolumeAndQuits()
    {
        SimpleOptionsMenu menu = PauseMenu();
        SimpleOptionsMenu copy = PauseMenu();
        SceneManager.LoadScene("Island_scene");
        Frames(1);
        // After the load request and one frame, the second menu is gone, and the first one remains
        // as Instance.
        Assert.True(copy == null);
        Assert.Same(menu, SimpleOptionsMenu.Instance);
        Cursor.lockState = CursorLockMode.Locked;

        Input.PressKey(KeyCode.Escape);
        Frames(1);
        // Escape pauses the game: the panel is shown, the cursor is visible and unlocked, and time
        // is stopped.
        Assert.True(menu.optionsPanel.activeSelf && Cursor.visible);
        Assert.Equal((0f, CursorLockMode.None), (Time.timeScale, Cursor.lockState));
        Input.PressKey(KeyCode.Escape);
        Frames(1);
        // A second Escape restarts time and puts back the Locked state the cursor had before the
        // pause.
        Assert.Equal((1f, CursorLockMode.Locked), (Time.timeScale, Cursor.lockState));
        // The static Toggle pauses the same way without any key press.
        SimpleOptionsMenu.Toggle();
        Assert.Equal(0f, Time.timeScale);

        menu.volumeSlider.value = 0.3f;
        menu.exitButton.onClick.Invoke();
        // By the time exit is clicked, the slider's 0.3 has reached AudioListener.volume and been
        // saved under MasterVolume, and a quit has been requested.
        Assert.Equal((0.3f, 0.3f), (AudioListener.volume, PlayerPrefs.GetFloat("MasterVolume", 0f)));
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void VolumeSliderLoadsAndSavesTheMasterVolume()
    {
        PlayerPrefs.SetFloat("MasterVolume", 0.3f);
        // The Slider goes on the same object as the VolumeSlider, after it but before the first
        // frame.
        Slider slider = Add<VolumeSlider>("Volume").gameObject.AddComponent<Slider>();
        Frames(1);
        // The saved 0.3 reaches both the slider and the listener.
        Assert.Equal((0.3f, 0.3f), (slider.value, AudioListener.volume));

        slider.value = 0.6f;

        Assert.Equal((0.6f, 0.6f), (AudioListener.volume, PlayerPrefs.GetFloat("MasterVolume", 0f)));
    }

    [Fact]
    public void VolumeIsClampedAndMuteRestoresThePreviousVolume()
    {
        VolumeSlider volume = Add<VolumeSlider>("Volume");
        volume.gameObject.AddComponent<Slider>();
        Frames(1);
        // 1.4 is above the range, so it is held at 1.
        volume.SetVolume(1.4f);
        Assert.Equal(1f, AudioListener.volume);

        // Muting sets the volume to 0, and unmuting brings back the volume from before the mute,
        // here 1.
        volume.ToggleMute();
        Assert.Equal(0f, AudioListener.volume);
        volume.ToggleMute();
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void DropdownSampleShowsBothValuesOrAsksForASelection()
    {
        DropdownSample sample = Add<DropdownSample>("Sample");
        TextMeshProUGUI text = Add<TextMeshProUGUI>("Text");
        TMP_Dropdown plain = Add<TMP_Dropdown>("Plain");
        TMP_Dropdown withPlaceholder = Add<TMP_Dropdown>("Placeholder");
        // The sample's text and dropdown fields are assigned through Set, by their names.
        Set(sample, "text", text);
        Set(sample, "dropdownWithoutPlaceholder", plain);
        Set(sample, "dropdownWithPlaceholder", withPlaceholder);
        plain.value = 1;
        // -1 means the placeholder dropdown has no selection, which the button reports as an
        // error.
        withPlaceholder.value = -1;

        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
        withPlaceholder.value = 2;
        sample.OnButtonClick();
        // With both chosen, the text shows the plain dropdown's value and then the placeholder's:
        // 1 - 2.
        Assert.Equal("Selected values:\n1 - 2", text.text);
    }

    [Fact]
    public void GuideWalksThePathPausesAtEachPointAndSinksAtTheEnd()
    {
        MoveToPoints guide = Add<MoveToPoints>("Guide");
        Animator animator = guide.gameObject.AddComponent<Animator>();
        guide.stopDuration = 0.5f;
        guide.groundY = -1f;
        guide.points = new[] { new GameObject("Start").transform, new GameObject("Gate").transform, new GameObject("Map").transform, new GameObject("Ship").transform };
        // The path runs Start (0, 0, 0), Gate (2, 0, 0), Map (2, 0, 2) and Ship (0, 0, 2), 2 units
        // per leg.
        guide.points[1].position = new Vector3(2f, 0f, 0f);
        guide.points[2].position = new Vector3(2f, 0f, 2f);
        guide.points[3].position = new Vector3(0f, 0f, 2f);

        Frames(1);
        // The first frame moves the guide 0.2 toward Gate, with isWalking on.
        Assert.Equal("(0.20, 0.00, 0.00)", guide.transform.position.ToString());
        Assert.True(animator.GetBool("isWalking"));
        Frames(10);
        // Ten frames later it has reached Gate and stopped walking.
        Assert.Equal("(2.00, 0.00, 0.00)", guide.transform.position.ToString());
        Assert.False(animator.GetBool("isWalking"));
        Frames(3);
        // Three frames on, it is still waiting at Gate during its stop.
        Assert.Equal("(2.00, 0.00, 0.00)", guide.transform.position.ToString());
        Frames(60);

        // After 60 more frames it has walked on to Ship, the last point. There animator layer 1 is
        // at full weight, and the guide has sunk to within 0.1 below its groundY of -1.
        Assert.Equal(1f, animator.GetLayerWeight(1));
        Assert.InRange(guide.transform.position.y, -1.1f, -1f);
        Assert.Equal((0f, 2f), (guide.transform.position.x, guide.transform.position.z));
    }
}
