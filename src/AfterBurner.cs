/*
 * Drives the particle emitter's forward local velocity from the character's speed on each physics
 * step.
 */
using UnityEngine;

public class AfterBurner : MonoBehaviour {

	public float minVelocity = 0.15f;
	public float maxVelocity = 0.25f;
	
	void FixedUpdate() {
		if (GameSystem.CharacterNode != null) {
			// Speed 0 gives 0.15 and speed 1 gives 0.25; speed is not clamped, so faster motion
			// exceeds maxVelocity.
			particleEmitter.localVelocity = 
				new Vector3(0, 0, minVelocity + (maxVelocity - minVelocity) * GameSystem.CharacterNode.rigidbody.velocity.magnitude);
		} else {
			particleEmitter.localVelocity = new Vector3(0, 0, 0.5f);
		}
	}
}
