/*
 * Keyboard and mouse input. A held arrow key steers by KeyboardDivergeSpeed each frame, and also
 * drives the roll at twice that speed. With neither arrow held, the roll eases back toward 180.
 * The left mouse button or left Ctrl turns left, and the right mouse button or right Ctrl turns
 * right, but only when exactly one side is pressed that frame. Space raises a jump request.
 */
using UnityEngine;

public class KeyboardInputController : InputController
{

    public void Update()
    {
        bool leftPressed = Input.GetKey(KeyCode.LeftArrow);
		bool rightPressed = Input.GetKey(KeyCode.RightArrow);
        bool turnLeft = Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.LeftControl);
        bool turnRight = Input.GetMouseButtonDown(1) || Input.GetKeyDown(KeyCode.RightControl);

        bool jump = Input.GetKeyDown(KeyCode.Space);

        // Holding both arrows applies both steps, which cancel in position.
        if (leftPressed)
        {
            GameSystem.CharacterNode.DivergeDelta(-GameSystem.KeyboardDivergeSpeed);
	        GameSystem.CharacterNode.GetComponentInChildren<CharacterRotate>().RotateCharacter(-GameSystem.KeyboardDivergeSpeed * 2);
        }
        if (rightPressed)
        {
            GameSystem.CharacterNode.DivergeDelta(GameSystem.KeyboardDivergeSpeed);
			 GameSystem.CharacterNode.GetComponentInChildren<CharacterRotate>().RotateCharacter(GameSystem.KeyboardDivergeSpeed * 2);
        }
		
        if (!leftPressed && !rightPressed)
        {
        	 GameSystem.CharacterNode.GetComponentInChildren<CharacterRotate>().RotateCharacter(0);
		}
        
        // Pressing both turn inputs in the same frame triggers no turn.
        if (turnLeft && !turnRight)
        {
            GraphFollower.Instance.TryTurnLeft();
        }
        else if (!turnLeft && turnRight)
        {
            GraphFollower.Instance.TryTurnRight();
        }

        if (jump)
        {
            OnJumpRequest();
        }
    }
}
