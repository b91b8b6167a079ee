/*
 * Moves a cloud at a steady speed along its local X axis to endXValue over a random whole-number
 * duration of 75 to 94 seconds, chosen in Start. When the move completes, it restarts the tweens
 * on its transform so the drift repeats.
 */
using DG.Tweening;
using UnityEngine;

namespace Vision.Gameplay
{
    public class CloudMovement : MonoBehaviour
    {
        public float duration = 0f;
        public float endXValue;
        private bool visible = false;
        private Tweener tween;

       

        // Use this for initialization
        void Start()
        {
            duration = Random.Range(75, 95);
            tween = gameObject.transform.DOLocalMoveX(endXValue, duration).OnComplete(OnComplete);
            tween.SetEase(Ease.Linear);
            
        }

        void OnComplete()
        {
            gameObject.transform.DORestart();
        }
    }
}
