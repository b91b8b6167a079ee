/*
 * When the list is enabled, refreshes every enemy card's star row. It then scrolls the focus
 * controller to the last card whose enemy is unlocked, scanning focusPoints in list order.
 */
using System.Collections.Generic;
using SimpleUI.ScrollExtensions;
using UnityEngine;
using Vision.Gameplay;

namespace Vision.Menu
{
    public class ScrollRectMoveToFirst : MonoBehaviour
    {
        /// <summary>
        /// Scrolls to the last unlocked enemy in list order.
        /// </summary>
        void OnEnable()
        {
            ScrollFocusController controller = GetComponent<ScrollFocusController>();
            List<ScrollPoint> points = controller.focusPoints;
            EnemyStats lastUnlocked = null;
            // get last unlocked enemy
            foreach (ScrollPoint point in points)
            {
                EnemyStats stats = point.gameObject.GetComponent<EnemyStats>();
                if (stats != null)
                {
                    // Later matches overwrite earlier ones. With cards A, B and C where A and B
                    // are unlocked, the scroll targets B.
                    if (stats.IsUnlocked())
                    {
                        lastUnlocked = stats;
                    }

                    // Reads stats._enemy directly, so every card, locked or not, needs its enemy
                    // assigned before this runs.
                    stats.stars.SetChildNumber(stats._enemy.GetStars());
                }
            }

            if (lastUnlocked != null)
            {
                print(lastUnlocked.name + " is last unlocked enemy");
                // A second pass finds the focus point that belongs to the chosen card. MoveTo is
                // called for each match.
                foreach (ScrollPoint point in points)
                {
                    EnemyStats stats = point.gameObject.GetComponent<EnemyStats>();
                    if (lastUnlocked == stats)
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
