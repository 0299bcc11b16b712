/*
 * Checks PlayerPrefWrapper against the host's stored preferences. It covers the default high-score
 * table and its ordering, replacing the lowest entry through its setter, and the sound flag's
 * default, how it persists, and how it sets AudioListener.volume.
 */
using UnityEngine;
using Xunit;

public class PlayerPrefWrapperTests
{
    [Fact]
    public void HighScoresComeHighestFirstAndABetterResultReplacesTheLowest()
    {
        Host.Reset();
        var prefs = new PlayerPrefWrapper();
        var scores = prefs.GetSortedHighScores();
        Assert.Equal(new[] { 500, 400, 300, 200, 100 }, scores.ConvertAll(s => s.HighScore));

        var lowest = prefs.GetLowestHighScore();
        Assert.Equal(100, lowest.HighScore);
        lowest.HighScore = 450;

        // A second wrapper reads the table again. 450 appearing second and 100 being gone show
        // that setting HighScore on the lowest entry wrote through to storage.
        scores = new PlayerPrefWrapper().GetSortedHighScores();
        Assert.Equal(new[] { 500, 450, 400, 300, 200 }, scores.ConvertAll(s => s.HighScore));
    }

    [Fact]
    public void TheSoundSettingStartsOnIsStoredAndApplied()
    {
        Host.Reset();
        var prefs = new PlayerPrefWrapper();
        Assert.True(prefs.SoundOn);
        prefs.SoundOn = false;
        Assert.Equal(0f, AudioListener.volume);
        // The new wrapper still reading false shows the setter stored the value as well as muting
        // the listener.
        Assert.False(new PlayerPrefWrapper().SoundOn);
    }
}
