/*
 * Controller that becomes active when a jump is requested, and ignores sideways steering while it
 * is active. The constructor subscribes to GraphFollower's NodeUnderChanged and the character's
 * JumpRequest, so the InputController must already exist. On each node change it collects the
 * current target node's UstEngel decorations, sorted by distance from the character. OnUpdate
 * drops the ones that have fallen behind.
 */
using UnityEngine;
using System.Collections.Generic;

public class JumpController : Controller
{
	
	private List<UstEngel> ustEngels;
	private List<Vector3> ustEngelPositions;

	public JumpController(CharacterNode character) : base(character)
	{
		
		GraphFollower.Instance.NodeUnderChanged += Instance_NodeUnderChanged;
		Character.InputController.JumpRequest += InputController_JumpRequest;
	}
	
	public void InputController_JumpRequest(object sender, System.EventArgs e)
	{
		Character.ActiveController = this;
	}

	void Instance_NodeUnderChanged (GraphFollower sender, GraphNode oldNode)
    {
		// The list is rebuilt on every node change, replacing the previous one.
		ustEngels = GraphFollower.Instance.CurrentTarget.GraphObject.Node.FindDecors<UstEngel>();
		ustEngels.DistanceSorter(transform.position);
	}
	
	private void SetUstEngelPositions ()
    {	
		ustEngelPositions = new List<Vector3>();
		
		for(int positionIndex = 0 ; positionIndex < ustEngels.Count ; positionIndex++)
		{
			ustEngelPositions.Add(ustEngels[positionIndex].transform.position);
		}
	}

    protected void JumpCharacter()
    {
    }

    protected override void OnUpdate(float deltaTime)
    {
		// The list is null until the first node change; iterating in reverse keeps the remaining
		// indices valid after RemoveAt.
		if(ustEngels != null)
			for (int i = ustEngels.Count - 1; i >= 0; i--)
			{
				// An obstacle whose offset from the character points backwards is behind it.
				if (Vector3.Dot(transform.forward, ustEngels[i].transform.position - transform.position) < 0)
				{
					ustEngels.RemoveAt(i);
				}
			}

    }

    public override void DivergeDelta(float divergeDelta)
    {
    }
}
