/*
 * Makes the character crash left against rock the first time it enters this trigger; any later
 * entry does nothing.
 */
using UnityEngine;

public class AltEngel : DecorBehaviour
{
	bool crashed = false;
	
	
	void OnTriggerEnter (Collider collider)
	{
		if (!crashed && GameSystem.CharacterNode.gameObject == collider.gameObject) {
			crashed = true;
			GameSystem.CharacterNode.Crashed (CrashType.Left, true, CrashMaterialType.Rock);
		}
	}
}
