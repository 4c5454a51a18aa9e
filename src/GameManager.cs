/*
 * Runs the title screen, the power-up shop, the statistics page, the end-of-game ad or rating
 * prompt and the player level, all drawn in immediate-mode GUI on a virtual 1280x800 canvas. Start
 * builds the XP threshold table, derives the level from the stored "xp", starts the logo fade and
 * sets up the shop's parallel arrays. Update raises the level after a game ends and starts the ad
 * coroutine when `initiateAdManager` is set. OnGUI picks panels from the static flags
 * `gameStarted`, `showShop`, `showStats`, `showRatingMessage` and `levelUp`, which other classes
 * also read or write. Coins, XP, power-up counts and stats live in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Static, so it keeps its value for the whole run; the menu shows only while it is false, and
    /// the corner buttons set it back to false.
    /// </summary>
    public static bool gameStarted = false;
    /// <summary>
    /// True for the 4.5 seconds `levelUpTimer` waits; while set, OnGUI hides the bottom corner
    /// buttons and the level and coin readouts.
    /// </summary>
    public static bool levelUp = false;
    /// <summary>
    /// XP needed per level as boxed ints; Start clears it before refilling it, so the table holds
    /// 100 entries and never grows.
    /// </summary>
    public static ArrayList levelThresholds = new ArrayList();
    /// <summary>
    /// Level derived from stored XP. It only ever rises, because both Start and Update change it
    /// only when the new value is higher.
    /// </summary>
    public static int currentLevel = 0;
    /// <summary>
    /// XP total for the next level, read from `levelThresholds[currentLevel]`; the stats XP bar
    /// divides by it.
    /// </summary>
    public static int nextThreshold = 0;
    Vector3 scale;
    private float logoHeightAdder;
    bool showStats = false;
    bool showShop = false;
    /// <summary>
    /// Set in Start to the last GameManager that ran Start.
    /// </summary>
    public static GameManager instance;
    /// <summary>
    /// One-shot trigger: Update clears it and starts `adManager` once.
    /// </summary>
    public bool initiateAdManager;
    /// <summary>
    /// Element 0 is the shop message text and element 1 a random id in string form that tells which
    /// `showShopMessage` call owns the message.
    /// </summary>
    public static string[] shopMessage = new string[] { string.Empty, string.Empty};
    public static int messageID = 0;
    public static Texture shopMessageIcon;
    /// <summary>
    /// Seconds left for the shop message; while above 0 the shop shows the message in place of its
    /// tap hint.
    /// </summary>
    public static int shopMessageTimer = 0;
    /// <summary>
    /// Set after either rating button is pressed, so `adManager` asks at most once per run; the
    /// stored "rated" key stops it in later runs too.
    /// </summary>
    public static bool shownRateMessage = false;
    public static bool showRatingMessage = false;

    /// <summary>
    /// Power-up icon textures. The shop loops over this list and uses each position as the index
    /// into every parallel array below, so its order and length must match them.
    /// </summary>
    public ArrayList icons = new ArrayList();
    /// <summary>
    /// Index 0 to 3 line up across the names, descriptions, level, cost, key and cap arrays. Start
    /// replaces all of them, so Start's values are the ones the shop uses.
    /// </summary>
    public string[] powerupNames = new string[]
    {
        "Planet Shield",
        "Planet Miniaturiser",
        "Time Freeze",
        "Nuke!",
    };

    public string[] powerupDescriptions = new string[]
    {
        "Blocks 1 asteroid, lasts 5 seconds",
        "Makes Planet Earth smaller for 12 seconds",
        "Slows down time for 4 seconds",
        "Explodes all asteroids instantly",
    };

    public int[] levelsRequired = new int[]
    {
        1,
        5,
        10,
        15
    };

    public int[] costs = new int[]
    {
        10,
        50,
        100,
        250
    };

    /// <summary>
    /// PlayerPrefs keys that store how many of each power-up the player owns.
    /// </summary>
    public string[] serialisationName = new string[]
    {
        "shield",
        "mini",
        "feeze",
        "nuke"
    };

    /// <summary>
    /// When player has power up MAX, they can't buy anymore.
    /// </summary>
    public int[] maxNumber = new int[]
    {
        0,
        0,
        3,
        1
    };

    /// <summary>
    /// Builds the tables, restores the level from saved XP, starts ads on mobile and the logo fade,
    /// then fills the icon list and shop arrays.
    /// </summary>
    void Start()
    {
        levelThresholds.Clear();
        levelThresholds.Add(150);
        instance = this;
        // Entry 0 is 150 and entry i is 5*i*30*i = 150*i*i, so the table reads 150, 150, 600,
        // 1350, 2400 and so on.
        for (int i = 1; i < 100; i++)
        {
            levelThresholds.Add(Mathf.RoundToInt(5 * i * (30 * i)));
        }
        int newCurrentLevel = 1;
        int j = 0;
        // `j` is the 1-based position, and the last entry that XP strictly exceeds gives the
        // level. With xp 700, the entries 150, 150 and 600 pass and 1350 fails, so the level is 3
        // and `nextThreshold` is 1350. With xp 150 nothing passes and the level stays 1.
        foreach (int item in levelThresholds)
        {
            j++;
            if (PlayerPrefs.GetInt("xp") > item)
            {
                newCurrentLevel = j;
            }
        }

        // Guards against lowering a level already held in the static field.
        if (newCurrentLevel > currentLevel)
        {
            currentLevel = newCurrentLevel;
            nextThreshold = (int)levelThresholds[currentLevel];
        }

        // On mobile, sets up the ads SDK and loads a rewarded video up front, so `adManager` can
        // test `IsLoaded` later.
        if (BackUI.mobile)
        {
            MobileAds.Initialize(adId);
            rewardBasedVideo = RewardBasedVideoAd.Instance;
            AdRequest request = new AdRequest.Builder().Build();
            rewardBasedVideo.LoadAd(request, rewardedAdId);
        }
        StartCoroutine(fadeLogo());
        // Order must follow the arrays: shield, shrink, freeze, nuke.
        icons.Add(ResourceClass.instance.shieldIcon);
        icons.Add(ResourceClass.instance.miniaturiseIcon);
        icons.Add(ResourceClass.instance.timeFreezeIcon);
        icons.Add(ResourceClass.instance.nukeIcon);

        powerupNames = new string[]
{
        "Forcefield",
        "Shrink",
        "Time Freeze",
        "Nuke!",
};

        powerupDescriptions = new string[]
        {
                        "Blocks 1 asteroid for 5 seconds",
                        "Makes Earth smaller for 12 seconds",
                        "Slows down time for 7 seconds",
                        "Explodes all asteroids instantly",
        };

        levelsRequired = new int[]
        {
                1,
                5,
                10,
                15
        };

        // These costs and the keys below replace the field values. The freeze key "freeze" is the
        // one reads and writes use once Start has run.
        costs = new int[]
        {
                5,
                40,
                150,
                300
        };

        serialisationName = new string[]
        {
                "shield",
                "mini",
                "freeze",
                "nuke"
        };

        maxNumber = new int[]
        {
                0,
                0,
                3,
                1
        };

    }

    /// <summary>
    /// Opacity of the white splash and logo that OnGUI draws last; the menu buttons ignore taps
    /// until it drops below 0.12.
    /// </summary>
    float alphaLogo = 1f;
    /// <summary>
    /// After 1.4 seconds, each fixed step lerps 30% toward 0, so the alpha is multiplied by 0.7. It
    /// passes 0.12 after 6 steps (0.118) and stops below 0.05 after 9 steps (0.040), then snaps to
    /// 0.
    /// </summary>
    public IEnumerator fadeLogo()
    {
        yield return new WaitForSeconds(1.4f);
        while (alphaLogo > 0.05f)
        {
            alphaLogo = Mathf.Lerp(alphaLogo, 0, 0.3f);
            yield return new WaitForFixedUpdate();
        }
        alphaLogo = 0;
    }

    string adId = "YOUR_ADMOB_APP_ID";
    string rewardedAdId = "YOUR_REWARDED_AD_UNIT_ID";
    string testRewardedAdId = "ca-app-pub-3940256099942544/5224354917";
    private RewardBasedVideoAd rewardBasedVideo;
    /// <summary>
    /// Handles the ad trigger, then, while a game is over, checks each frame whether the stored XP
    /// has reached a new level.
    /// </summary>
    void Update()
    {
        if (initiateAdManager)
        {
            initiateAdManager = false;
            StartCoroutine(adManager());
        }

        // Same threshold scan as Start. The level-up branch fires once per new level, because
        // `currentLevel` is raised at once and the next frame's scan no longer exceeds it.
        if (BackUI.gameOver)
        {
            //this will only be called in update     
            int newCurrentLevel = 1;
            int j = 0;
            foreach (int item in levelThresholds)
            {
                j++;
                if (PlayerPrefs.GetInt("xp") > item)
                {
                    newCurrentLevel = j;
                }
            }

            if (BackUI.gameOver && newCurrentLevel > currentLevel)
            {
                currentLevel = newCurrentLevel;

                // Started before `nextThreshold` is updated; the coroutine runs at once up to its
                // first yield, so the coin reward uses the new `currentLevel`.
                StartCoroutine(levelUpTimer());
                nextThreshold = (int)levelThresholds[currentLevel];
            }
        }
    }

    /// <summary>
    /// Plays the sound and grants currentLevel*5 coins, so reaching level 3 gives 15. It then holds
    /// `levelUp` true for 4.5 seconds.
    /// </summary>
    public IEnumerator levelUpTimer()
    {
        ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.levelUpSound);
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + currentLevel * 5);
        levelUp = true;
        yield return new WaitForSeconds(4.5f);
        levelUp = false;
    }

    void OnGUI()
    {
        GUI.depth = -10;
        // Maps the 1280x800 layout onto the real screen. A 1920x1080 screen gives 1.5 across and
        // 1.35 down, so the layout stretches unevenly on other aspect ratios.
        scale.x = Screen.width / 1280f; // calculate hor scale
        scale.y = Screen.height / 800f; // calculate vert scale
        scale.z = 1f;


        // The matrix is saved here and put back at the end of OnGUI, so only this component's
        // drawing is scaled.
        Matrix4x4 svMat = GUI.matrix; // save current matrix
                                      // substitute matrix - only scale is altered from standard
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
        GUI.skin.label.font = ResourceClass.instance.fontType;
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;

        //View Overlay
        GUI.color = new Color(1, 1, 1, 0.1f);
        GUI.DrawTexture(new Rect(0, 0, 1280, 800), ResourceClass.instance.visorBg);
        GUI.color = new Color(1, 1, 1, 0.5f);
        GUI.DrawTexture(new Rect(0, 0, 1280, 800), ResourceClass.instance.visor);

        // Main menu, shown only when no game is running and neither the stats page nor the shop is
        // open.
        if (!gameStarted && !showStats && !showShop)
        {
            GUI.color = new Color(1, 1, 1, 0.9f);
            GUI.skin.textField.alignment = TextAnchor.MiddleCenter;
            GUI.skin.label.fontSize = 80;
            GUI.backgroundColor = new Color(0, 0, 0, 0);
            GUI.color = Color.white;
            GUI.DrawTexture(new Rect(340, 175, 600, 130), ResourceClass.instance.title);
            Rect startRect = new Rect(400, 320, 600, 200);
            GUI.DrawTexture(new Rect(275, 390, 110, 60), ResourceClass.instance.startButton);
            BizGUIMaker.DrawOutlineThick(startRect, "Start Game", Color.yellow, default(Color));

            // The alphaLogo check keeps taps from acting while the splash still covers the screen.
            if (UtilityMethods.clickPressureButton(startRect) && alphaLogo < 0.12f)
            {
                ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.select);
                // Removes the menu's home planet object; the corner buttons create a new one when
                // none exists.
                Destroy(GameObject.FindGameObjectWithTag("home"));
                gameStarted = true;
                StartNewGame.initiate = true;
            }

            GUI.skin.label.fontSize = 70;
            GUI.DrawTexture(new Rect(240, 530, 60, 60), ResourceClass.instance.statsButton);
            Rect statsRect = new Rect(230, 460, 900, 200);
            BizGUIMaker.DrawOutlineThick(statsRect, "View Statistics", Color.white, default(Color));

            if (UtilityMethods.clickPressureButton(statsRect) && alphaLogo < 0.12f)
            {
                ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.select);
                showStats = true;
            }

            Rect shopRect = new Rect(220, 600, 900, 200);
            GUI.DrawTexture(new Rect(310, 665, 70, 70), ResourceClass.instance.powerupButton);
            BizGUIMaker.DrawOutlineThick(shopRect, "Power-Ups", Color.cyan, default(Color));

            if (UtilityMethods.clickPressureButton(shopRect) && alphaLogo < 0.12f)
            {
                ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.select);
                showShop = true;
            }

            GUI.backgroundColor = Color.white;
        }

        // Rating prompt raised by `adManager`. Both buttons clear the flag, which lets `adManager`
        // leave its wait loop, and both hide the loss screen.
        if (showRatingMessage)
        {
            GUI.color = new Color(1, 1, 1, 0.5f);
            GUI.DrawTexture(new Rect(0, 0, 1280, 800), ResourceClass.instance.blackBg);
            GUI.color = Color.white;
            GUI.DrawTexture(new Rect(490, 150, 300, 500), ResourceClass.instance.shopBackboard);
            GUI.skin.label.fontSize = 42;
            BizGUIMaker.DrawOutlineThick(new Rect(490, 150, 300, 90), "Rate Us?", Color.white);

            GUI.skin.label.fontSize = 24;
            GUI.DrawTexture(new Rect(590, 245, 100, 100), ResourceClass.instance.gameLogo);
            BizGUIMaker.DrawOutlineThick(new Rect(505, 215, 270, 400), "Enjoying Planet Blast? Then give us a Review on Google Play!", Color.white);

            GUI.skin.label.fontSize = 33;


            Rect rateRect = new Rect(495, 460, 290, 100);
            Rect declineRect = new Rect(495, 530, 290, 100);
            BizGUIMaker.DrawOutlineThick(rateRect, "Yeah, sure!", Color.cyan, default(Color));
            BizGUIMaker.DrawOutlineThick(declineRect, "No thanks.", Color.white, default(Color));
            if (UtilityMethods.clickPressureButton(rateRect))
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.lanrebex.dots");
                showRatingMessage = false;
                shownRateMessage = true;
                // Stored in PlayerPrefs, so `adManager` never asks again once the player has
                // chosen to rate.
                PlayerPrefs.SetInt("rated", 1);
                BackUI.showLossScreen = false;
            }
            if (UtilityMethods.clickPressureButton(declineRect))
            {
                showRatingMessage = false;
                shownRateMessage = true;
                BackUI.showLossScreen = false;
            }
        }

        //POWER UP SHOP

        if (showShop)
        {
            GUI.color = Color.white;
            GUI.skin.label.fontSize = 80;
            BizGUIMaker.DrawOutlineThick(new Rect(215, 30, 850, 200), "Power-Ups", Color.yellow, default(Color));
            GUI.skin.label.fontSize = 54;

            Rect homeRect = new Rect(490, -20, 300, 100);
            BizGUIMaker.DrawOutlineThick(homeRect, "Home", Color.white, default(Color));
            // One card per icon, with `a` as the shared index into every parallel array.
            int a = 0;
            foreach (Texture item in icons)
            {
                // Cards sit 305 units apart, at x = 35, 340, 645 and 950, each 290 wide, so the
                // fourth ends at 1240 on the 1280 canvas.
                Rect cardRect = new Rect(35 + 305 * a, 180, 290, 450);
                GUI.color = new Color(1, 1, 1, 0.8f);
                GUI.DrawTexture(cardRect, ResourceClass.instance.shopBackboard);
                GUI.color = Color.white;
                GUI.DrawTexture(new Rect(105 + 305 * a, 265, 140, 140), item);

                // Locked cards show a padlock with the required level. Unlocked cards the player
                // can't afford show their cost in red instead.
                if (GameManager.currentLevel < levelsRequired[a])
                {
                    GUI.color = Color.white;
                    GUI.DrawTexture(new Rect(125 + 305 * a, 275, 100, 120), ResourceClass.instance.padlockIcon);
                    GUI.skin.label.fontSize = 54;
                    BizGUIMaker.DrawOutlineThick(new Rect(100 + 305 * a, 280, 150, 150), "" + levelsRequired[a], Color.white);
                }

                else if (PlayerPrefs.GetInt("coins") < costs[a])
                {
                    GUI.skin.label.fontSize = 54;
                    GUI.DrawTexture(new Rect(125 + 305 * a, 285, 100, 100), ResourceClass.instance.coinIcon);
                    BizGUIMaker.DrawOutlineThick(new Rect(100 + 305 * a, 260, 150, 150), "" + costs[a], Color.red, default(Color));
                }

                GUI.skin.label.fontSize = 32;
                BizGUIMaker.DrawOutlineThick(new Rect(5 + 305 * a, 145, 350, 150), "" + powerupNames[a], Color.yellow, default(Color));
                GUI.skin.label.fontSize = 27;
                BizGUIMaker.DrawOutlineThick(new Rect(55 + 305 * a, 385, 250, 150), "" + powerupDescriptions[a], Color.white, default(Color));


                GUI.DrawTexture(new Rect(120 + 305 * a, 520, 40, 40), ResourceClass.instance.coinIcon);
                GUI.skin.label.fontSize = 34;
                BizGUIMaker.DrawOutlineThick(new Rect(25 + 305 * a, 520, 350, 40), "" + costs[a], Color.white, default(Color));

                

                // OnGUI runs for several events a frame; only the press itself answers a failed tap.
                if (Event.current.type == EventType.MouseDown)
                {
                    if (cardRect.Contains(Event.current.mousePosition))
                    {
                        if (PlayerPrefs.GetInt("coins") < costs[a] || GameManager.currentLevel < levelsRequired[a])
                        {
                            ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.missedLaser);
                            // When the level and the coins both fall short, the level message
                            // wins.
                            if (GameManager.currentLevel < levelsRequired[a])
                                StartCoroutine(showShopMessage("Player Level too Low", ResourceClass.instance.levelIcon));
                            else
                                StartCoroutine(showShopMessage("Insufficient Credits", ResourceClass.instance.coinIcon));
                        }

                    }
                }

                // A purchase needs enough coins and a high enough level. For example, 45 coins at
                // level 6 can buy the shield (5) or shrink (40), but not the freeze, which needs
                // level 10.
                if (UtilityMethods.clickPressureButton(cardRect) &&
                    PlayerPrefs.GetInt("coins") >= costs[a]
                    && GameManager.currentLevel >= levelsRequired[a])
                {
                    // A cap of 0 means unlimited. Otherwise buying stops once the owned count
                    // reaches the cap: 3 for freeze and 1 for nuke.
                    if (PlayerPrefs.GetInt(serialisationName[a]) < maxNumber[a] || maxNumber[a] == 0)
                    {
                        ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.purchase);
                        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - costs[a]);
                        PlayerPrefs.SetInt(serialisationName[a],
                            PlayerPrefs.GetInt(serialisationName[a]) + 1);
                        StartCoroutine(showShopMessage("Purchased 1 " + powerupNames[a], item));
                    }
                }

                GUI.skin.label.fontSize = 26;

                // Uses the same cap rule as the purchase check, so a capped power-up shows "Max
                // Owned" in red.
                if (PlayerPrefs.GetInt(serialisationName[a]) >= maxNumber[a] && maxNumber[a] != 0)
                {
                    BizGUIMaker.DrawOutlineThick(new Rect(50 + 308 * a, 515, 250, 150),
                        "Max Owned: " + PlayerPrefs.GetInt(serialisationName[a]), Color.red, default(Color));
                }
                else
                {
                    BizGUIMaker.DrawOutlineThick(new Rect(50 + 308 * a, 515, 250, 150),
                        "Owned: " + PlayerPrefs.GetInt(serialisationName[a]), Color.cyan, default(Color));
                }

                GUI.color = Color.white;
                a++;
            }
            if (UtilityMethods.clickPressureButton(homeRect))
            {
                ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.select);
                showShop = false;
            }
            // The message text picks the colour: texts with "Insufficient" or "Level" are the
            // failed-tap messages and show in red, while purchases show in cyan.
            if(shopMessageTimer > 0)
            {
                GUI.skin.label.fontSize = 42;
                if(!shopMessage[0].Contains("Insufficient") && !shopMessage[0].Contains("Level"))
                {
                    GUI.DrawTexture(new Rect(605, 645, 70, 70), shopMessageIcon);
                    BizGUIMaker.DrawOutlineThick(new Rect(215, 650, 850, 200), shopMessage[0], Color.cyan, default(Color));
                }
                else
                {
                    GUI.DrawTexture(new Rect(605, 645, 70, 70), shopMessageIcon);
                    BizGUIMaker.DrawOutlineThick(new Rect(215, 650, 850, 200), shopMessage[0], Color.red, default(Color));
                }
                
            }
            else
            {
                GUI.skin.label.fontSize = 42;
                BizGUIMaker.DrawOutlineThick(new Rect(290, 630, 700, 200), "Tap a Power-Up to Purchase it", Color.white);
            }
        }

        GUI.color = Color.white;


        if (showStats)
        {
            GUI.color = Color.white;
            GUI.skin.label.fontSize = 102;
            BizGUIMaker.DrawOutlineThick(new Rect(215, 115, 850, 200), "Statistics", Color.yellow, default(Color));
            GUI.skin.label.fontSize = 54;
            Rect homeRect = new Rect(490, -20, 300, 100);
            BizGUIMaker.DrawOutlineThick(homeRect, "Home", Color.white, default(Color));
            GUI.color = Color.white;
            GUI.skin.label.fontSize = 34;

            GUI.DrawTexture(new Rect(590, 320, 100, 100), ResourceClass.instance.levelIcon);
            BizGUIMaker.DrawOutlineThick(new Rect(415, 330, 450, 200), "Level: " + GameManager.currentLevel, Color.yellow, default(Color));
            GUI.DrawTexture(new Rect(415, 460, 450, 50), ResourceClass.instance.whiteBg);
            // Fill width is 450*xp/nextThreshold. At 700 xp with 1350 needed it is about 233 units
            // wide, and it is drawn under the empty-bar frame.
            GUI.DrawTexture(new Rect(415, 460, 450 * (PlayerPrefs.GetInt("xp") / (float)nextThreshold), 50), ResourceClass.instance.xpBar);
            GUI.DrawTexture(new Rect(415, 460, 450, 50), ResourceClass.instance.xpBarEmpty);
            BizGUIMaker.DrawOutlineThick(new Rect(415, 460, 450, 50), "" + PlayerPrefs.GetInt("xp") + "xp/" + nextThreshold + "xp", Color.white, default(Color));

            BizGUIMaker.DrawOutlineThick(new Rect(415, 440, 450, 200), "Hiscore: " + PlayerPrefs.GetInt("hiscore"), Color.cyan, default(Color));
            BizGUIMaker.DrawOutlineThick(new Rect(315, 600, 650, 200), "Asteroids Destroyed: " + PlayerPrefs.GetInt("asteroidsDestroyed"), Color.white, default(Color));
            // Accuracy is destroyed/(destroyed+misses), rounded to a whole percent, so 30 hits and
            // 10 misses give 75%. The guard keeps the divisor above zero.
            if (PlayerPrefs.GetInt("asteroidsDestroyed") > 0)
            {
                BizGUIMaker.DrawOutlineThick(new Rect(415, 650, 450, 200),
                    "Hit Accuracy: " + Mathf.RoundToInt(PlayerPrefs.GetInt("asteroidsDestroyed") / ((float)PlayerPrefs.GetInt("asteroidsDestroyed") + PlayerPrefs.GetInt("misses")) * 100) + "%", Color.white, default(Color));
            }

            BizGUIMaker.DrawOutlineThick(new Rect(215, 490, 850, 200), "Global Rank: ", Color.yellow, default(Color));
            BizGUIMaker.DrawOutlineThick(new Rect(15, 540, 1250, 200), getRank(PlayerPrefs.GetInt("hiscore")), Color.white, default(Color));

            GUI.color = Color.white;

            if (UtilityMethods.clickPressureButton(homeRect))
            {
                ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.select);
                showStats = false;
            }
        }


        // Bottom corner buttons and the level and coin readouts, shown on the menu or after a
        // game, but not during the level-up timer.
        if (!levelUp)
        {
            if (!gameStarted || BackUI.gameOver)
            {
                Rect statsOpenRect = new Rect(0, 650, 200, 150);
                // Opening stats from here resets every run counter and flag in StartNewGame,
                // BackUI and DotGenerator, so the next Start Game begins a fresh run.
                if (UtilityMethods.clickPressureButton(statsOpenRect))
                {
                    showStats = true;
                    showShop = false;
                    ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.select);
                    gameStarted = false;
                    StartNewGame.initiate = false;
                    StartNewGame.gameInitiated = false;
                    StartNewGame.startedGame = false;
                    StartNewGame.countdown = 5;
                    BackUI.gameOver = false;
                    BackUI.score = 0;
                    BackUI.level = 0;
                    BackUI.asteroidsDestroyed = 0;
                    BackUI.misses = 0;
                    DotGenerator.numberOfAsteroidsCreatedAtm = 0;
                    BackUI.scoreMultiplier = 1;
                    BackUI.asteroidsComboed = 0;

                    // Recreates the menu planet that Start Game destroyed, only if none is tagged
                    // "home".
                    if (GameObject.FindGameObjectWithTag("home") == null)
                    {
                        Instantiate(ResourceClass.instance.homePlanet);
                    }
                }
                GUI.color = Color.white;
                GUI.skin.label.alignment = TextAnchor.MiddleCenter;
                GUI.skin.label.fontSize = 65;
                GUI.DrawTexture(new Rect(4, 687, 100, 100), ResourceClass.instance.levelIcon);
                BizGUIMaker.DrawOutlineThick(new Rect(76, 705, 140, 80), "" + GameManager.currentLevel, Color.white);

                ///BOTTOM RIGHT BUTTON TO VIEW POWER UPS

                Rect shopOpenRect = new Rect(1080, 650, 200, 150);
                // Same full reset as the stats button, but it opens the shop instead.
                if (UtilityMethods.clickPressureButton(shopOpenRect))
                {
                    showStats = false;
                    showShop = true;
                    ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.select);
                    gameStarted = false;
                    StartNewGame.initiate = false;
                    StartNewGame.gameInitiated = false;
                    StartNewGame.startedGame = false;
                    StartNewGame.countdown = 5;
                    BackUI.gameOver = false;
                    BackUI.score = 0;
                    BackUI.level = 0;
                    BackUI.asteroidsDestroyed = 0;
                    BackUI.misses = 0;
                    DotGenerator.numberOfAsteroidsCreatedAtm = 0;
                    BackUI.scoreMultiplier = 1;
                    BackUI.asteroidsComboed = 0;

                    if (GameObject.FindGameObjectWithTag("home") == null)
                    {
                        Instantiate(ResourceClass.instance.homePlanet);
                    }
                }

                GUI.skin.label.alignment = TextAnchor.MiddleCenter;

                // Three or more digits use a smaller font so the count fits its 240-wide box.
                if (PlayerPrefs.GetInt("coins") > 99)
                {
                    GUI.skin.label.fontSize = 42;
                }
                else
                {
                    GUI.skin.label.fontSize = 60;
                }

                GUI.DrawTexture(new Rect(1192.5f, 699.5f, 80, 80), ResourceClass.instance.coinIcon);
                BizGUIMaker.DrawOutlineThick(new Rect(1017, 705, 240, 80), "" + PlayerPrefs.GetInt("coins"), Color.white);
            }
        }

        // Drawn last so the splash covers everything while it fades; once alphaLogo is 0 it is
        // invisible.
        GUI.color = new Color(1, 1, 1, alphaLogo);
        GUI.DrawTexture(new Rect(0, 0, 1280, 800), ResourceClass.instance.whiteBg);
        GUI.DrawTexture(new Rect(490, 250, 300, 300), ResourceClass.instance.arkLogo);
        GUI.matrix = svMat; // restore matrix
    }

    /// <summary>
    /// End-of-game sequence. It marks the game over, counts it, waits 2 seconds, then either shows
    /// a rewarded ad or asks for a rating, and holds the loss screen until the prompt is closed.
    /// </summary>
    public IEnumerator adManager()
    {
        BackUI.gameOver = true;
        BackUI.showLossScreen = true;
        BackUI.numberOfGamesPlayed++;
        yield return new WaitForSeconds(2f);
        // An ad plays only on mobile, when one is loaded and the game count is even, and it
        // reloads right away for the next time. On game 6 an ad shows if loaded. On game 5, which
        // is odd, the rating prompt can appear instead, because that branch needs more than 4
        // games.
        if (BackUI.mobile && rewardBasedVideo.IsLoaded() && IsDivisble(BackUI.numberOfGamesPlayed,2))
        {
            rewardBasedVideo.Show();
            AdRequest request = new AdRequest.Builder().Build();
            rewardBasedVideo.LoadAd(request, rewardedAdId);
        }
        else if (BackUI.numberOfGamesPlayed > 4 && !shownRateMessage && PlayerPrefs.GetInt("rated") != 1)
        {
            showRatingMessage = true;
        }
        // Waits in 0.1-second steps until a rating button clears the flag. If the prompt was never
        // raised, it falls straight through.
        while (showRatingMessage)
        {
            yield return new WaitForSeconds(0.1f);
        }
        BackUI.showLossScreen = false;
    }

    /// <summary>
    /// After 1 second, eases `logoHeightAdder` toward 241 and `loginAndPassFadeMod` toward 0, both
    /// at 4*deltaTime per step.
    /// </summary>
    public IEnumerator logoHeightMod()
    {
        yield return new WaitForSeconds(1f);
        while (logoHeightAdder < 240)
        {
            // The target is 241 instead of 240 so that the value can pass 240 and end the loop,
            // since a lerp alone never reaches its target.
            logoHeightAdder = Mathf.Lerp(logoHeightAdder, 241, Time.deltaTime * 4);
            loginAndPassFadeMod = Mathf.Lerp(loginAndPassFadeMod, 0, Time.deltaTime * 4);
            yield return new WaitForSeconds(0.01f);
        }

    }
    float loginAndPassFadeMod = 1f;

    /// <summary>
    /// True when `n` divides `x` evenly, so `n` = 2 tests for an even number. An `n` of 0 throws
    /// DivideByZeroException.
    /// </summary>
    public bool IsDivisble(int x, int n)
    {
        return (x % n) == 0;
    }

    /// <summary>
    /// Shows a shop message for about 3 seconds. A newer call overwrites `shopMessage` with its own
    /// id, so the older coroutine sees the mismatch and exits without touching the timer.
    /// </summary>
    public IEnumerator showShopMessage(string message, Texture icon)
    {


        System.Random rnd = new System.Random();
        // The id is a random number from 0 to 99,999,999 that marks which call owns the current
        // message.
        int myMessageId = rnd.Next(0, 100000000);
        shopMessage = new string[] { message, myMessageId.ToString() };
        shopMessageIcon = icon;
        shopMessageTimer = 3;
        do
        {
            yield return new WaitForSeconds(1f);
            // Only the owner counts the timer down, once per second (3, 2, 1, 0), and the loop
            // ends at 0 or when another message takes over.
            if (shopMessageTimer > 0 && Convert.ToInt32(shopMessage[1]) == myMessageId)
                shopMessageTimer--;

        } while (Convert.ToInt32(shopMessage[1]) == myMessageId && shopMessageTimer != 0);
    }
    
    /// <summary>
    /// Bands are checked in ascending order and the first match wins; 650 and above is "Top 1%".
    /// </summary>
    public string getRank(int score)
    {
        // The starting value matches the lowest band, so scores below 50 stay "Bottom 10%". A
        // score of exactly 280 fails `< 280` and passes `< 360`, so it gets "Top 40%".
        string rank = "Bottom 10%";

        if (score < 50)
        {
            rank = "Bottom 10%";
        }
        else if (score < 100)
        {
            rank = "Bottom 20%";
        }
        else if (score < 160)
        {
            rank = "Bottom 30%";
        }
        else if (score < 200)
        {
            rank = "Bottom 40%";
        }
        else if (score < 280)
        {
            rank = "Top 50%";
        }
        else if (score < 360)
        {
            rank = "Top 40%";
        }
        else if (score < 420)
        {
            rank = "Top 30%";
        }
        else if (score < 490)
        {
            rank = "Top 20%";
        }
        else if (score < 580)
        {
            rank = "Top 10%";
        }
        else if (score < 650)
        {
            rank = "Top 5%";
        }
        else
        {
            rank = "Top 1%";
        }

        return rank;
    }

}
