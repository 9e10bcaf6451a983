// Stand-in for the Unity engine's physics types. Nothing is simulated: a Rigidbody only holds its
// state, the host says when bodies touch, move and come to rest, and Physics.Raycast takes each
// active collider as a sphere about its object's position.
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>The sphere Physics.Raycast takes the collider as; the host sets it.</summary>
        public float radius = 0.5f;
    }

    public class MeshCollider : Collider { }
    public class BoxCollider : Collider { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        /// <summary>The nearest sphere the ray enters; a sphere that holds the origin is skipped.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            var d = direction.normalized;
            float nearest = float.MaxValue;
            foreach (var go in Runtime.Objects)
            {
                var c = go.GetComponent<Collider>();
                if (c == null || !c.enabled || !go.activeInHierarchy) continue;
                var oc = origin - go.transform.position;
                float cc = Vector3.Dot(oc, oc) - c.radius * c.radius;
                if (cc <= 0f) continue;
                float b = Vector3.Dot(oc, d), disc = b * b - cc;
                if (disc < 0f) continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t >= 0f && t < nearest) nearest = t;
            }
            if (nearest == float.MaxValue) return false;
            hitInfo.point = origin + d * nearest;
            return true;
        }
    }
}
