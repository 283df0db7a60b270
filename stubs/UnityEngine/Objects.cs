// Stand-in for the Unity engine: the object model (objects, game objects, components, transforms and
// behaviours) as the game's scripts call it. It is not Unity; it draws and simulates nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object; a destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = IsNull(a), bIsNull = IsNull(b);
            return aIsNull || bIsNull ? aIsNull && bIsNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        static bool IsNull(Object obj) => ReferenceEquals(obj, null) || obj.destroyed;

        // Takes effect at the end of the current frame.
        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.scene)
            {
                if (go.activeSelf && go.GetComponent<T>() is T found)
                {
                    return found;
                }
            }
            return null;
        }

        // Puts a copy into the scene: same tag, layer and a field-by-field copy of each component,
        // woken as on AddComponent.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.activeSelf = original.activeSelf;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component clone = (Component)Activator.CreateInstance(component.GetType());
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(clone, field.GetValue(component));
                    }
                }
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Component component in copy.components.ToArray())
            {
                component.Wake();
            }
            return copy;
        }
    }

    /// <summary>
    /// A scene object: name, tag, layer, active state, its transform and its components.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool isPrefab;
        internal bool keepOnLoad;

        public string tag = "Untagged";
        public int layer;

        public bool activeSelf { get; internal set; } = true;

        public Transform transform { get; }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            isPrefab = prefab;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (!prefab)
            {
                Engine.scene.Add(this);
            }
        }

        public void SetActive(bool value)
        {
            bool waking = value && !activeSelf;
            activeSelf = value;
            if (waking)
            {
                foreach (Component component in components.ToArray())
                {
                    component.Wake();
                }
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            component.Wake();
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public static GameObject FindWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.scene.FindAll(go => go.activeSelf && go.CompareTag(tag)).ToArray();
        }

        // Calls the method, public or not, on each of this object's MonoBehaviours that has it.
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
            {
                component.Send(methodName, value);
            }
        }
    }

    /// <summary>
    /// Something attached to a GameObject; Awake and OnEnable run when it wakes on an active object.
    /// </summary>
    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        internal void Wake()
        {
            if (!(this is MonoBehaviour behaviour) || gameObject.isPrefab || !gameObject.activeSelf)
            {
                return;
            }
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (behaviour.enabled)
            {
                Send("OnEnable");
            }
        }

        internal void Send(string methodName, params object[] args)
        {
            if (!(this is MonoBehaviour))
            {
                return;
            }
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }
    }

    /// <summary>
    /// A component that can be switched off.
    /// </summary>
    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// Base of the game's scripts: coroutines and delayed calls run on the engine's frame step.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

        public void StopAllCoroutines() => Engine.StopRoutines(this);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    /// <summary>
    /// Position, rotation and scale, relative to the parent where there is one.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Vector3 localScale = Vector3.one;
        Quaternion localRotation = Quaternion.identity;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        // Keeps the world position and rotation, as Unity does by default.
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    /// <summary>
    /// Suspends a coroutine for a number of seconds of scaled time.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// A data asset that lives outside the scene.
    /// </summary>
    public class ScriptableObject : Object
    {
    }
}
