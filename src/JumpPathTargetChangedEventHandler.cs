/// <summary>
/// 점프의 목표가 변경되었을 때 발생하는 이벤트 처리기입니다.
/// </summary>
/// <param name="sender">이 이벤트를 발생시킨 <see cref="JumpPath"/>.</param>
/// <param name="oldTarget">이전에 설정된 목표.</param>
public delegate void JumpPathTargetChangedEventHandler(JumpPath sender, JumpPath.JumpPathNode oldTarget);
