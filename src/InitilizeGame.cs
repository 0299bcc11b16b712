/*
 * Sets up a run when the scene starts. It resets the speed, the active namespace, the start time
 * and the diamond count. In a tutorial scene it first replaces the direction cache and decoration
 * templates with fixed tutorial ones. Next it fills the object pool with track nodes for every
 * direction combination, one tunnel and three of each decoration. Finally it builds and extends
 * the root graph node, hands its forward exit point to the follower, then starts the music and
 * applies the sound preference.
 */
using System.Collections.Generic;
using UnityEngine;


public class InitilizeGame : MonoBehaviour {

    void Start()
    {
		GameSystem.Speed = GameSystem.DefaultSpeed;

		// GraphNameSpaces must hold at least one entry; index 0 also names the pooled nodes below.
		GameSystem.ActiveSpace = GameSystem.GraphNameSpaces[0];
		GameSystem.startTime = Time.time;
		GameSystem.ResetDiamondCount();
		// A scene carrying the tutorial's controller runs the tutorial track.
		if (FindObjectOfType(typeof(TutorialController)) != null)
		{
			AddTutorialDirectionGroups();
			AddTutorialDecorationTemplates();
			GameSystem.TutorialInitilizeNameSpaces();
		}
		
		GraphNameSpace graphSpace = GameSystem.GraphNameSpaces[0];
		// Integer division: an ExtentionMax of 5 gives 3 passes, or 18 nodes, and 4 gives 2
		// passes; each pass adds one node for each of six direction combinations.
		for (int i = 0; i < (GameSystem.ExtentionMax+1)/2; i++)
		{
			PoolSystem.AddToPool(PoolSystem.CreateObject(graphSpace.MakeNodeName(new DirectionGroup(true, true, true))));
			PoolSystem.AddToPool(PoolSystem.CreateObject(graphSpace.MakeNodeName(new DirectionGroup(true, true, false))));
			PoolSystem.AddToPool(PoolSystem.CreateObject(graphSpace.MakeNodeName(new DirectionGroup(true, false, false))));
			PoolSystem.AddToPool(PoolSystem.CreateObject(graphSpace.MakeNodeName(new DirectionGroup(true, false, true))));
			PoolSystem.AddToPool(PoolSystem.CreateObject(graphSpace.MakeNodeName(new DirectionGroup(false, true, true))));
			PoolSystem.AddToPool(PoolSystem.CreateObject(graphSpace.MakeNodeName(new DirectionGroup(false, false, true))));
		}
		// Decorations are pooled three at a time by prefab name, after a single tunnel node.
		PoolSystem.AddToPool(PoolSystem.CreateObject("GraphNodePrefabNFNTunnel"));
		
		PoolSystem.AddToPool(PoolSystem.CreateObject("ot"));
		PoolSystem.AddToPool(PoolSystem.CreateObject("ot"));
		PoolSystem.AddToPool(PoolSystem.CreateObject("ot"));
		
		PoolSystem.AddToPool(PoolSystem.CreateObject("kaktus"));
		PoolSystem.AddToPool(PoolSystem.CreateObject("kaktus"));
		PoolSystem.AddToPool(PoolSystem.CreateObject("kaktus"));
			
		PoolSystem.AddToPool(PoolSystem.CreateObject("Sign"));
		PoolSystem.AddToPool(PoolSystem.CreateObject("Sign"));
		PoolSystem.AddToPool(PoolSystem.CreateObject("Sign"));
		
		PoolSystem.AddToPool(PoolSystem.CreateObject("Bridge"));
		PoolSystem.AddToPool(PoolSystem.CreateObject("Bridge"));
		PoolSystem.AddToPool(PoolSystem.CreateObject("Bridge"));
		
		PoolSystem.AddToPool(PoolSystem.CreateObject("LittleRocks"));
		PoolSystem.AddToPool(PoolSystem.CreateObject("LittleRocks"));
		PoolSystem.AddToPool(PoolSystem.CreateObject("LittleRocks"));
		
		PoolSystem.AddToPool(PoolSystem.CreateObject("LittleRocksWithGrass"));
		PoolSystem.AddToPool(PoolSystem.CreateObject("LittleRocksWithGrass"));
		PoolSystem.AddToPool(PoolSystem.CreateObject("LittleRocksWithGrass"));
		
		// The root is extended once, and its forward exit point becomes the follower's first path
		// object.
		GameObject rootObject = GraphMaker.CreateGraphRootNode();
        GraphNode root = rootObject.GetComponent<GraphNode>();
		GraphMaker.ExtendGraphNode(root);
		GraphFollower.Instance.AddPathObject(root.ExitPointF);
		GameSystem.PlayMusic();
        GameSystem.PlayerPref.ApplySoundPreference();

	}
	
	/// <summary>
	/// The cache is cleared first so no earlier entries remain, then filled with a fixed six-step
	/// sequence: three of (false, true, false), then (true, false, false), (false, false, true) and
	/// (false, true, false).
	/// </summary>
	private void AddTutorialDirectionGroups()
	{
		GraphNameSpace.DirectionGroupCache.Clear();
		for (int i = 0; i < 3; i++)
		{
			GraphNameSpace.DirectionGroupCache.Add(new DirectionGroup(false, true, false)); 
		}
		GraphNameSpace.DirectionGroupCache.Add(new DirectionGroup(true, false, false));
		GraphNameSpace.DirectionGroupCache.Add(new DirectionGroup(false, false, true));
		GraphNameSpace.DirectionGroupCache.Add(new DirectionGroup(false, true, false));
	}
	
	/// <summary>
	/// Adds four empty lists in order (middle, top, bottom, start and end lights), so every slot is
	/// present but holds no templates.
	/// </summary>
	private void AddTutorialDecorationTemplates()
	{
		GraphMaker.PredefinedDecorationTemplates.Clear();
		
		var middleNodeTemplates = new List<InternalDecorationTemplate>();
		
		GraphMaker.PredefinedDecorationTemplates.Add(middleNodeTemplates);

		var topNodeTemplates = new List<InternalDecorationTemplate>();
		GraphMaker.PredefinedDecorationTemplates.Add(topNodeTemplates);

		var botNodeTemplates = new List<InternalDecorationTemplate>();

		GraphMaker.PredefinedDecorationTemplates.Add(botNodeTemplates);
		
		var startAndEndLights = new List<InternalDecorationTemplate>();
		
		GraphMaker.PredefinedDecorationTemplates.Add(startAndEndLights);
	} 
	
}
