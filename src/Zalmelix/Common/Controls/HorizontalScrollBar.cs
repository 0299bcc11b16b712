using Zalmelix.Core;
using Zalmelix.Core.Controls;
using System;
using UnityEngine;

namespace Zalmelix.Common.Controls
{
    public class HorizontalScrollBar : ScrollBar
    {
        [Obsolete("Use styleName approach")]
        public HorizontalScrollBar(string styleName, GUIStyle negativeStyle, GUIStyle positiveStyle, GUIStyle thumbStyle,
                                   GUIStyle backgroundStyle, float defaultScrollDelta)
            : base(styleName, negativeStyle, positiveStyle, thumbStyle, backgroundStyle, defaultScrollDelta)
        {

        }

        /// <summary>
        /// Looks up four styles under the same style name: negative end button, positive end
        /// button, thumb and background track.
        /// </summary>
        public HorizontalScrollBar(string styleName, float defaultScrollDelta)
            : this(styleName, GUIStyleProvider.Current["horizontalScrollBar_negative", styleName],
                   GUIStyleProvider.Current["horizontalScrollBar_positive", styleName],
                   GUIStyleProvider.Current["horizontalScrollBar_thumb", styleName],
                   GUIStyleProvider.Current["horizontalScrollBar_background", styleName],
                   defaultScrollDelta)
        {
        }

        /// <summary>
        /// Uses a default scroll delta of 5.
        /// </summary>
        public HorizontalScrollBar(string styleName)
            : this(styleName, 5)
        {
        }
    }
}
