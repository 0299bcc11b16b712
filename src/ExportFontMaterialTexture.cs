/*
 * Component holding a font name and a save path. Its Start does nothing with them.
 */
using UnityEngine;

public class ExportFontMaterialTexture : MonoBehaviour {
	
	public string FontName = "SuperCanFont48";
	public string SaveTo = "d:\\fonttexture.png";
	
	// Use this for initialization
	public void Start () {
	}
}
