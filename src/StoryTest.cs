/*
 * Plays a two-page comic intro in which four panels per page zoom in one at a time, then loads the
 * MainMenu scene. Update drives a state machine held in storyState: Begin fades in, ChangeFrame
 * moves to the next panel, ScaleUp and ScaleDown animate the zoom, and Deactive idles while a
 * coroutine waits before it sets the next state. OnGUI draws every panel each frame through
 * DrawPage, DrawFrame and DrawText, using activeFrame, whichPage and scale as they stand. Escape
 * or the skip button sets End, and each waiting coroutine checks for End before it writes a state,
 * so a pending wait does not undo a skip.
 */
using UnityEngine;
using System.Collections;

public class StoryTest : MonoBehaviour
{

	private AudioClip clockAlarm, jetPackSound;
	private Texture2D fastForwardButton;
	private float guiAlpha;
	/// <summary>
	/// Page index, 0 or 1; the textures for a page start at windows[whichPage * 4].
	/// </summary>
	private int whichPage;
	private Vector2 center;
	private State storyState;
	private GUISkin storySkin;
	private GUIStyle textStyle;
	private GUIStyle buttonStyle;
	private GUIStyle textSkin;

	private Texture2D[] windows = new Texture2D[8];
	/// <summary>
	/// Index 0-3 of the panel being zoomed, or -1 when no panel is zoomed; DrawPage bases both the
	/// tint and the zoomed redraw on it.
	/// </summary>
	private int activeFrame = -1;
	private int maxPage = 2;
	/// <summary>
	/// DrawFrame shrinks each texture by 40 in each dimension and offsets it by 20 from the centre
	/// lines, which leaves a 40-pixel gutter between the quadrants.
	/// </summary>
	private int frameSize = 40;
	
	//We will use these to scale and position each frame correctly to at least 1024x...
	private float defaultWidth = 1024f, defaultHeight = 600f;
	private Vector2[] scalePositions = new Vector2[4];
	/// <summary>
	/// The zoom runs from minScaleStart up to maxScale and settles back to minScaleEnd; the start
	/// value is tiny but not zero because DrawPage undoes the zoom with 1/scale.
	/// </summary>
	private float maxScale = 2f, minScaleEnd = 1f, minScaleStart = 0.0001f;
	private float scale = 1f;
	
	void Start()
	{
		// -1 keeps the device screen from sleeping while the story runs.
		Screen.sleepTimeout = -1;
		center.x = Screen.width / 2.0f;
		center.y = Screen.height / 2.0f;
		textStyle = ((GUISkin)Resources.Load("StorySkin")).label;
		buttonStyle = ((GUISkin)Resources.Load("StorySkin")).button;
		fastForwardButton = (Texture2D)Resources.Load("button_skip");
		clockAlarm = (AudioClip)Resources.Load("watch");
		jetPackSound = (AudioClip)Resources.Load("boost");
		// Textures must load first, because InitializeScalePosition reads their sizes.
		InitializeTextures();
		InitializeScalePosition();
		storyState = State.Begin;
	}
	
