/*
 * A gem that runs a short sequence when the character touches it. It plays a random explosion clip
 * and is pushed forward by physics. After 0.2 seconds it drops gravity and is pulled each physics
 * step toward a point beside the character. After a further 0.3 seconds it counts as collected.
 * The exploded flag limits this to one run per use, and reuse sets the rigidbody back to kinematic
 * with no gravity.
 */
using UnityEngine;
using System.Collections;

public class GemExplosionPhysics : PoolObject
{
	public bool exploded = false;
	public bool flyingBack = false;
	public int type = 0; //0:sarı,1:kırmızı,2:beyaz,3:yeşil,4:mavi
	public int bonus = 30;
	
	public AudioClip[] explosionEffect;
	public AudioClip flybackEffect;

	public GemExplosionPhysics ()
	{
	
	}
	
	// Use this for initialization
	void Start ()
	{
		rigidbody.isKinematic = true;
		rigidbody.useGravity=false;
		rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;	
	}
	
	protected void FixedUpdate ()
	{
		if (PausableMB.CanCallUpdates (true, true)) { 
			if (flyingBack) {
				// The target is one unit up and one unit to the left of the character, in the
				// character's own axes.
				Vector3 flyingPosition = GameSystem.CharacterNode.transform.position + GameSystem.CharacterNode.transform.up 
					- GameSystem.CharacterNode.transform.right;
				// Covers a fraction fixedDeltaTime*4 of the remaining gap each step, for example
				// 0.08 with a 0.02 second step, so the gem eases toward the point.
				rigidbody.position = Vector3.Lerp (rigidbody.position, flyingPosition, Time.fixedDeltaTime * 4f);
				// Following stops once the gem is more than 0.2 units behind the character along
				// its forward.
				if (GameSystem.CharacterNode.transform.IsPassedPoint (rigidbody.position, 0.2f)) {
					flyingBack = false;
				}
			}
		}
	}
	
	void Explode ()
	{
		// play explosion sound
		exploded = true;
		if (explosionEffect.Length > 0) {
			audio.clip = explosionEffect [Random.Range (0, explosionEffect.Length)];
			audio.Play ();	
		}
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
		
		// The impulse is applied while the rigidbody is non-kinematic, so the gem flies along the
		// character's facing.
		Vector3 force = GameSystem.CharacterNode.transform.forward * 42f;
		rigidbody.AddForce (force, ForceMode.Impulse);
	}
	
	void FlyBack ()
	{
		rigidbody.useGravity = false;
		rigidbody.velocity = Vector3.zero;
		flyingBack = true;
	}
	
	void Collect ()
	{
		// A gem named BigDiamond raises the bonus count instead of the plain diamond count.
		if(gameObject.name == "BigDiamond")
		{
			GameSystem.IncreaseBonusDiamond();
		}
		else
		{
			GameSystem.IncreaseDiamondCount ();
		}
		GameObject.Find("Sound Manager").GetComponent<SoundController>().PlayDiamondSound();
	}
	
	IEnumerator OnTriggerEnter (Collider other)
	{
		if (other.gameObject == GameSystem.CharacterNode.gameObject) {
			if (!exploded) {
				Explode ();	
				// The delays only run because OnTriggerEnter returns IEnumerator, which Unity runs
				// as a coroutine.
				yield return new WaitForSeconds (0.2f);
				FlyBack ();
				yield return new WaitForSeconds (0.3f);
				Collect ();
			}
		}
	}
	
	protected override void DoPrepareForReUse ()
	{
		exploded = false;
		flyingBack = false;
		rigidbody.isKinematic = true;
		rigidbody.useGravity = false;
		rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
	}
	
	protected override void DoPrepareForPool ()
	{

	}
	
}
