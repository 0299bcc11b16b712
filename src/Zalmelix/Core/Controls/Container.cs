/*
 * A plain control that holds children and draws only an optional background style behind them.
 */
using Zalmelix.Core;
using Zalmelix.Core.Controls;
using UnityEngine;

namespace Zalmelix.Core.Controls
{
    public class Container : Control
    {
        public Container(string styleName)
            : base(styleName)
        { }

        public Container()
            : this(string.Empty)
        { }

        public GUIStyle BackgroundStyle { get; set; }

        protected override void Paint()
        {
            // Without a BackgroundStyle nothing is painted, so the container itself is invisible.
            if (this.BackgroundStyle != null)
            {
                this.BackgroundStyle.Draw(this.DisplayRectangle.AsUnityRect, GUIContent.none, false, false, false, false);
            }
        }
    }
}
