using DG.Tweening;
using UnityEngine;

namespace Vision.Menu
{
    public class GPGButton : MonoBehaviour
    {
        private bool open;

        /// <summary>
        /// The open flag flips with each press, so it only matches the tween if nothing else plays
        /// it.
        /// </summary>
        public virtual void GPGBButtonPressed(DOTweenAnimation asd)
        {
            if (!open)
            {
                PlayForwardAnimation(asd);
            }
            else
            {
                PlayBackwardAnimation(asd);
            }
        }

        public void PlayForwardAnimation(DOTweenAnimation asd)
        {
            asd.DOPlayForward();
            open = true;
        }

        public void PlayBackwardAnimation(DOTweenAnimation asd)
        {
            asd.DOPlayBackwards();
            open = false;
        }
    }
}
