/*
 * Feeds mouse buttons into the finger gesture system as fingers, with each button index used as a
 * finger index and every finger sharing the mouse position.
 */
using UnityEngine;

public class MouseGestures : FingerGestures
{
	public int maxMouseButtons = 3;

	protected override void Start()
	{
		base.Start();
	}
	
	public override int MaxFingers
	{
		get { return maxMouseButtons; }
	}

	protected override FingerPhase GetPhase( Finger finger )
	{
		int index = finger.Index;

		// Press is tested before held, since both are true on the press frame.
		if( Input.GetMouseButtonDown( index ) )
			return FingerPhase.Began;

		if( Input.GetMouseButton( index ) )
		{
			// consider a tiny movement as 'still'
			if( ( GetPosition( finger ) - finger.Position ).sqrMagnitude < 0.01f * 100 )
				return FingerPhase.Stationary;
			else
				return FingerPhase.Moved;
		}
		
		if( Input.GetMouseButtonUp( index ) )
			return FingerPhase.Ended;

		return FingerPhase.None;
	}

	protected override Vector2 GetPosition( Finger finger )
	{
		return Input.mousePosition;
	}
}
