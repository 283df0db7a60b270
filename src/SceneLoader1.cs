/*
 * Wires the assigned button in Start to load the scene named Island_scene in single mode, which
 * unloads the scenes currently open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneLoader1 : MonoBehaviour
{
    public Button createCharacterButton;

    void Start()
    {
        if (createCharacterButton != null)
        {
            createCharacterButton.onClick.AddListener(LoadIslandScene);
            Debug.Log("Load scene button listener added");
        }
        else
        {
            Debug.LogError("Load Scene Button not assigned in inspector");
        }
    }

    public void LoadIslandScene()
    {
        // Simply load the new scene
        SceneManager.LoadScene("Island_scene");
    }
}
