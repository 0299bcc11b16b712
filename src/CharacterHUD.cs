/*
 * Draws a scaled on-screen panel with a face picture, a four-digit score and one icon per health
 * point, and tracks health until game over. Each frame, Update rebuilds the score from the diamond
 * count and the follower's flying distance. While the state is GameContinue, OnGUI works out a
 * scale from the screen width against defaultWidth and draws the panel through DrawEnergyTab.
 * Other code calls DecreaseHealth and IncreaseHealth; when health falls below 1, GameOverScreen
 * runs.
 */
using UnityEngine;

public class CharacterHUD : SingletonBehaviour<CharacterHUD>
{
	public Texture2D[] superCanFaces;
	public int faceIndex;

	public Texture2D energyName;
	public Texture2D energyPanel;
	public GUISkin skin;
	
	public float defaultWidth = 1366;
	
	private float scale = 1;
	private float scaleInverse = 1;
    private GUIStyle scoreStyle;
    public int playerHealth = 1;
    private int scoreValue;

    private GameState state = GameState.GameContinue;
    private enum GameState
    {
        GameOver,
        GameStart,
        GameContinue
    }
	// Use this for initialization
	void Start ()
	{
        scoreStyle = skin.label;
	}
	
	// Update is called once per frame
	void Update ()
	{
		float flyingDistance = GraphFollower.Instance.GetFineTunedMoveDistance();
	
		int diamondCount = GameSystem.GetDiamondCount();
		
		// Each diamond is worth 10 and the distance is truncated, so 3 diamonds and 57.8 distance
		// give 87, which the "0000" format shows as "0087".
		scoreValue = diamondCount*10+(int)flyingDistance;
	}
	
	void DrawEnergyTab(Rect bounds)
	{
		// ScaleAroundPivot multiplies the current GUI matrix, so the inverse scale at the end of
		// this method is needed to undo it for later GUI code.
		GUIUtility.ScaleAroundPivot (new Vector2 (scale, scale), new Vector2 (bounds.x, bounds.y));

		GUI.BeginGroup (bounds); 

		GUI.DrawTexture (new Rect (0, 0, bounds.width, bounds.height), energyPanel);
        GUI.DrawTexture(new Rect(15, 25, superCanFaces[faceIndex].width, superCanFaces[faceIndex].height), superCanFaces[faceIndex]);
		
		GUI.Label(new Rect(175, 60, 150, 100),scoreValue.ToString("0000"),scoreStyle);
		 
		// One icon per health point, spaced 55 apart; at the cap of 4 they start at x 155, 210,
		// 265 and 320 inside the panel.
		for(int i = 0 ; i < playerHealth ;i++)
		{
			GUI.DrawTexture(new Rect(155+i*55 ,35 , energyName.width, energyName.height),energyName);
		}
			 
		GUI.EndGroup ();		 
			  
		GUIUtility.ScaleAroundPivot (new Vector2 (scaleInverse, scaleInverse), new Vector2 (bounds.x, bounds.y));
	}
	
	void OnGUI ()
	{ 
		
        if (state == GameState.GameContinue)
        {
           
            GUI.depth = 0;
            GUI.color = Color.white;

            // A 683-pixel-wide screen gives 0.5, so the panel draws at half its texture size, and
            // scaleInverse becomes 2.
            scale = Screen.width / defaultWidth;

            scaleInverse = 1 / scale;

           
            DrawEnergyTab(new Rect(10, 10, energyPanel.width, energyPanel.height));


        }

    }
	
	public void DecreaseHealth(CrashMaterialType type)
	{
		// With GodMod on, a crash costs no health and can never end the game.
		if(GameSystem.GodMod == false)
		{
			playerHealth -= 1;
			Debug.Log(type.ToString());
			if(playerHealth < 1)
			{
				GameOverScreen(type);
			}
		}
	}
	
	public void IncreaseHealth()
	{
		playerHealth += 1;
		// Health is capped at 4, so extra pickups at full health are lost.
		if(playerHealth >4)
			playerHealth = 4;
		
	}
	
	
	public void GameOverScreen(CrashMaterialType type)
	{
        // Leaving GameContinue stops OnGUI from drawing the panel from the next GUI pass on.
        state = GameState.GameOver;
		
		GameSystem.CharacterNode.Die();
		
		GetComponent<GameOverMenu>().FadeOutCamera(type);
	}
}
