/*
 * Singleton that holds the player's score, bonus, health, fuel and nano, and survives scene loads.
 * Setting Health or Fuel through their properties to zero or below ends the game and fades the
 * main camera out to the Fail screen. GameCompleted fades to the Success screen unless the game is
 * already over. StartLevel resets every value and starts the music.
 */
using UnityEngine;

public class CharacterState : SingletonBehaviour<CharacterState>
{
	/// <summary>
	/// Writing these public fields directly skips the property setters, so it never triggers
	/// GameOver.
	/// </summary>
	public float health = 1.0f;
	public float fuel = 1.0f;
    private int score;
    private int bonus;
    private float nano = 1.0f;

    public bool gameOver;
	public bool lavaActive;
	
	public int Bonus
	{
		get {
			return bonus;
		}
		set {
			bonus = value;
		}
	}
	
	public int Score
	{
		get {
			return score;
		}
		set {
			score = value;
		}
	}
	
    public float Nano
    {
        get
        {
            return nano;
        }
        set
        {
            nano = value;
        }
    }

	public float Health
    {
        get
        {
            return health;
        }
        set
        {
            health = value;
			// Each further set at or below zero calls GameOver again and starts another fade.
			if (health <= 0.0f) this.GameOver();
        }
    }

	public float Fuel
    {
        get
        {
            return fuel;
        }
        set
        {
            fuel = value;
			if (fuel <= 0.0f) this.GameOver();
        }
    }
	
	public void Reset() {
		score = 0;
		health = 1.0f;
		fuel = 1.0f;
        nano = 1.0f;
		bonus = 0;
		lavaActive = false;
		gameOver = false;
		// Restores time, which ScreenGUI.Animate sets to 0 when a result screen appears.
		Time.timeScale = 1.0f;
	}

	public void StartLevel()
	{
		this.Reset();
		GameSystem.PlayMusic();
	}
	
	protected override void OnInit() {
		base.OnInit();
		DontDestroyOnLoad(this.gameObject);
	}

	public void GameCompleted()
	{
		if (! this.gameOver) Camera.main.GetComponent<CameraFader>().FadeOut(true);
	}

	private void GameOver() 
	{
		this.gameOver = true;

        Camera.main.GetComponent<CameraFader>().FadeOut(false);
	}
	
	public override string ToString() {
		return string.Format(
			"Score: {0}\nHealth: {1}\nFuel: {2}\nBonus: {3}",
			new System.Object[] {score, health, fuel, bonus});
	}
}
