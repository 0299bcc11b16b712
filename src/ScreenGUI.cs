/*
 * Base for result screens. Animate freezes time, stops audio under the Game object, raises the GUI
 * background camera, plays this screen's sound, and then lets the subclass draw on each GUI pass.
 */
using UnityEngine;

public abstract class ScreenGUI : MonoBehaviour {
	
	public bool animated;
		
	virtual protected void OnAnimate() {}
	
	virtual public void Animate() {
		Time.timeScale = 0.0f;

        AudioSource[] audioSources = GameObject.Find("Game").GetComponentsInChildren<AudioSource>();

        foreach (AudioSource audioSource in audioSources)
        {
            audioSource.Stop();
        }

        GameObject.FindGameObjectWithTag("GUIBackground").camera.depth = 2.0f;
        audio.Play();
		animated = true;
		OnAnimate();
	}
	
	void OnGUI() {
		if (animated) 
		{
			GUI.depth = -500;
			OnScreenGUI();
		}
		
	}
	
	abstract protected void OnScreenGUI();
	
}
