/// <summary>
/// Nine screen anchor positions, numbered 1 through 9 implicitly, after None at zero.
/// </summary>
public enum ControlAnchor {
	None = 0,
	ScreenLeftTop,
	ScreenLeftCenter,
	ScreenLeftBottom,
	ScreenCenterBottom,
	ScreenRightBottom,
	ScreenRightCenter,
	ScreenRightTop,
	ScreenCenterTop,
	ScreenCenter,
}
