// Stand-in for the Unity engine: colliders and the physics queries the game's scripts make. It is
// not Unity; nothing is simulated, colliders are axis-aligned boxes (rotation and scale ignored)
// and trigger entries are delivered by the host through SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A shape that queries can hit; its bounds are centred on the object's position.
    /// </summary>
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds => new Bounds(transform.position + center, size);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        public override Bounds bounds => new Bounds(transform.position + center, Vector3.one * (2f * radius));
    }

    /// <summary>
    /// A player's capsule, one unit wide and two tall; Move shifts the object by the motion.
    /// </summary>
    public class CharacterController : Collider
    {
        public override Bounds bounds => new Bounds(transform.position, new Vector3(1f, 2f, 1f));

        public void Move(Vector3 motion) => transform.position += motion;
    }

    /// <summary>
    /// What a raycast hit.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
        public float distance;

        public Transform transform => collider.transform;
    }

    /// <summary>
    /// A set of layers, one bit a layer.
    /// </summary>
    public struct LayerMask
    {
        // Unity's built-in layer names by index; other names add no bit.
        static readonly string[] builtInLayers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                int layer = Array.IndexOf(builtInLayers, layerName);
                mask |= layer >= 0 ? 1 << layer : 0;
            }
            return mask;
        }
    }

    /// <summary>
    /// Ray and sphere queries over the enabled colliders of active objects whose layer is in the
    /// mask; trigger colliders count, as by Unity's default.
    /// </summary>
    public static class Physics
    {
        // Every layer but Ignore Raycast.
        const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        // The nearest collider the ray enters within maxDistance; one it starts inside is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            Vector3 unit = direction.normalized;
            foreach (Collider collider in Colliders(layerMask))
            {
                if (Enters(collider.bounds, origin, unit, out float distance, out Vector3 normal) && distance <= maxDistance
                    && (hitInfo.collider == null || distance < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = collider, point = origin + unit * distance, normal = normal, distance = distance };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask)
        {
            foreach (Collider collider in Colliders(layerMask))
            {
                if (Vector3.Distance(collider.bounds.ClosestPoint(position), position) <= radius)
                {
                    return true;
                }
            }
            return false;
        }

        static IEnumerable<Collider> Colliders(int layerMask)
        {
            foreach (GameObject go in Engine.scene)
            {
                foreach (Component component in go.components)
                {
                    if (go.activeSelf && (layerMask & (1 << go.layer)) != 0 && component is Collider collider && collider.enabled)
                    {
                        yield return collider;
                    }
                }
            }
        }

        // Slab test: the distance at which the ray enters the box, if it starts outside and enters,
        // and the outward normal of the face it enters through.
        static bool Enters(Bounds box, Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            normal = Vector3.zero;
            for (int axis = 0; axis < 3; axis++)
            {
                float low = box.min[axis], high = box.max[axis];
                if (direction[axis] == 0f)
                {
                    if (origin[axis] < low || origin[axis] > high)
                    {
                        far = float.NegativeInfinity;
                    }
                    continue;
                }
                float t1 = (low - origin[axis]) / direction[axis], t2 = (high - origin[axis]) / direction[axis];
                if (MathF.Min(t1, t2) > near)
                {
                    near = MathF.Min(t1, t2);
                    normal = new Vector3(axis == 0 ? 1f : 0f, axis == 1 ? 1f : 0f, axis == 2 ? 1f : 0f) * -MathF.Sign(direction[axis]);
                }
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            distance = near;
            return near >= 0f && near <= far;
        }
    }
}
