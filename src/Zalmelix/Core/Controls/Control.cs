/*
 * Base for drawn controls: each draw paints this control, then draws its children inside a GUI
 * group set to its bounds, so child positions are relative to it.
 */
using Zalmelix.Core.Controls;
using UnityEngine;

namespace Zalmelix.Core.Controls
{

	public abstract class Control : ControlBase
	{
        public Control(string styleName)
            : base(styleName)
        { }

		protected override void OnDraw ()
		{
			Paint();

			GUI.BeginGroup(this.Bounds.AsUnityRect);
			foreach(var child in Children) {
				child.Draw();
			}
			GUI.EndGroup();
		}

	}

}
