// Stand-in for TextMeshPro's TMPro.TextMeshProUGUI: holds its text.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = "";
    }
}
