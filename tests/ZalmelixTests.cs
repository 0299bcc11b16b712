// The Zalmelix GUI library's controls doing their jobs when GUIManager routes the engine's GUI
// events to them: an object's OnGUI calls GUIManager.Instance.OnGUI(), the input is fed by the host.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;
using Zalmelix.Common.Controls;
using Zalmelix.Core;
using Zalmelix.Core.Controls;

public class ZalmelixTests
{
    /// <summary>
    /// Forwards each engine OnGUI event to the manager, which handles the controls under its Root.
    /// </summary>
    class GUIHost : MonoBehaviour
    {
        void OnGUI() { GUIManager.Instance.OnGUI(); }
    }

    /// <summary>
    /// xUnit builds a new instance for each test. So this constructor resets the host, the
    /// manager's static instance and the style provider before every test, then adds one GUIHost.
    /// </summary>
    public ZalmelixTests()
    {
        Host.Reset();
        GUIManager.Instance.ResetStaticInstance();
        GUIStyleProvider.Current = new GUISkinProvider(ZalmelixExample.Skin());
        new GameObject("GUI").AddComponent<GUIHost>();
    }

    /// <summary>
    /// Sets the top-left corner and adds the control to Root. Two frames then run before it is
    /// returned, so clicks in the test reach a control the manager has already handled.
    /// </summary>
    static T Place<T>(T control, float x, float y) where T : ControlBase
    {
        control.LeftTop = new Vector2(x, y);
        GUIManager.Instance.Root.AddChild(control);
        Play.Frames(2);
        return control;
    }

    /// <summary>Presses at from, moves to to in steps a frame each, and releases there.</summary>
    static void Drag(float x, float y, float toX, float toY, int steps)
    {
        Vector2 from = new Vector2(x, y), to = new Vector2(toX, toY);
        Input.SetMousePosition(from);
        Input.SetMouseButton(0, true);
        Host.Frame();
        // Step i puts the pointer i/steps of the way along. With steps 5, going from x 30 to 130
        // gives 50, 70, 90, 110 and 130, the first a frame after the press.
        for (int i = 1; i <= steps; i++)
        {
            Input.SetMousePosition(from + (to - from) * (i / (float)steps));
            Host.Frame();
        }
        Input.SetMouseButton(0, false);
        Host.Frame();
    }

    [Fact]
    public void AClickTogglesACheckBox()
    {
        var box = Place(new CheckBox { Text = "Music" }, 20, 20);
        // The clicks at x 70 and x 30 both fall inside the check box, and each flips Checked.
        Play.Click(70, 30);
        Assert.True(box.Checked);
        Play.Click(30, 30);
        Assert.False(box.Checked);
    }

    [Fact]
    public void AClickPicksARadioButtonAndUnchecksTheOtherOfItsGroup()
    {
        var group = new RadioGroup();
        var easy = Place(new RadioButton { Text = "Easy" }, 20, 20);
        var hard = Place(new RadioButton { Text = "Hard" }, 20, 50);
        // The buttons join the group after being placed. Clicking Hard after Easy must leave only
        // Hard checked, and Hard as the group's Selected.
        group.Add(easy);
        group.Add(hard);
        Play.Click(30, 30);
        Play.Click(30, 60);
        Assert.True(hard.Checked);
        Assert.False(easy.Checked);
        Assert.Same(hard, group.Selected);
    }

    [Fact]
    public void AToggleButtonDisabledDuringThePressDoesNotFlip()
    {
        var sound = Place(new ToggleButton(new GUIStyle(), 1f) { Size = new Vector2(60, 20) }, 20, 20);
        int changes = 0;
        sound.OnChanged += (s, e) => changes++;
        Input.SetMousePosition(new Vector2(30, 30));
        Input.SetMouseButton(0, true);
        Host.Frame();
        // Disabling between press and release means the release must not count as a click: no flip
        // and no OnChanged.
        sound.Enabled = false;
        Input.SetMouseButton(0, false);
        Host.Frame();
        Assert.False(sound.On);
        Assert.Equal(0, changes);
    }

