// Stand-in for the TouchScript library's gestures, written from their callers: components that
// raise their event when a touch reaches their object or one of its children.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    public abstract class Gesture : MonoBehaviour
    {
        public Vector2 ScreenPosition { get; internal set; }
    }

    public class PressGesture : Gesture
    {
        public event EventHandler<EventArgs> Pressed;
        internal void Fire() => Pressed?.Invoke(this, EventArgs.Empty);
    }

    public class ReleaseGesture : Gesture
    {
        public event EventHandler<EventArgs> Released;
        internal void Fire() => Released?.Invoke(this, EventArgs.Empty);
    }

    public class TransformGesture : Gesture
    {
        public event EventHandler<EventArgs> Transformed;
        public Vector3 DeltaPosition { get; private set; }

        internal void Fire(Vector3 delta)
        {
            DeltaPosition = delta;
            Transformed?.Invoke(this, EventArgs.Empty);
        }

        public void ApplyTransform(Transform target) => target.position += DeltaPosition;
    }

    /// <summary>Turns its target about the world up axis through the target's position.</summary>
    public class PinnedTransformGesture : Gesture
    {
        public event EventHandler<EventArgs> Transformed;
        public float DeltaRotation { get; private set; }

        /// <summary>The signed angle, in degrees about up, from one arm to the other.</summary>
        internal void Fire(Vector3 from, Vector3 to)
        {
            from.y = 0f;
            to.y = 0f;
            if (from.magnitude < 1e-5f || to.magnitude < 1e-5f) return;
            DeltaRotation = (float)(Math.Atan2(Vector3.Dot(Vector3.up, Vector3.Cross(from, to)), Vector3.Dot(from, to)) * 180.0 / Math.PI);
            Transformed?.Invoke(this, EventArgs.Empty);
        }

        public void ApplyTransform(Transform target) => target.RotateAround(target.position, Vector3.up, DeltaRotation);
    }

    public class FlickGesture : Gesture
    {
    }
}
