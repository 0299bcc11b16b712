/*
 * Builds the menu scene's GUI in Awake as four containers under the GUIManager root: a background
 * with logo, a main page of three buttons and a sound toggle, a three-image how-to-play carousel,
 * and a high-score list. Tap handlers and the Escape key switch pages, and each switch sets the
 * Visible flag of all four containers so no earlier page stays shown. OnGUI passes every GUI event
 * to GUIManager, which draws the pages and feeds them input. Play fades the camera to black, then
 * loads the LoadingScreen level from a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using Zalmelix.Common.Controls;
using Zalmelix.Core;
using Zalmelix.Core.Controls;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public Container BackgroundContainer { get; private set; } 
	public Container MainPage { get; private set; }
	public Container HowToPlayPage { get; private set; }
	public Container HighScorePage { get; private set; }
	public GUISkin TheSkin;
	private LinkedListNode<ImageControl> currentHowToPlayImageNode;
	private LinkedList<ImageControl> howToPlayImages = new LinkedList<ImageControl>();
	protected static readonly Vector2 DefaultScreenSize = new Vector2(1024f, 600f);
	/// <summary>
	/// Layout numbers in this class are written for a 1024x600 design, and this maps them to the
	/// real screen by the width ratio alone. On a 1280-pixel-wide screen it is 1.25, so the point
	/// (320, 200) becomes (400, 250). Heights get the same factor, so the design proportions are
	/// kept rather than stretched to fill the height.
	/// </summary>
	protected static float SizeScale {
		get { return Screen.width/DefaultScreenSize.x; }
	}

	private static Vector2 SizeScaledVector2(float x, float y) {
		return SizeScale*new Vector2(x, y);
	}

	void Start() {
		GameSystem.PlayerPref.ApplySoundPreference();
	}

	void CreateBackGround() {
		BackgroundContainer = new Container();
		BackgroundContainer.Id = "BackgroundContainer";
		BackgroundContainer.Bounds = new ControlRect(Vector2.zero, ScreenMetrics.RightBottom);
		GUIManager.Instance.Root.AddChild(BackgroundContainer);

		ImageControl backgroundControl = new ImageControl(TheSkin.FindStyle("image.Background"));
		BackgroundContainer.AddChild(backgroundControl);
		backgroundControl.Size *= SizeScale;
		backgroundControl.ScreenLeftCenter = backgroundControl.ScreenLeftCenter;

		ImageControl logoControl = new ImageControl(TheSkin.FindStyle("image.Logo"));
		// The logo is drawn at 85% of its scaled size. The (52, 10) offset passed below is not
		// multiplied by SizeScale, unlike the main-page button positions.
		logoControl.Size *= SizeScale*0.85f;

		AlphaContainer.DominateControl(logoControl, ControlAnchor.ScreenCenterTop, ControlAnchor.ScreenCenterTop, new Vector2(52f, 10f), true, BackgroundContainer);
	}

	void CreateMainPage() {
		MainPage = new Container();
		MainPage.Size = ScreenMetrics.RightBottom;
		MainPage.Parent = GUIManager.Instance.Root;

		Button playButton = new Button(TheSkin.FindStyle("button.MainPage.Play"));
		playButton.Parent = MainPage;
		// Each button takes the pixel size of its normal-state background texture times SizeScale,
		// so a 300x100 texture becomes 375x125 at scale 1.25.
		playButton.Size = playButton.Style.normal.background.Size()*SizeScale;
		playButton.LeftTop = new Vector2(320f, 200f)*SizeScale;
		playButton.Tap += buttonMainPagePlay_Tap;

		Button scoreBoardButton = new Button(TheSkin.FindStyle("button.MainPage.ScoreBoard"));
		scoreBoardButton.Parent = MainPage;
		scoreBoardButton.Size = scoreBoardButton.Style.normal.background.Size()*SizeScale;
		scoreBoardButton.LeftTop = new Vector2(320f, 330f)*SizeScale;
		scoreBoardButton.Tap += buttonMainPageScoreBoard_Tap;

		Button howToPlayButton = new Button(TheSkin.FindStyle("button.MainPage.HowToPlay"));
		howToPlayButton.Parent = MainPage;
		howToPlayButton.Size = howToPlayButton.Style.normal.background.Size()*SizeScale;
		howToPlayButton.LeftTop = new Vector2(320f, 460f)*SizeScale;
		howToPlayButton.Tap += buttonHowToPlay_Tap;
		
		var buttonSound = new ToggleButton(TheSkin.FindStyle("checkButton.MainPage.Sound"), SizeScale);
		// The toggle is set from the stored preference before OnChanged is subscribed, so any
		// change notification raised by this first assignment never reaches buttonSound_OnChanged.
		buttonSound.On = GameSystem.PlayerPref.SoundOn;
		buttonSound.OnChanged += buttonSound_OnChanged;

		AlphaContainer.DominateControl(buttonSound, ControlAnchor.ScreenLeftTop, ControlAnchor.ScreenLeftTop, new Vector2(0, 20f), true, MainPage);
	}


	private void buttonSound_OnChanged(object sender, System.EventArgs e) {
		GameSystem.PlayerPref.SoundOn = (sender as ToggleButton).On;
	}

	private void buttonMainPageScoreBoard_MouseClick(object sender, Zalmelix.Core.Events.MouseEventArgs e) {
		MainPage.Visible = false;
		HighScorePage.Visible = true;
		BackgroundContainer.Visible = true;
		HowToPlayPage.Visible = false;
	}

	private void buttonMainPageScoreBoard_Tap(object sender, TouchEventArgs e) {
		MainPage.Visible = false;
		HighScorePage.Visible = true;
		BackgroundContainer.Visible = true;
		HowToPlayPage.Visible = false;
	}

	private void buttonMainPagePlay_MouseClick(object sender, Zalmelix.Core.Events.MouseEventArgs e) {
		var cameraFader = GameObject.Find("Main Camera").GetComponent<CameraFade>();
		cameraFader.SetScreenOverlayColor(new Color(0f, 0f, 0f, 0f));
		cameraFader.StartFade(new Color(0, 0, 0, 1f), 0.8f);
		StartCoroutine(LoadLoadingScreen());
	}

	/// <summary>
	/// The overlay is first reset to fully transparent black so the fade starts from a clear
	/// screen, then fades toward opaque black with 0.8 as its duration argument. GameObject.Find
	/// needs an object named "Main Camera" with a CameraFade component in the scene.
	/// </summary>
	private void buttonMainPagePlay_Tap(object sender, TouchEventArgs e) {
		var cameraFader = GameObject.Find("Main Camera").GetComponent<CameraFade>();
		cameraFader.SetScreenOverlayColor(new Color(0f, 0f, 0f, 0f));
		cameraFader.StartFade(new Color(0, 0, 0, 1f), 0.8f);
		StartCoroutine(LoadLoadingScreen());
	}
	
	/// <summary>
	/// Waits 1 second, longer than the 0.8 given to the fade, before loading LoadingScreen by name;
	/// Application.LoadLevel only finds levels listed in the build settings.
	/// </summary>
	private IEnumerator LoadLoadingScreen() {
		yield return new WaitForSeconds(1f);
		Debug.Log("LoadingLevel");
		Application.LoadLevel("LoadingScreen");
	}

	private void buttonHowToPlay_MouseClick(object sender, Zalmelix.Core.Events.MouseEventArgs e) {
		MainPage.Visible = false;
		HighScorePage.Visible = false;
		BackgroundContainer.Visible = false;
		HowToPlayPage.Visible = true;
	}

	/// <summary>
	/// Unlike the score page, the how-to-play page also hides the background container, so only its
	/// own images and buttons are drawn.
	/// </summary>
	private void buttonHowToPlay_Tap(object sender, TouchEventArgs e) {
		MainPage.Visible = false;
		HighScorePage.Visible = false;
		BackgroundContainer.Visible = false;
		HowToPlayPage.Visible = true;
	}

	/// <summary>
	/// Keeps at most one carousel image visible. Setting a node hides the previous node's image and
	/// shows the new one, and setting null hides the current image without showing another.
	/// </summary>
	private LinkedListNode<ImageControl> CurrentHowToPlayImageNode {
		get { return currentHowToPlayImageNode; }
		set {
			if(currentHowToPlayImageNode != null) { currentHowToPlayImageNode.Value.Visible = false; }
			currentHowToPlayImageNode = value;
			if(currentHowToPlayImageNode != null) { currentHowToPlayImageNode.Value.Visible = true; }
		} 
	}

	void CreateHowToPlayPage() {
		HowToPlayPage = new Container();
		HowToPlayPage.Id = "HowToPlayMenuContainer";
		HowToPlayPage.Bounds = new ControlRect(Vector2.zero, ScreenMetrics.RightBottom);
		HowToPlayPage.Visible = false;
		GUIManager.Instance.Root.AddChild(HowToPlayPage);

		Button backButton = new Button(TheSkin.FindStyle("button.HowToPlayPage.Back"));
		backButton.Size *= SizeScale;
		backButton.Tap += buttonBackToMainMenu_Tap;
		backButton.ZOrder = 10;
		HowToPlayPage.AddChild(backButton);
		// Puts the back button's bottom-left corner 10 scaled units above the screen bottom: on a
		// 600-pixel-high screen at scale 1 that is y 590. It is placed after AddChild.
		backButton.LeftBottom = new Vector2(0f, Screen.height - 10*SizeScale);
		

		// Builds one carousel image from the style "image.HowToPlayPage." plus the index, so index
		// 2 gives "image.HowToPlayPage.2". The image's left-center point is aligned to the page's
		// left-center point, and the image is appended to howToPlayImages, so list order is
		// creation order.
		System.Func<int, bool, LinkedListNode<ImageControl>> createImage = (index, imageVisible) => {
			ImageControl imageControl = new ImageControl(TheSkin.FindStyle("image.HowToPlayPage." + index));
			HowToPlayPage.AddChild(imageControl);
			imageControl.Size *= SizeScale;
			imageControl.ScreenLeftCenter = HowToPlayPage.ScreenLeftCenter;
			imageControl.Id = "image.HowToPlayPage." + index;
			imageControl.Visible = imageVisible;
			return this.howToPlayImages.AddLast(imageControl);
		};

		// Image 1 is made current through the property so that Next and Previous start from it.
		// Images 2 and 3 start hidden, which keeps the one-visible rule.
		CurrentHowToPlayImageNode = createImage(1, true);
		createImage(2, false);
		createImage(3, false);
		

		// The previous and next buttons respond to MouseClick only, and their 20-unit inset from
		// the page edges is not scaled.
		Button previousButton = new Button(TheSkin.FindStyle("button.HowToPlayPage.Previous"), new Vector2(0, 0));
		previousButton.Size *= SizeScale;
		previousButton.ScreenLeftCenter = HowToPlayPage.ScreenLeftCenter + new Vector2(20f, 0f);
		previousButton.MouseClick += howToPlayMenuButtonPrevious_MouseClick;
		HowToPlayPage.AddChild(previousButton);

		Button nextButton = new Button(TheSkin.FindStyle("button.HowToPlayPage.Next"), new Vector2(0, 0));
		nextButton.Size *= SizeScale;
		nextButton.MouseClick += howToPlayMenuButtonNext_MouseClick;
		AlphaContainer.DominateControl(nextButton, ControlAnchor.ScreenRightCenter, ControlAnchor.ScreenRightCenter, new Vector2(-20f, 0f), true, HowToPlayPage);
	}



	private void buttonBackToMainMenu_Tap(object sender, TouchEventArgs e) {
    	MainPage.Visible = true;
    	HighScorePage.Visible = false;
    	BackgroundContainer.Visible = true;
    	HowToPlayPage.Visible = false;
	}

	private void buttonBackToMainMenu_MouseClick(object sender, Zalmelix.Core.Events.MouseEventArgs e) {
		MainPage.Visible = true;
		HighScorePage.Visible = false;
		BackgroundContainer.Visible = true;
		HowToPlayPage.Visible = false;
	}

	/// <summary>
	/// Steps forward through the list and wraps around. From image 3, Next is null, so the current
	/// node becomes First, which is image 1. With no current node it starts at the first image;
	/// with an empty list nothing changes.
	/// </summary>
	private void howToPlayMenuButtonNext_MouseClick(object sender, Zalmelix.Core.Events.MouseEventArgs e) {
		if(CurrentHowToPlayImageNode != null) {
			if(CurrentHowToPlayImageNode.Next != null) {
				CurrentHowToPlayImageNode = CurrentHowToPlayImageNode.Next;
				return;
			}
			else{
				if(howToPlayImages.First != null) {
					CurrentHowToPlayImageNode = howToPlayImages.First;
					return;
				}
				return;
			}
		} else {
			CurrentHowToPlayImageNode = howToPlayImages.First;
			if(CurrentHowToPlayImageNode != null) { CurrentHowToPlayImageNode.Value.Visible = true; }
		}
	}

	/// <summary>
	/// Mirrors the next handler: it steps back and wraps from image 1 to Last, which is image 3.
	/// </summary>
	private void howToPlayMenuButtonPrevious_MouseClick(object sender, Zalmelix.Core.Events.MouseEventArgs e) {
		if(CurrentHowToPlayImageNode != null) {
			if(CurrentHowToPlayImageNode.Previous != null) {
				CurrentHowToPlayImageNode = CurrentHowToPlayImageNode.Previous;
				return;
			} else {
				if(howToPlayImages.Last != null) {
					CurrentHowToPlayImageNode = howToPlayImages.Last;
					return;
				}
				return;
			}
		} else {
			CurrentHowToPlayImageNode = howToPlayImages.First;
			if(CurrentHowToPlayImageNode != null) { CurrentHowToPlayImageNode.Value.Visible = true; }
		}
	}

	void CreateHighScorePage() {
		HighScorePage = new Container();
		HighScorePage.Id = "HighScorePage";
		HighScorePage.Bounds = new ControlRect(Vector2.zero, ScreenMetrics.RightBottom);
		HighScorePage.Visible = false;
		GUIManager.Instance.Root.AddChild(HighScorePage);

		ImageControl highScoreBackground = new ImageControl(TheSkin.FindStyle("image.HighScorePage.Background"));
		highScoreBackground.Size = new Vector2(highScoreBackground.Image.width, highScoreBackground.Image.height)*SizeScale;
		highScoreBackground.LeftTop = new Vector2(140f, 180f)*SizeScale;
		HighScorePage.AddChild(highScoreBackground);

		var highScores = GameSystem.PlayerPref.GetSortedHighScores();
		// Creates one label per stored score, in the order GetSortedHighScores returns them, and
		// only once. The text uses a 1-based rank and pads the score to five digits, so 420 in
		// first place reads "1. 00420". The labels are children of the background image, spaced 50
		// design units apart starting at y 110.
		for (int i = 0; i < highScores.Count; i++) {
			var highScoreLabel = new LabelScaleAroundPivotPoint(TheSkin.FindStyle("label.HighScorePage.HighScore"), Vector2.one * SizeScale, ControlLocationType.LeftTop);
			highScoreLabel.AutoSize = true;
			highScoreLabel.Text = (i + 1) + ". " + highScores[i].HighScore.ToString("00000");
			highScoreLabel.LeftTop = new Vector2(200f, 110f + i*50)*SizeScale;
			highScoreLabel.Parent = highScoreBackground;
		}

		Button backButton = new Button(TheSkin.FindStyle("button.HowToPlayPage.Back"));
		backButton.Size *= SizeScale;
		backButton.Tap += buttonBackToMainMenu_Tap;
		backButton.ZOrder = 10;
		HighScorePage.AddChild(backButton);
		backButton.LeftBottom = new Vector2(0f, Screen.height - 10*SizeScale);
	}

	/// <summary>
	/// Pages are built in Awake so they exist before any Start or Update; the high-score list is
	/// read once here and is not refreshed later. GUIManager outlives the scene, so the pages of
	/// an earlier visit to the menu are dropped first.
	/// </summary>
	void Awake() {
		GUIManager.Instance.ResetStaticInstance();
		CreateBackGround();
		CreateMainPage();
		CreateHowToPlayPage();
		CreateHighScorePage();
	}

	/// <summary>
	/// Unity may call OnGUI several times per frame, for layout, repaint and input events. Each
	/// call is passed to GUIManager, which is what draws and drives every page.
	/// </summary>
	void OnGUI() {
		GUIManager.Instance.OnGUI();
	}

	void Update() {
		// Escape returns to the main page from either sub-page and restores the background; on the
		// main page it does nothing.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(HowToPlayPage.Visible) {
				MainPage.Visible = true;
				HighScorePage.Visible = false;
				BackgroundContainer.Visible = true;
				HowToPlayPage.Visible = false;
			} else {
				if(HighScorePage.Visible) {
					MainPage.Visible = true;
					HighScorePage.Visible = false;
					BackgroundContainer.Visible = true;
					HowToPlayPage.Visible = false;
				} else {
					if(MainPage.Visible) {
					}
				}
			}
		}
	}
}
