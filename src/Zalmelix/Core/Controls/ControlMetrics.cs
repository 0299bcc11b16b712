/*
 * Converts between named points of a control and coordinates, and resizes a control to fit its
 * children. CalculateAutoSizeControlArea pads the children's bounds into a size and origin;
 * AutoSizeControlArea applies them and then restores the point named by keepLocationType, so that
 * point stays put while the size changes. GetControlPosition and SetControlPosition read and write
 * the same eighteen location types, and the anchor helpers pick one of nine points either from a
 * bare rectangle or from a control's live screen coordinates.
 */
namespace Zalmelix.Core.Controls
{
	using UnityEngine;
	
	/// <summary>
	/// Size and origin computed for an autosized control; Width and Height read straight from Size.
	/// </summary>
	public struct AutoSizeControlAreaResult
	{
		public Vector2 Size;
		public Vector2 Origin;
		
		public AutoSizeControlAreaResult( Vector2 size, Vector2 origin )
		{
			this.Size = size;
			this.Origin = origin;
		}
		
		public float Width
		{
			get { return this.Size.x;}
		}
		
		public float Height
		{
			get { return this.Size.y; }
		}
	}
	
	public static class ControlMetrics
	{		
		/// <summary>
		/// This overload passes false for invisibleSensitive.
		/// </summary>
		public static AutoSizeControlAreaResult CalculateAutoSizeControlArea( ControlBase controlBase, float leftPadding, float rightPadding, float topPadding, float bottomPadding )
		{
			return ControlMetrics.CalculateAutoSizeControlArea( controlBase, leftPadding, rightPadding, topPadding, bottomPadding, false );
		}		
		
		public static AutoSizeControlAreaResult CalculateAutoSizeControlArea( ControlBase controlBase, float leftPadding, float rightPadding, float topPadding, float bottomPadding, bool invisibleSensitive )
		{ 
			AutoSizeControlAreaResult result = new AutoSizeControlAreaResult();		
			// Only the children's bounds count; the control's current size and origin are not
			// read, and invisibleSensitive is passed straight to GetChildrenBounds.
			ControlRect bounds = controlBase.GetChildrenBounds( invisibleSensitive );			
			
			// Padding widens the box and shifts its origin outward: children bounds at left 10,
			// top 5, size 80×40, with 4 on every side, give size 88×48 and origin (6, 1).
			result.Size = new Vector2( bounds.Width + rightPadding + leftPadding, bounds.Height + topPadding + bottomPadding); 
			result.Origin = new Vector2( -leftPadding + bounds.Left, -topPadding + bounds.Top );
			
			return result;
		}
		
		public static void AutoSizeControlArea( ControlBase controlBase, float leftPadding, float rightPadding, float topPadding, float bottomPadding, ControlLocationType keepLocationType, bool invisibleSensitive )
		{
			// The position is read before the size and origin change, since the new values may
			// shift it; setting it back afterwards keeps that point fixed, so for example Center
			// keeps the control centred where it was.
			Vector2 initPos = ControlMetrics.GetControlPosition( controlBase, keepLocationType );			
			AutoSizeControlAreaResult result = ControlMetrics.CalculateAutoSizeControlArea( controlBase, leftPadding, rightPadding, topPadding, bottomPadding, invisibleSensitive );
			
			controlBase.Width = result.Width;
			controlBase.Height = result.Height;
			controlBase.Origin = result.Origin;
			
			ControlMetrics.SetControlPosition( controlBase, initPos, keepLocationType );
		}
		
		/// <summary>
		/// Same as the overload above with invisibleSensitive false.
		/// </summary>
		public static void AutoSizeControlArea( ControlBase controlBase, float leftPadding, float rightPadding, float topPadding, float bottomPadding, ControlLocationType keepLocationType ) 
		{
			ControlMetrics.AutoSizeControlArea( controlBase, leftPadding, rightPadding, topPadding, bottomPadding, keepLocationType, false );
		}
		