	/// <summary>
	/// Computes a zoom pivot for each quadrant from the panel texture sizes and the centre;
	/// DrawPage scales the active panel around the entry at activeFrame.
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
		// Loads story1 to story8: entries 0-3 belong to page 0 and entries 4-7 to page 1.
		for ( int i=0; i < 8; i++)
		{
			windows[i] = (Texture2D)Resources.Load("story" + (i + 1).ToString());	
		}
	}
	

	/// <summary>
	/// Moves to the next panel, turns to page 1 after panel 3 of page 0, and ends after panel 3 of
	/// page 1. Deactive is set before the first yield, so Update stops starting this coroutine in
	/// the same frame; after 0.1 s the zoom starts unless a skip has set End.
	/// </summary>
	IEnumerator DoChangeFrame()
	{
		activeFrame++;
		scale = minScaleStart;
		
		if ( activeFrame > 3)
		{
			if ( whichPage < 1 )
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
			storyState = State.Deactive;
			yield return new WaitForSeconds(0.1f);
			
			if ( storyState != State.End )
			{
				storyState = State.ScaleUp;
			}
		}
		
		// Panel 2 of page 0 plays the alarm and panel 3 of page 1 plays the boost; at the end
		// activeFrame is -1, so neither sound plays.
		if (activeFrame == 2 && whichPage == 0)
		{
			StartCoroutine(PlayAlarm());
		}
		else if (activeFrame == 3 && whichPage == 1)
		{
			StartCoroutine(PlayJetPack());
		}
	}

	void Update()
	{
		if ( storyState == State.Begin )
		{
			// With deltaTime at 1/60, each step closes a sixth of the gap to 1, so from 0 the
			// alpha passes 0.6 after six frames.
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
			// At 60 fps the alpha loses about 1.7% per frame; from the roughly 0.66 left after
			// Begin it drops below 0.1 in about 1.9 s, and then the menu loads.
			guiAlpha = Mathf.Lerp(guiAlpha, 0, Time.deltaTime);
			if ( guiAlpha < 0.1f )
			{
				print ("Load Menu");
				Application.LoadLevel("MainMenu");
			}
		}
		
		// Escape ends the story from any state; this check runs after the state branch, so the
		// fade starts on the next frame.
		if ( Input.GetKeyDown(KeyCode.Escape) )
		{
			storyState = State.End;
		}
	}
	
	/// <summary>
	/// Parks the machine in Deactive so ScaleUp and ScaleDown are no longer called, then after time
	/// seconds sets nextState unless End was set during the wait.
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
		// At 60 fps each frame covers about 8% of the gap to 2; once the scale is within 0.02 of
		// it, the panel holds for 2.5 s.
		scale = Mathf.Lerp(scale, maxScale, Time.deltaTime * 5);
		
		if (maxScale-scale < 0.02)
		{
			StartCoroutine(DelayState(State.ScaleDown, 2.5f));
		}
	}
	
	void ScaleDown()
	{
		// At 60 fps the scale shrinks by a sixth of the gap each frame until it is within 0.005 of
		// 1, then it waits 0.2 s before the next panel.
		scale = Mathf.Lerp(scale, minScaleEnd, Time.deltaTime * 10);
		if (scale - minScaleEnd < 0.005)
		{
			StartCoroutine(DelayState(State.ChangeFrame, 0.2f));
		}
	}

	void OnGUI()
	{
		// Scales everything uniformly by screen width over 1024 about the screen centre, so a
		// 2048-pixel-wide screen draws at twice the size.
		GUIUtility.ScaleAroundPivot(new Vector2(Screen.width / defaultWidth, Screen.width / defaultWidth),
			new Vector2(Screen.width / 2, Screen.height / 2));
		
		DrawPage();
		
		// The skip button shows only outside Begin and End; pressing it sets End, and Update then
		// fades out.
		if ( storyState != State.End && 
			storyState != State.Begin &&
			GUI.Button(new Rect(center.x+380, center.y +175,fastForwardButton.width/2,fastForwardButton.height/2), fastForwardButton, buttonStyle) )
		{
			storyState = State.End;
		}
	}

	/// <summary>
	/// Places a texture in one quadrant around the centre. For a 400x300 texture in frame 0 the
	/// rect starts at centre.x - 380 and is 360 wide, so its right edge sits 20 left of the centre.
	/// Any other frame value draws nothing.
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
	
	/// <summary>
	/// Captions are fixed per panel and page and placed by hand relative to the centre; panel 2 of
	/// page 0 has no caption.
	/// </summary>
	void DrawText(int frame, int page)
	{
		if (frame == 0 && page == 0)
		{
			GUI.Label(new Rect(center.x - 292, center.y -250, 120, 75), "What a beautiful day to test my new Rocket Pack", textStyle);
		}
		else if (frame == 1 && page == 0)
		{
			GUI.Label(new Rect(center.x + 328, center.y -125, 120, 75), "PERFECT!!", textStyle);
		}
		else if (frame == 2 && page == 0)
		{
		}
		else if (frame == 3 && page == 0)
		{
			GUI.Label(new Rect(center.x + 188, center.y + 50, 120, 75), "CAN!!\nYour new invention will be mine!!", textStyle);
		}
		else if (frame == 0 && page == 1)
		{
			GUI.Label(new Rect(center.x - 452, center.y -235, 120, 75), "I will send my robot army.", textStyle);
		}
		else if (frame == 1 && page == 1)
		{
			GUI.Label(new Rect(center.x + 73, center.y -250, 120, 75), "That won't be so easy!", textStyle);
		}
		else if (frame == 2 && page == 1)
		{
			GUI.Label(new Rect(center.x - 448, center.y + 60, 120, 75), "GET HIM!!!", textStyle);
		}
		else if (frame == 3 && page == 1)
		{
			GUI.Label(new Rect(center.x + 332, center.y + 72, 120, 75), "Let's do this!", textStyle);
		}
	}
	
	/// <summary>
	/// Draws the inactive panels of the current page first and the active panel last, so the zoomed
	/// panel lies over its neighbours.
	/// </summary>
	void DrawPage()
	{
		Color savedColor = GUI.color;
		
		//This for loop draws all frames based on page
		for ( int i=0; i < 4; i++)
		{
			// Once the loop reaches the active panel, the tint turns black and stays black for the
			// rest of the loop. Later panels draw dark while earlier ones keep the saved colour,
			// and with no active panel every panel is dark.
			if ( activeFrame == i || activeFrame == -1)
			{
				GUI.color = new Color(0*guiAlpha, 0*guiAlpha, 0*guiAlpha, 1);
			}
			
			if ( activeFrame != i )
			{
				DrawFrame(windows[i + whichPage * 4], i);
				DrawText(i, whichPage);
			}
		}
		
		//We change the color back for the transition or active frame to normal
		GUI.color = savedColor;
		
		if ( activeFrame >= 0 )
		{
			// Scales around the quadrant pivot, draws, then applies the inverse so that the skip
			// button drawn afterwards is not zoomed.
			GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), scalePositions[activeFrame]);
			DrawFrame(windows[activeFrame + whichPage * 4], activeFrame);
			DrawText(activeFrame, whichPage);
			GUIUtility.ScaleAroundPivot(new Vector2(1/scale, 1/scale), scalePositions[activeFrame]);
		}
	}

	/// <summary>
	/// After 0.1 s, adds a new AudioSource to this object on each call and plays the alarm on it.
	/// </summary>
	IEnumerator PlayAlarm()
	{
		yield return new WaitForSeconds(.1f);
		AudioSource audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.clip = clockAlarm;
		audioSource.Play();
	}
	
	IEnumerator PlayJetPack()
	{
		yield return new WaitForSeconds(.1f);
		AudioSource audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.clip = jetPackSound;
		audioSource.Play();
	}
	
	private enum State
	{
		ScaleUp,
		ScaleDown,
		ChangeFrame,
		/// <summary>
		/// Deactive means a coroutine owns the next transition; Update does nothing in this state.
		/// </summary>
		Deactive,
		Begin,
		End
	}
}
