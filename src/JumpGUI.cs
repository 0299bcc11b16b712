/*
 * Base class for an on-screen jump indicator: a subclass supplies the images and the drawing,
 * while this class runs the state machine through the ObjectState setter. Setting active starts a
 * delayed fade-in of alphaState. Setting success or fail copies the current alpha into colorValue,
 * so the subclass's fade-out continues from that point. OnGUI dispatches on objectState for each
 * GUI event, and the subclass's fade methods return the object to notActive when they finish.
 */
using UnityEngine;
using System.Collections;

public abstract class JumpGUI : MonoBehaviour {
   

    protected Texture2D moveImageBlueLight, moveImageGreenLight, moveImageRedLight, moveImageSucces, moveImageFail;
    protected JumpGUI.State objectState;
    public enum State { notActive, active, success, fail };
    /// <summary>
    /// Subclasses' LightCounter cycles turnLightCounter through imageCount+1 values.
    /// </summary>
    protected int imageCount = 6;
    protected int turnLightCounter;
    protected float turnLightTimer;

    public int linePosition;
    public float scaleInverse;
    private float defaultWidth = 1024f;
    private float defaultHeight = 600f;

    protected float scale = 0.3f;
    public Vector2 center;
    protected float colorValue;
    protected float scaleValue;

    private float alphaState = 0.2f;
    protected JumpGUIController jumpGUIController;



    protected JumpGUI() {

    }

    public JumpGUI.State ObjectState {
        get {
            return this.objectState;
        }

        set {
            // Assigning the current state again does nothing, so a repeated success or fail does
            // not restart the fade.
            if (this.objectState != value) {
                switch (value) {
                case State.notActive:
                    this.objectState = value;
                    break;
                case State.active:
                    StartCoroutine(EnableArrow(value));
                        EnableArrow(value);
                    break;
                case State.success:
                    SuccessLightStart();
                    break;
                case State.fail:
                    FailLightStart();
                    break;
                }
            }
        }
    }

    void Start() {
        LoadImages();
        Initialize();
    }
        
    private IEnumerator EnableArrow(JumpGUI.State state) {
        jumpGUIController = SingletonBehaviour<JumpGUIController>.Instance;
		this.objectState = state;
		alphaState = 0.2f;
      	// The delay grows with the lane and shrinks with speed. With GameSystem.Speed 10, lane 2
      	// waits 0.3 + 0.1*4 = 0.7 s and lane 1 waits 0.1 + 0.1*4 = 0.5 s.
      	if(linePosition%2 == 0){
          yield return new WaitForSeconds(0.3f + 1f/GameSystem.Speed * (linePosition + 2));
		}else{
          yield return new WaitForSeconds(0.1f + 1f/GameSystem.Speed * (linePosition + 3));
		}
		// Then alpha rises by 0.04 per frame, going from 0.2 to 1 in about 20 frames.
		while(alphaState < 1){
			alphaState+=0.04f;
			yield return 0;	
		}
    }

    protected abstract void LoadImages();

    void OnGUI() {
        // Non-uniform scaling by width/1024 and height/600 around the screen centre stretches the
        // 1024x600 layout to fill the screen.
        GUIUtility.ScaleAroundPivot(new Vector2(Screen.width / defaultWidth,Screen.height/defaultHeight),new Vector2(Screen.width/2,Screen.height/2));
        if (this.objectState == State.active) {
            Color color = GUI.color;
            color.a = alphaState;
            GUI.color = color;
            DrawTurn();
            LightCounter();
        } else if (this.objectState == State.success) {
            SuccessLight();
        } else if (this.objectState == State.fail) {
            FailLight();
        }
    }

    protected abstract void DrawTurn();


    protected abstract void SuccessLight();

    protected abstract void FailLight();

    private void SuccessLightStart() {
        this.objectState = State.success;
        // The fade-out starts from the arrow's own alpha, so it follows on from wherever its
        // fade-in had reached.
        this.colorValue = alphaState;
        scaleValue = scale;
    }

    private void FailLightStart() {
        this.objectState = State.fail;
        this.colorValue = alphaState;
        scaleValue = scale;
    }

    protected abstract void LightCounter();

    private void Initialize() {
        turnLightTimer = Time.time;
        center.x = Screen.width / 2f;
        center.y = Screen.height / 2f;
        // Replaces the 0.3 default with the width ratio; this is the value later copied into
        // scaleValue on success or fail.
        scale = Screen.width/defaultWidth;
        scaleInverse = 1/scale;
    }
}
