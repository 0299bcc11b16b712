using UnityEngine;

public class GUITextureScale : MonoBehaviour {
	
	private float defaultWidth = 1024;
	private float defaultHeight = 600;
	
	// Use this for initialization
	private void Start () {
		// get the scale factor compared to the defaults
		float widthScaleFactor = (Screen.width/defaultWidth);
		// Only the width factor is applied below; this height factor is unused.
		float heightScaleFactor = (Screen.height/defaultHeight);
		
		// scale the GUI texture
		transform.guiTexture.pixelInset = new Rect(
			(transform.guiTexture.pixelInset.x*widthScaleFactor),
			(transform.guiTexture.pixelInset.y*widthScaleFactor),
			(transform.guiTexture.pixelInset.width*widthScaleFactor),
			(transform.guiTexture.pixelInset.height*widthScaleFactor));
	}
}
