// Stands in for the art the pause menu (InGameMenu) and the game-over panel (GameOverMenu) load by
// name: blank textures of plausible sizes, so the panels and their buttons lay out as drawn.
using UnityEngine;

static class GameMenusArt
{
    public static void Register()
    {
        Texture("InGameMenu_tunel_pause", 80, 80);
        foreach (string button in new[] { "InGameMenu_play", "InGameMenu_replay", "InGameMenu_exit", "InGameMenu_help" })
            Texture(button, 96, 96);
        foreach (string count in new[] { "InGameMenu_3_gri", "InGameMenu_2_gri", "InGameMenu_1_gri" })
            Texture(count, 128, 128);

        // The panel is drawn centred on a 1024 x 600 screen (its top at centre - 512); the buttons
        // hang in from the sides.
        Texture("menu_panel", 1024, 1024);
        Texture("menu_btn_left", 256, 128);
        Texture("menu_btn_right", 256, 128);
        Texture("stats_skor", 256, 64);
        Texture("stats_distance", 64, 64);
        Texture("stats_diamond", 64, 64);
        Texture("game_over_1", 512, 256);
        Texture("game_over_2", 512, 256);
    }

    static void Texture(string name, int width, int height)
    {
        Resources.Register(name, new Texture2D(name, width, height));
    }
}