		/// <summary>
		/// Returns false only for the nine Screen-prefixed location types; the other nine and any
		/// unlisted value return true.
		/// </summary>
		public static bool IsLocalLocationType( ControlLocationType locationType )
		{
			bool result = true;
			
			switch( locationType )
			{
				case ControlLocationType.LeftTop:
				case ControlLocationType.LeftCenter:
				case ControlLocationType.LeftBottom:
				case ControlLocationType.CenterBottom:
				case ControlLocationType.RightBottom:
				case ControlLocationType.RightCenter:
				case ControlLocationType.RightTop:
				case ControlLocationType.CenterTop:
				case ControlLocationType.Center:
					result = true;
					break;
				case ControlLocationType.ScreenLeftTop:
				case ControlLocationType.ScreenLeftCenter:
				case ControlLocationType.ScreenLeftBottom:
				case ControlLocationType.ScreenCenterBottom:
				case ControlLocationType.ScreenRightBottom:
				case ControlLocationType.ScreenRightCenter:
				case ControlLocationType.ScreenRightTop:
				case ControlLocationType.ScreenCenterTop:
				case ControlLocationType.ScreenCenter:
					result = false;
					break;
			}
			
			return result;
		}
		
		public static Vector2 GetControlRectScreenPoint(ControlRect bounds, ControlAnchor alignment)
		{
			// Starting from LeftTop covers ScreenLeftTop, None and any unlisted anchor without a
			// case of their own.
			Vector2 result = bounds.LeftTop;
			
			switch( alignment )
			{
				case ControlAnchor.ScreenLeftCenter:
					result = bounds.LeftCenter;
					break;
				case ControlAnchor.ScreenLeftBottom:
					result = bounds.LeftBottom;
					break;
				case ControlAnchor.ScreenCenterBottom:
					result = bounds.CenterBottom;
					break;
				case ControlAnchor.ScreenRightBottom:
					result = bounds.RightBottom;
					break;
				case ControlAnchor.ScreenRightCenter:
					result = bounds.RightCenter;
					break;
				case ControlAnchor.ScreenRightTop:
					result = bounds.RightTop;
					break;
				case ControlAnchor.ScreenCenterTop:
					result = bounds.CenterTop;
					break;
				case ControlAnchor.ScreenCenter:
					result = bounds.Center;
					break;
			}
			
			return result;
		}		
		
		/// <summary>
		/// Same mapping as GetControlRectScreenPoint but read from the control's current screen
		/// coordinates; AlphaContainer uses this to measure its offset from where the control now
		/// sits.
		/// </summary>
		public static Vector2 GetControlScreenPoint(Control control, ControlAnchor alignment)
		{
			Vector2 result = control.ScreenLeftTop;
			
			switch( alignment )
			{
				case ControlAnchor.ScreenLeftCenter:
					result = control.ScreenLeftCenter;
					break;
				case ControlAnchor.ScreenLeftBottom:
					result = control.ScreenLeftBottom;
					break;
				case ControlAnchor.ScreenCenterBottom:
					result = control.ScreenCenterBottom;
					break;
				case ControlAnchor.ScreenRightBottom:
					result = control.ScreenRightBottom;
					break;
				case ControlAnchor.ScreenRightCenter:
					result = control.ScreenRightCenter;
					break;
				case ControlAnchor.ScreenRightTop:
					result = control.ScreenRightTop;
					break;
				case ControlAnchor.ScreenCenterTop:
					result = control.ScreenCenterTop;
					break;
				case ControlAnchor.ScreenCenter:
					result = control.ScreenCenter;
					break;
			}
			
			return result;
		}
		
		/// <summary>
		/// Gives the anchor point as an offset inside the control's own size: a 100×40 control with
		/// ScreenCenter yields (50, 20), whatever its position.
		/// </summary>
		public static Vector2 GetControlSizePoint(ControlBase controlBase, ControlAnchor anchor)
		{
			return ScreenMetrics.GetSizePoint( anchor, controlBase.Width, controlBase.Height );
		}
		
		/// <summary>
		/// A Screen-prefixed type and its local twin give the same offset here, since GetSizePoint
		/// treats each pair alike.
		/// </summary>
		public static Vector2 GetControlSizePoint( ControlBase controlBase, ControlLocationType locationType )
		{
			return ScreenMetrics.GetSizePoint( locationType, controlBase.Width, controlBase.Height );
		}
		
