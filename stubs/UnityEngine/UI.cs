// Stand-in for the Unity engine: UnityEvents, the UI controls, TextMeshPro's text components and
// scene loading as the game's scripts use them. It is not Unity; nothing is drawn, and scenes are
// not loaded from files: loads are recorded for the host, which builds the objects in code.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Listeners called in the order they were added.
    /// </summary>
    public class UnityEvent
    {
        UnityAction listeners;

        public void AddListener(UnityAction call) => listeners += call;

        public void Invoke() => listeners?.Invoke();
    }

    /// <summary>
    /// Listeners that take one argument.
    /// </summary>
    public class UnityEvent<T0>
    {
        UnityAction<T0> listeners;

        public void AddListener(UnityAction<T0> call) => listeners += call;

        public void Invoke(T0 arg0) => listeners?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A control the user can interact with.
    /// </summary>
    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    /// <summary>
    /// The host clicks it with onClick.Invoke().
    /// </summary>
    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>
    /// A value kept within minValue..maxValue; onValueChanged is raised only when it changes.
    /// </summary>
    public class Slider : Selectable
    {
        float current;

        public float minValue = 0f, maxValue = 1f;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => current;
            set
            {
                float clamped = Mathf.Clamp(value, minValue, maxValue);
                if (clamped != current)
                {
                    current = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
    }

    public class TMP_InputField : Selectable
    {
        public string text = "";
    }

    /// <summary>
    /// A list of labelled options; value is the selected index, -1 for nothing selected.
    /// </summary>
    public class TMP_Dropdown : Selectable
    {
        public List<OptionData> options = new List<OptionData>();
        public int value;

        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    /// <summary>
    /// Records each load; a Single load destroys the scene's objects except those kept on load.
    /// </summary>
    public static class SceneManager
    {
        // Stand-in only: the loads asked for, in order, for the host to read.
        public static readonly List<(string name, LoadSceneMode mode)> loads = new List<(string, LoadSceneMode)>();

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            loads.Add((sceneName, mode));
            foreach (GameObject go in Engine.scene)
            {
                // An object kept on load keeps its children with it.
                Transform root = go.transform;
                while (root.parent != null)
                {
                    root = root.parent;
                }
                if (mode == LoadSceneMode.Single && !root.gameObject.keepOnLoad)
                {
                    Object.Destroy(go);
                }
            }
        }
    }
}
