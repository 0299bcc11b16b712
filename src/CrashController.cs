/*
 * Handles a collision. It plays the crash sounds, then a hit animation followed by the flight
 * animation, and takes over steering to push the character aside. It then takes one health point
 * and shakes the camera. Crashed sets crashPosition to ±10. OnUpdate decays it toward 0 and
 * returns control to SubTransformController once it is small. Meanwhile, DivergeDelta feeds the
 * decaying offset into the base steering, which drives the sideways slide.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Pairs a crash material with one sound clip; it is serializable so it can be listed in the
/// inspector.
/// </summary>
[Serializable]
public class CrashEffect
{
	public CrashMaterialType type;
	public AudioClip clip;
}

public class CrashController : Controller
{
	/// <summary>
	/// Each material type can have several clips, and one is picked at random per crash.
	/// </summary>
	private Dictionary<CrashMaterialType, List<AudioClip>> crashEffectMap = new Dictionary<CrashMaterialType, List<AudioClip>>();
	/// <summary>
	/// Signed sideways push set by Crashed, decaying toward 0 in OnUpdate.
	/// </summary>
	public float crashPosition;
	
	public float smoothingCrash = 4;
	public float crashShift = 0.6f;
	public float maxShift = 1;
	
	private string crashAnimation = null;
	private Vector3 crashTranslation = Vector3.zero;
	private AudioClip[] crashAudios;
	private CrashEffect[] crashEffects;
	private Animation characterAnimation;

	public CrashController(CharacterNode can) : base(can)
	{
		crashAnimation = null;
		crashAudios = null;
		crashEffects = null;
		
		if(crashEffects != null)
			foreach (CrashEffect effect in crashEffects)
		{
			// Entries with the same type add to the same list instead of replacing it.
			if (!crashEffectMap.ContainsKey(effect.type))
			{
				crashEffectMap[effect.type] = new List<AudioClip>();
			}

			crashEffectMap[effect.type].Add(effect.clip);
		}
	}
	
	public bool IsCrashing
	{
		get { return crashAnimation != null; }
	}
	
	private void PlayCrashAudio(CrashMaterialType type)
	{
		var audioSources = Character.GetComponents<AudioSource>();
		// Needs at least two AudioSources: index 0 plays the general crash sound and index 1 the
		// material sound; with fewer, no sound plays.
		if(audioSources.Length >= 2)
		{	
			if(crashAudios != null && crashAudios.Length>0)
			{
	           	var crashSound = audioSources[0];
				// The integer Random.Range excludes its upper bound, so any index from 0 to Length
				// - 1 can be picked.
				crashSound.clip = crashAudios[UnityEngine.Random.Range(0, crashAudios.Length)];	
				crashSound.Play();
			}

	        if (crashEffectMap.ContainsKey(type))
	       	{
				List<AudioClip> audio = crashEffectMap[type];
	           	if (audio.Count > 0)
	         	{
					var crashEffectSound = audioSources[1];
	                crashEffectSound.clip = audio[UnityEngine.Random.Range(0, audio.Count)];
	                crashEffectSound.Play();
	           	}
	       	}
		}
	}

	public void Crashed(CrashType crashType, bool restrictToVertical,CrashMaterialType type)
	{
		Debug.Log("laaaa " + type.ToString());
		PlayCrashAudio(type);
		
		switch (crashType)
		{
		case CrashType.Left:
			crashAnimation = "leftHit";
			// The shift is clamped to -maxShift: a local x of 0.7 gives 0.1, and -0.6 gives -1.2,
			// which clamps to -1.
			crashTranslation.x = Mathf.Max(transform.localPosition.x - crashShift, -maxShift);
			break;
	
		case CrashType.Right:
			crashAnimation = "rightHit";
  			crashTranslation.x = Mathf.Min(transform.localPosition.x + crashShift, maxShift);
			break;
	
		default:
			crashAnimation = "leftHit";
			break;
		}

		if (characterAnimation == null)
		{
			// The animation is looked up once and cached for later crashes.
			characterAnimation =GameSystem.CharacterNode.transform.FindChild("RotationController").FindChild("supercan_fly").animation;
		}

		// The hit plays at 0.4 speed, and the flight animation is queued to resume once it ends.
		characterAnimation[crashAnimation].speed = 0.4f;
		characterAnimation.CrossFade(crashAnimation);
		characterAnimation.CrossFadeQueued("SuperCanSafeFlight");
		GameSystem.CharacterNode.ActiveController = GameSystem.CharacterNode.CrashController;

		// Enum value 0 pushes to -10 and any other value to +10; see DivergeDelta below for the
		// resulting step.
		if((int)crashType == 0)
		{
			GameSystem.CharacterNode.CrashController.crashPosition = -10;
		}
		else
		{
			GameSystem.CharacterNode.CrashController.crashPosition = 10;
		}
		
		crashAnimation = null;

		// This runs after the animation and steering are set, and it may trigger game over.
		CharacterHUD.Instance.DecreaseHealth(type);

		CameraShaker shaker = Camera.main.GetComponent<CameraShaker>();
		// The 0.3-second shake runs as a coroutine on the character.
		if (shaker != null)
			Character.StartCoroutine (shaker.ShakeFor (0.3f));
		
	}
	
	protected override void OnUpdate(float deltaTime)
	{
		// The offset decays toward 0 at about ten times the frame time per frame. Steering returns
		// to SubTransformController once it is within 0.1 of 0, on either side.
		crashPosition=Mathf.Lerp(crashPosition, 0, Time.deltaTime * 10);
		if(Mathf.Abs(crashPosition) < 0.1f)
		{
			GameSystem.CharacterNode.ActiveController = GameSystem.CharacterNode.SubTransformController;				
		}
	}
	
	public override void DivergeDelta(float divergeDelta)
	{
		// A crashPosition of 10 gives a delta of 0.19, which the base method squares and
		// multiplies by 10 into a step of about 0.36 units to the right; -10 gives the same step
		// to the left.
		base.DivergeDelta(crashPosition * 0.019f);
	}
}
