/*
 * Turns EasyTouch gestures over UI elements into two static events. Touches on an element tagged
 * "Menu", or outside y 170 to 875 pixels, are dropped. In single mode every other touch belongs to
 * player 1; otherwise the left half of the screen is player 1 and the right half player 2.
 */
using System;
using HedgehogTeam.EasyTouch;
using UnityEngine;

namespace Vision.Gameplay
{
    public class TouchManager : MonoBehaviour
    {
        /// <summary>
        /// Empty default handlers let the events be raised with no subscribers.
        /// </summary>
        public static event Action Player1Tapped = delegate { };
        public static event Action Player2Tapped = delegate { };

        private static void OnTouch(Gesture gesture)
        {
            if (gesture.pickedUIElement.CompareTag("Menu"))
            {
                return;
            }
            float x = gesture.position.x;
            int maxWidth = Screen.width;
            float y = gesture.position.y;

            if (y < 875 && y > 170)
            {
                var gameManager = FindObjectOfType<GameManager>();
                if (gameManager.mode == GameMode.SinglePlayer)
                {
                    Player1Tapped();
                    return;
                }

                // On a screen 1080 pixels wide, x of 540 or more goes to player 2.
                if (x < maxWidth / 2f)
                {
                    Player1Tapped();
                }
                else
                {
                    Player2Tapped();
                }
            }
            else
            {
                return;
            }
        }

        private void OnEnable()
        {
            EasyTouch.On_OverUIElement += OnTouch;
        }

        private void OnDisable()
        {
            EasyTouch.On_OverUIElement -= OnTouch;
        }

        private void OnDestroy()
        {
            EasyTouch.On_OverUIElement -= OnTouch;
        }
    }
}
