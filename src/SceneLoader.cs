/*
 * Loads the named scene additively, keeping every scene already loaded open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public string sceneToLoad;

    public void LoadNewScene()
    {
        SceneManager.LoadScene(sceneToLoad,LoadSceneMode.Additive); 
    }
}
