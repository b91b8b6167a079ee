// Stand-in for the Unity engine's UnityEngine.UI: plain components that hold what the scripts set.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Scrollbar : MonoBehaviour
    {
        public float value;
    }
}
