/*
 * Shows the end-of-run screen. When FadeOutCamera is called with the crash material, it computes
 * the final score, raises the lowest stored high score if beaten, disables the pause menu and
 * starts a chain of iTween tweens. The tweens drive backgroundColor alpha, objectPosition and
 * scoreCount through the public update methods. OnGUI, active only once isGameOver is set, draws
 * the panel, stats and buttons from those values. The chain runs in order: the background fade and
 * a delayed panel drop, then the score count-up, then the button slide-in.
 */
using UnityEngine;

public class GameOverMenu : MonoBehaviour {
    private Texture2D buttonRestart;
    private Texture2D buttonQuit;
    private Texture2D background;
    private Texture2D hitType;
    private Texture2D diamondTexture;
    private Texture2D distanceTexture;
    private Texture2D scoreTexture;
    private GUIStyle buttonSkin;
    private GUIStyle textSkin;
    private GUIStyle scoreSkin;
    private GameObject diamondScore;
    private GameObject distanceScore;
    private GameObject score;
    private GameObject diamondObject;
    private GameObject scoreObject;
    private GameObject distanceObject;
    private GameObject backgroundObject;
    private GameObject restartObject;
    private GameObject quitObject;
    private GameObject parentObject;
    private int diamondCount;
    private float distanceCount;
	private int scoreCount;
	private int scoreCountTarget;
    /// <summary>
    /// Reference resolution the layout coordinates are written for; GameOverScreen scales by the
    /// screen width against defaultWidth.
    /// </summary>
    private float defaultWidth = 1024;
    private float defaultHeight = 600;
    public float scale = 1;
    private float scaleInverse = 1;
    private float centerX;
    private float centerY;
    private Color backgroundColor = Color.black;
    public Vector2 objectPosition;
    private Material shadowFontMaterial;
    private Font shadowFont;    
    private bool isGameOver;
    public void Awake(){
        // The centre is computed once, so layout positions use the resolution at load time.
        centerX = Screen.width / 2f;
        centerY = Screen.height / 2f;
    }
    void Start(){
        buttonRestart   = (Texture2D)Resources.Load("menu_btn_left");
        buttonQuit      = (Texture2D)Resources.Load("menu_btn_right");
        background      = (Texture2D)Resources.Load("menu_panel");
        diamondTexture  = (Texture2D)Resources.Load("stats_diamond");
        scoreTexture    = (Texture2D)Resources.Load("stats_skor");
        distanceTexture = (Texture2D)Resources.Load("stats_distance");
        GUISkin mySkin  = (GUISkin)Resources.Load("GUISkin48");
        buttonSkin              = mySkin.button;
        textSkin                = mySkin.label;
        scoreSkin = ((GUISkin)Resources.Load("GUISkin64")).label;

        iTween.CameraFadeAdd();
        // The camera starts fully covered (amount 1) and clears over 1 s, fading the scene in.
        iTween.CameraFadeFrom(iTween.Hash("amount", 1f, "time", 1f));
    }
    GameObject CreateGUIText(string text, Font font, Material fontMaterial) {
        GameObject textObject = new GameObject();
        textObject.AddComponent<GUIText>();
        textObject.transform.localScale = new Vector3(0f, 0f, 1f);
        textObject.transform.eulerAngles = Vector3.zero;
        textObject.guiText.text = text;
        textObject.guiText.font = font;
        textObject.guiText.material = fontMaterial;
        textObject.transform.parent = parentObject.transform;
        return textObject;
    }
    GameObject CreateGUITexture(Texture2D texture) {
        GameObject textureObject = new GameObject();
        textureObject.AddComponent<GUITexture>();
        textureObject.transform.localScale = new Vector3(0f, 0f, 1f);
        textureObject.transform.eulerAngles = Vector3.zero;
        textureObject.guiTexture.texture = texture;
        // Offsetting the inset by half the size centres the texture on the object's position; a
        // 200x100 texture gets an inset of (-100, -50, 200, 100).
        textureObject.guiTexture.pixelInset = new Rect(-1 * texture.width / 2f, -1 * texture.height / 2f, texture.width, texture.height);
        textureObject.transform.parent = parentObject.transform;
        textureObject.gameObject.AddComponent<GUITextureScale>();
        return textureObject;
    }
    void OnGUI() {
        if (isGameOver) {
            GUI.depth = 0;
            scale = Screen.width / defaultWidth;
            scaleInverse = 1 / scale;
            // GUI.color carries backgroundColor, whose alpha is tweened from 0 to 1, so every
            // element drawn in GameOverScreen fades in together.
            GUI.color = backgroundColor;
            GameOverScreen(objectPosition);
        }
        
    }
    public void FadeOutCamera(CrashMaterialType crash){
        distanceCount = GraphFollower.Instance.GetFineTunedMoveDistance();
        diamondCount = GameSystem.GetDiamondCount();
		// For example, 12 diamonds and 345.7 m give 12*10 + 345 = 465; the distance is truncated,
		// not rounded.
		scoreCountTarget = diamondCount * 10 + (int)distanceCount;
        PlayerPrefHighScore lowScore = GameSystem.PlayerPref.GetLowestHighScore();
        // Only the lowest entry is compared, so a run enters the table by overwriting that
        // smallest value.
        if (lowScore.HighScore < scoreCountTarget) 
        {
            lowScore.HighScore = scoreCountTarget;
        }
        isGameOver = true;
        ((GameObject.Find("GameSystem").GetComponent("InGameMenu")) as InGameMenu).enabled = false;
        GameObject.Find("Sound Manager").GetComponent<SoundController>().PlayGameOverMusic();    
        // Diamond crashes use game_over_1; Wood, Rock and Metal use game_over_2; any other
        // material leaves hitType as it was.
        if(crash == CrashMaterialType.Diamond){
            hitType = (Texture2D)Resources.Load("game_over_1");
        }else if(crash == CrashMaterialType.Wood){
            hitType = (Texture2D)Resources.Load("game_over_2");
        }else if(crash == CrashMaterialType.Rock || crash == CrashMaterialType.Metal){
            hitType = (Texture2D)Resources.Load("game_over_2");
        }
        iTween.CameraFadeTo(iTween.Hash("amount",1f, "time",1f));
        gameOverScreenYPosition();
    }
    private void GameOverScreen(Vector2 pos){
        // Scales uniformly by the width ratio around the screen centre, so the 1024-wide layout
        // grows with the screen; a 2048-pixel-wide screen doubles every element.
        GUIUtility.ScaleAroundPivot(new Vector2(Screen.width/defaultWidth,Screen.width/defaultWidth),new Vector2(Screen.width/2,Screen.height/2));
        // Draws only after FadeOutCamera has loaded hitType.
        GUI.DrawTexture(new Rect(centerX-hitType.width/2f, centerY-hitType.height/2f, hitType.width, hitType.height), hitType);
        // Panel items add pos.y, which is tweened from -500 to 0, so they drop in from above; the
        // panel's top settles 512 above centre.
        GUI.DrawTexture(new Rect(centerX-background.width/2f, centerY-512 + pos.y, background.width, background.height), background);

        GUI.DrawTexture(new Rect(centerX-scoreTexture.width/2, centerY-150+pos.y, scoreTexture.width, scoreTexture.height), scoreTexture);

        GUI.DrawTexture(new Rect(centerX-200, centerY + pos.y, distanceTexture.width, distanceTexture.height), distanceTexture);
        GUI.DrawTexture(new Rect(centerX-200, centerY+100+pos.y, diamondTexture.width, diamondTexture.height), diamondTexture);
        // The two buttons use pos.x with opposite signs. As it tweens from -200 to 0, restart
        // moves from centerX-858 to centerX-658 and quit from centerX+448 to centerX+248, so they
        // slide in from both sides.
        if(GUI.Button(new Rect(centerX-658+pos.x, centerY+60, buttonRestart.width, buttonRestart.height), buttonRestart, buttonSkin)){
            // Reloading the current level restarts the run.
            Application.LoadLevel(Application.loadedLevel);
        }
        if(GUI.Button(new Rect(centerX+248-pos.x, centerY+60, buttonQuit.width, buttonQuit.height), buttonQuit, buttonSkin)){
            Application.LoadLevel("MainMenu");
        }
        // The "00000" format pads to five digits and rounds the float distance, so 345.7 is shown
        // as "00346 m".
        GUI.Label(new Rect(centerX-125, centerY+pos.y, 341, 75), distanceCount.ToString("00000") + " m", textSkin);
        GUI.Label(new Rect(centerX-175, centerY+100+pos.y, 341, 75), diamondCount.ToString("00000"), textSkin);
        GUI.Label(new Rect(centerX, centerY+100+pos.y, 341, 75), "x10", textSkin);
        // Shows scoreCount rather than scoreCountTarget, so the number counts up during
        // scoreCountAnimation.
        GUI.Label(new Rect(centerX-150, centerY-90+pos.y, 300, 100), scoreCount.ToString("00000"), scoreSkin);
    }
    private void gameOverScreenYPosition(){
      // iTween calls the onupdate and oncomplete methods by name on this GameObject. Renaming
      // updateBackgroundValue, updateFromYValue, scoreCountAnimation, updateScoreValue,
      // gameOverScreenXPosition or updateFromXValue breaks the chain.
      iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, 
                                             "onupdatetarget", gameObject, "onupdate", "updateBackgroundValue", 
                                             "time", 2f, "easetype", iTween.EaseType.linear));

      // The panel drop waits 3 s, until after the 2 s background fade, then overshoots elastically
      // before settling at 0; when it completes it starts the score count.
      iTween.ValueTo(gameObject, iTween.Hash("from", -500f, "to", 0, 
                                             "onupdatetarget", gameObject, "onupdate", "updateFromYValue", 
                                             "time", 2, "easetype", iTween.EaseType.easeOutElastic,
                                             "delay", 3f,
                                             "oncompletetarget", gameObject, "oncomplete", "scoreCountAnimation")); 
    }

    public void updateFromYValue(float newValue) {
        objectPosition.y = newValue;
    }

    public void updateBackgroundValue(float newValue) {
        // Keeps the current GUI colour's RGB and replaces only the alpha with the tweened value.
        backgroundColor = new Color (GUI.color.r, GUI.color.g, GUI.color.b, newValue);
    }

    private void gameOverScreenXPosition(){
      // Last step of the chain, started when the score count-up finishes.
      iTween.ValueTo(gameObject, iTween.Hash("from", -200, "to", 0, 
                                             "onupdatetarget", gameObject, "onupdate", "updateFromXValue", 
                                             "time", 1, "easetype", iTween.EaseType.easeOutElastic)); 
    }
    private void scoreCountAnimation() {

        // Counts linearly from 0 to scoreCountTarget in 0.9 s, whatever the size of the score.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", scoreCountTarget, 
                                               "onupdatetarget", gameObject, "onupdate", "updateScoreValue", 
                                               "time", 0.9f, "easetype", iTween.EaseType.linear, 
                                               "oncompletetarget", gameObject, "oncomplete", "gameOverScreenXPosition"));
    }
	
    public void updateScoreValue(float newValue) {
        // The cast truncates the tweened float toward zero.
        scoreCount = (int)newValue;
    }

    public void updateFromXValue(float newValue) {
        objectPosition.x = newValue;
    }
}