    [Fact]
    public void AClickOpensAComboBoxAndAClickOnAnItemPicksItAndClosesIt()
    {
        var combo = Place(new ComboBox { Width = 150 }, 200, 20);
        foreach (var text in new[] { "Red", "Green", "Blue" }) combo.AddItem(text);
        // The first click opens the list, and Green being drawn shows its items. The click at y 74
        // picks the second item, index 1, after which Blue is no longer drawn because the list has
        // closed.
        Play.Click(250, 30);
        Assert.Contains(Host.DrawList, l => l.StartsWith("Style \"Green\""));
        Play.Click(250, 74);
        Assert.Equal(1, combo.SelectedIndex);
        Assert.DoesNotContain(Host.DrawList, l => l.StartsWith("Style \"Blue\""));
    }

    [Fact]
    public void AClickSelectsAListItem()
    {
        var list = Place(new ListBox { Width = 150 }, 400, 20);
        foreach (var text in new[] { "One", "Two", "Three" }) list.AddItem(text);
        // With the list at y 20, the click at y 50 falls on the second row, index 1.
        Play.Click(450, 50);
        Assert.Equal(1, list.SelectedIndex);
    }

    [Fact]
    public void DraggingTheThumbMovesASlider()
    {
        var volume = Place(new HorizontalSlider { Width = 220 }, 20, 20);
        Drag(30, 30, 130, 30, 5);
        // A 100 px drag giving 0.5 implies 200 px of travel on the 220 px slider. The thumb's x of
        // 120 is the slider's 20 plus half of that travel.
        Assert.Equal(0.5f, volume.Value, 3);
        Assert.Contains(Host.DrawList, l => l.Contains("[horizontalSlider_thumb]") && l.Contains("(120,20,"));
    }

    [Fact]
    public void DraggingTheThumbUpRaisesAVerticalSlider()
    {
        var speed = Place(new VerticalSlider { Height = 150 }, 20, 20);
        // Dragging 65 px up from y 160 to 95 gives 0.5, which implies 130 px of travel on the 150
        // px slider. Moving up raises the value.
        Drag(30, 160, 30, 95, 5);
        Assert.Equal(0.5f, speed.Value, 3);
    }

    [Fact]
    public void DraggingTheThumbMovesAHorizontalScrollBar()
    {
        var holder = Place(new Container { Size = new Vector2(220, 20) }, 20, 20);
        var bar = new HorizontalScrollBar(string.Empty) { Max = 100 };
        holder.AddChild(bar);
        Play.Frames(2);
        // An 85 px drag reaching 50 of Max 100 implies 170 px of thumb travel in the 220 px bar.
        Drag(45, 30, 130, 30, 5);
        Assert.Equal(50f, bar.Value, 3);
    }

    [Fact]
    public void AScrollBarWhoseRangeIsShorterThanItsDeltaHasItsThumbFillTheTrack()
    {
        var tall = Place(new Container { Size = new Vector2(20, 150) }, 20, 20);
        var wide = Place(new Container { Size = new Vector2(150, 20) }, 100, 20);
        var bar = new VerticalScrollBar(string.Empty) { Max = 1, Value = 1 };
        tall.AddChild(bar);
        wide.AddChild(new HorizontalScrollBar(string.Empty) { Max = 1 });
        Play.Frames(2);
        // With Max 1 each thumb spans 110 px, its 150 px bar less 20 px at each end. The vertical
        // thumb starts at y 40 and the horizontal one at x 120, 20 px into each bar.
        Assert.Contains(Host.DrawList, l => l.Contains("[verticalScrollBar_thumb]") && l.Contains("(20,40,20,110)"));
        Assert.Contains(Host.DrawList, l => l.Contains("[horizontalScrollBar_thumb]") && l.Contains("(120,20,110,20)"));
        // The thumb already fills the track, so a 40 px drag down cannot move it, and Value stays
        // at 1.
        Drag(30, 60, 30, 100, 4);
        Assert.Equal(1f, bar.Value);
    }

