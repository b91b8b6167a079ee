/*
 * Fills one enemy card in the menu: the name, the speed formatted to three decimals, the star row
 * through ChildStarManager, and a button label showing whether the enemy is unlocked. The card
 * keeps its Enemy and an unlocked flag. OnEnable and Unlock refresh both. ChallengeHim starts a
 * single-mode game with the stored enemy only when that enemy is unlocked. The button label is
 * found through a direct child named "Button".
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Vision.Gameplay;
using Random = UnityEngine.Random;

namespace Vision.Menu
{
    public class EnemyStats : MonoBehaviour
    {
        public Text NameText;
        public Text SpeedText;
        public int currentStars = 0;
        public Enemy _enemy;
        public ChildStarManager stars;

        private bool unlocked;

        public void SetEnemyStats(string name, float speed, int starCount)
        {
            // The name is displayed in lower case. Speed 1.5 shows as "1.500".
            NameText.text = name.ToLower();
            SpeedText.text = speed.ToString("0.000");
            stars.SetChildNumber(starCount);
            // This overload builds a new Enemy and reads whether it is unlocked, as the Enemy
            // overload does.
            _enemy = new Enemy(name, speed);
            // The star row shows the starCount argument, but currentStars comes from the new
            // Enemy.
            currentStars = _enemy.GetStars();
            unlocked = _enemy.IsUnlocked();
        }

        public void SetEnemyStats(Enemy enemy)
        {
            NameText.text = enemy.name.ToLower();
            SpeedText.text = enemy.speed.ToString("0.000");
            stars.SetChildNumber(enemy.GetStars());
            currentStars = enemy.GetStars();
            _enemy = enemy;
            unlocked = enemy.IsUnlocked();
            // Needs a direct child named "Button". transform.Find returns null otherwise, and
            // reading .gameObject then throws.
            GameObject b = transform.Find("Button").gameObject;
            Text challengeTxt = b.GetComponentInChildren<Text>();
            challengeTxt.text = unlocked ? "Challenge him!" : "Locked";
        }

        public void setStars(int starsNum)
        {
            stars.SetChildNumber(starsNum);
        }

        public void ChallengeHim()
        {
            AudioManager am = FindObjectOfType<AudioManager>();
            am.PlayOneShot(am.btnClip);
            // The click sound always plays. Only unlocked cards start a match and pause the
            // background music.
            if (unlocked)
            {
                GameManager gameManager = FindObjectOfType<GameManager>();
                gameManager.SelectSingleMode(_enemy);
                am.StopBKGMusic();
            }
        }

        private void OnEnable()
        {
            // On the first enable before any enemy is set, the label falls back to the default
            // value of unlocked, which is false.
            if (_enemy != null)
            {
                stars.SetChildNumber(_enemy.GetStars());
                SetEnemyStats(_enemy);
            }

            GameObject b = transform.Find("Button").gameObject;
            Text challengeTxt = b.GetComponentInChildren<Text>();
            challengeTxt.text = unlocked ? "Challenge him!" : "Locked";
        }

        public void Unlock()
        {
            // Re-reads the stored enemy's unlocked state and relabels the button, so an enemy must
            // be assigned first.
            unlocked = _enemy.IsUnlocked();
            GameObject b = transform.Find("Button").gameObject;
            Text challengeTxt = b.GetComponentInChildren<Text>();
            challengeTxt.text = unlocked ? "Challenge him!" : "Locked";
            print(NameText.text + " is " + (unlocked ? "Challenge him!" : "Locked"));
        }

        public bool IsUnlocked()
        {
            // Returns false for a card that has no enemy yet.
            return _enemy != null && _enemy.IsUnlocked();
        }
    }
}
