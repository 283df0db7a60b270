/*
 * Checks the character flow between scenes. The creator saves a name, a type and a prefab index to
 * PlayerPrefs and loads the island, and the spawner rebuilds that character from the saved values
 * at its spawn point. The two scene loaders request their scenes. Every load is read back from
 * SceneManager.loads as a (name, mode) pair, and each test expects exactly one.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CharacterTests : SceneTest
{
    [Fact]
    public void CreateButtonSavesTheCharacterAndLoadsTheIsland()
    {
        CharacterCreator creator = Add<CharacterCreator>("Creator");
        creator.nameInput = Add<TMP_InputField>("Name");
        creator.typeDropdown = Add<TMP_Dropdown>("Type");
        creator.createCharacterButton = Add<Button>("Create");
        creator.nameInput.text = "Ana";
        creator.typeDropdown.options.Add(new TMP_Dropdown.OptionData("Diver"));
        creator.typeDropdown.options.Add(new TMP_Dropdown.OptionData("Pirate"));
        // Value 1 selects the second option, so the saved type is Pirate and the saved index is 1.
        creator.typeDropdown.value = 1;
        Frames(1);

        creator.createCharacterButton.onClick.Invoke();

        Assert.Equal("Ana", PlayerPrefs.GetString("CharacterName", null));
        Assert.Equal("Pirate", PlayerPrefs.GetString("CharacterType", null));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedPrefabIndex", -1));
        Assert.Equal(("Island_scene", LoadSceneMode.Single), Assert.Single(SceneManager.loads));
    }

    [Fact]
    public void SpawnerBuildsTheSavedCharacterAtTheSpawnPoint()
    {
        // These are the values a creator run with the name Ana and option 1 saves.
        PlayerPrefs.SetString("CharacterName", "Ana");
        PlayerPrefs.SetString("CharacterType", "Pirate");
        PlayerPrefs.SetInt("SelectedPrefabIndex", 1);
        CharacterSpawner spawner = Add<CharacterSpawner>("Spawn");
        spawner.transform.position = new Vector3(3f, 1f, -2f);
        spawner.spawnPoint = spawner.transform;
        spawner.characterPrefabs = new[] { Engine.Prefab("Diver"), Engine.Prefab("Pirate") };
        // Only the Pirate prefab gets a CharacterController, so finding one on the spawned
        // character shows that index 1 was used.
        spawner.characterPrefabs[1].AddComponent<CharacterController>();

        Frames(1);

        // Looking up CharacterData finds the spawned character, which takes the saved name.
        GameObject character = Object.FindObjectOfType<CharacterData>().gameObject;
        Assert.Equal("Ana", character.name);
        Assert.NotNull(character.GetComponent<CharacterController>());
        // The position is compared through Vector3's two-decimal ToString, so it has to match the
        // spawn point (3, 1, -2) to the hundredth.
        Assert.Equal("(3.00, 1.00, -2.00)", character.transform.position.ToString());
        Assert.Equal("Ana", character.GetComponent<CharacterData>().characterName);
        Assert.Equal("Pirate", character.GetComponent<CharacterData>().characterType);
    }

    [Fact]
    public void SpawnerWithAnIndexOutsideThePrefabsSpawnsNothing()
    {
        // Index 2 is past the end of a one-prefab array, so an error is logged and nothing is
        // spawned.
        PlayerPrefs.SetInt("SelectedPrefabIndex", 2);
        CharacterSpawner spawner = Add<CharacterSpawner>("Spawn");
        spawner.spawnPoint = spawner.transform;
        spawner.characterPrefabs = new[] { Engine.Prefab("Diver") };

        string log = Logged(() => Frames(1));

        Assert.Contains("Error: Invalid prefab index: 2", log);
        Assert.Null(Object.FindObjectOfType<CharacterData>());
    }

    [Fact]
    public void IslandButtonLoadsTheIsland()
    {
        SceneLoader1 loader = Add<SceneLoader1>("Loader");
        loader.createCharacterButton = Add<Button>("Play");
        Frames(1);

        // The click requests a Single load of Island_scene, which replaces the current scene.
        loader.createCharacterButton.onClick.Invoke();

        Assert.Equal(("Island_scene", LoadSceneMode.Single), Assert.Single(SceneManager.loads));
    }

    [Fact]
    public void SceneLoaderAddsItsSceneAdditively()
    {
        SceneLoader loader = Add<SceneLoader>("Loader");
        loader.sceneToLoad = "Underwater";

        // LoadNewScene loads sceneToLoad additively, which keeps the current scene loaded.
        loader.LoadNewScene();

        Assert.Equal(("Underwater", LoadSceneMode.Additive), Assert.Single(SceneManager.loads));
    }
}
