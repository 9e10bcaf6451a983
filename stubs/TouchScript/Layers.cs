// Stand-in for the TouchScript library's touch layers, written from their callers: a layer adds
// itself to the touch manager when it wakes. A camera layer takes a touch on a world object while
// its LayerMask holds the object's layer bit; the UI layer takes no world touches.
using TouchScript.Hit;
using UnityEngine;

namespace TouchScript.Layers
{
    public abstract class TouchLayer : MonoBehaviour
    {
        private void Awake()
        {
            TouchManager.Instance.AddLayer(this, int.MaxValue, false);
        }

        internal abstract TouchHit Hit(GameObject target);
    }

    public class CameraLayer : TouchLayer
    {
        public int LayerMask = -1;

        internal override TouchHit Hit(GameObject target) =>
            (LayerMask & (1 << target.layer)) != 0 ? new TouchHit { Target = target.transform } : null;
    }

    public class UILayer : TouchLayer
    {
        internal override TouchHit Hit(GameObject target) => null;
    }
}
