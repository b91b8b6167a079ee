// The engine's part: builds the scene that the game's scene file would hold, wired as the Inspector would wire it.
using DG.Tweening;
using SimpleUI.ScrollExtensions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Vision.Gameplay;
using Vision.Menu;

public static class Scene
{
    /// <summary>Builds a fresh scene, loads it and runs its first frames.</summary>
    public static void Build()
    {
        Engine.Reset();
        // Set after the reset, before anything reads them; 1920 over 1080 gives a camera aspect of
        // about 1.78.
        Screen.width = 1920;
        Screen.height = 1080;
        // Tagged as Unity's Camera.main expects.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();

        // Every manager shares the one Game object, so `press Game METHOD` searches all of them,
        // and a method name that two of them share reaches only the first one that matches.
        GameObject game = new GameObject("Game");
        AudioManager audio = game.AddComponent<AudioManager>();
        GameManager gameManager = game.AddComponent<GameManager>();
        LevelManager levelManager = game.AddComponent<LevelManager>();
        game.AddComponent<FSAdManager>().bannerPosition = EasyMobile.BannerAdPosition.Bottom;
        IAManager iaManager = game.AddComponent<IAManager>();
        GPGManager gpgManager = game.AddComponent<GPGManager>();
        game.AddComponent<TouchManager>();

        // The music source is a child object named Music and is started here, so it is already
        // playing when the scene loads.
        audio.bkgSource = Child<AudioSource>("Music", game);
        audio.bkgSource.Play();
        // Clip lengths are in simulated seconds; no audio data is loaded, so only the name and
        // length exist.
        audio.bkgClip = Clip("Music", 90f);
        audio.winClip = Clip("Win", 1f);
        audio.loseClip = Clip("Lose", 1f);
        audio.missedShotClip = Clip("Missed", 0.5f);
        audio.readyClip = Clip("Ready", 0.6f);
        audio.setClip = Clip("Set", 0.6f);
        audio.bamClip = Clip("Bam", 0.5f);
        audio.btnClip = Clip("Click", 0.2f);
        audio.finalWin = Clip("FinalWin", 2f);
        audio.winShot = Clip("Shot", 0.5f);

        GameObject menu = new GameObject("Menu");
        // Enemies carries the scroll controller and the move-to-first script, and its Content
        // child is handed to LevelManager as enemiesParent.
        GameObject enemies = Child("Enemies", menu);
        levelManager.scrollFocusController = enemies.AddComponent<ScrollFocusController>();
        enemies.AddComponent<ScrollRectMoveToFirst>();
        levelManager.enemiesParent = Child("Content", enemies).transform;
        // The card is built once as a template, not as a visible object.
        levelManager.enemyMenuPrefab = EnemyCard();
        iaManager.removeAdsBtn = MenuButton("RemoveAds", menu);
        gpgManager.userNameText = Child<Text>("UserName", menu);
        gpgManager.userImage = Child<Image>("UserImage", menu);
        gpgManager.defaultUserSprite = Art("Guest");
        MenuButton("GPGButton", menu).AddComponent<GPGButton>();
        // The panel starts at y -800 and is tweened towards y -400 over half a second when played.
        DOTweenAnimation gpgPanel = Child<DOTweenAnimation>("GPGPanel", menu);
        gpgPanel.transform.localPosition = new Vector3(0, -800, 0);
        gpgPanel.endValue = new Vector3(0, -400, 0);
        gpgPanel.duration = 0.5f;
        Child<GotoWeborApp>("Links", menu);
        // The scrollbar starts midway.
        Scrollbar scrollbar = Child<Scrollbar>("Scrollbar", menu);
        scrollbar.value = 0.5f;
        ScrollbarIncrementer up = MenuButton("Up", menu).AddComponent<ScrollbarIncrementer>();
        ScrollbarIncrementer down = MenuButton("Down", menu).AddComponent<ScrollbarIncrementer>();
        // Both incrementers drive the same scrollbar, and each holds the other's button.
        up.Target = down.Target = scrollbar;
        up.TheOtherButton = down.GetComponent<Button>();
        down.TheOtherButton = up.GetComponent<Button>();
        // Fully qualified because DG.Tweening, imported above, also declares a Tweener class.
        Vision.Menu.Tweener tweener = MenuButton("Tweener", menu).AddComponent<Vision.Menu.Tweener>();
        tweener.tweenerButton = tweener.GetComponent<Button>();
        tweener.target = Child("TweenTarget", menu).transform;
        tweener.target.localPosition = new Vector3(0, 800, 0);
        CloudMovement cloud = Child<CloudMovement>("Cloud", menu);
        // The cloud starts at x -1200 and moves towards x 1200.
        cloud.transform.localPosition = new Vector3(-1200, 400, 0);
        cloud.endXValue = 1200;

        GameObject ui = new GameObject("GameUI");
        // GameUI is deactivated at the end of setup while the menu stays active, so at first Find
        // reaches only menu objects.
        gameManager.gameUI = ui;
        gameManager.mainUI = menu;
        gameManager.background = Child<Image>("Background", ui);
        gameManager.backImages = new[] { Art("Desert"), Art("DesertN") };
        gameManager.P1ShotBanner = Child<Image>("P1ShotBanner", ui);
        gameManager.P2ShotBanner = Child<Image>("P2ShotBanner", ui);
        gameManager.bannerImages = new[] { Art("Bang"), Art("Pow") };
        // The two players stand on either side of the centre, at x -600 and x 600.
        gameManager.player1 = Player("Player1", ui, -600);
        gameManager.player2 = Player("Player2", ui, 600);
        gameManager.Player1Transform = gameManager.player1.transform;
        gameManager.Player2Transform = gameManager.player2.transform;
        gameManager.player1Animator = gameManager.player1.GetComponent<Animator>();
        gameManager.player2Animator = gameManager.player2.GetComponent<Animator>();
        gameManager.countdownText = Child<Text>("Countdown", ui);
        gameManager.startBTN = MenuButton("Start", ui);
        // The Start button's label is a TextMeshProUGUI, so waitfor and show see its text.
        Child<TextMeshProUGUI>("StartText", gameManager.startBTN);
        gameManager.nextBTN = MenuButton("Next", ui);
        gameManager.pauseBTN = MenuButton("Pause", ui);
        gameManager.readyOneBtn = MenuButton("ReadyOne", ui);
        gameManager.readyTwoBtn = MenuButton("ReadyTwo", ui);
        gameManager.nextEnemyBTN = MenuButton("NextEnemy", ui);
        GameObject duelEnded = Child("DuelEnded", ui);
        gameManager.duelEndedPanel = duelEnded;
        gameManager.WhoWonText = Child<Text>("WhoWon", duelEnded);
        gameManager.player1LabelText = Child<Text>("Player1Label", duelEnded);
        gameManager.player2LabelText = Child<Text>("Player2Label", duelEnded);
        gameManager.player1RoundsText = Child<Text>("Player1Rounds", duelEnded);
        gameManager.player2RoundsText = Child<Text>("Player2Rounds", duelEnded);
        gameManager.player1ASpeedText = Child<Text>("Player1ASpeed", duelEnded);
        gameManager.player2ASpeedText = Child<Text>("Player2ASpeed", duelEnded);
        // The duel panel and the pause menu start hidden, so their children can't be found until
        // each is shown.
        duelEnded.SetActive(false);
        gameManager.pauseUI = Child("PauseMenu", ui);
        gameManager.pauseUI.SetActive(false);
        // The default target of the tap command.
        Child<Image>("TouchArea", ui);
        ui.SetActive(false);

        // Loading comes only after every field is assigned, and the 0.1 second run lets the first
        // frames pass before any command is read.
        Engine.Load();
        Engine.Run(0.1f);
    }

