/*
 * A trigger that, when the character enters, gathers every Engel under its parent, sorts them by
 * ZOrder and hands the list to the JumpGUI controller found in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputStart : MonoBehaviour
{
	private JumpGUIController jumpGUI;
	
	public InputStart ()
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
			List<Engel> engels = new List<Engel> (transform.parent.GetComponentsInChildren<Engel> ());
			engels.ZOrderSort ();
			jumpGUI.ActivateTurns (engels);
		}
	}
}
