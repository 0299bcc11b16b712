/// <summary>
/// 충돌을 유발할 수 있는 오브젝트의 충돌 종류 및 대상을 명시하는 열거체입니다.
/// </summary>
public enum CrashMaterialType {
	/// <summary>
	/// Metal is zero and therefore the default material.
	/// </summary>
	Metal = 0,
	Wood = 1,
	Rock = 2,
	Diamond = 3
}
/// <summary>
/// 발생한 혹은 발생시킬 충돌 종류를 명시하는 열거체입니다.
/// </summary>
public enum CrashType {
	/// <summary>
	/// Left is zero and therefore the default crash direction.
	/// </summary>
	Left = 0,
	Right = 1,
	Up = 2
}
