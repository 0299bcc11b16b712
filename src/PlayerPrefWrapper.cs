using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's stored preferences: the sound setting and the five-entry high-score table that
/// ScoreTable keeps in PlayerPrefs.
/// </summary>
public class PlayerPrefWrapper
{
	private const string SoundOnKey = "SoundOn";

	private ScoreTable scoreTable = new ScoreTable ();

	public PlayerPrefWrapper ()
	{
		// Sound starts on; ResetScores seeds the table and sets "FirstRun", so this runs once.
		if (PlayerPrefs.GetInt ("FirstRun") == 0) {
			PlayerPrefs.SetInt (SoundOnKey, 1);
		}
		scoreTable.ResetScores ();
	}

	/// <summary>
	/// Stored at once and applied to the game's sound.
	/// </summary>
	public bool SoundOn {
		get { return PlayerPrefs.GetInt (SoundOnKey) == 1; }
		set {
			PlayerPrefs.SetInt (SoundOnKey, value ? 1 : 0);
			ApplySoundPreference ();
		}
	}

	public void ApplySoundPreference ()
	{
		AudioListener.volume = SoundOn ? 1f : 0f;
	}

	/// <summary>
	/// Highest first.
	/// </summary>
	public List<PlayerPrefHighScore> GetSortedHighScores ()
	{
		List<PlayerPrefHighScore> highScores = new List<PlayerPrefHighScore> ();
		foreach (int score in scoreTable.GetScores ()) {
			highScores.Add (new PlayerPrefHighScore (scoreTable, score));
		}
		highScores.Sort (delegate(PlayerPrefHighScore h1, PlayerPrefHighScore h2) {
			return h2.HighScore.CompareTo (h1.HighScore);
		});
		return highScores;
	}

	/// <summary>
	/// The entry a better result replaces.
	/// </summary>
	public PlayerPrefHighScore GetLowestHighScore ()
	{
		List<PlayerPrefHighScore> highScores = GetSortedHighScores ();
		return highScores [highScores.Count - 1];
	}
}

/// <summary>
/// One entry of the high-score table; setting a new score stores it in the table, where it takes
/// its place by rank and the lowest score drops out.
/// </summary>
public class PlayerPrefHighScore
{
	private ScoreTable scoreTable;
	private int highScore;

	public PlayerPrefHighScore (ScoreTable scoreTable, int highScore)
	{
		this.scoreTable = scoreTable;
		this.highScore = highScore;
	}

	public int HighScore {
		get { return highScore; }
		set {
			highScore = value;
			scoreTable.SetScore (value);
		}
	}
}
