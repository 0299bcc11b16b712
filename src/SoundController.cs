/*
 * Thin wrapper over a SoundManager that Start creates, starting the background music and jet sound
 * on loop. Every other method forwards to it, so none can be used before Start has run. Pausing
 * stops both loops, and the matching end method resumes both.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	
	SoundManager soundManager;
	void Start () 
	{
		
		soundManager = new SoundManager();
		soundManager.PlaySound(soundManager.backgroundMusic, true);
		soundManager.PlaySound(soundManager.playerJetSound, true);
	}
	
	 public void PlayEffect(CrashMaterialType type)
	{
		soundManager.PlaySoundWithType(type);
	}
	
	public void PlayDiamondSound()
	{
		soundManager.PlayDiamondSound();
	}
	
	public void PlayGameOverMusic()
	{
		soundManager.PlayGameOverSound();
	}
	
	public void PlayBoost()
	{
		soundManager.PlayBoostSound();
	}
	
	public void PauseStartMusicControl()
	{
		soundManager.PauseBackgroundSound();
		soundManager.PauseJetPack();
	}
	
	public void PauseEndMusicControl()
	{
		soundManager.ResumeBackGroundSound();
		soundManager.ResumeJetPack();
	}
}
