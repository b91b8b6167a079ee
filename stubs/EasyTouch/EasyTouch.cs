// Stand-in for EasyTouch (HedgehogTeam.EasyTouch): raises On_OverUIElement for each touch the host delivers.
using System;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public Vector2 position;
        public GameObject pickedUIElement;
    }

    public static class EasyTouch
    {
        public static event Action<Gesture> On_OverUIElement;

        /// <summary>A touch at a screen pixel, over a UI element.</summary>
        public static void Touch(Vector2 position, GameObject pickedUIElement)
        {
            On_OverUIElement?.Invoke(new Gesture { position = position, pickedUIElement = pickedUIElement });
        }
    }
}
