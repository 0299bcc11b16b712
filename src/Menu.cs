/*
 * Main menu drawn with immediate-mode GUI over a full-screen background texture: the play button
 * loads the Story scene, and settings and exit buttons are drawn from loaded textures.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

    public GUITexture menuBackground;
    private Texture2D playButtonTexture;
    private Texture2D settingsButtonTexture;
    private Texture2D exitButtonTexture;

    private Rect buttonRect;
    private Rect exitButtonRect;

    private float defaultWidth = 480;
    private float defaultHeight = 320;

	// Use this for initialization
	void Start () {
        LoadTextures();

        // The inset is shifted back by half the screen, so the background spans the full screen
        // size centred on the texture's position.
        menuBackground.pixelInset = new Rect(-Screen.width / 2f, -Screen.height / 2f, Screen.width, Screen.height);

        buttonRect = new Rect(Screen.width / 2f - 190, Screen.height / 2f - 50, 220, 200);

        // The exit button is placed 5 pixels from the top-right corner at its texture's own size,
        // before the scaling in OnGUI applies.
        exitButtonRect = new Rect(Screen.width - exitButtonTexture.width - 5, 5, exitButtonTexture.width, exitButtonTexture.height);
	}
	
    void OnGUI()
    {
        // Scales everything drawn after it by the ratio of the screen to a 480 by 320 layout,
        // about the screen centre; on a 960 by 640 screen every rect is drawn twice as large.
        GUIUtility.ScaleAroundPivot(
               new Vector2(Screen.width / defaultWidth, Screen.height / defaultHeight),
               new Vector2(Screen.width / 2, Screen.height / 2)
        );

        GUI.BeginGroup(buttonRect);

        if (GUI.Button(new Rect(10, 1, 100, 39), playButtonTexture, GUIStyle.none))
        {
            Application.LoadLevel("Story");    
        }
        if (GUI.Button(new Rect(120, 20, 100, 39), settingsButtonTexture, GUIStyle.none))
        {
        }
        GUI.EndGroup();

        if (GUI.Button(exitButtonRect, exitButtonTexture, GUIStyle.none))
        {
        }
    }

    void LoadTextures()
    {
         playButtonTexture = Resources.Load("MainMenu_tunel_menu_yeni_oyun") as Texture2D;
         settingsButtonTexture = Resources.Load("MainMenu_tunel_menu_ayarlar") as Texture2D;
         exitButtonTexture = Resources.Load("MainMenu_tunel_menu_cikis") as Texture2D;
    }
}
