/*
 * Holds several tutorial behaviours. JumpPathTestMB builds a JumpPath from five fixed points and,
 * while the path reports Active, passes it the transform and the frame time on each Update.
 * TiltTutorial cycles a tilt picture through still, left, still and right every half second and
 * removes itself once the followed node's NodeDistanceToNameSpaceRoot exceeds 2. TurnTutorial
 * slides a hand picture while either turn control is active. Tutorial runs the same panel zoom
 * sequence as StoryTest with four panels, no captions and no sounds, then loads MainMenu.
 */
using UnityEngine;
using System.Collections;

public class JumpPathTestMB : MonoBehaviour
{
    public JumpPath Path = new JumpPath();

    private void Start()
    {
        var targets = new Vector3[]
        {
            new Vector3(0, 10, 5),
            new Vector3(0, 0, 10),
            new Vector3(0, 40, 20),
            new Vector3(0, 0, 30),
            new Vector3(0, 70, 40)
        };

        // Reset is called only after Build, with this object's transform.
        Path.Build(targets);

        Path.Reset(transform);
    }

    private void Update()
    {
        if (Path.Active)
        {
            float delta = Time.deltaTime;
            // delta is passed by reference, so WorldMove may change it; the changed value is not
            // read afterwards.
            Path.WorldMove(transform, 5, ref delta);
        }
    }
}

public class JumpTutorial : MonoBehaviour {
	
	void Start () {
	
	}
	

	void Update () {
	
	}
}


public class TiltTutorial : MonoBehaviour
{
	
	private Texture2D leftTilt, noTilt, rightTilt, leftArrow, rightArrow;
	private Vector2 center;
	/// <summary>
	/// Time of the last pose change; Update measures the half-second steps against it.
	/// </summary>
	private float changeImageTimer;
	/// <summary>
	/// Step 0-3 in the four-step pose cycle.
	/// </summary>
	private int imageState;

    public State tiltState;
    public enum State
    {
        NoTilt,
        LeftTilt,
        RightTilt
    }

	void Start ()
	{
		LoadTextures();
		center.x = Screen.width / 2f;
		center.y = Screen.height / 2f;
	}
	
	IEnumerator StartTutorial()
	{
		yield return new WaitForSeconds(1.5f);
	}

	void LoadTextures()
	{
		leftTilt = (Texture2D) Resources.Load("TiltL");
		noTilt = (Texture2D) Resources.Load("TiltN");
		rightTilt = (Texture2D) Resources.Load("TiltR");
		leftArrow = (Texture2D) Resources.Load("TiltArrowL");
		rightArrow = (Texture2D) Resources.Load("TiltArrowR");
	}

	void Update ()
	{
		if (Time.time - changeImageTimer > 0.5f)
		{
			// The modulo wraps step 3 back to 0, so a full left and right cycle takes 2 s.
			imageState = (imageState+1)%4;
			// The poses in turn: no tilt, left, no tilt, right.
			tiltState = imageState == 1 ? State.LeftTilt : imageState == 3 ? State.RightTilt : State.NoTilt;
			changeImageTimer = Time.time;
		}

		// The chained lookup runs on every frame; once the value passes 2, only this component is
		// removed, not its GameObject.
		if (GraphFollower.Instance.CurrentTarget.GraphObject.Node.NodeDistanceToNameSpaceRoot > 2)
			Destroy(this);
	}
	
	void OnGUI()
	{
		// All three poses share one rect centred on the screen and sized from the no-tilt texture.
		Rect tiltPlace = new Rect(center.x-(noTilt.width/2), center.y-(noTilt.height/2), noTilt.width, noTilt.height);
		Color tempColor = GUI.color;
		// The current pose draws at the incoming alpha, then the other two draw at 0.2 alpha over
		// the same rect as faint ghosts.
		if (tiltState == State.LeftTilt)
		{
			GUI.Label(tiltPlace, leftTilt);
			tempColor.a = 0.2f;
			GUI.color = tempColor;
			GUI.Label(tiltPlace, rightTilt);
			GUI.Label(tiltPlace, noTilt);
		}
		else if ( tiltState == State.NoTilt )
		{
			GUI.Label(tiltPlace, noTilt);

			tempColor.a = 0.2f;
			GUI.color = tempColor;

			GUI.Label(tiltPlace, rightTilt);
			GUI.Label(tiltPlace, leftTilt);
		}
		else if (tiltState == State.RightTilt)
		{
			GUI.Label(tiltPlace, rightTilt);

			tempColor.a = 0.2f;
			GUI.color = tempColor;

			GUI.Label(tiltPlace, leftTilt);
			GUI.Label(tiltPlace,	noTilt);
		}
		// Alpha goes back to 1 for the arrows; the left arrow's right edge and the right arrow's
		// left edge sit 225 pixels from the centre.
		tempColor.a = 1;
		GUI.color = tempColor;
		GUI.Label(new Rect(center.x-225-leftArrow.width,center.y-(rightArrow.height/2), leftArrow.width, leftArrow.height), leftArrow);
		GUI.Label(new Rect(center.x+225,center.y-(rightArrow.height/2), rightArrow.width, rightArrow.height), rightArrow);
	}
}