    [Fact]
    public void DraggingItsScrollBarScrollsTheContentOfAScrollableArea()
    {
        var area = Place(new ScrollableArea { Size = new Vector2(150, 100) }, 20, 20);
        var content = new Container { Size = new Vector2(120, 180) };
        area.AddChild(content);
        Play.Frames(2);
        Drag(160, 45, 160, 85, 5);
        // The content moves up by the scroll value, so its top goes from the area's y 20 to 20 -
        // 64.
        Assert.Equal(64f, area.ScrollValue.y, 3);
        Assert.Equal(20f - 64f, content.ScreenLeftTop.y, 3);
    }

    [Fact]
    public void KeysTypeIntoTheFocusedTextBox()
    {
        var name = Place(new TextBox { Width = 200 }, 20, 20);
        Input.TypeCharacter('x');
        Play.Frames(1);
        // A character typed before any click is ignored, because the box only takes keys once a
        // click has focused it.
        Assert.Equal(string.Empty, name.Text);
        Play.Click(30, 30);
        Input.TypeCharacter('h');
        Input.TypeCharacter('i');
        Play.Frames(1);
        Assert.Equal("hi", name.Text);
    }

    [Fact]
    public void AClickOnATabShowsItsPage()
    {
        var tabs = Place(new TabView { Height = 150 }, 20, 20);
        var map = new Container { Size = new Vector2(100, 100) };
        var score = new Container { Size = new Vector2(100, 100) };
        tabs.AddTab("Map", map);
        tabs.AddTab("Score", score);
        Play.Frames(2);
        Play.Click(70, 30);
        Assert.Equal(1, tabs.ActiveTabIndex);
        // Switching tabs detaches the previous page from the tree. The page shown sits at the tab
        // view's x 20 and 20 px below its top, at y 40.
        Assert.Null(map.Parent);
        Assert.Equal(new Vector2(20, 40), score.ScreenLeftTop);
    }

    [Fact]
    public void AnAlphaContainerFadesItsChildrenAndNothingDrawnAfterIt()
    {
        // Children of the panel at Alpha 0.5 draw with a=0.5. The Plain label placed after the
        // panel draws with no alpha, so the fade does not leak past the container.
        var panel = Place(new AlphaContainer(200, 50, ControlAnchor.None, ControlAnchor.ScreenLeftTop, true) { Alpha = 0.5f }, 20, 20);
        panel.AddChild(new Label(string.Empty, "Faded"));
        Place(new Label(string.Empty, "Plain"), 20, 80);
        Assert.Contains(Host.DrawList, l => l.StartsWith("Style \"Faded\"") && l.EndsWith(" a=0.5"));
        Assert.Contains(Host.DrawList, l => l.StartsWith("Style \"Plain\"") && !l.Contains(" a="));
    }

    /// <summary>
    /// NoInlining keeps the group as a local of this method only. Once it returns, nothing on the
    /// test's stack still refers to it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static System.WeakReference DiscardedLinkGroup()
    {
        var group = new LinkGroup();
        group.AddChild(new Label(string.Empty, "More"));
        return new System.WeakReference(group);
    }

    [Fact]
    public void ADiscardedLinkGroupIsNotKeptByTheManager()
    {
        // Collecting, running finalizers and collecting again frees anything the finalizers
        // released. If the group were still alive, something such as the manager would still be
        // holding it.
        var group = DiscardedLinkGroup();
        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();
        Assert.False(group.IsAlive);
    }

    [Fact]
    public void ADisabledControlTakesNoClick()
    {
        var button = Place(new Button { Size = new Vector2(60, 20) }, 20, 20);
        int clicks = 0;
        button.MouseClick += (s, e) => clicks++;
        // Clicks made while disabled are dropped, not queued: re-enabling and clicking once gives
        // exactly one MouseClick.
        button.Enabled = false;
        Play.Click(30, 30);
        Assert.Equal(0, clicks);
        button.Enabled = true;
        Play.Click(30, 30);
        Assert.Equal(1, clicks);
    }
}
