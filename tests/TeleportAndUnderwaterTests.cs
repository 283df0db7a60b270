/*
 * Tests for teleport, spawn, timer and underwater components, run in a live scene through the
 * inherited Add, Logged and Frames helpers. Each test builds its objects and fires trigger
 * callbacks by name with SendMessage. Between steps it advances frames, sometimes with a fixed
 * step. It then asserts on transforms, timer text, render fog or volume overrides.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using Xunit;

public class TeleportAndUnderwaterTests : SceneTest
{
    /// <summary>
    /// The diver gets the "Player" tag, which is what separates it from the untagged "Fish"
    /// colliders that the tests expect to be ignored.
    /// </summary>
    static Collider Player() => Add<CharacterController>("Diver", "Player");

    /// <summary>
    /// Builds a bare marker object. Components find it only through its tag, as with "SpawnPoint",
    /// or when a test assigns or parents it directly.
    /// </summary>
    static Transform Point(string name, Vector3 position, string tag = "Untagged")
    {
        Transform point = new GameObject(name) { tag = tag }.transform;
        point.position = position;
        return point;
    }

    [Fact]
    public void TouchTeleportsThePlayerToAnActiveSpawnPoint()
    {
        TeleportOnTouch portal = Add<TeleportOnTouch>("Portal");
        Collider player = Player();
        Collider fish = Add<SphereCollider>("Fish");
        // No spawn point exists yet, so touching the portal only logs a warning and moves nothing.
        Assert.Contains("Warning: No GameObjects with tag 'SpawnPoint'", Logged(() => portal.gameObject.SendMessage("OnTriggerEnter", player)));
        Transform spawn = Point("Beach", new Vector3(4f, 1f, 2f), "SpawnPoint");
        spawn.rotation = Quaternion.Euler(0f, 90f, 0f);
        // An inactive spawn point at (9, 9, 9) sits beside the active one, so the exact match on
        // the beach position shows only the active point can be chosen.
        Point("Closed", new Vector3(9f, 9f, 9f), "SpawnPoint").gameObject.SetActive(false);

        // The fish is not tagged Player, so it must stay at the origin.
        portal.gameObject.SendMessage("OnTriggerEnter", fish);
        Assert.Equal(Vector3.zero, fish.transform.position);
        portal.gameObject.SendMessage("OnTriggerEnter", player);

        Assert.Equal(spawn.position, player.transform.position);
        Assert.Equal(spawn.rotation, player.transform.rotation);
    }

    [Fact]
    public void SpawnManagerUsesItsChildrenOrFallsBackToItself()
    {
        SpawnManager manager = Add<SpawnManager>("Spawns");
        manager.transform.position = new Vector3(0f, 5f, 0f);
        SpawnManager empty = Add<SpawnManager>("Empty");
        Point("Cove", new Vector3(7f, 0f, 3f)).SetParent(manager.transform);
        GameObject diver = Player().gameObject;
        // One frame lets both managers run their startup before any teleport is requested.
        Frames(1);

        manager.TeleportToRandomSpawnPoint(diver);
        // Positions are compared through ToString, whose two-decimal format absorbs tiny float
        // differences.
        Assert.Equal("(7.00, 0.00, 3.00)", diver.transform.position.ToString());
        // The manager with no children logs an error and uses its own origin position, moving the
        // diver back from (7, 0, 3) to zero.
        Assert.Contains("Error: No spawn points defined!", Logged(() => empty.TeleportToRandomSpawnPoint(diver)));
        Assert.Equal(Vector3.zero, diver.transform.position);
    }

    [Fact]
    public void TimedDiveCountsDownAndReturnsThePlayer()
    {
        SceneChangerWithTimer dive = Add<SceneChangerWithTimer>("Dive");
        dive.underwaterTime = 3f;
        dive.timerText = Add<TextMeshProUGUI>("Timer");
        dive.returnPoint = Point("Dock", new Vector3(0f, 2f, -5f));
        Collider player = Player();
        dive.player = player.gameObject;
        Point("Seabed", new Vector3(0f, -8f, 0f), "SpawnPoint");

        dive.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.Equal("(0.00, -8.00, 0.00)", player.transform.position.ToString());
        Assert.Equal("Time Left: 3s", dive.timerText.text);
        // Three half-second frames leave 1.5 s of the 3 s dive, which the text shows as "2s".
        Frames(3, 0.5f);
        Assert.Equal("Time Left: 2s", dive.timerText.text);
        // Four more half-second frames bring elapsed time to 3.5 s, past the limit, so the player
        // is sent to the dock.
        Frames(4, 0.5f);

        Assert.Equal("(0.00, 2.00, -5.00)", player.transform.position.ToString());
        Assert.Equal("Time's up!", dive.timerText.text);
    }

    [Fact]
    public void TimerReturnsThePlayerAndIgnoresReentryWhileRunning()
    {
        TimerTeleport timer = Add<TimerTeleport>("Timer Zone");
        timer.timeInSeconds = 2f;
        timer.returnPoint = Point("Dock", new Vector3(0f, 2f, -5f));
        timer.timerUI = Add<TimerUI>("Timer UI");
        timer.timerUI.timerText = Add<TextMeshProUGUI>("Timer Text");
        Collider player = Player();

        timer.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.Equal("<b>Time Left:</b> 2s", timer.timerUI.timerText.text);
        Frames(3, 0.5f);
        // Re-entering after 1.5 s of a 2 s timer must not restart it. The remaining 0.5 s still
        // reads "1s".
        timer.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.Equal("<b>Time Left:</b> 1s", timer.timerUI.timerText.text);
        // One more half-second frame reaches 2 s, returning the player and deactivating the timer
        // text.
        Frames(1, 0.5f);

        Assert.Equal("(0.00, 2.00, -5.00)", player.transform.position.ToString());
        Assert.False(timer.timerUI.timerText.gameObject.activeSelf);
    }

    [Fact]
    public void ReturningPlayerShowsThePanelOtherCollidersDoNot()
    {
        ShowUIOnPlayerReturn zone = Add<ShowUIOnPlayerReturn>("Return");
        zone.uiToShow = new GameObject("Panel");
        zone.uiToShow.SetActive(false);

        zone.gameObject.SendMessage("OnTriggerEnter", Add<SphereCollider>("Fish"));
        Assert.False(zone.uiToShow.activeSelf);
        zone.gameObject.SendMessage("OnTriggerEnter", Player());
        Assert.True(zone.uiToShow.activeSelf);
    }

    [Fact]
    public void WaterFogsAndBobsTheCameraUntilThePlayerLeaves()
    {
        GameObject view = new GameObject("Main Camera") { tag = "MainCamera" };
        view.AddComponent<Camera>();
        view.transform.localPosition = new Vector3(0f, 1.5f, 0f);
        WaterTrigger water = Add<WaterTrigger>("Water");
        Collider player = Player();
        // The effect is read from the camera only after two frames, by which point it is attached
        // there.
        Frames(2);
        UnderwaterTriggerEffect effect = view.GetComponent<UnderwaterTriggerEffect>();

        water.gameObject.SendMessage("OnTriggerEnter", player);
        Frames(1, 0.5f);
        Assert.Equal(effect.underwaterColor, RenderSettings.fogColor);
        Assert.Equal(0.1f, RenderSettings.fogDensity);
        // Bobbing is checked only as a move away from the starting height of 1.5.
        Assert.NotEqual(1.5f, view.transform.localPosition.y);

        // Leaving the water must restore grey fog at density 0.01 and the exact starting camera
        // height.
        water.gameObject.SendMessage("OnTriggerExit", player);
        Frames(1);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), RenderSettings.fogColor);
        Assert.Equal(0.01f, RenderSettings.fogDensity);
        Assert.Equal(1.5f, view.transform.localPosition.y);
    }

    [Fact]
    public void WaterColoursAndBlursTheViewUntilLeft()
    {
        UnderwaterEffect effect = Add<UnderwaterEffect>("Diver");
        effect.globalVolume = Add<Volume>("Global Volume");
        effect.globalVolume.profile = new VolumeProfile();
        ColorAdjustments colour = effect.globalVolume.profile.Add<ColorAdjustments>();
        DepthOfField focus = effect.globalVolume.profile.Add<DepthOfField>();
        // The collider is tagged "Water", which the diver's effect reacts to on enter and exit.
        Collider water = Add<BoxCollider>("Water", "Water");
        Frames(1);

        effect.gameObject.SendMessage("OnTriggerEnter", water);
        Assert.Equal(-50f, colour.saturation.value);
        Assert.Equal(new Color(0.2f, 0.5f, 0.7f), colour.colorFilter.value);
        Assert.Equal((DepthOfFieldMode.Gaussian, 1f, 5f), (focus.mode.value, focus.gaussianStart.value, focus.gaussianEnd.value));

        effect.gameObject.SendMessage("OnTriggerExit", water);
        // On exit, saturation returns to 0, the filter to white, and the Gaussian focus range to
        // 10–20.
        Assert.Equal((0f, Color.white), (colour.saturation.value, colour.colorFilter.value));
        Assert.Equal((10f, 20f), (focus.gaussianStart.value, focus.gaussianEnd.value));
    }
}
