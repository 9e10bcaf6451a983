/*
 * Applies a touch drag's pinned transform to this object, but only while a shared static flag is
 * set, and records the screen x of each press. Handlers attach to the object's gesture components
 * on enable and detach on disable.
 */
using Object = System.Object;
using System;
using TouchScript.Gestures;
using UnityEngine;

namespace TouchScript.Examples.Tap
{
    public class Kick : MonoBehaviour
    {
        public ParticleSystem Particles;
        public float Force = 3f;

        private Rigidbody rb;
        private Camera activeCamera;
        private PinnedTransformGesture transGes;
        private PressGesture pressGes;
        private ReleaseGesture releaseGes;

        private float firstTouchX;
        private float secondTouchX;
        private int direction = 1;

        private void OnEnable()
        {
            // The camera is found by object name on every enable; if no object has that name, Find
            // returns null and this line throws.
            activeCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
            transGes = GetComponent<PinnedTransformGesture>();
            pressGes = GetComponent<PressGesture>();
            releaseGes = GetComponent<ReleaseGesture>();
            transGes.Transformed += OnDragged;
            pressGes.Pressed += OnPressed;
            releaseGes.Released += OnReleased;
        }

        private void OnDisable()
        {
            // Removing exactly the handlers added in OnEnable keeps repeated enable and disable
            // cycles from stacking subscriptions.
            transGes.Transformed -= OnDragged;
            pressGes.Pressed -= OnPressed;
            releaseGes.Released -= OnReleased;
        }

        private void OnPressed(object sender, EventArgs e)
        {
            var gesture = sender as PressGesture;
            // Only the horizontal screen coordinate of the press is kept.
            firstTouchX = gesture.ScreenPosition.x;
        }

        private void OnReleased(object sender, EventArgs e)
        {
        }

        private void OnDragged(object sender, EventArgs eventArgs)
        {
            // This static flag is shared by every instance; while it is false, drag changes are
            // not applied to this transform.
            if (StandardTouchScript.isCoinRotate)
            {
                var gesture = sender as PinnedTransformGesture;
                gesture.ApplyTransform(transform);
            }
        }

        private void tappedHandler(object sender, EventArgs e)
        {
        }
    }
}
