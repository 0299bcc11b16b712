// The Zalmelix GUI library's example: the controls the menus do not use, placed on GUIManager's
// root and driven by the host's input; each control logs what it reports. The skin is placeholder
// art: blank textures of the sizes the controls take from their styles.
using System.Linq;
using UnityEngine;
using Zalmelix.Common.Controls;
using Zalmelix.Core;
using Zalmelix.Core.Controls;

public class ZalmelixExample : MonoBehaviour
{
    public static void Build()
    {
        new GameObject("ZalmelixExample").AddComponent<ZalmelixExample>();
    }

    /// <summary>A style a control class looks up by name, with a blank background of that size.</summary>
    static GUIStyle Style(string name, int width, int height, bool fixedSize)
    {
        var style = new GUIStyle { name = name };
        if (width > 0) style.normal.background = new Texture2D(name, width, height);
        if (fixedSize)
        {
            style.fixedWidth = width;
            style.fixedHeight = height;
        }
        return style;
    }

    public static GUISkin Skin()
    {
        var skin = new GUISkin { name = "ZalmelixExample" };
        skin.customStyles = new[]
        {
            Style("checkbox", 20, 20, true), Style("radioButton", 20, 20, true), Style("toggle", 0, 0, false),
            Style("comboBox", 0, 0, false), Style("comboBox_button", 20, 20, false),
            Style("listBox_item_even", 8, 8, false), Style("listBox_item_odd", 8, 8, false), Style("listBox_item_selected", 8, 8, false),
            Style("horizontalSlider_thumb", 20, 20, true), Style("horizontalSlider_background", 6, 6, true),
            Style("verticalSlider_thumb", 20, 20, true), Style("verticalSlider_background", 6, 6, true),
            Style("verticalScrollBar_negative", 20, 20, false), Style("verticalScrollBar_positive", 20, 20, false),
            Style("verticalScrollBar_thumb", 20, 20, false), Style("verticalScrollBar_background", 0, 0, false),
            Style("horizontalScrollBar_negative", 20, 20, false), Style("horizontalScrollBar_positive", 20, 20, false),
            Style("horizontalScrollBar_thumb", 20, 20, false), Style("horizontalScrollBar_background", 0, 0, false),
            Style("tabView_tab", 0, 0, false), Style("tabView_container", 8, 8, false), Style("tabView_tab_separator", 2, 2, false),
            Style("textBox", 8, 8, false), Style("label", 0, 0, false), Style("progressBar", 8, 10, true),
        };
        skin.customStyles.First(s => s.name == "label").wordWrap = true;
        return skin;
    }

    void Start()
    {
        GUIStyleProvider.Current = new GUISkinProvider(Skin());
        Container root = GUIManager.Instance.Root;

        var music = new CheckBox { Text = "Music", LeftTop = new Vector2(20, 20) };
        music.CheckedChanged += (s, e) => Debug.Log("Music checked: " + music.Checked);
        root.AddChild(music);

        var level = new RadioGroup();
        level.SelectedChanged += (s, e) => Debug.Log("Level: " + ((RadioButton)s).Text);
        foreach (var text in new[] { "Easy", "Hard" })
        {
            var radio = new RadioButton { Text = text, LeftTop = new Vector2(20, text == "Easy" ? 60 : 90) };
            root.AddChild(radio);
            level.Add(radio);
        }

        var pause = new Toggle { AutoSize = true, Text = "Pause", LeftTop = new Vector2(20, 130) };
        pause.CheckedChanged += (s, e) => Debug.Log("Pause on: " + pause.Checked);
        root.AddChild(pause);

        var locked = new CheckBox { Text = "Locked", LeftTop = new Vector2(20, 170), Enabled = false };
        locked.CheckedChanged += (s, e) => Debug.Log("Locked checked: " + locked.Checked);
        root.AddChild(locked);

        var colour = new ComboBox { Width = 150, LeftTop = new Vector2(200, 20) };
        root.AddChild(colour);
        foreach (var text in new[] { "Red", "Green", "Blue" }) colour.AddItem(text);
        colour.SelectedIndexChanged += (s, e) => Debug.Log("Colour: " + ((ListBox.ListBoxTextItem)colour.SelectedItem).Text);

        var list = new ListBox { Width = 150, LeftTop = new Vector2(400, 20) };
        root.AddChild(list);
        foreach (var text in new[] { "One", "Two", "Three" }) list.AddItem(text);
        list.SelectedIndexChanged += (s, e) => Debug.Log("List: " + ((ListBox.ListBoxTextItem)list.SelectedItem).Text);

        var volume = new HorizontalSlider { Width = 220, LeftTop = new Vector2(20, 220) };
        var volumeBar = new ProgressBar { Width = 220, LeftTop = new Vector2(20, 250) };
        volume.ValueChanged += (s, e) =>
        {
            volumeBar.Progress = volume.Value;
            Debug.Log("Volume: " + volume.Value);
        };
        root.AddChild(volume);
        root.AddChild(volumeBar);

        var speed = new VerticalSlider { Height = 150, LeftTop = new Vector2(280, 200) };
        speed.ValueChanged += (s, e) => Debug.Log("Speed: " + speed.Value);
        root.AddChild(speed);

        AddScrollBar(new VerticalScrollBar(string.Empty), new ControlRect(340, 200, 20, 150));
        AddScrollBar(new HorizontalScrollBar(string.Empty), new ControlRect(20, 380, 220, 20));

        area = new ScrollableArea { Size = new Vector2(150, 100), LeftTop = new Vector2(420, 200) };
        var story = new Label { Width = 120, AutoSize = true, Text = new string('a', 100) };
        area.AddChild(story);
        root.AddChild(area);

        tabs = new TabView { Height = 150, LeftTop = new Vector2(620, 20) };
        foreach (var text in new[] { "Map", "Score" })
        {
            var page = new Container { Size = new Vector2(150, 100) };
            page.AddChild(new Label(string.Empty, text + " page") { Width = 140, AutoSize = true });
            tabs.AddTab(text, page);
        }
        root.AddChild(tabs);

        var name = new TextBox { Width = 200, LeftTop = new Vector2(620, 250) };
        name.TextChanged += (s, e) => Debug.Log("Name: " + name.Text);
        root.AddChild(name);
    }

    /// <summary>A scroll bar fills its parent, so each one gets a container of its size.</summary>
    static void AddScrollBar(ScrollBar bar, ControlRect bounds)
    {
        var holder = new Container { Bounds = bounds };
        bar.Max = 100;
        bar.ValueChanged += (s, e) => Debug.Log(bar.GetType().Name + ": " + bar.Value);
        holder.AddChild(bar);
        GUIManager.Instance.Root.AddChild(holder);
    }

    ScrollableArea area;
    TabView tabs;
    float scrolled;
    int tab;

    /// <summary>The scroll area and the tab view raise no events of their own: their state is watched.</summary>
    void Update()
    {
        if (area.ScrollValue.y != scrolled)
        {
            scrolled = area.ScrollValue.y;
            Debug.Log("Story scrolled to: " + scrolled);
        }
        if (tabs.ActiveTabIndex != tab)
        {
            tab = tabs.ActiveTabIndex;
            Debug.Log("Tab: " + tab);
        }
    }

    void OnGUI()
    {
        GUIManager.Instance.OnGUI();
    }
}
