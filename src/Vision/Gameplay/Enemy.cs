/*
 * Keeps one opponent's name and reaction delay, and saves its stars and unlocked flag in
 * PlayerPrefs. The keys are the name plus " stars" or " unlocked", so two enemies with the same
 * name share progress. Changes also reach the attached EnemyStats view once setStats has been
 * called.
 */
using UnityEngine;
using Vision.Menu;

namespace Vision.Gameplay
{
    public class Enemy
    {

        public int stars;

        private bool unlocked;

        private EnemyStats stats;

        public Enemy(string name, float speed)
        {
            this.name = name;
            this.speed = speed;
            // This rewrites the saved rating unchanged, or 0 if none is saved, because equal
            // values pass the check in SetStars; stats is still null here, so no view is updated.
            SetStars(GetStars());
            unlocked = IsUnlocked();
           
        }

        public string name { get; set; }

        public float speed { get; set; }

        public void setStats(EnemyStats stats)
        {
            this.stats = stats;
        }

        public EnemyStats getStats()
        {
            return stats;
        }

        public void SetStars(int s)
        {

            int prevS = GetStars();

            // Ratings only rise: with 3 saved, SetStars(1) changes nothing.
            if (prevS <= s)
            {
                stars = s;
                PlayerPrefs.SetInt(name + " stars", s);
                if (stats != null)
                {
                    stats.setStars(s);
                }
            }

        }

        public int GetStars()
        {

            stars = PlayerPrefs.HasKey(name + " stars") ? PlayerPrefs.GetInt(name + " stars") : 0;

            return this.stars;
        }

        public void Unlock()
        {
            unlocked = true;
            PlayerPrefs.SetInt(name + " unlocked", 1);
            if (stats != null)
            {
                stats.Unlock();
            }
        }

        public bool IsUnlocked()
        {
            if (PlayerPrefs.HasKey(name + " unlocked"))
            {
                this.unlocked = PlayerPrefs.GetInt(name + " unlocked") == 1;
                return unlocked;
            }

            unlocked = false;
            PlayerPrefs.SetInt(name + " unlocked", 0);
            return unlocked;

        }
    }
}
