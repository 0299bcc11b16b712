/*
 * Runs the in-game pause menu as a singleton. The pause button, P or Escape enters a paused state,
 * slides a three-button panel up from the bottom edge and pauses the music through the Sound
 * Manager. Resuming slides the panel back down and shows a 3-2-1 countdown; isPaused is cleared
 * and the music resumed only when the countdown ends. Losing application focus also pauses, unless
 * a movie was flagged as playing. The panel moves 5 pixels per OnGUI call, and yOffset holds its
 * current top edge.
 */
using System.Collections;
using UnityEngine;

public class InGameMenu : SingletonBehaviour<InGameMenu> {
    private Texture2D pauseButtonTexture, pauseButtonUpTexture, pauseButtonDownTexture;
    private Texture2D resumeButtonTexture, restartButtonTexture, quitButtonTexture, helpButtonTexture;
    private Texture2D countDownText3, countDownText2, countDownText1;

    private float centerX;
    private float panelWidth, panelHeight;
    private bool isPauseButtonHidden;
    private bool isPanelExpanding;
    private Rect panelRect;
    private Rect pauseButtonRect;
    private float yOffset;

    private bool isCountDown;
    private float countDownTimer;
    private bool isPaused;
    private bool isMoviePlaying;
    protected Vector2 center;
    private bool toTheGame;

    protected float defaultWidth = 1024;
    protected float scale = 1;
    protected float scaleInverse = 1;

    public bool IsMoviePlaying {
        get {
            return isMoviePlaying;
        }
        set {
            isMoviePlaying = value;
        }
    }
    public bool IsPaused {
        get {
            return isPaused;
        }
    }


    protected override void OnInit() {
        center.x = Screen.width / 2f;
        center.y = Screen.height / 2f;
        // Scale is relative to a 1024-wide layout; a 1536-wide screen gives 1.5 and a scaleInverse
        // of about 0.667.
        scale = Screen.width / defaultWidth; 
        scaleInverse = 1 / scale;
        LoadTextures();
        centerX = Screen.width / 2;
        panelWidth = 300;
        panelHeight = 100;
        // The panel starts with its top at Screen.height, fully below the visible area.
        panelRect = new Rect((center.x - panelWidth / 2), Screen.height, panelWidth, panelHeight); 
        // Reads pauseButtonTexture's size, so LoadTextures has to run before this line.
        pauseButtonRect = new Rect(center.x + 420, Screen.height - 100, pauseButtonTexture.width, pauseButtonTexture.height);
        yOffset = Screen.height;
    }

    public void ForcePause() {
        isPanelExpanding = !isPanelExpanding;
        // isPauseButtonHidden is toggled rather than set, and hides the pause button while paused; the
        // countdown toggles it back, so pause and resume must stay paired.
        isPauseButtonHidden = !isPauseButtonHidden;
        isPaused = true;
        GameObject.Find("Sound Manager").GetComponent<SoundController>().PauseStartMusicControl();
    }

    private void Update() {
        // Escape is ignored during the countdown. While paused it only sets toTheGame, which
        // DrawPanel consumes on its next call to resume.
        if (Input.GetKeyDown(KeyCode.Escape) && !isCountDown){
            if (!isPaused) 
            {
                PauseGame();
            } 
            else 
            {
                toTheGame = true;
            }
            
            
        }
        
    }

    private void PauseGame() {
        // Flipping isPanelExpanding makes OnGUI run ExpandPanel instead of CollapsePanel from its
        // next call on.
        isPanelExpanding = !isPanelExpanding;
        isPauseButtonHidden = !isPauseButtonHidden;
        isPaused = true;
        GameObject.Find("Sound Manager").GetComponent<SoundController>().PauseStartMusicControl();
    }

    private void ResumeGame() {
        isPanelExpanding = !isPanelExpanding;
		pauseButtonTexture = pauseButtonUpTexture;
        CollapsePanel();
        // countDownTimer marks the moment of resuming; CountDown measures elapsed seconds from it,
        // and isPaused stays true until it finishes.
        countDownTimer = Time.time;
        isCountDown = true;
    }

    private void OnGUI() {
        // Scaling around the bottom centre of the screen keeps the pause button and panel anchored
        // to the bottom edge at any resolution.
        GUIUtility.ScaleAroundPivot(new Vector2(scale,scale), new Vector2(center.x, center.y*2));
        if (!isPauseButtonHidden) {
			// P is polled here inside OnGUI, while Escape is handled in Update.
			if (GUI.Button(pauseButtonRect, pauseButtonTexture, GUIStyle.none) || Input.GetKeyDown(KeyCode.P)) {
                PauseGame();
            }
        }
        // Either ExpandPanel or CollapsePanel runs on every OnGUI call, so the panel is always
        // drawn and only its position differs.
        if (isPanelExpanding) {
			pauseButtonTexture = pauseButtonDownTexture;
            ExpandPanel();
        } else {
            pauseButtonTexture = pauseButtonUpTexture;
            CollapsePanel();
        }
        if (isCountDown) { 
            CountDown();
        }
        GUIUtility.ScaleAroundPivot(new Vector2(scaleInverse,scaleInverse), new Vector2(center.x, center.y));
    }

