/*
 * Exercises game rules by setting PlayerPrefs or static fields on GameManager, BackUI and
 * DotGenerator, advancing time with Wait, tapping screen points, then asserting on that state,
 * tagged objects or text on screen. Where a test checks several cases, it calls Load before
 * setting the next prefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the features rest on.</summary>
public class RulesTests : Play
{
    [Fact]
    public void GetRankBandsRiseWithTheScore()
    {
        Wait(Engine.Step);
        GameManager game = GameManager.instance;
        // Scores straddle each band edge the expected list implies: 49 expects Bottom 10% but 50
        // expects Bottom 20%, and 579 expects Top 10% but 580 expects Top 5%.
        Assert.Equal(
            new[] { "Bottom 10%", "Bottom 10%", "Bottom 20%", "Bottom 40%", "Top 50%", "Top 10%", "Top 5%", "Top 1%", "Top 1%", "Top 1%" },
            new[] { 0, 49, 50, 199, 200, 579, 580, 650, 709, 800 }.Select(game.getRank));
    }

    [Fact]
    public void LevelIsTheLastThresholdTheXpPasses()
    {
        // Tuples are xp, expected level and expected next threshold; 150 stays at level 1 with
        // next 150 while 151 reaches level 2, so xp must exceed a threshold, not merely equal it.
        foreach ((int xp, int level, int next) in new[] { (150, 1, 150), (151, 2, 600), (700, 3, 1350), (29401, 15, 33750) })
        {
            Load();
            PlayerPrefs.SetInt("xp", xp);
            Wait(Engine.Step);
            Assert.Equal((level, next), (GameManager.currentLevel, GameManager.nextThreshold));
        }
    }

    [Fact]
    public void ComboThresholdsGiveX1ToX5AndAMissDropsItSilently()
    {
        StartGame();
        // Each multiplier starts one past a bound: 10 keeps x1 and 11 gives x2, 35 keeps x2 and 36
        // gives x3, then 91 gives x4 and 201 gives x5.
        foreach ((int combo, int multiplier) in new[] { (10, 1), (11, 2), (35, 2), (36, 3), (91, 4), (201, 5) })
        {
            BackUI.asteroidsComboed = combo;
            Wait(Engine.Step);
            Assert.Equal(multiplier, BackUI.scoreMultiplier);
        }
        // After 2.1 seconds, a tap at (640, 100) must reset the multiplier to 1 without any
        // "Combo!" text.
        Wait(2.1f);
        Tap(640, 100);
        Assert.Equal(1, BackUI.scoreMultiplier);
        Assert.False(Shows("Combo!"));
    }

    [Fact]
    public void SpawnCapRoundsHalfAScoreOfHundredsUp()
    {
        StartGame();
        BackUI.score = 250;
        int most = 0;
        // Samples the "dot" count over 100 steps; at score 250 the largest count seen must be
        // exactly 4.
        for (int i = 0; i < 100; i++)
        {
            Wait(Engine.Step);
            most = System.Math.Max(most, Tagged("dot").Count);
        }
        Assert.Equal(4, most);
    }

    [Fact]
    public void ShopStopsAtTheCapAndMenuTopsUpAForcefield()
    {
        PlayerPrefs.SetInt("xp", 30000);
        PlayerPrefs.SetInt("coins", 1000);
        PlayerPrefs.SetInt("nuke", 1);
        PlayerPrefs.SetInt("freeze", 2);
        Wait(Engine.Step);
        // Shield is never set here, yet after one step it reads 1.
        Assert.Equal(1, PlayerPrefs.GetInt("shield"));
        Wait(2);
        Tap(670, 700);
        // This tap is refused with "Max Owned: 1" and costs nothing; a tap at (790, 405) raises
        // freeze from 2 to 3 for 150 coins, and a repeat tap changes neither.
        Tap(1095, 405);
        Assert.True(Shows("Max Owned: 1"));
        Assert.Equal(1000, PlayerPrefs.GetInt("coins"));
        Tap(790, 405);
        Assert.Equal(3, PlayerPrefs.GetInt("freeze"));
        Tap(790, 405);
        Assert.Equal(3, PlayerPrefs.GetInt("freeze"));
        Assert.True(Shows("Max Owned: 3"));
        Assert.Equal(850, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void NoAdOnAnOddGameAndNoPromptBeforeTheFifth()
    {
        StartGame();
        LoseGame();
        // After one lost game, neither the rewarded-ad log line nor the rating flag appears.
        Assert.False(Printed("ad show YOUR_REWARDED_AD_UNIT_ID"));
        Assert.False(GameManager.showRatingMessage);
    }

    [Fact]
    public void NoThanksWaitsForANewRunAndRatedNeverAsksAgain()
    {
        // A tap at (640, 580) on the game-over screen clears the prompt without setting "rated".
        BackUI.numberOfGamesPlayed = 4;
        StartGame();
        WaitFor(() => BackUI.gameOver, 30);
        Wait(2.1f);
        Tap(640, 580);
        Assert.False(GameManager.showRatingMessage);
        Assert.Equal(0, PlayerPrefs.GetInt("rated"));
        BackUI.numberOfGamesPlayed = 6;
        Tap(640, 635);
        Wait(6.7f);
        LoseGame();
        Assert.False(GameManager.showRatingMessage);

        Load();
        PlayerPrefs.SetInt("rated", 1);
        BackUI.numberOfGamesPlayed = 4;
        StartGame();
        LoseGame();
        Assert.False(GameManager.showRatingMessage);
    }

    [Fact]
    public void BackAndTheShopCornerReturnHomeWithANewPlanet()
    {
        StartGame();
        LoseGame();
        // While replayBlock is true the tap at (640, 725) leaves gameOver set; once cleared, the
        // same tap returns home.
        BackUI.instance.replayBlock = true;
        Tap(640, 725);
        Assert.True(BackUI.gameOver);
        BackUI.instance.replayBlock = false;
        Tap(640, 725);
        Assert.False(GameManager.gameStarted);
        Assert.Single(Tagged("home"));

        Tap(640, 420);
        Wait(6.7f);
        LoseGame();
        // The corner tap opens the shop with a single "home" object and no asteroids counted.
        Tap(1180, 725);
        Assert.True(Shows("Tap a Power-Up to Purchase it"));
        Assert.Single(Tagged("home"));
        Assert.Equal(0, DotGenerator.numberOfAsteroidsCreatedAtm);
    }

    [Fact]
    public void HitAccuracyWaitsForAFirstAsteroid()
    {
        PlayerPrefs.SetInt("misses", 3);
        Wait(2);
        // Misses alone must not produce any line starting with "Hit Accuracy".
        Tap(640, 560);
        Assert.DoesNotContain(Engine.screen, d => d.text.StartsWith("Hit Accuracy"));
    }
}
