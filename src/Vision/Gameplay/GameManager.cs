/*
 * Runs a quick-draw duel between player 1 and either a computer enemy or a second player.
 * SelectSingleMode or SelectTwoMode resets the shared round flags; BeginDuel, BeginNextRound or
 * both ready buttons then start BeginCountDown, which sets gameStarted before "Ready" and
 * gameBegan at "BAM!". TouchManager's static events reach OnPlayer1Tapped and OnPlayer2Tapped, and
 * in single mode EnemyFire shoots after the enemy's delay; a tap before BAM is an early shot, and
 * a shot after it goes to SomebodyShot. SomebodyShot scores the round and either offers the next
 * round or calls DuelEnded, which shows results and, after a single-player win, saves stars and
 * unlocks the next enemy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Vision.Menu;
using Random = UnityEngine.Random;

namespace Vision.Gameplay
{
    public class GameManager : MonoBehaviour
    {
        public Image background;
        public Sprite[] backImages;
        
        
        
        public Image P1ShotBanner;
        public Image P2ShotBanner;
        public Sprite[] bannerImages;

        public Transform Player1Transform;
        public Transform Player2Transform;

        private LevelManager levelManager;
        private AudioManager audioManager;

        private FSAdManager adManager;

        private GPGManager gManager;

        public GameMode mode;

        private int touchCounter;



        /// <summary>
        /// Each shot appends its reaction time in seconds, or 0 for an early shot; SomebodyShot
        /// reads Last() as the time of the hit just taken.
        /// </summary>
        private List<float> player1ShotTime = new List<float>();
        private List<float> player2ShotTime = new List<float>();
        /// <summary>
        /// Gets one entry for each countdown that reaches BAM.
        /// </summary>
        private List<float> startTime = new List<float>();

        /// <summary>
        /// Realtime stamp of BAM. realtimeSinceStartup ignores Time.timeScale, so a pause after BAM
        /// still counts toward a reaction time.
        /// </summary>
        private float gameBeginTime;
        /// <summary>
        /// Index 0 is player 1 and index 1 is player 2: seconds from BAM to the shot, reset to 0 at
        /// the start of each round.
        /// </summary>
        private float[] shotTime;

        /// <summary>
        /// True from BAM until the next reset; shots taken while it is false count as early.
        /// </summary>
        private bool gameBegan;
        private bool gameEnded;
        /// <summary>
        /// True from the end of the first intro gap until the round is decided; taps are ignored
        /// while it is false.
        /// </summary>
        private bool gameStarted;
        /// <summary>
        /// Set once a hit or a draw decides the round, so later taps and the enemy's shot are
        /// ignored.
        /// </summary>
        private bool somebodyShot;

        /// <summary>
        /// Each side fires once per round; these flags block a second tap.
        /// </summary>
        public bool player1Shot = false;
        public bool player2Shot = false;

        private bool player1Missed;
        private bool player2Missed;

        /// <summary>
        /// Copies of PlayerStats.TotalShots, taken after each hit and used to decide whether the
        /// duel has ended.
        /// </summary>
        private int player1TotalShots;
        private int player2TotalShots;

        private bool playerOneReady;
        private bool playerTwoReady;

        public Animator player1Animator;
        public Animator player2Animator;

        public bool isTwoPlayer;
        public bool isFiveShot;

        public GameObject duelEndedPanel;
        public Text player1LabelText;
        public Text player2LabelText;
        public Text player1RoundsText;
        public Text player2RoundsText;
        public Text player1ASpeedText;
        public Text player2ASpeedText;
        public Text WhoWonText;
        public Text countdownText;

        public GameObject gameUI;
        public GameObject mainUI;
        public GameObject pauseUI;
        public GameObject startBTN;
        public GameObject nextEnemyBTN;
        public GameObject pauseBTN;
        public GameObject nextBTN;
        public GameObject readyOneBtn;
        public GameObject readyTwoBtn;

        public PlayerStats player1;
        public PlayerStats player2;
        private Enemy currentEnemy;

        public float introGapTime = 0.5f;


        private void Start()
        {
            float yValue;

            // Picks the players' y position from the screen aspect ratio. Wider screens get a less
            // negative value, for example 16:9 (about 1.78) gives -278, except 16:10 (1.6), -378.
            if (Camera.main.aspect > 2)
            {
                yValue = -230;
            }
            else if (Camera.main.aspect == 2)
            {
                yValue = -239;
            }
            else if (Camera.main.aspect >= 1.7)
            {
                yValue = -278;
            } else if (Camera.main.aspect == 1.6f)
            {
                yValue = -378;
            } else if (Camera.main.aspect >= 1.5)
            {
                yValue = -344;
            }
            else
            {
                yValue = -399;
            }

            print("Y Position: " + yValue);

            // Each of these is used without a null check, so all four components must sit on this
            // GameObject.
            audioManager = GetComponent<AudioManager>();
            levelManager = GetComponent<LevelManager>();
            adManager = GetComponent<FSAdManager>();
            gManager = GetComponent<GPGManager>();

            audioManager.PlayBKGMusic();

            P1ShotBanner.gameObject.SetActive(false);
            P2ShotBanner.gameObject.SetActive(false);

            // Allocated here because BeginDuel and the tap handlers write into it.
            shotTime = new float[2];
            shotTime[0] = 0;
            shotTime[1] = 0;

            player1Shot = false;
            player2Shot = false;
            gameStarted = false;
            gameBegan = false;
            gameEnded = false;

            startBTN.SetActive(false);
            nextBTN.SetActive(false);
            readyOneBtn.SetActive(false);
            readyTwoBtn.SetActive(false);

            playerOneReady = false;
            playerTwoReady = false;

            print(Camera.main.aspect);

            // Assigning a Vector2 sets z to 0; only the y value comes from the aspect check.
            Player1Transform.localPosition =
                new Vector2(Player1Transform.localPosition.x, yValue);
            Player2Transform.localPosition =
                new Vector2(Player2Transform.localPosition.x, yValue);


        }

        /// <summary>
        /// Euclid's algorithm. GCD(1920, 1080) goes through the remainders 840, 240 and 120, then
        /// returns 120 when the remainder reaches 0.
        /// </summary>
        private static int GCD(int a, int b)
        {
            while (true)
            {
                if (b == 0)
                    return a;
                var a1 = a;
                a = b;
                b = a1 % b;
            }
        }

        /// <summary>
        /// Sets up a five-round duel against enemy. Player 2's panel shows the enemy's name in
        /// lower case, and the start button waits for BeginDuel.
        /// </summary>
        public void SelectSingleMode(Enemy enemy)
        {
            
            pauseUI.SetActive(false);
            startBTN.SetActive(true);
            nextBTN.SetActive(false);
            mode = GameMode.SinglePlayer;
            gameUI.SetActive(true);
            player2.SetUser(enemy.name.ToLower(), 5);
            player1.SetUser("Player 1", 5);
            isFiveShot = true;
            isTwoPlayer = false;
            currentEnemy = enemy;
            startBTN.GetComponentInChildren<TextMeshProUGUI>().text = "Ready?";
            player1Shot = false;
            player2Shot = false;
            gameStarted = false;
            gameBegan = false;
            gameEnded = false;

            // The stored counter is read as -1 when absent, so the first call shows backImages[0].
            // With three sprites, the fourth call wraps back to index 0.
            var i = PlayerPrefs.GetInt("back", -1);
            i += 1;
            PlayerPrefs.SetInt("back", i);
            this.background.sprite = this.backImages[i % this.backImages.Length];
            // A sprite whose name ends in "N" switches both panels to the night text colours.
            player1.SetTextColor(this.background.sprite.name.EndsWith("N"));
            player2.SetTextColor(this.background.sprite.name.EndsWith("N"));
            P1ShotBanner.gameObject.SetActive(false);
            P2ShotBanner.gameObject.SetActive(false);
            playerOneReady = false;
            playerTwoReady = false;
        }

        /// <summary>
        /// A shots value of 5 gives the five-round mode. Any other value gives the one-shot mode
        /// but still sets that many marker slots.
        /// </summary>
        public void SelectTwoMode(int shots)
        {
            var i = PlayerPrefs.GetInt("back", -1);
            i += 1;
            PlayerPrefs.SetInt("back",i);
            this.background.sprite = this.backImages[i%backImages.Length];
            player1.SetTextColor(this.background.sprite.name.EndsWith("N"));
            player2.SetTextColor(this.background.sprite.name.EndsWith("N"));

            pauseUI.SetActive(false);
            mode = shots == 5 ? GameMode.TwoPlayerFiveShots : GameMode.TwoPlayerOneShot;
            gameUI.SetActive(true);
            player1.SetUser("Player 1", shots);
            player2.SetUser("Player 2", shots);
            isFiveShot = shots == 5;
            isTwoPlayer = true;
            // Placeholder enemy; its constructor still reads and writes the "Player 2 stars" and
            // "Player 2 unlocked" PlayerPrefs keys.
            currentEnemy = new Enemy("Player 2", 5);
            // In two-player mode the countdown waits for both ready buttons instead of the start
            // button.
            readyOneBtn.SetActive(true);
            readyTwoBtn.SetActive(true);
            nextBTN.SetActive(false);
            countdownText.text = string.Empty;
            P1ShotBanner.gameObject.SetActive(false);
            P2ShotBanner.gameObject.SetActive(false);
            player1Shot = false;
            player2Shot = false;
            somebodyShot = false;
            gameStarted = false;
            gameBegan = false;
            gameEnded = false;
            playerOneReady = false;
            playerTwoReady = false;
        }

        /// <summary>
        /// Time.timeScale 0 freezes the WaitForSeconds steps of a running countdown. Disabling
        /// TouchManager removes its gesture handler, so taps are ignored until ResumeGame.
        /// </summary>
        public void PauseGame()
        {
            pauseBTN.SetActive(false);
            GetComponent<TouchManager>().enabled = false;
            Time.timeScale = 0f;
            pauseUI.SetActive(true);
        }

        /// <summary>
        /// Re-running the mode setup resets flags, panels and markers for the same opponent or shot
        /// count.
        /// </summary>
        public void RestartGame()
        {
            switch (mode)
            {
                case GameMode.SinglePlayer:
                    SelectSingleMode(currentEnemy);
                    break;
                case GameMode.TwoPlayerFiveShots:
                    SelectTwoMode(5);
                    break;
                case GameMode.TwoPlayerOneShot:
                    SelectTwoMode(1);
                    break;
            }

            P1ShotBanner.gameObject.SetActive(false);
            P2ShotBanner.gameObject.SetActive(false);
            playerOneReady = false;
            playerTwoReady = false;
            // Cancels a countdown or enemy shot still in progress so it can't fire into the new
            // duel.
            StopAllCoroutines();
            countdownText.text = string.Empty;
            GetComponent<TouchManager>().enabled = true;
            // Needed because a restart can come from the pause menu, where timeScale is 0.
            Time.timeScale = 1f;
            pauseUI.SetActive(false);
        }

        public void ResumeGame()
        {
            pauseBTN.SetActive(true);
            GetComponent<TouchManager>().enabled = true;
            Time.timeScale = 1f;
            pauseUI.SetActive(false);
        }

        /// <summary>
        /// Returns to the menu from any state: it stops coroutines and touch input and undoes a
        /// pause.
        /// </summary>
        public void MainMenu()
        {
            player1Shot = false;
            player2Shot = false;
            somebodyShot = false;
            playerOneReady = false;
            playerTwoReady = false;
            P1ShotBanner.gameObject.SetActive(false);
            P2ShotBanner.gameObject.SetActive(false);
            audioManager.PlayBKGMusic();
            StopAllCoroutines();
            GetComponent<TouchManager>().enabled = false;
            Time.timeScale = 1f;
            pauseBTN.SetActive(false);
            pauseUI.SetActive(false);
            gameUI.SetActive(false);
            mainUI.SetActive(true);
        }

        /// <summary>
        /// Starts the first round from the start button, which only SelectSingleMode shows.
        /// </summary>
        public void BeginDuel()
        {
            
            P1ShotBanner.gameObject.SetActive(false);
            P2ShotBanner.gameObject.SetActive(false);
            startBTN.SetActive(false);

            pauseBTN.SetActive(true);
            shotTime[0] = 0;
            shotTime[1] = 0;
            player1Shot = false;
            player2Shot = false;
            gameStarted = false;
            gameBegan = false;
            countdownText.text = string.Empty;
            somebodyShot = false;
            StartCoroutine(BeginCountDown());
            
        }

        /// <summary>
        /// Single mode counts down at once; two-player mode hides pause and waits for both ready
        /// buttons again.
        /// </summary>
        public void BeginNextRound()
        {
            nextBTN.SetActive(false);
            P1ShotBanner.gameObject.SetActive(false);
            P2ShotBanner.gameObject.SetActive(false);

            shotTime[0] = 0;
            shotTime[1] = 0;
            player1Shot = false;
            player2Shot = false;
            gameStarted = false;
            gameBegan = false;
            countdownText.text = string.Empty;
            somebodyShot = false;
            if (mode == GameMode.SinglePlayer)
            {
                StartCoroutine(BeginCountDown());
            }
            else
            {
                pauseBTN.SetActive(false);
                readyOneBtn.SetActive(true);
                readyTwoBtn.SetActive(true);
                countdownText.text = string.Empty;
                player1Shot = false;
                player2Shot = false;
                gameStarted = false;
                gameBegan = false;
                gameEnded = false;
                playerOneReady = false;
                playerTwoReady = false;
            }
            
        }

        public void NextEnemy()
        {
            // GetNextEnemy also advances and saves the menu index; on the last enemy it returns
            // the same enemy.
            SelectSingleMode(levelManager.GetNextEnemy(currentEnemy));
        }


        /// <summary>
        /// Whichever player presses second starts the countdown, and each button hides after its
        /// press.
        /// </summary>
        public void ReadyPlayerOne()
        {
            playerOneReady = true;
            readyOneBtn.SetActive(false);
            if (playerOneReady && playerTwoReady)
            {
                StartCoroutine(BeginCountDown());
            }
        }

        public void ReadyPlayerTwo()
        {
            playerTwoReady = true;
            readyTwoBtn.SetActive(false);
            if (playerOneReady && playerTwoReady)
            {
                StartCoroutine(BeginCountDown());
            }
        }

        
        /// <summary>
        /// whoWon is 1 for player 1; any other value means player 2.
        /// </summary>
        private void DuelEnded(int whoWon)
        {
            // An interstitial ad is requested at every duel end.
            adManager.ShowInterstitialAd();
            countdownText.text = string.Empty;
            pauseBTN.SetActive(false);
            WhoWonText.text = whoWon == 1 ? player1.name+" Won!" : player2.name+" Won!";
            player1LabelText.text = player1.name;
            player2LabelText.text = player2.name;
            // Both totals are rounds won, as counted by PlayerStats.
            player1RoundsText.text = player1.TotalShots().ToString();
            player2RoundsText.text = player2.TotalShots().ToString();
            player1Shot = false;
            player2Shot = false;
            somebodyShot = false;
            playerOneReady = false;
            playerTwoReady = false;

            

            duelEndedPanel.SetActive(true);

            // Stars, achievements and unlocks apply only when the player beats a computer enemy.
            if (mode == GameMode.SinglePlayer)
            {
                bool playerWon = whoWon == 1;

                nextEnemyBTN.SetActive(playerWon);
                if (playerWon)
                {
                    // Stars follow the rounds the enemy took: 5–0 gives 3, 5–2 gives 2 and 5–4
                    // gives 1. SetStars keeps any higher rating already saved.
                    switch (player2.TotalShots())
                    {
                        case 0:

                            currentEnemy.SetStars(3);
                            break;
                        case 1:
                        case 2:
                        case 3:
                            currentEnemy.SetStars(2);
                            break;
                        case 4:
                        case 5:
                            currentEnemy.SetStars(1);
                            break;
                    }

                    audioManager.PlayOneShot(audioManager.finalWin);
                    // The enemies are unlocked by defeating them.
                    levelManager.GetNextEnemy(currentEnemy).Unlock();
                    string s = "";
                    // The achievement id is the enemy's 1-based position as text, so index 4 gives
                    // "5".
                    switch (levelManager.GetEnemyNumber(currentEnemy))
                    {
                        case 0:
                            s = "1";
                            break;
                        case 1:
                            s = "2";
                            break;
                        case 2:
                            s = "3";
                            break;
                        case 3:
                            s = "4";
                            break;
                        case 4:
                            s = "5";
                            break;
                        case 5:
                            s = "6";
                            break;
                        case 6:
                            s = "7";
                            break;
                        case 7:
                            s = "8";
                            break;
                        case 8:
                            s = "9";
                            break;
                        case 9:
                            s = "10";
                            break;
                        default:
                            break;
                    }
                    gManager.UnlockAchievement(s);
                }
                
            }

            else
            {
                nextEnemyBTN.SetActive(false);
            }
            gameStarted = false;
        }

        /// <summary>
        /// Runs Ready, Set and BAM. With 1-second clips the waits are 0.5 + 2 + 0.5 + 2 seconds
        /// plus a random 0.2 to 4 seconds, so BAM comes 5.2 to 9 seconds after the call, stretched
        /// while timeScale is 0.
        /// </summary>
        private IEnumerator BeginCountDown()
        {
            pauseBTN.SetActive(true);
            // Re-enables input, which PauseGame or MainMenu may have turned off.
            GetComponent<TouchManager>().enabled = true;
            countdownText.text = string.Empty;
            yield return new WaitForSeconds(introGapTime);
            // Taps are accepted from here, so any tap before BAM is an early shot.
            gameStarted = true;
            countdownText.text = "Ready";
            audioManager.PlayOneShot(audioManager.readyClip);
            yield return new WaitForSeconds(audioManager.readyClip.length + 1);
            countdownText.text = string.Empty;
            yield return new WaitForSeconds(introGapTime);
            countdownText.text = "Set";
            audioManager.PlayOneShot(audioManager.setClip);
            yield return new WaitForSeconds(audioManager.setClip.length + 1);
            countdownText.text = string.Empty;
            // Float Random.Range includes both ends.
            var waitTime = Random.Range(0.2f, 4f);
            yield return new WaitForSeconds(waitTime);
            audioManager.PlayOneShot(audioManager.bamClip);
            countdownText.text = "BAM!";
            // All reaction times are measured from this realtime stamp.
            gameBeginTime = Time.realtimeSinceStartup;
            startTime.Add(gameBeginTime);
            gameBegan = true;
            // Only the computer enemy fires on its own; in two-player mode player 2 taps.
            if (!isTwoPlayer)
            {
                StartCoroutine(EnemyFire());
            }


        }

        /// <summary>
        /// Waits a random delay between the enemy's speed and 0.05 seconds more, for example 0.35
        /// to 0.40 s for the first enemy. It then shoots unless the round is already decided.
        /// </summary>
        private IEnumerator EnemyFire()
        {
            if (!isTwoPlayer)
            {
                var eSpeed = Random.Range(currentEnemy.speed, currentEnemy.speed + 0.05f);
                yield return new WaitForSeconds(eSpeed);
                // The time is recorded even when the shot is then ignored.
                shotTime[1] = Time.realtimeSinceStartup - gameBeginTime;
                player2ShotTime.Add(shotTime[1]);
                if (!somebodyShot && !player2Shot && gameStarted)
                {
                    audioManager.PlayOneShot(audioManager.winShot);
                    // somebodyShot is set before SomebodyShot runs; player2Shot is set only
                    // afterwards.
                    somebodyShot = true;
                    player2Animator.Play("Player2Fire", -1, 0f);
                    SomebodyShot(2);
                    player2Shot = true;
                }
            }
        }

        /// <summary>
        /// Handles player 1's tap: one shot per round, which counts as a hit after BAM and as an
        /// early shot before it.
        /// </summary>
        private void OnPlayer1Tapped()
        {
            if (gameStarted == true && !player1Shot && !somebodyShot)
            {
                player1Shot = true;
                player1Animator.Play("Player1Fire", -1, 0f);
                // After BAM the first shot wins the round; a tap 0.253 s after BAM is reported as
                // 253.
                if (gameBegan)
                {
                    audioManager.PlayOneShot(audioManager.winShot);
                    shotTime[0] = Time.realtimeSinceStartup - gameBeginTime;
                    // Reported in milliseconds, the unit of a time leaderboard.
                    gManager.ReportTimeScore((long) (shotTime[0] * 1000));
                    player1ShotTime.Add(shotTime[0]);
                    SomebodyShot(1);
                }

                else
                {
                    // An early shot records 0 and leaves player1Shot set, so player 1 can't shoot
                    // again this round while the opponent still can after BAM.
                    shotTime[0] = 0;
                    player1ShotTime.Add(shotTime[0]);
                    audioManager.PlayOneShot(audioManager.missedShotClip);
                    // When both sides have fired early, nobody can hit, so the round is a draw.
                    if (player1Shot && player2Shot)
                    {
                        DuelDraw();
                    }
                }
            }
        }

        private void OnPlayer2Tapped()
        {
            // Player 2 taps count only in two-player mode.
            if (isTwoPlayer)
            {
                if (gameStarted && !player2Shot && !somebodyShot)
                {
                    player2Shot = true;
                    if (gameBegan)
                    {
                        audioManager.PlayOneShot(audioManager.winShot);
                        shotTime[1] = Time.realtimeSinceStartup - gameBeginTime;
                        gManager.ReportTimeScore((long) (shotTime[1] * 1000));
                        player2ShotTime.Add(shotTime[1]);
                        SomebodyShot(2);
                    }
                    else
                    {
                        shotTime[1] = 0;
                        player2ShotTime.Add(shotTime[1]);
                        audioManager.PlayOneShot(audioManager.missedShotClip);
                        if (player1Shot && player2Shot)
                        {
                            DuelDraw();
                        }
                    }

                    // The fire animation plays for hits and early shots alike.
                    player2Animator.Play("Player2Fire", -1, 0f);
                }
            }
        }

        /// <summary>
        /// Stops the countdown and any enemy shot, blocks further taps and offers the next round
        /// without scoring either side.
        /// </summary>
        private void DuelDraw()
        {
            StopAllCoroutines();
            countdownText.text = "Draw";
            somebodyShot = true;
            nextBTN.SetActive(true);
            gameStarted = false;
        }

        private void SomebodyShot(int playerNumber)
        {
            // Early shots never call this, and the check keeps any call before BAM from scoring.
            if (gameBegan)
            {
                // The banner appears over the side that was hit, so a hit by player 1 shows
                // P2ShotBanner.
                if (playerNumber == 1)
                {
                    // The upper bound is exclusive, so every banner sprite can be picked.
                    P2ShotBanner.sprite = bannerImages[Random.Range(0, bannerImages.Length)];
                    P2ShotBanner.gameObject.SetActive(true);
                }
                else
                {
                    P1ShotBanner.sprite = bannerImages[Random.Range(0, bannerImages.Length)];
                    P1ShotBanner.gameObject.SetActive(true);
                }
                


                // In single mode the sound tells a win from a loss; in two-player mode every hit
                // plays the win clip.
                if (mode == GameMode.SinglePlayer)
                {
                    audioManager.PlayOneShot(playerNumber == 1 ? audioManager.winClip : audioManager.loseClip);
                }

                else
                {
                    audioManager.PlayOneShot(audioManager.winClip);
                }
                
                somebodyShot = true;
                gameStarted = false;

                // Adds the hit and its reaction time to the winner's markers.
                if (playerNumber == 1)
                {
                    StopCoroutine(EnemyFire());
                    player1.ShotSuccessful(player1ShotTime.Last());
                }

                else
                {
                    player2.ShotSuccessful(player2ShotTime.Last());
                }

                player1TotalShots = player1.TotalShots();
                player2TotalShots = player2.TotalShots();

                // One-shot mode ends the duel on the first hit.
                if (!isFiveShot)
                {
                    countdownText.text = (playerNumber == 1 ? player1.name : player2.name) + " won the duel";
                    DuelEnded(playerNumber);
                }

                else if ((player1TotalShots == 5) || (player2TotalShots == 5))
                {
                    //the game is over
                    int whoWon = player1TotalShots > player2TotalShots ? 1 : 2;
                    // The side that reached 5 has the higher total, so 5–3 gives player 1.
                    countdownText.text = (whoWon == 1 ? player1.name : player2.name) + " won the duel";
                    DuelEnded(whoWon);
                    gameStarted = false;
                }
                else
                {
                    countdownText.text = (playerNumber == 1 ? player1.name : player2.name) + " won the round";
                    nextBTN.SetActive(true);
                    gameStarted = false;
                    // While either total is 3, each round end has a 25 in 100 chance of an ad.
                    // RandomRange(0, 100) yields 0 to 99, and 25 of those values are multiples of
                    // 4.
                    if (player1TotalShots == 3 || player2TotalShots == 3)
                    {
                        int rand = UnityEngine.Random.RandomRange(0, 100);
                        if (rand % 4 == 0)
                        {
                             adManager.ShowInterstitialAd();
                        }
                       
                    }
                    
                }
            }
        }

        /// <summary>
        /// The events are static and hold this instance's methods, so the handlers are removed on
        /// disable and destroy to stop calls into an inactive manager.
        /// </summary>
        private void OnEnable()
        {
            TouchManager.Player1Tapped += OnPlayer1Tapped;
            TouchManager.Player2Tapped += OnPlayer2Tapped;
        }

        private void OnDisable()
        {
            TouchManager.Player1Tapped -= OnPlayer1Tapped;
            TouchManager.Player2Tapped -= OnPlayer2Tapped;
        }

        private void OnDestroy()
        {
            TouchManager.Player1Tapped -= OnPlayer1Tapped;
            TouchManager.Player2Tapped -= OnPlayer2Tapped;
        }
    }
}
