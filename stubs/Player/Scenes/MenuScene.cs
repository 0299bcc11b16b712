// The older menu: a full-screen GUITexture background under IMGUI buttons (play loads Story), and
// a GUITexture button that shows its over and down textures as the mouse moves on it and presses.
using UnityEngine;

static class MenuScene
{
    public static void Build()
    {
        new GameObject("Main Camera").AddComponent<Camera>();

        var background = new GameObject("MenuBackground");
        background.transform.position = new Vector3(0.5f, 0.5f, 0);
        background.transform.localScale = Vector3.zero;
        var backgroundTexture = background.AddComponent<GUITexture>();
        backgroundTexture.texture = new Texture2D("MainMenu_tunel_menu_bg", 1024, 600);
        background.AddComponent<Menu>().menuBackground = backgroundTexture;

        var button = new GameObject("MenuButton");
        button.transform.position = new Vector3(0.1f, 0.1f, 1);
        button.transform.localScale = Vector3.zero;
        var buttonTexture = button.AddComponent<GUITexture>();
        buttonTexture.pixelInset = new Rect(0, 0, 96, 48);
        var menuButton = button.AddComponent<MenuButton>();
        menuButton.upMaterial = new Texture2D("menu_button_up", 96, 48);
        menuButton.overMaterial = new Texture2D("menu_button_over", 96, 48);
        menuButton.downMaterial = new Texture2D("menu_button_down", 96, 48);
        buttonTexture.texture = menuButton.upMaterial;
    }
}
