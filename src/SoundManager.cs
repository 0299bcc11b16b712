/*
 * Builds one child object with its own AudioSource for each named clip under the scene's "Sound
 * Manager" object, loads each clip from Resources and keeps the sources in public fields. The play
 * and stop helpers set looping before they act. A crash pairs a hit voice with a material sound,
 * and the game-over path stops the jet and the music before starting the game-over clip. The
 * constructor reads both volumes from PlayerPrefs.
 */
using UnityEngine;

public class SoundManager
{
    // background sound
    public AudioSource backgroundMusic;

    // effect sounds
    public AudioSource playerJetSound;
    public AudioSource getHitSound1;
    public AudioSource getHitSound2;
    public AudioSource getHitSound3;
    public AudioSource hitRock;
    public AudioSource hitWood;
    public AudioSource hitMetal;
    public AudioSource boost;
    public AudioSource collectDiamond;
    public AudioSource gameOverSound;

    private float mainVolume;
    private float effectsVolume;

    private GameObject soundManagerObject;

    public enum SoundEffectType
    {
        Rock = 0,
        Wood = 1,
        Metal = 2,
    }

    public SoundManager()
    {
        // PlayerPrefs.GetFloat returns 0 when the key was never written, for example before
        // ScoreTable.ResetScores has seeded it.
        mainVolume = PlayerPrefs.GetFloat("MainVolume");
        effectsVolume = PlayerPrefs.GetFloat("VolumeFX");

        // Find returns null when no object has that name, and LoadSounds would then fail on its
        // transform.
        soundManagerObject = GameObject.Find("Sound Manager");

        LoadSounds();
    }

    void LoadSounds()
    {
        // background sounds
        backgroundMusic = AddSoundstoGameobject("music_final");
        gameOverSound = AddSoundstoGameobject("music_game_over");

        // effect sounds
        playerJetSound = AddSoundstoGameobject("can_jet");
        getHitSound1 = AddSoundstoGameobject("can_yaralan1");
        getHitSound2 = AddSoundstoGameobject("can_yaralan2");
        getHitSound3 = AddSoundstoGameobject("can_yaralan3");
        hitRock = AddSoundstoGameobject("roket_carp_tas1");
        hitWood = AddSoundstoGameobject("roket_carp_tah1");
        hitMetal = AddSoundstoGameobject("roket_carp_met1");
        collectDiamond = AddSoundstoGameobject("elmas_halka_parla");
        boost = AddSoundstoGameobject("boost");
        
        SetBackgroundSound("music_final");
        SetBackgroundSound("music_game_over");

        SetSoundEffects("can_jet");
        SetSoundEffects("can_yaralan1");
        SetSoundEffects("can_yaralan2");
        SetSoundEffects("can_yaralan3");
        SetSoundEffects("roket_carp_tas1");
        SetSoundEffects("roket_carp_tah1");
        SetSoundEffects("roket_carp_met1");
        SetSoundEffects("elmas_halka_parla");
        SetSoundEffects("boost");
    }
    
    // <summary>
	// Adds the sound to the sound manager object
	// </summary>
	// <param name='name'>
	// sound clip name from resources folder
	// </param>
	// <returns>
	// return AudioSource component
	// </returns>
    AudioSource AddSoundstoGameobject(string name)
    {
        // create empty child game object
        var instance = new GameObject(name);
        // Each child is named after its clip, which is how FindChild locates the source later.
        instance.transform.parent = soundManagerObject.transform;

        // With one source per child, each sound can play, stop or pause independently of the
        // others.
        AudioSource source = instance.AddComponent<AudioSource>();
        // Resources.Load returns null for an unknown name, which leaves the source's clip null.
        source.clip = Resources.Load(name) as AudioClip;
        // Sources stay silent until a Play call.
        source.playOnAwake = false;

        return source;
    }

    void SetBackgroundSound(string name)
    {
        var source = soundManagerObject.transform.FindChild(name).GetComponent<AudioSource>();
    }

    void SetSoundEffects(string name)
    {
        var source = soundManagerObject.transform.FindChild(name).GetComponent<AudioSource>();
    }


    public void PlaySound(AudioSource audioComponent, bool loop)
    {
        // Loop is set right before Play, so the same source can serve as a one-shot or as a
        // looping sound.
        audioComponent.loop = loop;
        audioComponent.Play();
    }

    public void StopSound(AudioSource audioComponent, bool loop)
    {
        // StopSound also sets loop, so stopping backgroundMusic with true leaves it looping for
        // any later Play.
        audioComponent.loop = loop;
        audioComponent.Stop();
    }

    /// <summary>
    /// A crash plays two sources together, for example Wood plays getHitSound2 and hitWood; any
    /// other type plays nothing.
    /// </summary>
    public void PlaySoundWithType(CrashMaterialType type)
    {
        if (type == CrashMaterialType.Metal)
        {
            PlaySound(getHitSound1, false);
            PlaySound(hitMetal, false);
        }
        else if (type == CrashMaterialType.Wood)
        {
            PlaySound(getHitSound2, false);
            PlaySound(hitWood, false);
        }
        else if (type == CrashMaterialType.Rock)
        {
            PlaySound(getHitSound3, false);
            PlaySound(hitRock, false);
        }
    }
    
    public void PlayDiamondSound ()
	{
		PlaySound (collectDiamond, false);
	}
	
	public void PlayBoostSound()
	{
		PlaySound(boost, false);
	}
        
    public void PlayGameOverSound()
    {
        // The jet and the music are stopped before the game-over clip starts, so the clip does not
        // overlap them.
        StopSound(playerJetSound, false);
        
        StopSound(backgroundMusic, true);
        PlaySound(gameOverSound, false);
    }
    
    public void PauseBackgroundSound()
    {
        // Pause keeps the source's playback position instead of resetting it the way Stop does.
        backgroundMusic.Pause();
    }

    public void ResumeBackGroundSound()
    {
        backgroundMusic.Play();
    }

    public void PauseJetPack()
    {
        playerJetSound.Pause();
    }

    public void ResumeJetPack()
    {
        playerJetSound.Play();
    }
}
