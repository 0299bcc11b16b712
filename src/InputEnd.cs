/*
 * A trigger that calls FinishTurns on the JumpGUI object's controller when the character enters;
 * the controller is looked up once, in Awake.
 */
using UnityEngine;

public class InputEnd : MonoBehaviour
{
	private JumpGUIController jumpGUI;
	public InputEnd ()
	{
	}
	
	// Use this for initialization
	void Awake ()
	{
		jumpGUI = GameObject.Find ("JumpGUI").GetComponent<JumpGUIController> ();
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject == GameSystem.CharacterNode.gameObject) {
			jumpGUI.FinishTurns ();
		}
	}
}
