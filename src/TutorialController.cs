/*
 * Tutorial input controller whose Start looks up the character's touch input controller and adds
 * an input manager to the graph follower's object. It subscribes its own acceleration, turn and
 * move handlers to that manager's events.
 */
using UnityEngine;

public class TutorialController : InputController
{
	#region Constructors

	public TutorialController ()
		: base ()
	{

	}

	#endregion

	#region Methods

	private void Start ()
	{
		TouchInputController touchController = GameSystem.CharacterNode.gameObject.GetComponent<TouchInputController> ();

		// Adds a new component every time this runs, so each tutorial controller attaches its own
		// input manager.
		SuperCanInputManager inputHelper = GraphFollower.Instance.gameObject.AddComponent<SuperCanInputManager> ();
		inputHelper.Acceleration += new SuperCanInputManager.AccelerationHandler (SuperCanTutorialManager_Acceleration);
		inputHelper.Turn += new SuperCanInputManager.TurnEventHandler (SuperCanTutorialManager_Turn);
		inputHelper.Move += new SuperCanInputManager.MoveEventHandler (SuperCanTutorialManager_Move);
	}

	private void SuperCanTutorialManager_Acceleration (float yDimensionValue)
	{

	}

	private void SuperCanTutorialManager_Turn (TouchInputManager.TouchInfo touchInfo, TouchInputManager.TouchData firstTouchData, TouchInputManager.TouchData lastTouchData)
	{

	}

	private void SuperCanTutorialManager_Move (TouchInputManager.TouchInfo touchInfo, TouchInputManager.TouchData firstTouchData, TouchInputManager.TouchData lastTouchData)
	{

	}

	#endregion
}
