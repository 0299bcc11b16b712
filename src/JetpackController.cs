/*
 * Drives the two afterburner particle emitters that Start finds by object name. JetpackSpeedUp
 * turns emission on and tweens maxEmission from 0 to 10 over 0.01 seconds. On completion, iTween
 * calls JetpackSlowDown, which tweens it back to 0 with an elastic ease. iTween reaches
 * ChangeParticleValue and JetpackSlowDown by their string names, so renaming either method breaks
 * the tween. StartJets waits two seconds, then speeds up.
 */
using UnityEngine;
using System.Collections;

public class JetpackController : MonoBehaviour {

	public ParticleEmitter jetPackLeft;
	public ParticleEmitter jetPackRight;

	private float jetPackFirstEmission = 0f;
	void Start ()
	{
		// These lookups replace any emitters assigned in the inspector and need both named objects
		// in the scene.
		jetPackLeft = GameObject.Find("AfterBurnerLBoost").GetComponent<ParticleEmitter>();
		jetPackRight = GameObject.Find("AfterBurnerRBoost").GetComponent<ParticleEmitter>();
	}
	
	IEnumerator StartJets()
	{
		yield return new WaitForSeconds(2);
		
		JetpackSpeedUp();
	}
	
	public void JetpackSpeedUp()
	{
		
		jetPackLeft.emit = true;
		jetPackRight.emit = true;
		
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 10f, "onupdatetarget", gameObject, "onupdate", "ChangeParticleValue", "time", 0.01f,
		                                       "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "JetpackSlowDown"));			
	}
	
	void JetpackSlowDown()
	{
		jetPackFirstEmission += 0.03f;
		iTween.ValueTo(gameObject, iTween.Hash("from", 10f, "to", 0f , "onupdatetarget", gameObject, "onupdate", "ChangeParticleValue", "time", 0.01f,
		                                       "easetype", iTween.EaseType.easeInElastic));			
	}
	
	void ChangeParticleValue(float value)
	{
		jetPackLeft.maxEmission = value;
		jetPackRight.maxEmission = value;
	}
}
