/// <summary>
/// 회전 방향을 나타내는 열거체입니다.
/// </summary>
public enum Orientation {
	/// <summary>
	/// Clockwise is zero, so a default Orientation means clockwise.
	/// </summary>
	ClockWise = 0,
	CounterClockWise = 1,
}
