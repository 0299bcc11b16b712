/*
 * Tests the pause panel and the game-over panel by loading TestScene, pressing keys or clicking at
 * screen points, and reading back the draw list, the log and the runner's state. A pause is judged
 * by three signs: the IsPaused flag, a distance that stops growing and a flight animation slowed
 * to near zero. High scores are written into PlayerPrefs only after the scene loads, because
 * Play.Start seeds the table again.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The pause menu and the game-over panel, driven through TestScene's own objects and input.
/// </summary>
public class InGameMenuTests
{
    static bool Paused { get { return InGameMenu.Instance.IsPaused; } }

    static float Distance { get { return GraphFollower.Instance.GetFineTunedMoveDistance(); } }

    static bool Drawn(string text) { return Host.DrawList.Any(l => l.Contains(text)); }

    static float FlightSpeed
    {
        // The runner's flight animation speed, read through two child transforms by name: near 0
        // while paused and 1 while running.
        get { return GameSystem.CharacterNode.transform.FindChild("RotationController").FindChild("supercan_fly").animation["SuperCanSafeFlight"].speed; }
    }

    /// <summary>With no input the runner soon hits a rock (where depends on the track's odds).</summary>
    static void RunUntilTheCrash()
    {
        while (!GameSystem.CharacterNode.IsDead && Host.FrameCount < 3000) Host.Frame();
        // The 3000-frame cap ends a run that never crashes, so this assert fails instead of the
        // loop running on.
        Assert.True(GameSystem.CharacterNode.IsDead);
    }

    static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Host.Frame();
        Input.SetKey(key, false);
    }

    /// <summary>The high-score table from the top (FirstRun set, so it is not seeded over).</summary>
    static void HighScores(params int[] scores)
    {
        PlayerPrefs.SetInt("FirstRun", 1);
        // Ranks are stored under the keys "1", "2" and so on: HighScores(5, 4, 3, 2, 1) sets "1"
        // to 5 and "5" to 1.
        for (int i = 0; i < scores.Length; i++) PlayerPrefs.SetInt((i + 1).ToString(), scores[i]);
    }

    /// <summary>The score the game-over panel shows, or -1.</summary>
    static int ShownScore()
    {
        string label = Host.DrawList.FirstOrDefault(l => l.StartsWith("Label \"") && l.Contains("\" (362,210,"));
        // Label and its opening quote take seven characters, so the next five are the padded
        // score: a line beginning Label "00042" gives 42.
        return label == null ? -1 : int.Parse(label.Substring(7, 5));
    }

    static int[] StoredHighScores()
    {
        return GameSystem.PlayerPref.GetSortedHighScores().Select(s => s.HighScore).ToArray();
    }

    [Theory]
    [InlineData("Escape")]
    [InlineData("P")]
    [InlineData("button")]
    public void EscapePOrThePauseButtonSlidesThePanelUpAndPausesTheMusicAndTheRunner(string input)
    {
        Play.Start("TestScene");
        Play.Frames(50);
        if (input == "button") Play.Click(960, 530);
        else Press((KeyCode)Enum.Parse(typeof(KeyCode), input));
        Play.Frames(20);
        // The distance is taken 20 frames after the pause input, so a runner still moving would
        // show a larger value 20 frames later.
        float distance = Distance;
        Play.Frames(20);

        Assert.True(Paused);
        Assert.True(Drawn("Button InGameMenu_play (362,490,96,96)"));
        Assert.False(Drawn("InGameMenu_tunel_pause"));
        Assert.True(Play.Logged("[sound] pause music_final"));
        Assert.True(Play.Logged("[sound] pause can_jet"));
        Assert.Equal(distance, Distance);
        Assert.True(FlightSpeed < 0.001f);
    }

    [Fact]
    public void ResumeCountsThreeTwoOneThenTheRunGoesOn()
    {
        Play.Start("TestScene");
        Play.Frames(50);
        Press(KeyCode.Escape);
        Play.Frames(30);
        float distance = Distance;
        Play.Click(400, 530);

        // The countdown shows a new digit about every 50 frames, and the Escape pressed during it
        // does not stop the count.
        Play.Frames(47);
        Assert.True(Drawn("InGameMenu_3_gri"));
        Press(KeyCode.Escape); // ignored while counting
        Play.Frames(50);
        Assert.True(Drawn("InGameMenu_2_gri"));
        Play.Frames(50);
        Assert.True(Drawn("InGameMenu_1_gri"));
        Assert.True(Paused);
        Assert.Equal(distance, Distance);

        Play.Frames(10);
        Assert.False(Paused);
        Assert.True(Distance > distance);
        Assert.Equal(1f, FlightSpeed);
        // Two plays of the music are logged: the one before the pause and one more after the
        // count.
        Assert.Equal(2, Host.Logs.Count(l => l.StartsWith("[sound] play music_final")));
        Assert.True(Drawn("InGameMenu_tunel_pause"));
        Assert.False(Drawn("_gri"));
    }

    [Fact]
    public void RestartOnThePausePanelReloadsTheSceneForAFreshRun()
    {
        Play.Start("TestScene");
        Play.Frames(50);
        Press(KeyCode.Escape);
        Play.Frames(30);
        // Speed and diamond count are changed while paused so that the assertions after the
        // restart show both put back.
        GameSystem.Speed = 9f;
        GameSystem.IncreaseDiamondCount();
        Play.Click(500, 530);
        Play.Frames(20);

        Assert.Equal(2, Host.Logs.Count(l => l == "[scene] TestScene"));
        Assert.False(Paused);
        Assert.Equal(GameSystem.DefaultSpeed, GameSystem.Speed);
        Assert.Equal(0, GameSystem.GetDiamondCount());
        Assert.InRange(Distance, 0.1f, 5f);
    }

    [Fact]
    public void QuitOnThePausePanelLoadsMainMenu()
    {
        Play.Start("TestScene");
        Play.Frames(50);
        Press(KeyCode.Escape);
        Play.Frames(30);
        Play.Click(600, 530);

        Assert.Equal("MainMenu", Play.LoadedScene);
    }

    [Fact]
    public void AfterACrashThePanelDropsInTheScoreCountsUpAndRestartBeginsAFreshRun()
    {
        Play.Start("TestScene");
        RunUntilTheCrash();
        // The final score is taken as the distance at the crash, cast down to whole metres.
        int score = (int)Distance;

        Play.Frames(180); // the drop starts 3 s after the crash and takes 2 s
        Assert.True(Drawn("Texture game_over_2"));
        Assert.False(Drawn("Texture menu_panel (0,-212,"));
        Play.Frames(100); // then the score counts up for 0.9 s
        Assert.True(Drawn("Texture menu_panel (0,-212,1024,1024)"));
        // While it counts up, the shown score lies strictly between 0 and the final score; 60
        // frames later it equals it.
        Assert.InRange(ShownScore(), 1, score - 1);
        Play.Frames(60);
        Assert.Equal(score, ShownScore());
        Assert.Empty(Host.Exceptions);

        Play.Click(50, 420);
        Play.Frames(10);
        Assert.Equal(2, Host.Logs.Count(l => l == "[scene] TestScene"));
        Assert.False(GameSystem.CharacterNode.IsDead);
        Assert.InRange(Distance, 0.1f, 5f);
    }

    [Fact]
    public void ABetterScoreReplacesTheLowestAndQuitLoadsMainMenuWhoseScoreboardShowsIt()
    {
        Play.Start("TestScene");
        HighScores(5, 4, 3, 2, 1);
        RunUntilTheCrash();
        int score = (int)Distance;
        // A score above 5 goes first and pushes out the lowest entry, 1, so the table becomes
        // score, 5, 4, 3, 2.
        Assert.Equal(new[] { score, 5, 4, 3, 2 }, StoredHighScores());
        Play.Frames(350);
        Play.Click(900, 420);
        Play.Frames(2);
        Assert.Equal("MainMenu", Play.LoadedScene);

        Play.Click(500, 380);
        Assert.Contains(Host.DrawList, l => l.StartsWith("Style \"1. " + score.ToString("00000") + "\""));
        Assert.Contains(Host.DrawList, l => l.StartsWith("Style \"5. 00002\""));
    }

    [Fact]
    public void TheScoreIsTenADiamondPlusTheWholeMetres()
    {
        Play.Start("TestScene");
        HighScores(0, 0, 0, 0, 0);
        Play.Frames(61);
        for (int i = 0; i < 3; i++) GameSystem.IncreaseDiamondCount();
        float distance = Distance;
        // A distance with a fraction shows that the score drops it rather than rounding: with 3
        // diamonds and 12.7 metres the stored score is 30 + 12 = 42.
        Assert.NotEqual(Math.Floor(distance), distance);

        GameSystem.CharacterNode.Crashed(CrashType.Left, true, CrashMaterialType.Rock);

        Assert.Equal(30 + (int)distance, StoredHighScores()[0]);
    }

    [Fact]
    public void AScoreEqualToTheLowestHighScoreDoesNotReplaceIt()
    {
        Play.Start("TestScene");
        Play.Frames(61);
        int score = (int)Distance;
        // The table is written after 61 frames so that its lowest entry can be this run's own
        // score; the crash follows with no frame between, so the distance cannot change first.
        HighScores(500, 400, 300, 200, score);

        GameSystem.CharacterNode.Crashed(CrashType.Left, true, CrashMaterialType.Rock);

        Assert.Equal(new[] { 500, 400, 300, 200, score }, StoredHighScores());
        Assert.True(GameSystem.CharacterNode.IsDead);
    }

    [Fact]
    public void AZombieBatHitShowsTheGameOverPanelToo()
    {
        Play.Start("TestScene");
        Play.Frames(50);
        // What ZBDAttack does when its bat reaches the runner.
        GameSystem.CharacterNode.Crashed(CrashType.Left, true, CrashMaterialType.Metal);
        // Ten frames after a metal crash the game-over texture and a panel button are already
        // drawn.
        Play.Frames(10);

        Assert.True(Drawn("Texture game_over_2"));
        Assert.True(Drawn("Button menu_btn_left"));
        Assert.Empty(Host.Exceptions);
    }
}
