using UnityEngine;

/// <summary>
/// Rebuilds the chosen character in the gameplay scene from the PlayerPrefs values written by
/// CharacterCreator.
/// </summary>
public class CharacterSpawner : MonoBehaviour
{
    [Header("Character Settings")]
    public GameObject[] characterPrefabs; // Array of prefabs for different characters
    public Transform spawnPoint;  // Point where character will spawn

    private void Start()
    {
        // Retrieve saved character data from PlayerPrefs
        string savedName = PlayerPrefs.GetString("CharacterName", "Unknown");
        string savedType = PlayerPrefs.GetString("CharacterType", "Default");
        // Defaults cover a first run with no saved data: index 0, name "Unknown", type "Default".
        int savedPrefabIndex = PlayerPrefs.GetInt("SelectedPrefabIndex", 0);

        Debug.Log($"Spawning character: {savedName}, Type: {savedType}");

        // Make sure the index is valid
        if (savedPrefabIndex >= 0 && savedPrefabIndex < characterPrefabs.Length) {
            // Spawn the selected prefab
            GameObject characterInstance = Instantiate(characterPrefabs[savedPrefabIndex], spawnPoint.position, spawnPoint.rotation);
            // An empty name input gives the instance an empty name.
            characterInstance.name = savedName;  // Optionally, rename the character instance

            // Add the script to the spawned character to pass data
            CharacterData characterData = characterInstance.AddComponent<CharacterData>();
            characterData.characterName = savedName;
            characterData.characterType = savedType;
        } else {
            Debug.LogError($"Invalid prefab index: {savedPrefabIndex}. Make sure you have enough prefabs in the array.");
        }
    }
}
