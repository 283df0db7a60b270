// Stand-in for the Unity engine: the Universal Render Pipeline's volume, profile and the two
// post-processing overrides the game's scripts change. It is not URP; nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    /// <summary>
    /// Applies a profile of overrides to the camera.
    /// </summary>
    public class Volume : Behaviour
    {
        public VolumeProfile profile;
    }

    /// <summary>
    /// The overrides of a volume.
    /// </summary>
    public class VolumeProfile : ScriptableObject
    {
        readonly List<VolumeComponent> components = new List<VolumeComponent>();

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = components.Find(c => c is T) as T;
            return component != null;
        }

        // Used by the host to fill a profile, as the editor would.
        public T Add<T>() where T : VolumeComponent, new()
        {
            T component = new T();
            components.Add(component);
            return component;
        }
    }

    public class VolumeComponent : ScriptableObject
    {
    }

    /// <summary>
    /// One setting of an override; Override sets its value and turns its override on.
    /// </summary>
    public class VolumeParameter<T>
    {
        public T value;
        public bool overrideState;

        public VolumeParameter(T value)
        {
            this.value = value;
        }

        public void Override(T x)
        {
            overrideState = true;
            value = x;
        }
    }
}

namespace UnityEngine.Rendering.Universal
{
    public enum DepthOfFieldMode
    {
        Off,
        Gaussian
    }

    public class ColorAdjustments : VolumeComponent
    {
        public VolumeParameter<float> saturation = new VolumeParameter<float>(0f);
        public VolumeParameter<Color> colorFilter = new VolumeParameter<Color>(Color.white);
    }

    public class DepthOfField : VolumeComponent
    {
        public VolumeParameter<DepthOfFieldMode> mode = new VolumeParameter<DepthOfFieldMode>(DepthOfFieldMode.Off);
        public VolumeParameter<float> gaussianStart = new VolumeParameter<float>(10f);
        public VolumeParameter<float> gaussianEnd = new VolumeParameter<float>(30f);
    }
}
