/*
 * Drives one player's panel: the name, the last reaction time and a row of round markers. SetUser
 * resets the win count and hides markers beyond the round limit. ShotSuccessful adds a win and
 * recolours the row, and TotalShots returns the win count GameManager uses to end a duel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Vision.Gameplay
{
    public class PlayerStats : MonoBehaviour
    {
        public Text nameText;
        public Text speedText;
        public string name;

        public Transform shotsTransform;

        public Color textDayColor;
        public Color textNightColor;
        public Color successColor;
        public Color emptyColor;
        public Color transparentColor;

        private int shotCount;
        private int maxHits;

        

        public void SetUser(string name, int maxHits)
        {
            this.name = name;
            speedText.text = string.Empty;
            nameText.text = this.name;
            this.maxHits = maxHits;
            shotCount = 0;
            SetMaxHits(maxHits);
        }

        public void ShotSuccessful(float speed)
        {
            // Shows three decimals, so 0.2531 appears as "speed: 0.253".
            speedText.text = "speed: " + speed.ToString("0.000");
            shotCount++;
            // Markers are the Image components under shotsTransform in hierarchy order; the first
            // shotCount of them get successColor. With maxHits 1 and five images, images 1 to 4
            // turn transparent.
            Image[] images = shotsTransform.GetComponentsInChildren<Image>();
            for (int i = 0; i < images.Length; i++)
            {
                images[i].color = i < shotCount ? successColor : emptyColor;
                if (i >= maxHits)
                {
                    images[i].color = transparentColor;
                }
            }
        }

        private void SetMaxHits(int maxHits)
        {
            Image[] images = shotsTransform.GetComponentsInChildren<Image>();
            for (int i = 0; i < images.Length; i++)
            {
                images[i].color = i < shotCount ? successColor : emptyColor;
                if (i >= maxHits)
                {
                    images[i].color = transparentColor;
                }
            }
        }

        /// <summary>
        /// night comes from the background sprite name in GameManager.
        /// </summary>
        public void SetTextColor(bool night)
        {
            if (night)
            {
                nameText.color = textNightColor;
                speedText.color = textNightColor;
            }
            else
            {
                nameText.color = textDayColor;
                speedText.color = textDayColor;
            }
        }

        public int TotalShots()
        {
            return this.shotCount;
        }
    }
}
