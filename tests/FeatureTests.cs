/*
 * Runs each game feature end to end through the Play helpers. Every test starts from a freshly
 * loaded scene with reset statics and cleared PlayerPrefs. It advances simulated time with Wait
 * and WaitFor, taps GUI points (the same space OnScreen returns), then checks the drawn labels in
 * Engine.screen, the printed sound, log, ad and url lines, the tagged objects and the game's
 * static counters. The statics are shared, so parallel runs are off for the assembly, and no test
 * depends on another having run first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test for each feature the game offers, through the scene the example builds.</summary>
public class FeatureTests : Play
{
    [Fact]
    public void LaunchFadesTheSplashThenTheHomeScreenAnswers()
    {
        // One frame is enough for the splash to begin: its sound is printed and the logo is drawn
        // fully opaque.
        Wait(Engine.Step);
        Assert.True(Printed("sound companyLogoIntro"));
        Assert.Contains(Engine.screen, d => d.text == "arkLogo" && d.color.a == 1);
        // A tap on the Start Game spot while the splash still shows must be ignored.
        Tap(640, 420);
        Assert.False(GameManager.gameStarted);
        // By 1.6 seconds the white backdrop has faded out completely and the home labels listed
        // below are drawn.
        Wait(1.6f);
        Assert.DoesNotContain(Engine.screen, d => d.text == "whiteBg" && d.color.a > 0);
        Assert.Contains(Engine.screen, d => d.text == "title");
        Assert.All(new[] { "Start Game", "View Statistics", "Power-Ups", "1", "0" }, t => Assert.True(Shows(t), t));
        // The same point that the splash ignored now starts the game.
        Tap(640, 420);
        Assert.True(GameManager.gameStarted);
    }

    [Fact]
    public void StartGameCountsDownToPlay()
    {
        // Two seconds clear the splash, and the tap at (640, 420) is Start Game, as in StartGame.
        Wait(2);
        Tap(640, 420);
        Wait(0.1f);
        // The tap swaps the home planet for a single play planet with the instruction label.
        Assert.Empty(Tagged("home"));
        Assert.Single(Tagged("planet"));
        Assert.True(Shows("Tap the Asteroids before they EXPLODE the planet!"));
        // Times add up from the tap: 0.1 + 2.3 = 2.4 s shows 3, 4.6 s shows 1, 5.7 s shows Start!,
        // and gameInitiated only turns true by 6.7 s, the wait that StartGame uses.
        Wait(2.3f);
        Assert.True(Shows("3") && Printed("sound countdown"));
        Wait(2.2f);
        Assert.True(Shows("1"));
        Wait(1.1f);
        Assert.True(Shows("Start!") && Printed("sound startGame"));
        Assert.False(StartNewGame.gameInitiated);
        Wait(1);
        Assert.True(StartNewGame.gameInitiated);
    }

    [Fact]
    public void AsteroidsComeFromTheSidesAndDriftToThePlanet()
    {
        Wait(2);
        Tap(640, 420);
        // The seven seconds cover the countdown before the first spawn, and exactly one asteroid
        // exists at that moment.
        WaitFor(() => Tagged("dot").Any(), 7);
        GameObject asteroid = Assert.Single(Tagged("dot"));
        // The spawn x must be one of these values, outside the camera's view, since the test then
        // waits for it to become visible.
        Assert.Contains(asteroid.transform.position.x, new float[] { -12, -11, 10, 11, 12 });
        Wait(0.1f);
        // Within 0.1 s its material has been tinted away from plain white.
        Assert.NotEqual(Color.white, asteroid.GetComponent<Renderer>().material.color);
        WaitFor(() => asteroid.GetComponent<Renderer>().isVisible, 1);
        // Once visible it closes in at a steady pace: a second later its distance from the world
        // origin has dropped by 50 × 0.0622, about 3.11, checked to two decimals.
        float distance = asteroid.transform.position.magnitude;
        Wait(1);
        Assert.Equal(distance - 50 * 0.0622f, asteroid.transform.position.magnitude, 2);
        Assert.Single(Tagged("dot"));

        // Past level 258 the off-screen step must still close in.
        BackUI.score = 900;
        // A score of 900 sets up that case; the test picks an asteroid still off screen and checks
        // that it gets nearer within 0.1 s.
        WaitFor(() => Tagged("dot").Any(a => !a.GetComponent<Renderer>().isVisible), 1);
        Transform far = Tagged("dot").First(a => !a.GetComponent<Renderer>().isVisible).transform;
        distance = far.position.magnitude;
        Wait(0.1f);
        Assert.True(far.position.magnitude < distance);
    }

    [Fact]
    public void TapScoresAHitOrBreaksTheComboOnAMiss()
    {
        // The hit on the nearest asteroid scores 1 at the starting multiplier of 1.
        StartGame();
        HitAsteroid();
        Assert.Equal(1, BackUI.score);
        Assert.Equal(1, BackUI.asteroidsDestroyed);
        Assert.True(Shows("+1") && Printed("sound laser"));
        // An empty spot near the top counts as a miss, plays the miss sound and resets the combo
        // count to 0.
        Tap(640, 100);
        Assert.Equal(1, BackUI.misses);
        Assert.Equal(0, BackUI.asteroidsComboed);
        Assert.True(Shows("Miss! Combo Broken!") && Printed("sound missedLaser"));
        // A tap on the icon at (1225, 720), where NukeExplodesEveryAsteroid finds the nuke, adds
        // no miss and leaves two entries in clicks.
        Tap(1225, 720);
        Assert.Equal(1, BackUI.misses);
        Assert.Equal(2, BackUI.instance.clicks.Count);
    }

    [Fact]
    public void ComboRaisesTheMultiplier()
    {
        StartGame();
        // Setting the combo count to 11 and running one frame raises the multiplier to 2, so the
        // next hit scores 2 instead of 1.
        BackUI.asteroidsComboed = 11;
        Wait(Engine.Step);
        Assert.Equal(2, BackUI.scoreMultiplier);
        Assert.True(Shows("Combo!") && Shows("x2") && Printed("sound levelUpSound"));
        HitAsteroid();
        Assert.Equal(2, BackUI.score);
    }

    [Fact]
    public void ForcefieldBlocksTheFirstAsteroid()
    {
        StartGame();
        // A shield is on hand when the round begins even though Load cleared PlayerPrefs; tapping
        // its icon at (55, 720) spends it and raises one shield object.
        Assert.Equal(1, PlayerPrefs.GetInt("shield"));
        Tap(55, 720);
        Assert.Equal(0, PlayerPrefs.GetInt("shield"));
        Assert.Single(Tagged("shield"));
        Assert.True(Shows("Shield Used!"));
        // Once the score reaches 2, one frame more removes the shield; only one asteroid counts as
        // destroyed, the game goes on, and the collision is logged.
        WaitFor(() => BackUI.score == 2, 5);
        Wait(Engine.Step);
        Assert.Empty(Tagged("shield"));
        Assert.Equal(1, BackUI.asteroidsDestroyed);
        Assert.False(BackUI.gameOver);
        Assert.True(Printed("log collided"));
    }

    [Fact]
    public void ShrinkMakesThePlanetSmallFor12Seconds()
    {
        // The constructor's Load has already run, so a count saved here carries into the round.
        PlayerPrefs.SetInt("mini", 1);
        StartGame();
        Tap(157, 745);
        Wait(Engine.Step);
        GameObject planet = Tagged("planet")[0];
        // Shrink sets the planet's x scale to 0.01, and after twelve seconds it is back at 0.05.
        Assert.Equal(0.01f, planet.transform.localScale.x);
        Assert.True(Shows("Shrink Used!"));
        Assert.Equal(0, PlayerPrefs.GetInt("mini"));
        // KeepPlaying taps every reachable asteroid so that the round cannot end before the effect
        // runs out.
        KeepPlaying(12);
        Assert.Equal(0.05f, planet.transform.localScale.x);
    }

    [Fact]
    public void TimeFreezeSlowsTheAsteroids()
    {
        PlayerPrefs.SetInt("freeze", 1);
        StartGame();
        // Freeze dims the screen with a white backdrop at alpha 0.1, and an asteroid now covers 50
        // × 0.0252, about 1.26 units a second, against about 3.11 unfrozen.
        Tap(1123, 745);
        Assert.True(Shows("Time Freeze Used!"));
        Assert.Contains(Engine.screen, d => d.text == "whiteBg" && d.color.a == 0.1f);
        GameObject asteroid = Tagged("dot")[0];
        float distance = asteroid.transform.position.magnitude;
        Wait(1);
        Assert.Equal(distance - 50 * 0.0252f, asteroid.transform.position.magnitude, 2);
        // By 7.1 s after the tap the freeze counter is back to 0.
        Wait(6.1f);
        Assert.Equal(0, BackUI.freeze);
    }

    [Fact]
    public void NukeExplodesEveryAsteroid()
    {
        PlayerPrefs.SetInt("nuke", 1);
        StartGame();
        WaitFor(() => Nearest(), 2);
        GameObject asteroid = Nearest();
        Tap(1225, 720);
        // The nuke at (1225, 720) has destroyed the asteroid that was on screen, so the reference
        // tests false, and the kill scores 1.
        Assert.False(asteroid);
        Assert.Equal(1, BackUI.score);
        Assert.True(Shows("Nuke Used!"));
        Assert.Equal(0, PlayerPrefs.GetInt("nuke"));
    }

    [Fact]
    public void GameOverStoresTheRunThenOffersReplay()
    {
        // One hit and one miss, then up to 30 s for an asteroid to reach the planet and end the
        // run.
        StartGame();
        HitAsteroid();
        Tap(640, 100);
        WaitFor(() => BackUI.gameOver, 30);
        Wait(Engine.Step);
        Assert.Equal(0, DotGenerator.numberOfAsteroidsCreatedAtm);
        Assert.True(Printed("sound gameOver"));
        Assert.True(Shows("Game Over") && Shows("Global Rank: Bottom 10%"));
        // PlayerPrefs now hold the run's totals: the single hit earned 5 xp and one coin.
        Assert.Equal(new[] { 1, 5, 1, 1, 1 },
            new[] { "hiscore", "xp", "asteroidsDestroyed", "misses", "coins" }.Select(PlayerPrefs.GetInt));
        // After 2.1 s the results panel is up; (640, 635) is Replay, which returns straight to the
        // instructions with a fresh planet and a score of 0.
        Wait(2.1f);
        Assert.All(new[] { "Hiscore: 1", "Credits: 1", "XP: +5xp", "5xp/150xp", "Replay", "Back" }, t => Assert.True(Shows(t), t));
        Tap(640, 635);
        Wait(0.1f);
        Assert.True(Shows("Tap the Asteroids before they EXPLODE the planet!"));
        Assert.Single(Tagged("planet"));
        Assert.Equal(0, BackUI.score);
    }

    [Fact]
    public void XpPastTheThresholdLevelsUp()
    {
        // 149 xp plus the 5 from a one-hit run makes 154, past the 150 threshold, so the level
        // becomes 2 and the 10-credit reward plus the run's coin makes 11.
        PlayerPrefs.SetInt("xp", 149);
        StartGame();
        HitAsteroid();
        WaitFor(() => BackUI.gameOver, 30);
        Wait(2.1f);
        Assert.Equal(2, GameManager.currentLevel);
        Assert.True(Shows("Level Up!") && Shows("2") && Shows("Reward: 10 Credits"));
        Assert.Equal(11, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void RewardedAdShowsAfterTheSecondGame()
    {
        // The rewarded ad loads on the first frame; with one game already counted, losing this one
        // ends the output with a show followed by a fresh load.
        Wait(Engine.Step);
        Assert.True(Printed("ad load YOUR_REWARDED_AD_UNIT_ID"));
        BackUI.numberOfGamesPlayed = 1;
        StartGame();
        LoseGame();
        Assert.EndsWith("ad show YOUR_REWARDED_AD_UNIT_ID\nad load YOUR_REWARDED_AD_UNIT_ID\n", printed.ToString());
    }

    [Fact]
    public void RatingPromptOpensTheStoreOnce()
    {
        // With four games already counted, this loss brings up the rating prompt; its button at
        // (640, 510) opens the store, saves rated as 1, and within 0.2 s gives way to Replay.
        BackUI.numberOfGamesPlayed = 4;
        StartGame();
        WaitFor(() => BackUI.gameOver, 30);
        Wait(2.1f);
        Assert.True(Shows("Rate Us?"));
        Tap(640, 510);
        Assert.True(Printed("url https://play.google.com/store/apps/details?id=com.lanrebex.dots"));
        Assert.Equal(1, PlayerPrefs.GetInt("rated"));
        Wait(0.2f);
        Assert.False(Shows("Rate Us?"));
        Assert.True(Shows("Replay"));
    }

    [Fact]
    public void StatisticsShowTheStoredProgress()
    {
        // 700 xp puts the player at level 3 with 1350 as the next threshold; 30 hits and 10 misses
        // give 30/40 = 75% accuracy.
        PlayerPrefs.SetInt("xp", 700);
        PlayerPrefs.SetInt("hiscore", 300);
        PlayerPrefs.SetInt("asteroidsDestroyed", 30);
        PlayerPrefs.SetInt("misses", 10);
        Wait(2);
        Tap(640, 560);
        Assert.All(new[] { "Level: 3", "700xp/1350xp", "Hiscore: 300", "Asteroids Destroyed: 30", "Hit Accuracy: 75%", "Top 40%" },
            t => Assert.True(Shows(t), t));
        Tap(640, 30);
        Assert.False(Shows("Statistics"));
        Assert.True(Shows("Start Game"));

        // A scene reload keeps the static thresholds; the level must not change.
        Scene.Load();
        Wait(2);
        Tap(640, 560);
        Assert.True(Shows("Level: 3") && Shows("700xp/1350xp"));
    }

    [Fact]
    public void ShopSellsAPowerUpOrSaysWhyNot()
    {
        // Five credits buy exactly one forcefield at (180, 405), owned count 2 and credits 0, so a
        // second tap fails; the item at (485, 405) is refused for level instead, and each refusal
        // is shown in red.
        PlayerPrefs.SetInt("coins", 5);
        Wait(2);
        Tap(670, 700);
        Tap(180, 405);
        Assert.True(Shows("Purchased 1 Forcefield") && Shows("Owned: 2"));
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Tap(180, 405);
        Assert.Equal(Color.red, ColorOf("Insufficient Credits"));
        Tap(485, 405);
        Assert.Equal(Color.red, ColorOf("Player Level too Low"));
        Assert.Equal(0, PlayerPrefs.GetInt("mini"));
        Tap(640, 30);
        Assert.True(Shows("Start Game"));
    }

    [Fact]
    public void CornerButtonAfterAGameStartsTheNextOneClean()
    {
        StartGame();
        // A combo of 11 before losing, then the corner button at (100, 725), opens Statistics over
        // the home planet with the multiplier back at 1; the next game must spawn asteroids and
        // keep it at 1.
        BackUI.asteroidsComboed = 11;
        LoseGame();
        Tap(100, 725);
        Assert.True(Shows("Statistics"));
        Assert.Single(Tagged("home"));
        Assert.Equal(1, BackUI.scoreMultiplier);
        Tap(640, 30);
        StartGame();
        Assert.NotEmpty(Tagged("dot"));
        Assert.Equal(1, BackUI.scoreMultiplier);
    }

    [Fact]
    public void ExplosionLightsUpAndBlocksReplayBriefly()
    {
        StartGame();
        HitAsteroid();
        // Each hit spawns an explosion clone: at 0.3 s its light has range 15 and Replay is
        // blocked, at 0.45 s the range is 0, and by 0.55 s the clone is gone and Replay is free
        // again.
        GameObject boom = Engine.objects.Single(o => o.name == "Explosion(Clone)");
        Wait(0.3f);
        Assert.Equal(15, boom.GetComponent<Light>().range);
        Assert.True(BackUI.instance.replayBlock);
        Wait(0.15f);
        Assert.Equal(0, boom.GetComponent<Light>().range);
        Wait(0.1f);
        Assert.False(boom);
        Assert.False(BackUI.instance.replayBlock);
    }

    [Fact]
    public void DemoKeysBlowWall2Away()
    {
        // After 0.1 s, W leaves one destructible wall and removes wall1; Q gives that wall a
        // Rigidbody and within 0.3 s throws it more than 3 units from (30, 0, -1), with explosion1
        // already gone.
        Wait(0.1f);
        Engine.Key(KeyCode.W);
        GameObject wall = Assert.Single(Tagged("CanDestroy"));
        Assert.DoesNotContain(Engine.objects, o => o.name == "wall1");
        Engine.Key(KeyCode.Q);
        Wait(0.3f);
        Assert.NotNull(wall.GetComponent<Rigidbody>());
        Assert.True(Vector3.Distance(wall.transform.position, new Vector3(30, 0, -1)) > 3);
        Assert.DoesNotContain(Engine.objects, o => o.name == "explosion1");
    }

    [Fact]
    public void ConsoleListsLogNewestFirstAndCutsItBack()
    {
        Wait(Engine.Step);
        Debug.Log("first");
        Debug.Log("second");
        Wait(Engine.Step);
        // Newer lines come first; 499 more lines of 10 characters each, newline included, bring
        // the text to 5003 characters, and it is cut back to 4000.
        Assert.Equal("second\nfirst\n", Engine.screen.Single(d => d.kind == "textarea").text);
        for (int i = 0; i < 499; i++)
        {
            Debug.Log("123456789");
        }
        Wait(Engine.Step);
        Assert.Equal(4000, Engine.screen.Single(d => d.kind == "textarea").text.Length);
    }

    [Fact]
    public void HomePlanetSpinsTenDegreesASecond()
    {
        // The yaw is checked over the first second and again over the next, so the spin neither
        // starts late nor changes speed.
        Transform home = Tagged("home")[0].transform;
        Wait(1);
        Assert.InRange(home.eulerAngles.y, 9.9f, 10.3f);
        float after = home.eulerAngles.y;
        Wait(1);
        Assert.InRange(home.eulerAngles.y - after, 9.9f, 10.3f);
    }

    [Fact]
    public void TextHelpersFormatAndOutline()
    {
        // 12345 gives 12.3K and 250000 gives 250K, 9999 stays whole, while FormatNumberDeep
        // abbreviates even 500.
        Assert.Equal("12.3K", BizGUIMaker.FormatNumber(12345));
        Assert.Equal("250K", BizGUIMaker.FormatNumber(250000));
        Assert.Equal("9999", BizGUIMaker.FormatNumber(9999));
        Assert.Equal("0.5K", BizGUIMaker.FormatNumberDeep(500));
        Assert.True(BizGUIMaker.checkForNotLatin("1a"));
        Assert.False(BizGUIMaker.checkForNotLatin("123"));
        Assert.Equal(new Rect(540, 350, 200, 100), BizGUIMaker.centeredRect(200, 100));
        // Three identical calls give 0.2, 0.3 and 0.4, so fadeInAndOut keeps its state between
        // calls.
        Assert.Equal(new[] { 0.2f, 0.3f, 0.4f }, new[] { 0, 1, 2 }.Select(_ => (float)System.Math.Round(BizGUIMaker.fadeInAndOut(0.2f, 0.4f, 0.1f), 2)));
        int before = Engine.screen.Count;
        BizGUIMaker.DrawOutline(new Rect(0, 0, 10, 10), "a", Color.red);
        BizGUIMaker.DrawOutlineThick(new Rect(0, 0, 10, 10), "b", Color.red);
        UtilityMethods.DrawOutlineThick(new Rect(0, 0, 10, 10), "c", Color.red);
        // Counted labels: DrawOutline adds 4, BizGUIMaker's DrawOutlineThick 7 and UtilityMethods'
        // one 15; the last copy of c is red, and GUI.color is white again afterwards.
        Assert.Equal(new[] { 4, 7, 15 }, new[] { "a", "b", "c" }.Select(t => Engine.screen.Skip(before).Count(d => d.text == t)));
        Assert.Equal(Color.red, ColorOf("c"));
        Assert.Equal(Color.white, GUI.color);
    }
}
