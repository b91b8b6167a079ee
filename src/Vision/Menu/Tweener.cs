/*
 * Moves a target transform to a preset position with DOTween over animationDuration seconds.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Vision.Menu
{
    public class Tweener : MonoBehaviour
    {
        public Transform target;
        public Button tweenerButton;

        // Target Positions
        public Vector2 center = new Vector2(0, 0);
        public Vector2 top = new Vector2(0, 800);
        public Vector2 bottom = new Vector2(0, -800);
        public Vector2 left = new Vector2(-1600, 0);
        public Vector2 right = new Vector2(1600, 0);
        public float animationDuration = 1.0f;


        public void DoIt(GameObject go, GameObject animStyle)
        {
            // DOMove works in world space. The Vector2 becomes a Vector3 with z set to 0, so
            // center is the world origin, not the parent's centre.
            target.DOMove(center, animationDuration);
        }
    }
}
