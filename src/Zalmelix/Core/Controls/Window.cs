using UnityEngine;

namespace Zalmelix.Core.Controls
{
    /// <summary>
    /// A control with a title strip of TopHeight along its top edge and a body below it, which
    /// takes the children added without a container index.
    /// </summary>
    public class Window : LayoutControl
    {
        protected static class LayoutPart
        {
            public const int Top = 0;
            public const int Center = 2;
        }

        public Window(string styleName)
            : base(styleName)
        {
            AddLayoutContainer(new Container(), LayoutPart.Top);
            AddLayoutContainer(new Container(), LayoutPart.Center);
            clientPart = LayoutPart.Center;
        }

        public float TopHeight { get; set; }

        public Vector2 CenterSize
        {
            get { return new Vector2(Width, Height - TopHeight); }
        }

        protected override void Layout()
        {
            Container top = containers[LayoutPart.Top];
            Container center = containers[LayoutPart.Center];

            top.LeftTop = Vector2.zero;
            top.Size = new Vector2(Width, TopHeight);
            center.LeftTop = new Vector2(0f, TopHeight);
            center.Size = CenterSize;
        }
    }
}
