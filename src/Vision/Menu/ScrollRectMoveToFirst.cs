using System.Collections.Generic;
using SimpleUI.ScrollExtensions;
using UnityEngine;
using Vision.Gameplay;

namespace Vision.Menu
{
    public class ScrollRectMoveToFirst : MonoBehaviour
    {
        /// <summary>
        /// Scrolls to the last unlocked enemy in list order, not the first locked one as the
        /// variable name suggests.
        /// </summary>
        void OnEnable()
        {
            ScrollFocusController controller = GetComponent<ScrollFocusController>();
            List<ScrollPoint> points = controller.focusPoints;
            EnemyStats lockedFirst = null;
            // get last unlocked enemy
            foreach (ScrollPoint point in points)
            {
                EnemyStats stats = point.gameObject.GetComponent<EnemyStats>();
                if (stats != null)
                {
                    if (stats.IsUnlocked())
                    {
                        lockedFirst = stats;
                    }

                    // Each enemy needs _enemy set before enable, or this throws.
                    stats.stars.SetChildNumber(stats._enemy.GetStars());
                }
            }

            if (lockedFirst != null)
            {
                print(lockedFirst.name + " is last unlocked enemy");
                foreach (ScrollPoint point in points)
                {
                    EnemyStats stats = point.gameObject.GetComponent<EnemyStats>();
                    // Compares the found component with the chosen one to pick its scroll point.
                    if (lockedFirst == stats)
                    {
                        controller.MoveTo(point);
                    }
                }
            }

            print("OnEnable");
        }

        private void OnBecameVisible()
        {
            print("Became Visible");
        }
    }
}
