/*
 * Base for a turn cue drawn with immediate-mode GUI and driven by a four-state machine. While
 * active, each OnGUI draws the subclass's row of images and steps which one is lit. Success and
 * fail each capture the starting alpha and scale once; the subclass then draws its fading flash on
 * every OnGUI until it sets notActive itself.
 */
using UnityEngine;

public abstract class TurnGUI : MonoBehaviour
{
    //required fields for draw turn gui
    protected Texture2D turnImageLight;
    protected Texture2D turnImageNoLight;

    protected int turnLightCounter;
    protected float turnLightTimer;

    protected int imageCount = 6;
    protected float guiTurnScale = 0.1f;

    protected State objectState;

    protected float colorValue;
    protected float scaleValue;

    public int GuiCounter { get; protected set; }
    public State ObjectState
    {
        get { return objectState; }
        set 
        {
            // Setting the current state again is ignored, so repeating success or fail does not
            // restart a flash that is already fading.
            if (objectState != value)
            {
                switch (value)
                {
                    case State.notActive :
                        objectState = value;
                    break;
                    case State.active:
                        objectState = value;
                    break;
                    case State.success :
                        SuccessLightStart();
                    break;
                    case State.fail :
                        FailLightStart();
                    break;
                }
            }
        }
    }
    // Use this for initialization
    void Start()
    {
        LoadImages();
        Initialize();
    }

    public State GetObjectState()
    {
        return objectState;
    }

  
    void OnGUI()
    {
        GuiCounter++;
        if (Event.current.type.Equals(EventType.Repaint)) { }
        
        if (objectState == State.active)
        {
            DrawTurn();

            LightCounter();
        }
        else if (objectState == State.success)
        {
            SuccessLight();
        }
        else if (objectState == State.fail)
        {
            FailLight();
        }

       
    }
    void LightCounter()
    {
        // The lit image moves on every 0.08 seconds.
        if (Time.time - turnLightTimer > 0.08f)
        {
            turnLightCounter++;

            // Counts from 0 to imageCount before wrapping; with 6 images the value 6 lights none,
            // leaving a short dark beat in each cycle.
            if (turnLightCounter == (imageCount + 1))
            {
                turnLightCounter = 0;
            }

            turnLightTimer = Time.time;
        }
    }

    void SuccessLightStart()
    {
        objectState = State.success;        
        // The flash starts from the GUI alpha current at the moment of the change and from the
        // normal image scale.
        colorValue = GUI.color.a;
        scaleValue = guiTurnScale;
    }

    void FailLightStart()
    {
        objectState = State.fail;
        colorValue = GUI.color.a;
        scaleValue = guiTurnScale;
    }

    void Initialize()
    {
        turnLightTimer = Time.time;
    }

    protected abstract void LoadImages();
    
    protected abstract void DrawTurn();

    protected abstract void SuccessLight();

    protected abstract void FailLight();

    public enum State
    {
        notActive,
        active, 
        success,
        fail
    }
}
