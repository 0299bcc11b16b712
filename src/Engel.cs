/*
 * An obstacle that crashes the character once per use. On the character's first trigger entry it
 * plays the sound for its material and crashes the character left or right; reuse clears the flag.
 */
using UnityEngine;

public class Engel : DecorBehaviour
{
	bool crashed = false;

	public CrashMaterialType materialType = CrashMaterialType.Rock;
	
	public bool IsAlt = false;
	public int ZOrder = 0;
	public Engel ()
	{
	}
	
	protected override void DoPrepareForReUse ()
	{
		crashed = false;
		base.DoPrepareForReUse ();
	}
	
	void OnTriggerEnter (Collider collider)
	{
		if (!crashed && GameSystem.CharacterNode.gameObject == collider.gameObject) {
			Vector3 target = (transform.position - collider.transform.position).normalized;
			// The sign of the cross product's Y picks the side: forward (0,0,1) with target
			// (1,0,0) gives Y 1, which leads to CrashType.Left.
			Vector3 result = Vector3.Cross (collider.transform.forward, target);
			
			GameObject.Find("Sound Manager").GetComponent<SoundController>().PlayEffect(materialType);
			crashed = true;
			if (result.y > 0f) {
				GameSystem.CharacterNode.Crashed (CrashType.Left, true, CrashMaterialType.Rock);
			} else {
				GameSystem.CharacterNode.Crashed (CrashType.Right, true, CrashMaterialType.Rock);
			}
			
		}
	}
}