public class TurnTutorial : MonoBehaviour
{
	private Texture2D turnFinger;
	private Vector2 center;
	private float fingerPosition;

    /// <summary>
    /// Each read searches the scene for the TurnGUI object by name, so Update and OnGUI do a lookup
    /// on every access.
    /// </summary>
    private LeftTurnGUI LeftTurn
    {
        get { return GameObject.Find("TurnGUI").GetComponent<LeftTurnGUI>(); }
    }

    private RightTurnGUI RightTurn
    {
        get { return GameObject.Find("TurnGUI").GetComponent<RightTurnGUI>(); }
    }

	void Start ()
	{
		center.x = Screen.width / 2f;
		center.y = Screen.height / 2f;
		LoadTextures();
	}

	void LoadTextures()
	{
		turnFinger = (Texture2D) Resources.Load("Hand");
	}

	void Update ()
	{
        if (RightTurn.ObjectState == TurnGUI.State.active || LeftTurn.ObjectState == TurnGUI.State.active)
		{
			// The finger eases toward 200 by about 3% of the gap per frame at 60 fps and snaps
			// back to 0 past 185, so it loops without reaching 200.
			fingerPosition = Mathf.Lerp(fingerPosition, 200, Time.deltaTime*2);
			
			if (fingerPosition > 185)
			{
				fingerPosition = 0;
			}
		}
	}
	
	void OnGUI()
	{
		// A higher depth draws behind GUI from scripts with a lower depth; the depth is set back
		// to 0 after drawing.
		GUI.depth = 10;

        // Right is checked first, so when both turns are active only the right hint shows; the
        // left hint moves the same distance mirrored, starting 100 left of the centre.
        if (RightTurn.ObjectState == TurnGUI.State.active)
		{
			Rect pos = new Rect(center.x+fingerPosition, center.y-200, turnFinger.width, turnFinger.height);
			GUI.Label(pos, turnFinger);
		}
        else if (LeftTurn.ObjectState == TurnGUI.State.active)
		{
			Rect pos = new Rect(center.x-100-(fingerPosition*1), center.y-200, turnFinger.width, turnFinger.height);
			GUI.Label(pos, turnFinger);
		}

		GUI.depth = 0;
	}
}

public class Tutorial : MonoBehaviour
{

	private AudioClip clockAlarm, jetPackSound;
	private Texture2D fastForwardButton;
	private float guiAlpha;
	/// <summary>
	/// whichPage starts at 0, and DoChangeFrame increments it only while it is below 0, so it stays
	/// 0 and only windows 0-3 are read.
	/// </summary>
	private int whichPage;
	private Vector2 center;
	private State storyState;
	private GUISkin storySkin;
	private GUIStyle textStyle;
	private GUIStyle buttonStyle;
	private GUIStyle textSkin;
	
	/// <summary>
	/// Eight slots exist, but InitializeTextures fills only 0-3, which are all that page 0 indexes.
	/// </summary>
	private Texture2D[] windows = new Texture2D[8];
	private int activeFrame = -1;
	private int maxPage = 2;
	private int frameSize = 40;
	
	//We will use these to scale and position each frame correctly to at least 1024x...
	private float defaultWidth = 1024f, defaultHeight = 600f;
	private Vector2[] scalePositions = new Vector2[4];
	/// <summary>
	/// The zoom starts near zero rather than at zero, because DrawPage undoes it with 1/scale.
	/// </summary>
	private float maxScale = 2f, minScaleEnd = 1f, minScaleStart = 0.0001f;
	private float scale = 1f;
	
