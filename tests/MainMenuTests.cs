/*
 * Drives MainMenu by clicks and keys and checks which styled controls and textures the draw list
 * holds, with Shows matching the bracketed style name at the end of a draw line.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
    static bool Shows(string style) { return Host.DrawList.Any(l => l.EndsWith("[" + style + "]")); }

    [Fact]
    public void PlayFadesToBlackThenLoadsTheLoadingScreenAndTheGame()
    {
        Play.Start("MainMenu");
        Play.Frames(2);
        Play.Click(500, 250);
        Play.Frames(20);
        // Twenty frames into the fade the black fill is half opaque; after forty it is the last
        // thing drawn, with no alpha, yet the scene has not changed yet.
        Assert.Contains(Host.DrawList, l => l.StartsWith("Texture GUI/fill") && l.Contains(" a=0.5"));
        Play.Frames(20);
        Assert.Equal("Texture GUI/fill (0,0,1024,600)", Host.DrawList.Last());
        Assert.Equal("MainMenu", Play.LoadedScene);
        Play.Frames(15);
        Assert.True(Play.Logged("[scene] LoadingScreen"));
        Assert.Equal("TestScene", Play.LoadedScene);
    }

    [Fact]
    public void TheScoreboardShowsTheHighScoresHighestFirstAndEscapeReturns()
    {
        Play.Start("MainMenu");
        Play.Frames(2);
        Play.Click(500, 380);
        var rows = Host.DrawList.Where(l => l.EndsWith("[label.HighScorePage.HighScore]")).ToList();
        Assert.Equal(5, rows.Count);
        // The rows are the table seeded by Play.Start, highest first.
        Assert.StartsWith("Style \"1. 00500\"", rows[0]);
        Assert.StartsWith("Style \"5. 00100\"", rows[4]);
        Assert.False(Shows("button.MainPage.Play"));

        Input.SetKey(KeyCode.Escape, true);
        Play.Frames(1);
        Assert.True(Shows("button.MainPage.Play"));
        Assert.False(Shows("label.HighScorePage.HighScore"));
    }

    [Fact]
    public void HowToPlayStepsThroughItsImagesAndWrapsAround()
    {
        Play.Start("MainMenu");
        Play.Frames(2);
        Play.Click(500, 510);
        Assert.Contains(Host.DrawList, l => l.StartsWith("Texture image.HowToPlayPage.1 "));
        Play.Click(990, 300);
        Assert.Contains(Host.DrawList, l => l.StartsWith("Texture image.HowToPlayPage.2 "));
        // Two steps back from image 2 wrap round past the first image to 3, and only one image is
        // drawn at a time.
        Play.Click(50, 300);
        Play.Click(50, 300);
        Assert.Contains(Host.DrawList, l => l.StartsWith("Texture image.HowToPlayPage.3 "));
        Assert.Single(Host.DrawList, l => l.StartsWith("Texture image.HowToPlayPage."));

        Play.Click(60, 560);
        Assert.True(Shows("button.MainPage.Play"));
    }

    [Fact]
    public void TheSoundToggleFlipsStoresAndAppliesTheSetting()
    {
        Play.Start("MainMenu");
        Play.Frames(2);
        Assert.Contains(Host.DrawList, l => l.Contains("checkButton.MainPage.Sound (on)"));
        Play.Click(48, 68);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));

        // Host.LoadScene reloads without Play.Start, so the stored sound setting is not seeded
        // again and the reloaded toggle shows off.
        Host.LoadScene("MainMenu");
        Play.Frames(2);
        Assert.True(Shows("checkButton.MainPage.Sound"));
        Assert.DoesNotContain(Host.DrawList, l => l.Contains("checkButton.MainPage.Sound (on)"));
    }

    [Fact]
    public void ComingBackToTheMenuShowsItsPagesOnce()
    {
        Play.Start("MainMenu");
        Play.Frames(2);
        Host.LoadScene("MainMenu");
        Play.Frames(2);
        // After a second load of the menu the play button is drawn once, not once for each load.
        Assert.Single(Host.DrawList, l => l.EndsWith("[button.MainPage.Play]"));
    }
}
