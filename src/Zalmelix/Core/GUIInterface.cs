using Zalmelix.Core.Controls;

namespace Zalmelix.Core
{
    /// <summary>
    /// 이 이벤트 처리기 인수로 전달된 연결 리시버에 대한 추가적인 설정을 완료할 수 있습니다.
    /// </summary>
    public delegate void GUIManagerGenerateEventHandler(object sender, ControlBase receiver);
}
