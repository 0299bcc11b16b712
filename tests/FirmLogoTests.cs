/*
 * Checks by frame counts that the logo scene fades in, holds and fades out before loading
 * MainMenu, and that a click only skips it once the logo is fully shown.
 */
using UnityEngine;
using Xunit;

public class FirmLogoTests
{
    [Fact]
    public void TheLogoFadesInHoldsFadesOutAndLoadsTheMainMenu()
    {
        Play.Start("FirmLogo");
        Play.Frames(25);
        Assert.Contains(Host.DrawList, l => l.StartsWith("Texture ZalmelixLogo") && l.Contains("a=0.5"));
        Play.Frames(100);
        Assert.Contains(Host.DrawList, l => l.StartsWith("Texture ZalmelixLogo") && !l.Contains("a="));
        Play.Frames(70);
        // After 25 + 100 + 70 = 195 frames the logo scene is still the loaded one; the MainMenu
        // load shows up only within the next ten frames.
        Assert.Equal("FirmLogo", Play.LoadedScene);
        Play.Frames(10);
        Assert.True(Play.Logged("MainMenu"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AClickSkipsTheLogoOnlyOnceItIsFullyShown()
    {
        Play.Start("FirmLogo");
        Play.Frames(20);
        Play.Click(500, 300);
        Play.Frames(2);
        Assert.False(Play.Logged("MainMenu"));
        Play.Frames(40);
        Play.Click(500, 300);
        Assert.True(Play.Logged("MainMenu"));
    }
}
