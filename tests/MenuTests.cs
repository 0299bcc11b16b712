/*
 * Covers the older Menu scene and the Story scene: the menu's play button leads to the story, its
 * button textures follow hover and press, and the story plays its panels in turn or ends early on
 * Escape.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TheOlderMenusPlayButtonLoadsTheStory()
    {
        Play.Start("Menu");
        Play.Frames(2);
        Play.Click(230, 240);
        Assert.Equal("Story", Play.LoadedScene);
    }

    [Fact]
    public void TheMenuButtonShowsItsOverAndDownTextures()
    {
        Play.Start("Menu");
        // The mouse is over the button before any button is down, so the first frame shows the
        // over texture; holding button 0 then shows the down one.
        Input.SetMousePosition(new Vector2(150, 516));
        Play.Frames(1);
        Assert.Contains(Host.DrawList, l => l.StartsWith("GUITexture menu_button_over"));
        Input.SetMouseButton(0, true);
        Play.Frames(1);
        Assert.Contains(Host.DrawList, l => l.StartsWith("GUITexture menu_button_down"));
    }

    [Fact]
    public void TheStoryZoomsEachPanelInTurnThenLoadsTheMainMenu()
    {
        Play.Start("Story");
        Play.Frames(100);
        // The active panel is drawn last, zoomed around its corner.
        Assert.StartsWith("Texture story1 ", Host.DrawList.Last(l => l.StartsWith("Texture")));
        Play.Frames(300);
        Assert.StartsWith("Texture story2 ", Host.DrawList.Last(l => l.StartsWith("Texture")));
        Play.Frames(300);
        Assert.Contains(Host.Logs, l => l.StartsWith("[sound] play watch"));
        Play.Frames(1700);
        Assert.True(Play.Logged("[log] Load Menu"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void EscapeEndsTheStoryEarly()
    {
        Play.Start("Story");
        Play.Frames(50);
        Input.SetKey(KeyCode.Escape, true);
        Play.Frames(1);
        Input.SetKey(KeyCode.Escape, false);
        // After Escape the story loads the menu within 200 frames, far sooner than the 100 + 300 +
        // 300 + 1700 = 2400 frames of the full run.
        Play.Frames(200);
        Assert.True(Play.Logged("[log] Load Menu"));
        Assert.False(Play.Logged("[sound] play boost"));
    }
}
