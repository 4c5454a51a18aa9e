// The tests' helper: resets the game's statics (they outlive a scene load, as in Unity), loads the
// example's scene, and drives the frames; every step fails where a script threw.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected readonly StringWriter printed = new StringWriter();

    protected Play()
    {
        Load();
    }

    /// <summary>Resets the game's statics and saved progress, then loads the scene afresh.</summary>
    protected void Load()
    {
        GameManager.gameStarted = GameManager.levelUp = false;
        GameManager.levelThresholds = new ArrayList();
        GameManager.currentLevel = GameManager.nextThreshold = GameManager.shopMessageTimer = 0;
        GameManager.shopMessage = new[] { string.Empty, string.Empty };
        GameManager.shownRateMessage = GameManager.showRatingMessage = false;
        BackUI.score = 0;
        BackUI.asteroidsDestroyed = BackUI.misses = BackUI.numberOfGamesPlayed = BackUI.asteroidsComboed = 0;
        BackUI.freeze = BackUI.shield = BackUI.mini = BackUI.nuke = 0;
        BackUI.gameOver = BackUI.showLossScreen = false;
        BackUI.mobile = true;
        BackUI.level = BackUI.scoreMultiplier = 1;
        StartNewGame.countdown = 5;
        StartNewGame.gameInitiated = StartNewGame.initiate = StartNewGame.startedGame = false;
        DotGenerator.numberOfAsteroidsCreatedAtm = 0;
        UtilityMethods.recentlyClickedUI = UtilityMethods.startHasClicked = false;
        UtilityMethods.UIInteraction = UtilityMethods.hasClicked = false;
        BizGUIMaker.fade = 0;
        BizGUIMaker.fadeIn = false;
        typeof(DebugStuff.ConsoleToGUI).GetField("myLog", BindingFlags.NonPublic | BindingFlags.Static)
            .SetValue(null, string.Empty);
        PlayerPrefs.DeleteAll();
        Engine.output = printed;
        Scene.Load();
    }

    protected void Check() => Assert.DoesNotContain("exception", printed.ToString());

    protected void Wait(float seconds)
    {
        Engine.Wait(seconds);
        Check();
    }

    /// <summary>Taps, then runs one more frame so that the screen shows what the tap did.</summary>
    protected void Tap(float x, float y)
    {
        Engine.Tap(x, y);
        Engine.Frame();
        Check();
    }

    protected bool Shows(string text) => Engine.screen.Any(d => d.kind == "label" && d.text == text);

    /// <summary>The colour of the label's last (coloured) copy.</summary>
    protected static Color ColorOf(string text) => Engine.screen.Last(d => d.text == text).color;

    protected bool Printed(string line) => printed.ToString().Contains(line + "\n");

    protected List<GameObject> Tagged(string tag) => Engine.objects.Where(o => o.tag == tag).ToList();

    /// <summary>The GUI point where the camera shows a world position.</summary>
    protected static Vector2 OnScreen(Vector3 p)
    {
        float pixelsPerUnit = Screen.height / (2 * Camera.main.orthographicSize);
        return new Vector2(640 + p.x * pixelsPerUnit, 400 - p.z * pixelsPerUnit);
    }

    /// <summary>Waits out the splash, taps Start Game and waits through the countdown.</summary>
    protected void StartGame()
    {
        Wait(2);
        Tap(640, 420);
        Wait(6.7f);
    }

    /// <summary>The asteroid nearest the planet on screen above the power-up icons, whose taps don't count.</summary>
    protected GameObject Nearest() => Tagged("dot").Where(a => a.GetComponent<Renderer>().isVisible && OnScreen(a.transform.position).y < 650)
        .OrderBy(a => a.transform.position.magnitude).FirstOrDefault();

    /// <summary>Taps the asteroid nearest the planet where the camera shows it, once one is on screen.</summary>
    protected void HitAsteroid()
    {
        WaitFor(() => Nearest(), 10);
        Vector2 at = OnScreen(Nearest().transform.position);
        Tap(at.x, at.y);
    }

    /// <summary>Taps every asteroid that shows, for the given seconds.</summary>
    protected void KeepPlaying(float seconds)
    {
        for (int end = Engine.frame + (int)(seconds / Engine.Step); Engine.frame < end;)
        {
            if (Nearest())
            {
                HitAsteroid();
            }
            else
            {
                Wait(Engine.Step);
            }
        }
    }

    protected void WaitFor(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds && !condition(); t += Engine.Step)
        {
            Wait(Engine.Step);
        }
        Assert.True(condition());
    }

    /// <summary>Lets an asteroid reach the planet, then waits for the results screen.</summary>
    protected void LoseGame()
    {
        WaitFor(() => BackUI.gameOver, 30);
        WaitFor(() => Shows("Replay"), 5);
    }
}
