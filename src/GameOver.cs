/*
 * Runs the game-over sequence. Run disables both turn GUIs and creates a GameOver object. Its
 * Start stops the shaker's death check and shakes the camera for 0.3 seconds. Update then restores
 * the default speed and destroys the object once the shaker is missing or has stopped shaking.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

    public static void Run()
    {
      

        GameObject.Find("TurnGUI").GetComponent<LeftTurnGUI>().ObjectState = TurnGUI.State.notActive;
        GameObject.Find("TurnGUI").GetComponent<RightTurnGUI>().ObjectState = TurnGUI.State.notActive;
        new GameObject("GameOver").AddComponent<GameOver>();
    }

    void Start ()
	{
		CameraShaker shaker = Camera.main.GetComponent<CameraShaker>();
		if (shaker != null)
		{
			shaker.StopCheckingIfDead();
			GameSystem.CharacterNode.StartCoroutine (shaker.ShakeFor (0.3f));
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		CameraShaker shaker = Camera.main.GetComponent<CameraShaker>();
		
		// Without a CameraShaker on the main camera, this cleans up on the first frame.
		if(shaker == null || shaker.shaking == false)
		{
			GameSystem.Speed = GameSystem.DefaultSpeed;
			Destroy(this);
			Destroy(gameObject);
		}
	
	}
}