    private void CountDown() {
        // From 0 to 1 s it shows 3, from 1 to 2 s it shows 2 and from 2 to 3 s it shows 1; after 3
        // s play resumes.
        if (Time.time - countDownTimer < 1f) {
			GUI.Label(new Rect((Screen.width - countDownText3.width) / 2, (Screen.height - countDownText3.height) / 2, countDownText3.width, countDownText3.height), countDownText3, GUIStyle.none);
        } else if (Time.time - countDownTimer < 2f) {
			GUI.Label(new Rect((Screen.width - countDownText2.width) / 2, (Screen.height - countDownText2.height) / 2, countDownText2.width, countDownText2.height), countDownText2, GUIStyle.none);
        } else if (Time.time - countDownTimer < 3f) {
			GUI.Label(new Rect((Screen.width - countDownText1.width) / 2, (Screen.height - countDownText1.height) / 2, countDownText1.width, countDownText1.height), countDownText1, GUIStyle.none);
        } else if (Time.time - countDownTimer > 3f) {
            isPauseButtonHidden = !isPauseButtonHidden;
            isCountDown = false;
            isPaused = false;
            GameObject.Find("Sound Manager").GetComponent<SoundController>().PauseEndMusicControl();
        }
    }

    private void ExpandPanel() {
        // Moves up 5 px while at most 95 px are visible and stops once 100 px (the full
        // panelHeight) are on screen, which is 20 steps from the hidden start.
        if ((Screen.height - yOffset) <= (panelRect.height - 5)) {
            yOffset = yOffset - 5;
            panelRect.y = yOffset;
        }
        DrawPanel();
    }

    private void CollapsePanel() {
        // Moves down until the visible part is negative, ending with the top 5 px below the screen
        // edge.
        if ((Screen.height - yOffset) >= 0) {
            yOffset = yOffset + 5;
            panelRect.y = yOffset;
        }
        DrawPanel();
    }

    private void DrawPanel() {
		GUI.BeginGroup(panelRect);
			// Buttons sit in group coordinates at x 0, 100 and 200, 10 px above the panel's top.
			if (GUI.Button(new Rect(0, -10, resumeButtonTexture.width, resumeButtonTexture.height), resumeButtonTexture, GUIStyle.none)){
                toTheGame = true;
            }
            // Checked here so that a resume requested by Escape in Update is acted on during GUI
            // drawing.
            if (toTheGame) {
                toTheGame = false;
                ResumeGame();
            }

			if (GUI.Button(new Rect(100, -10, restartButtonTexture.width, restartButtonTexture.height), restartButtonTexture, GUIStyle.none)) {
	            Application.LoadLevel(Application.loadedLevel);
	        }

			if (GUI.Button(new Rect(200, -10, quitButtonTexture.width, quitButtonTexture.height), quitButtonTexture, GUIStyle.none)) {
                Application.LoadLevel("MainMenu");
            }
        GUI.EndGroup();
    }

    private void LoadTextures() {
        pauseButtonUpTexture   = (Texture2D)Resources.Load("InGameMenu_tunel_pause");
		pauseButtonDownTexture = (Texture2D)Resources.Load("InGameMenu_tunel_pause");
        pauseButtonTexture      = pauseButtonUpTexture;
        resumeButtonTexture = (Texture2D)Resources.Load("InGameMenu_play");
        restartButtonTexture = (Texture2D)Resources.Load("InGameMenu_replay");
        quitButtonTexture = (Texture2D)Resources.Load("InGameMenu_exit");
        helpButtonTexture = (Texture2D)Resources.Load("InGameMenu_help");
		countDownText3 = (Texture2D)Resources.Load("InGameMenu_3_gri");
		countDownText2 = (Texture2D)Resources.Load("InGameMenu_2_gri");
		countDownText1 = (Texture2D)Resources.Load("InGameMenu_1_gri");
    }

    private void OnApplicationFocus(bool focus) {
        if (!focus) {
           StartCoroutine(PauseSound());
        } 
    }

    private IEnumerator PauseSound() {
        // When a movie was flagged, the focus loss is put down to it: the flag is cleared and no
        // pause happens.
        if (!isMoviePlaying) {
            // Waits two fixed-update steps before pausing.
            for (int i = 0; i < 2; i++) {
                yield return new WaitForFixedUpdate();
            }
            if (!isPaused) {
                PauseGame();
            }
        } else {
            isMoviePlaying = false;
        }
    }
}
