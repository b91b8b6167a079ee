/*
 * Persistent singleton that handles game-service sign-in, score and achievement reporting, and the
 * player's name and picture in the menu. Awake shows any user who is already signed in, keeps the
 * first instance across scenes and destroys later ones. OnEnable initialises the service and
 * subscribes to the login events. On success, a coroutine waits for the avatar, turns it into a
 * sprite, saves it as a PNG under the persistent data path and shows it. On failure, a guest name
 * and the default sprite are used. The name, picture and sign-in flag are static, so they outlive
 * destroyed duplicates.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using EasyMobile;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

namespace Vision.Menu
{
    public class GPGManager : MonoBehaviour
    {
        public Text userNameText;
        public Image userImage;

        private bool open;
        public Sprite defaultUserSprite;
        /// <summary>
        /// Static so that an instance created in a later scene can restore the signed-in user
        /// through SetUser.
        /// </summary>
        private static bool isAuthenticated;

        public static string userName { get; private set; }
        public static Sprite userImageSprite { get; private set; }

        private const string PUBLISHER_NAME = "Obvolix Technologies Inc.";

        public static GPGManager Instance { get; private set; }

        private void Awake()
        {
            // Runs before the duplicate check, so even an instance about to be destroyed fills its
            // own name and image fields from the static state.
            SetUser();
            if (Instance != null)
            {
                // OnDestroy removes any login handlers this duplicate subscribed.
                Destroy(gameObject);
            }
            else
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
        }

        public virtual void GPGBButtonPressed(DOTweenAnimation tweenAnimation)
        {
            if (!open)
            {
                PlayForwardAnimation(tweenAnimation);
            }
            else
            {
                PlayBackwardAnimation(tweenAnimation);
            }
        }

        public void PlayForwardAnimation(DOTweenAnimation tweenAnimation)
        {
            tweenAnimation.DOPlayForward();
            open = true;
        }

        public void PlayBackwardAnimation(DOTweenAnimation tweenAnimation)
        {
            tweenAnimation.DOPlayBackwards();
            open = false;
        }

        public void ReportTimeScore(long score)
        {
            // Reports without checking sign-in, unlike ReportScore. It uses the same leaderboard
            // name that ShowLeaderboard opens.
            GameServiceManager.ReportScore(score, "Fastest Draw");
        }

        public void UnlockAchievement(string id)
        {
            print("Unlocked Achievement: " + id);
            GameServiceManager.UnlockAchievement(id, null);
        }

        public void ShowAchievements()
        {
            GameServiceManager.ShowAchievementsUI();
        }

        public void ShowLeaderboard()
        {
            GameServiceManager.ShowLeaderboardUI("Fastest Draw");
        }

        private void OnEnable()
        {
            // The service is initialised only once, even though every enabled instance reaches
            // this point.
            if (!GameServiceManager.IsInitialized())
            {
                GameServiceManager.Init();
            }

            GameServiceManager.UserLoginSucceeded += OnUserLoginSucceeded;
            GameServiceManager.UserLoginFailed += OnUserLoginFailed;
        }

        private void OnDisable()
        {
            GameServiceManager.UserLoginSucceeded -= OnUserLoginSucceeded;
            GameServiceManager.UserLoginFailed -= OnUserLoginFailed;
        }

        private void OnDestroy()
        {
            GameServiceManager.UserLoginSucceeded -= OnUserLoginSucceeded;
            GameServiceManager.UserLoginFailed -= OnUserLoginFailed;
        }

        void OnUserLoginSucceeded()
        {
            MobileNativeUI.ShowToast("Signed In");
            // Set before the avatar arrives, so a new instance may restore the name while
            // userImageSprite is still null.
            isAuthenticated = true;
            userName = GameServiceManager.LocalUser.userName;
            userNameText.text = userName;
            StartCoroutine(LoadImageFromNet());
            Debug.Log("User logged in successfully.");
        }

        private void SetUser()
        {
            if (isAuthenticated)
            {
                userNameText.text = userName;
                userImage.sprite = userImageSprite;
            }
        }

        void OnUserLoginFailed()
        {
            isAuthenticated = false;
            userName = "Guest";
            userImageSprite = defaultUserSprite;
            userNameText.text = userName;
            userImage.sprite = defaultUserSprite;
            MobileNativeUI.ShowToast("Login Failed!!!");
            Debug.Log("User login failed.");
        }

        public virtual void SignIn()
        {
        }

        public void ReportScore(int score, string leaderboardID)
        {
            // When the local user is not authenticated, the score is not sent.
            if (GameServiceManager.LocalUser.authenticated)
                GameServiceManager.ReportScore(score, leaderboardID);
        }

        void SaveTexture2D(Texture2D tex2D, string userName)
        {
            string PublisherDir = Application.persistentDataPath + "/" + PUBLISHER_NAME;
            // For a user named player1, the file ends up at
            // persistentDataPath/<publisher>/player1/player1.png, the same path LoadUserImage
            // checks.
            string userDir = Application.persistentDataPath + "/" + PUBLISHER_NAME + "/" + userName;
            if (!Directory.Exists(PublisherDir))
            {
                Directory.CreateDirectory(PublisherDir);
            }

            if (!Directory.Exists(userDir))
            {
                Directory.CreateDirectory(userDir);
            }

            WriteTex2DToFile(tex2D, userDir + "/" + userName + ".png");
        }

        void LoadUserImage()
        {
            string name = GameServiceManager.LocalUser.userName;
            string userDir = Application.persistentDataPath + "/" + PUBLISHER_NAME + "/" + name;
            string imagePath = userDir + "/" + name + ".png";
            // Uses the cached PNG when one exists for this name. Otherwise it waits for the
            // service's avatar.
            if (File.Exists(imagePath))
            {
                var tex2d = LoadTextureFromFile(imagePath);
                Sprite sprite = Tex2DToSprite(tex2d);
                userImage.sprite = sprite;
            }
            else
            {
                StartCoroutine(LoadImageFromNet());
            }
        }

        IEnumerator LoadImageFromNet()
        {
            // Polls once per frame until the service provides the avatar, and logs on every frame
            // it is still missing.
            while (GameServiceManager.LocalUser.image == null)
            {
                Debug.Log("IMAGE NOT FOUND");
                yield return null;
            }

            Texture2D userTexture = GameServiceManager.LocalUser.image;
            userImageSprite = Tex2DToSprite(userTexture);
            // Saved under the static userName, which OnUserLoginSucceeded sets before it starts
            // this coroutine.
            SaveTexture2D(userTexture, userName);
            this.userImage.sprite = userImageSprite;
            Debug.Log("Image Found");
            yield break;
        }

        void WriteTex2DToFile(Texture2D texture, string filePath)
        {
            File.WriteAllBytes(filePath, texture.EncodeToPNG());
        }

        Texture2D LoadTextureFromFile(string filename)
        {
            var bytes = File.ReadAllBytes(filename);
            // The 1x1 size is temporary: LoadImage resizes the texture to the decoded PNG.
            var tex2D = new Texture2D(1, 1);
            tex2D.LoadImage(bytes);
            return tex2D;
        }

        Sprite Tex2DToSprite(Texture2D tex2D)
        {
            // The rectangle size is read from Social.localUser.image, not from tex2D, so that
            // image must be present. The pivot is the centre, at 100 pixels per unit.
            return Sprite.Create(tex2D, new Rect(
                0, 0,
                Social.localUser.image.width,
                Social.localUser.image.height
            ), new Vector2(0.5f, 0.5f), 100.0f);
        }
    }
}
