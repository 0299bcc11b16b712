/*
 * Keeps a five-entry high score list in PlayerPrefs under the keys "1" to "5", highest first.
 * ResetScores seeds default scores and volumes only while the FirstRun flag is unset. SetScore
 * puts a new score above the first entry that is lower than it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreTable
{
	public List<int> scores;
	public int scoreTableCount = 5;

	public ScoreTable ()
	{
	}
	
	public void ResetScores ()
	{
		// GetInt returns 0 for a missing key, so seeding happens on the first run only.
		if (PlayerPrefs.GetInt ("FirstRun") == 0) {
			for (int i = 0; i < scoreTableCount; i++) {
				PlayerPrefs.SetInt ((i + 1).ToString (), 0);
			}
			PlayerPrefs.SetInt ("1", 500);
			PlayerPrefs.SetInt ("2", 400);
			PlayerPrefs.SetInt ("3", 300);
			PlayerPrefs.SetInt ("4", 200);
			PlayerPrefs.SetInt ("5", 100);
			PlayerPrefs.SetInt ("FirstRun", 1);
			PlayerPrefs.SetFloat ("MainVolume", 50);
			PlayerPrefs.SetFloat ("VolumeFX", 50);
		}
	}

	public List<int> GetScores ()
	{
		List<int> data= new List<int> ();
		for (int i = 0; i < scoreTableCount; i++) {
			data.Add (PlayerPrefs.GetInt ((i + 1).ToString ()));
		}
		return data;
	}
	
	public bool SetScore (int score)
	{
		List<int> data = GetScores ();
		for (int i = 0; i < scoreTableCount; i++) {
			// The test is strictly less-than, so a score equal to an entry goes below that entry.
			if (data [i] < score) {
				// Insert pushes the lower entries down and only the first scoreTableCount are
				// written back: 450 into 500,400,300,200,100 gives 500,450,400,300,200.
				data.Insert (i, score);
				for (int j = 0; j < scoreTableCount; j++) {
					PlayerPrefs.SetInt ((j + 1).ToString (), data [j]);
				}
				return true;
			}
		}
		return false;
	}
}
