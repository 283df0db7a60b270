// Stand-in for the Unity engine: the camera, audio, animation and line components and the assets
// the game's scripts touch. It is not Unity; nothing is rendered, played or animated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A perspective camera; it only turns screen points into rays.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        // The first enabled camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        // A ray from the camera through the screen point; the screen centre gives its forward.
        public Ray ScreenPointToRay(Vector3 point)
        {
            float halfHeight = MathF.Tan(fieldOfView * MathF.PI / 360f);
            float aspect = (float)Screen.width / Screen.height;
            Vector3 local = new Vector3(
                (2f * point.x / Screen.width - 1f) * halfHeight * aspect,
                (2f * point.y / Screen.height - 1f) * halfHeight,
                1f);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    /// <summary>
    /// A sound source; only its volume is kept.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
    }

    /// <summary>
    /// Keeps the animation parameters and layer weights the scripts set.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public void SetLayerWeight(int layerIndex, float weight) => layerWeights[layerIndex] = weight;

        public float GetLayerWeight(int layerIndex) => layerWeights.TryGetValue(layerIndex, out float weight) ? weight : 0f;
    }

    /// <summary>
    /// A two-point line; its points and look are kept, nothing is drawn.
    /// </summary>
    public class LineRenderer : Component
    {
        readonly Vector3[] positions = new Vector3[2];

        public bool enabled = true;
        public float startWidth = 1f, endWidth = 1f;
        public Material material = new Material(null);

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public Vector3 GetPosition(int index) => positions[index];
    }

    /// <summary>
    /// A material's colour; the shader is not used since nothing is drawn.
    /// </summary>
    public class Material : Object
    {
        public Color color = Color.white;

        public Material(Shader shader)
        {
        }
    }

    /// <summary>
    /// A shader looked up by name.
    /// </summary>
    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    /// <summary>
    /// An image asset; no pixels are kept.
    /// </summary>
    public class Texture2D : Object
    {
    }
}