	void Start()
	{
		// -1 keeps the device screen from sleeping during the tutorial.
		Screen.sleepTimeout = -1;
		center.x = Screen.width / 2.0f;
		center.y = Screen.height / 2.0f;
		textStyle = ((GUISkin)Resources.Load("StorySkin")).label;
		buttonStyle = ((GUISkin)Resources.Load("StorySkin")).button;
		fastForwardButton = (Texture2D)Resources.Load("button_skip");
		InitializeTextures();
		// Runs after the textures load, because the pivots depend on their sizes.
		InitializeScalePosition();
		storyState = State.Begin;
	}
	
	/// <summary>
	/// Builds one zoom pivot per quadrant from the texture sizes around the centre; DrawPage uses
	/// the entry at activeFrame.
	/// </summary>
	void InitializeScalePosition()
	{
		//Top Left, Top Right, Bottom Left, Bottom Right
		scalePositions[0] = new Vector2(center.x - windows[0].width + frameSize/2, 
		                                center.y - windows[0].height + frameSize/2);
		
		scalePositions[1] = new Vector2(center.x + frameSize / 2 + windows[0].width,
		                                center.y - windows[1].height + frameSize / 2 );
		
		scalePositions[2] = new Vector2(center.x - windows[2].width + frameSize/2,
		                                center.y + frameSize / 2 + windows[2].height);
		
		scalePositions[3] = new Vector2(center.x + frameSize / 2 + windows[3].width,
		                                center.y + frameSize/2 + windows[3].height );
	}
	
	void InitializeTextures()
	{
		// Loads tutorial1 to tutorial4 into the page 0 slots.
		for ( int i=0; i < 4; i++)
		{
			windows[i] = (Texture2D)Resources.Load("tutorial" + (i + 1).ToString());	
		}
	}
	
	/// <summary>
	/// Moves to the next panel; after panel 3 the page check fails while whichPage is 0, so End is
	/// set instead of turning the page.
	/// </summary>
	IEnumerator DoChangeFrame()
	{
		activeFrame++;
		scale = minScaleStart;
		
		if ( activeFrame > 3)
		{
			if ( whichPage < 0 )
			{
				whichPage++;
			}
			else
			{
				storyState = State.End;
			}
			
			// Back to the first panel while still playing; at the end no panel is active, as
			// OnGUI draws one more time before Update reaches End.
			activeFrame = storyState != State.End ? 0 : -1;
			
		}
		
		if ( storyState != State.End )
		{
			// Deactive is set before the yield, so Update starts this coroutine only once per
			// panel change; after 0.1 s the zoom begins unless the sequence was skipped.
			storyState = State.Deactive;
			yield return new WaitForSeconds(0.1f);
			
			if ( storyState != State.End )
			{
				storyState = State.ScaleUp;
			}
		}
	}
	
	void Update()
	{
		if ( storyState == State.Begin )
		{
			// At 60 fps each frame closes a sixth of the gap to 1, so the alpha passes 0.6 on the
			// sixth frame and the first panel starts.
			guiAlpha = Mathf.Lerp(guiAlpha, 1, Time.deltaTime * 10);
			if ( guiAlpha > 0.6 && storyState != State.End)
			{
				storyState = State.ChangeFrame;
			}
		}
		
		if ( storyState == State.ChangeFrame )
		{
			StartCoroutine(DoChangeFrame());
		}
		else if ( storyState == State.ScaleUp )
		{
			ScaleUp();
		}
		else if ( storyState == State.ScaleDown )
		{
			ScaleDown();
		}
		else if ( storyState == State.End )
		{
			activeFrame = -1;
			// Fades at about 1.7% per frame at 60 fps; from roughly 0.66 the alpha drops below 0.1
			// in about 1.9 s before MainMenu loads.
			guiAlpha = Mathf.Lerp(guiAlpha, 0, Time.deltaTime);
			if ( guiAlpha < 0.1f )
			{
				Application.LoadLevel("MainMenu");
			}
		}
		
		// Escape ends the tutorial from any state, taking effect on the next Update.
		if ( Input.GetKeyDown(KeyCode.Escape) )
		{
			storyState = State.End;
		}
	}
	
