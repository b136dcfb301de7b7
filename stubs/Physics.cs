// A stand-in for the Unity engine, not the engine: a plain top-down camera, colliders and raycasts.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

        // Screen x and y are world x and z offsets from the camera; the ray points straight down.
        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(transform.position + new Vector3(position.x, 0, position.y), new Vector3(0, -1, 0));
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
        public float distance;
    }

    public static class Physics
    {
        // Hits the nearest enabled collider on an active GameObject within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            foreach (var collider in Engine.Live<Collider>())
            {
                if (collider.enabled && collider.Hit(ray, out var distance) && distance <= maxDistance && (hit.transform is null || distance < hit.distance))
                {
                    hit = new RaycastHit { point = ray.origin + ray.direction * distance, transform = collider.transform, distance = distance };
                }
            }
            return hit.transform is not null;
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        internal abstract bool Hit(Ray ray, out float distance);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        // Axis-aligned, with center and size scaled by localScale.
        internal override bool Hit(Ray ray, out float distance)
        {
            var middle = transform.position + Vector3.Scale(center, transform.localScale);
            var half = Vector3.Scale(size, transform.localScale) * 0.5f;
            float near = 0, far = float.MaxValue;
            for (var i = 0; i < 3; i++)
            {
                var offset = ray.origin[i] - middle[i];
                if (Math.Abs(ray.direction[i]) < 1e-6f)
                {
                    if (Math.Abs(offset) > Math.Abs(half[i])) far = -1;
                    continue;
                }
                var a = (-Math.Abs(half[i]) - offset) / ray.direction[i];
                var b = (Math.Abs(half[i]) - offset) / ray.direction[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            // A ray that starts inside the box gets a hit at distance 0 here, whereas Unity's
            // raycast does not detect a collider that contains the ray's origin.
            distance = near;
            return near <= far;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        /// <summary>
        /// Center and radius ignore the transform's scale here, whereas Unity scales a sphere
        /// collider's radius by the largest axis of its lossy scale.
        /// </summary>
        internal override bool Hit(Ray ray, out float distance)
        {
            var toCenter = transform.position + center - ray.origin;
            var along = Vector3.Dot(toCenter, ray.direction);
            var apart = toCenter.sqrMagnitude - along * along;
            distance = along - (float)Math.Sqrt(Math.Max(radius * radius - apart, 0));
            return apart <= radius * radius && distance >= 0;
        }
    }
}
