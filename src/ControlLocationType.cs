/// <summary>
/// Values 1–9 are plain locations; 10–18 repeat them in the same order with a Screen prefix, each
/// equal to its ControlAnchor value plus nine.
/// </summary>
public enum ControlLocationType {
	LeftTop = 1,
	LeftCenter = 2,
	LeftBottom = 3,
	CenterBottom = 4,
	RightBottom = 5,
	RightCenter = 6,
	RightTop = 7,
	CenterTop = 8,
	Center = 9,
	ScreenLeftTop = 10,
	ScreenLeftCenter = 11,
	ScreenLeftBottom = 12,
	ScreenCenterBottom = 13,
	ScreenRightBottom = 14,
	ScreenRightCenter = 15,
	ScreenRightTop = 16,
	ScreenCenterTop = 17,
	ScreenCenter = 18,
}