	/// <summary>
	/// Sets Deactive at once so the scale steps stop, then sets nextState after time seconds unless
	/// End arrived during the wait.
	/// </summary>
	IEnumerator DelayState(State nextState, float time)
	{
		storyState = State.Deactive;
		yield return new WaitForSeconds(time);
		
		if ( storyState != State.End )
		{
			storyState = nextState;
		}
	}
	
	void ScaleUp()
	{
		// Each frame at 60 fps covers about 8% of the remaining gap to 2; within 0.02 of it, the
		// panel holds for 2.5 s before shrinking.
		scale = Mathf.Lerp(scale, maxScale, Time.deltaTime * 5);
		
		if (maxScale-scale < 0.02)
		{
			StartCoroutine(DelayState(State.ScaleDown, 2.5f));
		}
	}
	
	void ScaleDown()
	{
		// Returns toward 1 by a sixth of the gap per frame at 60 fps, then pauses 0.2 s before the
		// next panel.
		scale = Mathf.Lerp(scale, minScaleEnd, Time.deltaTime * 10);
		if (scale - minScaleEnd < 0.005)
		{
			StartCoroutine(DelayState(State.ChangeFrame, 0.2f));
		}
	}
	
	void OnGUI()
	{
		// A 1536-pixel-wide screen gives a factor of 1.5 about the screen centre, so all later
		// rects grow by half.
		GUIUtility.ScaleAroundPivot(new Vector2(Screen.width / defaultWidth, Screen.width / defaultWidth),
		                            new Vector2(Screen.width / 2, Screen.height / 2));
		
		DrawPage();
		
		// Pressing skip sets End, which starts the fade; the button is hidden during Begin and
		// End.
		if ( storyState != State.End && 
		    storyState != State.Begin &&
		    GUI.Button(new Rect(center.x+380, center.y +175,fastForwardButton.width/2,fastForwardButton.height/2), fastForwardButton, buttonStyle) )
		{
			storyState = State.End;
		}
	}
	
	/// <summary>
	/// Draws the texture 40 pixels smaller in each dimension, offset 20 from the centre lines into
	/// quadrant frame; other frame values draw nothing.
	/// </summary>
	void DrawFrame(Texture2D texture, int frame)
	{
		if (frame == 0)
		{
			GUI.DrawTexture(new Rect(center.x - texture.width + frameSize/2, center.y - texture.height + frameSize/2, texture.width - frameSize, texture.height - frameSize), texture);
		}
		else if (frame == 1)
		{
			GUI.DrawTexture(new Rect(center.x + frameSize/2,center.y - texture.height + frameSize/2, texture.width - frameSize,texture.height - frameSize),texture);
		}
		else if (frame == 2)
		{
			GUI.DrawTexture(new Rect(center.x - texture.width + frameSize/2, center.y + frameSize/2, texture.width - frameSize,texture.height - frameSize),texture);
		}
		else if (frame == 3)
		{
			GUI.DrawTexture(new Rect(center.x + frameSize/2,center.y + frameSize/2, texture.width - frameSize, texture.height - frameSize),texture);
		}
	}
	
	void DrawPage()
	{
		Color savedColor = GUI.color;
		
		//This for loop draws all frames based on page
		for ( int i=0; i < 4; i++)
		{
			// From the active index onward the tint stays black, so panels not yet reached draw
			// dark while earlier ones keep the saved colour.
			if ( activeFrame == i || activeFrame == -1)
			{
				GUI.color = new Color(0*guiAlpha, 0*guiAlpha, 0*guiAlpha, 1);
			}
			
			if ( activeFrame != i )
			{
				DrawFrame(windows[i + whichPage * 4], i);
			}
		}
		
		//We change the color back for the transition or active frame to normal
		GUI.color = savedColor;
		
		if ( activeFrame >= 0 )
		{
			// The inverse scale restores the matrix so the skip button drawn next is not zoomed.
			GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), scalePositions[activeFrame]);
			DrawFrame(windows[activeFrame + whichPage * 4], activeFrame);
			GUIUtility.ScaleAroundPivot(new Vector2(1/scale, 1/scale), scalePositions[activeFrame]);
		}
	}
	
	private enum State
	{
		ScaleUp,
		ScaleDown,
		ChangeFrame,
		/// <summary>
		/// Deactive marks a coroutine wait; Update takes no action in this state.
		/// </summary>
		Deactive,
		Begin,
		End
	}
}
