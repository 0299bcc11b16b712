/// <summary>
/// Three flags recording which of left, forward and right are set.
/// </summary>
public struct DirectionGroup
{
	public bool Left;
	public bool Forward;
	public bool Right;

	public DirectionGroup (bool left, bool forward, bool right)
	{
		Left = left;
		Forward = forward;
		Right = right;
	}
}