    /// <summary>The active object of that name, or null.</summary>
    public static GameObject Find(string name)
    {
        // The first active match wins; names repeat, for instance Shot1 under both players, so
        // such a name reaches whichever of those objects comes first among active ones.
        return Engine.Objects().Find(go => go.name == name && go.activeInHierarchy);
    }

    private static GameObject EnemyCard()
    {
        GameObject card = new GameObject("EnemyCard");
        // Kept out of the scene as a prefab asset would be, with its own Name, Speed, Stars and
        // Button children.
        Engine.KeepOutOfScene(card);
        EnemyStats stats = card.AddComponent<EnemyStats>();
        card.AddComponent<DynamicScrollPoint>();
        stats.NameText = Child<Text>("Name", card);
        stats.SpeedText = Child<Text>("Speed", card);
        stats.stars = Child<ChildStarManager>("Stars", card);
        // Three stars at most, built from the empty and filled star templates below.
        stats.stars.maxChild = 3;
        stats.stars.emptyChild = Star("StarEmpty");
        stats.stars.filledChild = Star("StarFilled");
        Child<Text>("Label", MenuButton("Button", card));
        return card;
    }

    private static GameObject Star(string name)
    {
        GameObject star = new GameObject(name);
        Engine.KeepOutOfScene(star);
        star.AddComponent<Image>().sprite = Art(name);
        return star;
    }

    private static PlayerStats Player(string name, GameObject parent, float x)
    {
        GameObject player = Child(name, parent);
        player.transform.localPosition = new Vector3(x, 0, 0);
        player.AddComponent<Animator>();
        PlayerStats stats = player.AddComponent<PlayerStats>();
        stats.nameText = Child<Text>(name + "Name", player);
        stats.speedText = Child<Text>(name + "Speed", player);
        stats.shotsTransform = Child(name + "Shots", player).transform;
        // Five shot slots, Shot1 to Shot5, under the player's Shots child; the names are the same
        // for both players.
        for (int i = 1; i <= 5; i++)
            Child<Image>("Shot" + i, stats.shotsTransform.gameObject);
        // Text is black by day and white by night; the transparent colour has alpha 0.
        stats.textDayColor = new Color(0, 0, 0, 1);
        stats.textNightColor = new Color(1, 1, 1, 1);
        stats.successColor = new Color(1, 0.8f, 0, 1);
        stats.emptyColor = new Color(0.5f, 0.5f, 0.5f, 1);
        stats.transparentColor = new Color(0, 0, 0, 0);
        return stats;
    }

    private static GameObject MenuButton(string name, GameObject parent)
    {
        GameObject button = Child(name, parent);
        // Every button made here carries the Menu tag.
        button.tag = "Menu";
        button.AddComponent<Button>();
        return button;
    }

    private static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        // The child is active itself but counts as active in the hierarchy only while its parent
        // is.
        child.transform.SetParent(parent.transform);
        return child;
    }

    private static T Child<T>(string name, GameObject parent) where T : Component
    {
        return Child(name, parent).AddComponent<T>();
    }

    private static Sprite Art(string name)
    {
        // A sprite with a name and no texture; the name is what show prints.
        return new Sprite { name = name };
    }

    private static AudioClip Clip(string name, float length)
    {
        return new AudioClip { name = name, length = length };
    }
}
