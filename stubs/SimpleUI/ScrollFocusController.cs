// Stand-in for SimpleUI's scroll focus (SimpleUI.ScrollExtensions): a list of points, one of them current.
using System.Collections.Generic;
using UnityEngine;

namespace SimpleUI.ScrollExtensions
{
    public class ScrollPoint : MonoBehaviour
    {
    }

    public class DynamicScrollPoint : ScrollPoint
    {
    }

    public class ScrollFocusController : MonoBehaviour
    {
        public List<ScrollPoint> focusPoints = new List<ScrollPoint>();
        public ScrollPoint first;
        public ScrollPoint current;

        public void MoveTo(ScrollPoint point)
        {
            current = point;
        }
    }
}
