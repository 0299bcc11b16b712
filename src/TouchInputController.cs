/*
 * Touch input. Awake adds a SuperCanInputManager to the GraphFollower object and subscribes to its
 * Acceleration, Turn and Move events. Turn tags call TryTurnLeft or TryTurnRight, and Move tags
 * call the jump GUI's up or down input. Acceleration turns a tilt value into smoothed steering
 * through the character's moveAnimation curve. DisableTouchControls removes the three handlers.
 * Calling EnableTouchControls while they are still subscribed adds them a second time, and each
 * event then runs its handler twice.
 */
using UnityEngine;

public class TouchInputController : InputController
{
	
	private float controllerValue;
	
	public void Awake()
    {

        SuperCanInputManager superCanTouchManager = GraphFollower.Instance.gameObject.AddComponent<SuperCanInputManager>();

        superCanTouchManager.Acceleration += SuperCanTouchManager_Acceleration;
        superCanTouchManager.Turn += SuperCanTouchManager_Turn;
        superCanTouchManager.Move += SuperCanTouchManager_Move;
     }
	
    public void EnableTouchControls()
    {
        SuperCanInputManager superCanTouchManager = GraphFollower.Instance.gameObject.GetComponent<SuperCanInputManager>();
        
        superCanTouchManager.Acceleration += SuperCanTouchManager_Acceleration;
        superCanTouchManager.Turn += SuperCanTouchManager_Turn;
        superCanTouchManager.Move += SuperCanTouchManager_Move;
   }

    public void DisableTouchControls()
    {
        SuperCanInputManager superCanTouchManager = GraphFollower.Instance.gameObject.GetComponent<SuperCanInputManager>();
        
        superCanTouchManager.Acceleration -= SuperCanTouchManager_Acceleration;
        superCanTouchManager.Turn -= SuperCanTouchManager_Turn;
        superCanTouchManager.Move -= SuperCanTouchManager_Move;
    }
	
	private void SuperCanTouchManager_Move(TouchInputManager.TouchInfo touchInfo, TouchInputManager.TouchData firstTouchData, TouchInputManager.TouchData lastTouchData)
    {
      	if (touchInfo.Tag == SuperCanInputManager.INPUT_TAG_DOWN_MOVE)
		{
			SingletonBehaviour<JumpGUIController>.Instance.MoveDownInput();
		}
		else if (touchInfo.Tag == SuperCanInputManager.INPUT_TAG_UP_MOVE)
		{
			SingletonBehaviour<JumpGUIController>.Instance.MoveUpInput();
		}
    }

    private void SuperCanTouchManager_Turn(TouchInputManager.TouchInfo touchInfo, TouchInputManager.TouchData firstTouchData, TouchInputManager.TouchData lastTouchData)
    {
    	if (touchInfo.Tag == SuperCanInputManager.INPUT_TAG_LEFT_TURN)
		{
			GraphFollower.Instance.TryTurnLeft();
		}
		else if(touchInfo.Tag == SuperCanInputManager.INPUT_TAG_RIGHT_TURN)
		{
			GraphFollower.Instance.TryTurnRight();
		}

    }

    private void SuperCanTouchManager_Acceleration(float yDimensionValue)
    {
	    	// This limits the magnitude to 1 while keeping the sign: -1.7 becomes -1, and 0.4
	    	// stays 0.4.
	    	float clampedYValue  = Mathf.Min(Mathf.Abs(yDimensionValue),1);
			if(yDimensionValue <0)
				clampedYValue = -clampedYValue;
			
			// The curve is read on the magnitude only, and the sign is put back in the Lerp
			// target.
			float value = GameSystem.CharacterNode.moveAnimation.Evaluate (Mathf.Abs(clampedYValue));
			// Mathf.Lerp clamps its factor, so at 60 fps the value moves halfway each call, and at
			// 30 fps or slower it jumps straight to the target.
			controllerValue = Mathf.Lerp(controllerValue,value*Mathf.Sign(clampedYValue),Time.deltaTime*30);
			// The value is negated, so a positive tilt steers left.
			GameSystem.CharacterNode.DivergeDelta (-controllerValue);

		if (Mathf.Abs (yDimensionValue) > float.Epsilon) {
				
		}
    }
}
