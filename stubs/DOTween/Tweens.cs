// Stand-in for DOTween (DG.Tweening): tweens that move their transform each frame in scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    // Every ease runs linearly here.
    public enum Ease
    {
        Linear
    }

    public class Tweener
    {
        internal readonly Transform target;
        private readonly Action<Vector3> setter;
        private readonly Vector3 startValue, endValue;
        private readonly float duration;
        private float elapsed;
        private TweenCallback onComplete;
        internal bool complete;

        internal Tweener(Transform target, Vector3 startValue, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            this.target = target;
            this.startValue = startValue;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tweener SetEase(Ease ease)
        {
            return this;
        }

        internal void Restart()
        {
            elapsed = 0;
            complete = false;
            setter(startValue);
        }

        internal void Update(float deltaTime)
        {
            elapsed += deltaTime;
            // Progress is elapsed over duration, capped at 1, so 0.2 s into 0.5 s gives 0.4; no
            // ease is applied, where DOTween would shape the progress by the tween's ease.
            float t = duration > 0 ? Math.Min(elapsed / duration, 1f) : 1f;
            setter(Vector3.Lerp(startValue, endValue, t));
            if (t >= 1f)
            {
                complete = true;
                onComplete?.Invoke();
            }
        }
    }

    public static class Tweens
    {
        private static readonly List<Tweener> tweens = new List<Tweener>();

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Add(new Tweener(target, new Vector3(target.localPosition.x, 0, 0),
                v => target.localPosition = new Vector3(v.x, target.localPosition.y, target.localPosition.z),
                new Vector3(endValue, 0, 0), duration));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Add(new Tweener(target, target.position, v => target.position = v, endValue, duration));
        }

        /// <summary>Starts the transform's tweens again from their start values.</summary>
        public static void DORestart(this Transform target)
        {
            foreach (Tweener tween in tweens)
            {
                if (tween.target == target)
                    tween.Restart();
            }
        }

        private static Tweener Add(Tweener tween)
        {
            tweens.Add(tween);
            return tween;
        }

        internal static void Update(float deltaTime)
        {
            tweens.RemoveAll(tween => tween.target == null);
            foreach (Tweener tween in tweens.ToArray())
            {
                if (!tween.complete)
                    tween.Update(deltaTime);
            }
            // A tween that its OnComplete did not restart is done with.
            tweens.RemoveAll(tween => tween.complete);
        }

        internal static void Reset()
        {
            tweens.Clear();
        }
    }

    /// <summary>Moves its object's local position to endValue over duration, forwards or back.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public Vector3 endValue;
        public float duration = 1f;
        private Vector3 startValue;
        private float position, direction;

        private void Awake()
        {
            startValue = transform.localPosition;
        }

        public void DOPlayForward()
        {
            direction = 1f;
        }

        public void DOPlayBackwards()
        {
            direction = -1f;
        }

        private void Update()
        {
            if (direction == 0f)
                return;
            position = Mathf.Clamp(position + direction * Time.deltaTime / duration, 0, 1);
            transform.localPosition = Vector3.Lerp(startValue, endValue, position);
            if (position == 0f || position == 1f)
                direction = 0f;
        }
    }
}