		public static Vector2 GetControlPosition( ControlBase controlBase, ControlLocationType locationType )
		{
			// Any location type not listed falls back to LeftTop.
			Vector2 result = controlBase.LeftTop;
			
			switch( locationType )
			{
				case ControlLocationType.LeftTop:
					result = controlBase.LeftTop;
					break;
				case ControlLocationType.LeftCenter:
					result = controlBase.LeftCenter;
					break;
				case ControlLocationType.LeftBottom:
					result = controlBase.LeftBottom;
					break;
				case ControlLocationType.CenterBottom:
					result = controlBase.CenterBottom;
					break;
				case ControlLocationType.RightBottom:
					result = controlBase.RightBottom;
					break;
				case ControlLocationType.RightCenter:
					result = controlBase.RightCenter;
					break;
				case ControlLocationType.RightTop:
					result = controlBase.RightTop;
					break;
				case ControlLocationType.CenterTop:
					result = controlBase.CenterTop;
					break;
				case ControlLocationType.Center:
					result = controlBase.Center;
					break;
				case ControlLocationType.ScreenLeftTop:
					result = controlBase.ScreenLeftTop;
					break;
				case ControlLocationType.ScreenLeftCenter:
					result = controlBase.ScreenLeftCenter;
					break;
				case ControlLocationType.ScreenLeftBottom:
					result = controlBase.ScreenLeftBottom;
					break;
				case ControlLocationType.ScreenCenterBottom:
					result = controlBase.ScreenCenterBottom;
					break;
				case ControlLocationType.ScreenRightBottom:
					result = controlBase.ScreenRightBottom;
					break;
				case ControlLocationType.ScreenRightCenter:
					result = controlBase.ScreenRightCenter;
					break;
				case ControlLocationType.ScreenRightTop:
					result = controlBase.ScreenRightTop;
					break;
				case ControlLocationType.ScreenCenterTop:
					result = controlBase.ScreenCenterTop;
					break;
				case ControlLocationType.ScreenCenter:
					result = controlBase.ScreenCenter;
					break;
			}
			
			return result;
		}
		
		/// <summary>
		/// Write counterpart of GetControlPosition, so a read followed by a write with the same
		/// type restores that point; unlisted types leave the control unchanged.
		/// </summary>
		public static void SetControlPosition( ControlBase controlBase, Vector2 position, ControlLocationType locationType )
		{
			switch( locationType )
			{
				case ControlLocationType.LeftTop:
					controlBase.LeftTop = position;
					break;
				case ControlLocationType.LeftCenter:
					controlBase.LeftCenter = position;
					break;
				case ControlLocationType.LeftBottom:
					controlBase.LeftBottom = position;
					break;
				case ControlLocationType.CenterBottom:
					controlBase.CenterBottom = position;
					break;
				case ControlLocationType.RightBottom:
					controlBase.RightBottom = position;
					break;
				case ControlLocationType.RightCenter:
					controlBase.RightCenter = position;
					break;
				case ControlLocationType.RightTop:
					controlBase.RightTop = position;
					break;
				case ControlLocationType.CenterTop:
					controlBase.CenterTop = position;
					break;
				case ControlLocationType.Center:
					controlBase.Center = position;
					break;
				case ControlLocationType.ScreenLeftTop:
					controlBase.ScreenLeftTop = position;
					break;
				case ControlLocationType.ScreenLeftCenter:
					controlBase.ScreenLeftCenter = position;
					break;
				case ControlLocationType.ScreenLeftBottom:
					controlBase.ScreenLeftBottom = position;
					break;
				case ControlLocationType.ScreenCenterBottom:
					controlBase.ScreenCenterBottom = position;
					break;
				case ControlLocationType.ScreenRightBottom:
					controlBase.ScreenRightBottom = position;
					break;
				case ControlLocationType.ScreenRightCenter:
					controlBase.ScreenRightCenter = position;
					break;
				case ControlLocationType.ScreenRightTop:
					controlBase.ScreenRightTop = position;
					break;
				case ControlLocationType.ScreenCenterTop:
					controlBase.ScreenCenterTop = position;
					break;
				case ControlLocationType.ScreenCenter:
					controlBase.ScreenCenter = position;
					break;
			}
		}
	}
}
