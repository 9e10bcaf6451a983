// Stand-in for the TouchScript library's touch manager, written from its callers: it keeps the
// ordered list of touch layers and hands a touch on a world object to that object's gestures, then
// to its parents' gestures, while some active layer takes the touch.
using System;
using System.Collections.Generic;
using System.Linq;
using TouchScript.Gestures;
using TouchScript.Hit;
using TouchScript.Layers;
using UnityEngine;

namespace TouchScript
{
    public class TouchPoint
    {
        public Vector2 Position;
    }

    public class TouchManager
    {
        public static TouchManager Instance { get; } = new TouchManager();

        private readonly List<TouchLayer> layers = new List<TouchLayer>();
        private GameObject touched;
        private Vector3 point;
        private Vector2 screen;

        public IList<TouchLayer> Layers
        {
            get { layers.RemoveAll(l => l == null); return layers.AsReadOnly(); }
        }

        /// <summary>Puts the layer at the index; one already listed moves there only if addIfExists.</summary>
        public bool AddLayer(TouchLayer layer, int index, bool addIfExists = true)
        {
            if (layers.Contains(layer))
            {
                if (!addIfExists) return false;
                layers.Remove(layer);
            }
            layers.Insert(Math.Max(0, Math.Min(index, layers.Count)), layer);
            return true;
        }

        private TouchHit Hit(GameObject target) => !target.activeInHierarchy ? null :
            Layers.Where(l => l.isActiveAndEnabled).Select(l => l.Hit(target)).FirstOrDefault(h => h != null);

        private IEnumerable<T> Gestures<T>(TouchHit hit) where T : Gesture
        {
            var all = new List<T>();
            for (var t = hit.Target; t != null; t = t.parent)
                all.AddRange(t.gameObject.GetComponents<T>().Where(g => g.enabled));
            foreach (var g in all)
            {
                g.ScreenPosition = screen;
                yield return g;
            }
        }

        /// <summary>A touch begins on the object; false when no layer takes it.</summary>
        public bool Press(GameObject target, Vector2 at)
        {
            var hit = Hit(target);
            if (hit == null) return false;
            touched = target;
            point = target.transform.position;
            screen = at;
            foreach (var g in Gestures<PressGesture>(hit)) g.Fire();
            target.SendMessage("OnTouchesBegan", new List<TouchPoint> { new TouchPoint { Position = at } });
            return true;
        }

        /// <summary>
        /// The touch moves by a world delta (a touch not yet on the object begins there first); a
        /// pinned gesture turns by the angle the touch sweeps about the gesture's object.
        /// </summary>
        public bool Drag(GameObject target, Vector3 delta, Vector2? at)
        {
            var hit = Hit(target);
            if (hit == null) return false;
            if (touched != target) Press(target, at ?? screen);
            screen = at ?? screen;
            foreach (var g in Gestures<Gesture>(hit))
            {
                if (g is TransformGesture move) move.Fire(delta);
                if (g is PinnedTransformGesture pin) pin.Fire(point - pin.transform.position, point + delta - pin.transform.position);
            }
            point += delta;
            return true;
        }

        public bool Release(GameObject target)
        {
            var hit = Hit(target);
            if (hit == null) return false;
            touched = null;
            foreach (var g in Gestures<ReleaseGesture>(hit)) g.Fire();
            return true;
        }
    }
}

namespace TouchScript.Hit
{
    /// <summary>What a layer returns for a touch it takes.</summary>
    public class TouchHit
    {
        public Transform Target;
    }
}
