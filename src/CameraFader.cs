/*
 * Draws a full-screen fill texture tinted by fadeColor, with alpha set to the fade value, and runs
 * coroutines that move fade up or down over time. FadeOut raises it to 1 and then animates the
 * Success or Fail screen. FadeIn lowers it to 0. Splash raises a colour to a limit and then lowers
 * it again. Fade starts at 1, so the screen begins fully covered.
 */
using UnityEngine;
using System.Collections;

public class CameraFader : MonoBehaviour {
	
	private Texture2D solidFill;
	private float fade = 1.0f;
	private Color fadeColor = Color.black;
	
	void Start() {
		solidFill = Resources.Load("GUI/fill") as Texture2D;
	}
	
	void OnGUI() {
		if (solidFill != null) {
			fadeColor.a = fade;
			GUI.color = fadeColor;
			// The rect extends 10 pixels past each screen edge so that the borders stay covered.
			GUI.DrawTexture(
				new Rect(-10, -10, Screen.width + 20, Screen.height + 20), 
				solidFill, 
				ScaleMode.StretchToFill);
		}
	}
	
	public void Splash(float delta, float limit, Color color) {
		StartCoroutine(SplashCoroutine(delta, limit, color));
	}
	IEnumerator SplashCoroutine(float delta, float limit, Color color) {
		fadeColor = color;
		yield return StartCoroutine(FadeInOut(delta, limit, null));
		// The negative delta runs the same loop back down until fade drops below 0.
		yield return StartCoroutine(FadeInOut(-delta, limit, null));
	}
		
	IEnumerator FadeInOut(float delta, float limit, string targetScreen) {
		// The loop ends once fade leaves [0, limit]; with delta 0.5 starting from 0, it passes 1
		// after about 2 seconds, and the clamp then snaps it to limit.
		do {
			fade += delta * Time.deltaTime;
			yield return 0;
		} while (fade >= 0 && fade <= limit);
		fade = Mathf.Clamp(fade, 0, limit);
		
		if (targetScreen != null) {
			GameObject targetScreenObject = GameObject.Find(targetScreen);
			if (targetScreenObject != null) {
				ScreenGUI screen = targetScreenObject.GetComponent<ScreenGUI>();
				if (screen != null) {
					screen.Animate();
				}
			}
		}
	}
	
	public void FadeOut(bool success) {
		fadeColor = Color.black;
		if (success) {
			StartCoroutine(FadeInOut(0.5f, 1.0f, "Success"));
		} else {
			StartCoroutine(FadeInOut(0.5f, 1.0f, "Fail"));
		}
	}
	
	public void FadeIn() {
		fadeColor = Color.black;
		StartCoroutine(FadeInOut(-0.5f, 1.0f, null));
	}
}
