/*
 * Creates the ten computer enemies in a fixed order, makes one menu entry per enemy and keeps the
 * index of the current enemy in PlayerPrefs under "currentEnemyNumber". Awake builds the list,
 * links each Enemy to the EnemyStats on its menu entry and adds the entry's scroll point to the
 * focus controller; Start then scrolls to it. GetNextEnemy moves the index forward and saves it,
 * and GameManager uses the result both for the next duel and for unlocking.
 */
using SimpleUI.ScrollExtensions;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vision.Menu;

namespace Vision.Gameplay
{
    public class LevelManager : MonoBehaviour
    {
        public ScrollFocusController scrollFocusController;
        public List<Enemy> enemies = new List<Enemy>();
        public Transform enemiesParent;
        public GameObject enemyMenuPrefab;
        private int currentEnemyNumber;
        public Enemy currentEnemy;

        void Awake()
        {
            // speed is the enemy's delay in seconds before firing after BAM, so the list runs from
            // the slowest, 0.35, to the fastest, 0.14.
            Enemy sammySlow = new Enemy("Sammy Slow", 0.35f);
            // The first enemy is unlocked on every launch, so at least one can be chosen.
            sammySlow.Unlock();
            Enemy tedSleepy = new Enemy("Ted Sleepy", 0.31f);
            Enemy bobRusty = new Enemy("Bob Rusty", 0.285f);
            Enemy jimmyLee = new Enemy("Jimmy Lee", 0.26f);
            Enemy billyWild = new Enemy("Billy Wild", 0.235f);
            Enemy eawlyRogers = new Enemy("Eawly Rogers", 0.200f);
            Enemy eddieSmokes = new Enemy("Eddie Smokes", 0.19f);
            Enemy luckySly = new Enemy("Lucky Sly", 0.18f);
            Enemy tonyXander = new Enemy("Tony Xander", 0.17f);
            Enemy sharpEye = new Enemy("The Sharp Eye", 0.14f);

            enemies.Add(sammySlow);
            enemies.Add(tedSleepy);
            enemies.Add(bobRusty);
            enemies.Add(jimmyLee);
            enemies.Add(billyWild);
            enemies.Add(eawlyRogers);
            enemies.Add(eddieSmokes);
            enemies.Add(luckySly);
            enemies.Add(tonyXander);
            enemies.Add(sharpEye);

            sammySlow.Unlock();

            

            foreach (Enemy e in enemies)
            {
                // Entries are created in list order, so focusPoints[i] matches enemies[i] as long
                // as each entry has a DynamicScrollPoint and the list started empty.
                GameObject go = Instantiate(enemyMenuPrefab,
                    enemiesParent);
                EnemyStats es = go.GetComponent<EnemyStats>();
                // Linking here lets later SetStars and Unlock calls update this entry.
                e.setStats(es);
                if (es != null)
                {
                    es.SetEnemyStats(e);
                }
                go.name = e.name;
                DynamicScrollPoint dynamicScrollPoint = go.GetComponent<DynamicScrollPoint>();
                if (dynamicScrollPoint != null)
                {
                    scrollFocusController.focusPoints.Add(dynamicScrollPoint);
                }
            }

            // A missing key is written as 0, so the first launch starts at the first enemy.
            if (PlayerPrefs.HasKey("currentEnemyNumber"))
            {
                currentEnemyNumber = PlayerPrefs.GetInt("currentEnemyNumber",0);
            }
            else
            {
                PlayerPrefs.SetInt("currentEnemyNumber", 0);
                currentEnemyNumber = 0;
            }

            // The saved index must stay within both lists.
            currentEnemy = enemies[currentEnemyNumber];
            scrollFocusController.first = scrollFocusController.focusPoints[currentEnemyNumber];
            scrollFocusController.current = scrollFocusController.focusPoints[currentEnemyNumber];



        }

        /// <summary>
        /// Reloads the saved index, refreshes every entry's star count from PlayerPrefs and scrolls
        /// to the current enemy.
        /// </summary>
        public void ScrollToCurrentEnemy()
        {
            if (PlayerPrefs.HasKey("currentEnemyNumber"))
            {
                currentEnemyNumber = PlayerPrefs.GetInt("currentEnemyNumber", 0);
            }
            else
            {
                PlayerPrefs.SetInt("currentEnemyNumber", 0);
                currentEnemyNumber = 0;
            }

            currentEnemy = enemies[currentEnemyNumber];
            scrollFocusController.first = scrollFocusController.focusPoints[currentEnemyNumber];
            scrollFocusController.current = scrollFocusController.focusPoints[currentEnemyNumber];

            foreach (ScrollPoint sp in scrollFocusController.focusPoints)
            {
                EnemyStats es = sp.GetComponent<EnemyStats>();
                if ( es != null )
                {
                    if(es._enemy != null)
                    { 
                        es.stars.SetChildNumber(es._enemy.GetStars());
                    }
                }
            }

            scrollFocusController.MoveTo(scrollFocusController.focusPoints[currentEnemyNumber]);
        }

        /// <summary>
        /// Awake has already set first, since Awake runs before Start.
        /// </summary>
        void Start()
        {
            scrollFocusController.MoveTo(scrollFocusController.first);
        }

        /// <summary>
        /// Advances from the stored index rather than from a given enemy.
        /// </summary>
        public Enemy GetNextEnemy()
        {
            if (currentEnemyNumber < enemies.Count - 1)
                currentEnemyNumber++;

            PlayerPrefs.SetInt("currentEnemyNumber", currentEnemyNumber);

            return enemies[currentEnemyNumber];

            
            
        }

        /// <summary>
        /// Finds the enemy by reference. If it isn't in the list, as with the two-player
        /// placeholder, the previous index is used. For example, Jimmy Lee at index 3 returns Billy
        /// Wild and saves 4.
        /// </summary>
        public Enemy GetNextEnemy(Enemy enemy)
        {

            for (int i=0; i < enemies.Count; i++)
            {
                if(enemy == enemies[i])
                {
                    currentEnemyNumber = i;
                    break;
                }
            }

            // Advances and saves the menu position. On the last enemy (index 9) it stays there.
            if (currentEnemyNumber < enemies.Count - 1)
                currentEnemyNumber++;
            PlayerPrefs.SetInt("currentEnemyNumber", currentEnemyNumber);

            return enemies[currentEnemyNumber];
        }

        /// <summary>
        /// Compares by reference and returns -1 when the enemy is absent; Bob Rusty gives 2.
        /// </summary>
        public int GetEnemyNumber(Enemy e)
        {
            foreach(Enemy en in enemies)
            {
                if (e == en)
                {
                    return enemies.IndexOf(en);
                }
                
            }

            return -1;

        }

        public void RefreshEnemies()
        {


        }


    }
    

}
