/*
 * Toggles a DOTween animation forward and backward on each press. A flag tracks the direction in
 * which it was last played.
 */
using DG.Tweening;
using UnityEngine;

namespace Vision.Menu
{
    public class GPGButton : MonoBehaviour
    {
        private bool open;

        public virtual void GPGBButtonPressed(DOTweenAnimation tweenAnimation)
        {
            if (!open)
            {
                PlayForwardAnimation(tweenAnimation);
            }
            else
            {
                PlayBackwardAnimation(tweenAnimation);
            }
        }

        public void PlayForwardAnimation(DOTweenAnimation tweenAnimation)
        {
            tweenAnimation.DOPlayForward();
            // The flag changes at once, not when the tween finishes, so a second press during the
            // tween reverses it.
            open = true;
        }

        public void PlayBackwardAnimation(DOTweenAnimation tweenAnimation)
        {
            tweenAnimation.DOPlayBackwards();
            open = false;
        }
    }
}
