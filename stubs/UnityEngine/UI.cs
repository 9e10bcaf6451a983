// Stand-in for Unity's UI types (UnityEngine.UI): plain holders of what a label, a slider and an
// image show.
namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Slider : Behaviour { public float value; }
    public class Image : Behaviour { public Sprite sprite; }
}
