/*
 * Collects a name and a type from the creation UI when the button is pressed, stores them with the
 * dropdown index in PlayerPrefs, and then loads the gameplay scene, where CharacterSpawner reads
 * the same keys back.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CharacterCreator : MonoBehaviour
{
    [Header("UI Elements")]
    public TMP_InputField nameInput;
    public TMP_Dropdown typeDropdown;
    public GameObject characterCreationCanvas;
    public Button createCharacterButton;

    [Header("Character Settings")]
    public GameObject[] characterPrefabs; // Array of prefabs for different characters
    public Transform spawnPoint;  // Added to store spawn position from the editor
    
    [Header("Scene Settings")]
    public string gameplaySceneName = "Island_scene";

    private string characterName;
    private string characterType;
    private int selectedPrefabIndex;

    void Start()
    {
        if (createCharacterButton != null)
        {
            // Registering in Start ties the click to CreateCharacter; with no button assigned,
            // nothing calls it from the UI.
            createCharacterButton.onClick.AddListener(CreateCharacter);
            Debug.Log("Button listener added");
        }
        else
        {
            Debug.LogError("Create Character Button not assigned in inspector");
        }
    }

    public void CreateCharacter()
    {
        if (nameInput == null || typeDropdown == null)
        {
            Debug.LogError("Input fields not properly assigned");
            return;
        }

        characterName = nameInput.text;
        characterType = typeDropdown.options[typeDropdown.value].text;
        // The dropdown position doubles as the prefab index, so the option order must match the
        // prefab array that CharacterSpawner indexes.
        selectedPrefabIndex = typeDropdown.value;

        Debug.Log($"Character Created: Name = {characterName}, Type = {characterType}");

        // Save character data for scene transition
        SaveCharacterData();
        
        // Load the 3D scene
        SceneManager.LoadScene(gameplaySceneName);
    }

    /// <summary>
    /// Runs before the scene load so the next scene reads the new values; the key names must match
    /// the ones CharacterSpawner reads.
    /// </summary>
    private void SaveCharacterData()
    {
        // Save character information to PlayerPrefs for scene persistence
        PlayerPrefs.SetString("CharacterName", characterName);
        PlayerPrefs.SetString("CharacterType", characterType);
        PlayerPrefs.SetInt("SelectedPrefabIndex", selectedPrefabIndex);
        PlayerPrefs.Save();
        Debug.Log("Character data saved for scene transition!");
    }
}
