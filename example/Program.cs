// The start: plays the host's part of Unity for the game. It builds each scene's objects in code and
// wires them as the scene would, drives frames and input, and prints what the game logs.
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Creates a character, lands on the island, catches two jellyfish and sells them at the sell zone.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Random.InitState(7);

        // The character creation scene
        CharacterCreator creator = new GameObject("Character Creator").AddComponent<CharacterCreator>();
        creator.nameInput = new GameObject("Name Input").AddComponent<TMP_InputField>();
        creator.typeDropdown = new GameObject("Type Dropdown").AddComponent<TMP_Dropdown>();
        creator.typeDropdown.options.Add(new TMP_Dropdown.OptionData("Diver"));
        creator.typeDropdown.options.Add(new TMP_Dropdown.OptionData("Explorer"));
        creator.createCharacterButton = new GameObject("Create Button").AddComponent<Button>();
        Engine.Step(0.02f);
        creator.nameInput.text = args.Length > 0 ? args[0] : "Diver";
        creator.typeDropdown.value = 1;
        creator.createCharacterButton.onClick.Invoke();
        Engine.Step(0.02f);
        if (SceneManager.loads.Count == 0 || SceneManager.loads[^1].name != "Island_scene")
        {
            return;
        }

        // The island scene
        CharacterSpawner spawner = new GameObject("Spawn Point").AddComponent<CharacterSpawner>();
        spawner.transform.position = new Vector3(0f, 1f, -20f);
        spawner.spawnPoint = spawner.transform;
        spawner.characterPrefabs = new[] { Character("Diver"), Character("Explorer") };
        InventoryManager inventory = new GameObject("Inventory").AddComponent<InventoryManager>();
        CoinCounter coinCounter = new GameObject("Coin Counter").AddComponent<CoinCounter>();
        coinCounter.coinText = new GameObject("Coin Label").AddComponent<TextMeshProUGUI>();

        GameObject water = new GameObject("Water") { layer = 4 };
        water.transform.position = new Vector3(0f, -5f, 0f);
        BoxCollider waterBox = water.AddComponent<BoxCollider>();
        waterBox.isTrigger = true;
        waterBox.size = new Vector3(20f, 8f, 20f);
        JellyfishSpawner jellyfishSpawner = water.AddComponent<JellyfishSpawner>();
        jellyfishSpawner.waterVolume = water.transform;
        jellyfishSpawner.jellyfishTypes.Add(JellyfishKind("Common", JellyfishRarity.Common));
        jellyfishSpawner.jellyfishTypes.Add(JellyfishKind("Rare", JellyfishRarity.Rare));
        jellyfishSpawner.jellyfishTypes.Add(JellyfishKind("Epic", JellyfishRarity.Epic));

        // The diver's view is under water, so the catching ray starts inside the water volume.
        GameObject view = new GameObject("Main Camera") { tag = "MainCamera" };
        view.transform.position = water.transform.position;
        view.AddComponent<Camera>();
        view.AddComponent<JellyfishCatcher>().inventory = inventory;

        GameObject sellZone = new GameObject("Sell Zone");
        sellZone.transform.position = new Vector3(0f, 1f, -10f);
        sellZone.AddComponent<BoxCollider>().isTrigger = true;
        sellZone.AddComponent<SellZone>();

        // Let the jellyfish spawn and swim, then catch two of them with a right click at the
        // screen centre, facing each in turn.
        for (int frame = 0; frame < 30; frame++)
        {
            Engine.Step(0.1f);
        }
        for (int caught = 0; caught < 2; caught++)
        {
            Jellyfish target = Object.FindObjectOfType<Jellyfish>();
            view.transform.rotation = Quaternion.LookRotation(target.transform.position - view.transform.position);
            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            Input.PressMouseButton(1);
            Engine.Step(0.02f);
        }

        // Walk the character into the sell zone.
        GameObject character = Object.FindObjectOfType<CharacterData>().gameObject;
        character.transform.position = sellZone.transform.position;
        sellZone.SendMessage("OnTriggerEnter", character.GetComponent<Collider>());
        Engine.Step(0.02f);

        System.Console.WriteLine("Coin label: " + coinCounter.coinText.text);
    }

    static GameObject Character(string name)
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.tag = "Player";
        prefab.AddComponent<CharacterController>();
        return prefab;
    }

    static JellyfishType JellyfishKind(string name, JellyfishRarity rarity)
    {
        GameObject prefab = Engine.Prefab(name + " Jellyfish");
        prefab.AddComponent<Jellyfish>().rarity = rarity;
        return new JellyfishType { prefab = prefab, name = name, maxCount = 3 };
    }
}
