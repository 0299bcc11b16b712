/*
 * Maps anchors and location types to points in a width-by-height box whose top edge is y 0 and
 * bottom edge is y equal to height, either for the current screen or for any given size. The
 * screen overloads and static properties read Screen.width and Screen.height on each call, so
 * their results follow resizes without any cached state.
 */
namespace Zalmelix.Core.Controls
{
	using UnityEngine;
	
	public static class ScreenMetrics
	{
		/// <summary>
		/// Example: on an 800×600 screen ScreenCenterBottom gives (400, 600).
		/// </summary>
		public static Vector2 GetScreenPoint( ControlAnchor alignment )
		{
			// The casts to float keep fractions when the integer screen size is halved.
			return
				ScreenMetrics.GetSizePoint( alignment, (float) Screen.width, (float) Screen.height ); 
		}
		
		public static Vector2 GetScreenPoint( ControlLocationType locationType )
		{
			return 
				ScreenMetrics.GetSizePoint( locationType, (float) Screen.width, (float) Screen.height );
		}
		
		public static Vector2 GetSizePoint( ControlAnchor anchor, Vector2 size )
		{
			return
				ScreenMetrics.GetSizePoint( anchor, size.x, size.y );
		}
		
		/// <summary>
		/// ScreenLeftTop has no case and, like None or any unlisted anchor, yields zero.
		/// </summary>
		public static Vector2 GetSizePoint(ControlAnchor anchor, float width, float height)
		{
			Vector2 result = Vector2.zero;
			
			switch(anchor)
			{
				case ControlAnchor.ScreenLeftCenter:
					result = new Vector2(0f, height / 2f);
					break;			
				case ControlAnchor.ScreenLeftBottom:
					result = new Vector2(0f, height);
					break;
				case ControlAnchor.ScreenCenterBottom:
					result = new Vector2(width / 2f, height );
					break;
				case ControlAnchor.ScreenRightBottom:
					result = new Vector2(width, height);
					break;
				case ControlAnchor.ScreenRightCenter:
					result = new Vector2(width, height / 2f);
					break;
				case ControlAnchor.ScreenRightTop:
					result = new Vector2(width, 0f);
					break;
				case ControlAnchor.ScreenCenterTop:
					result = new Vector2(width / 2f, 0f);
					break;
				case ControlAnchor.ScreenCenter:
					result = new Vector2(width / 2f, height / 2f);
					break;
			}
			
			return result;
		}
		
		public static Vector2 GetSizePoint( ControlLocationType locationType, Vector2 size )
		{
			return ScreenMetrics.GetSizePoint( locationType, size.x, size.y );
		}
		
		/// <summary>
		/// Each local type and its Screen-prefixed twin give the same point, since only the box
		/// size matters here.
		/// </summary>
		public static Vector2 GetSizePoint( ControlLocationType locationType, float width, float height )
		{
			Vector2 result = Vector2.zero;
			
			switch(locationType)
			{
				case ControlLocationType.LeftTop:
				case ControlLocationType.ScreenLeftTop:
					result = Vector2.zero;
					break;
				case ControlLocationType.LeftCenter:
				case ControlLocationType.ScreenLeftCenter:
					result = new Vector2(0f, height / 2f);
					break;			
				case ControlLocationType.LeftBottom:
				case ControlLocationType.ScreenLeftBottom:
					result = new Vector2(0f, height);
					break;
				case ControlLocationType.CenterBottom:
				case ControlLocationType.ScreenCenterBottom:
					result = new Vector2(width / 2f, height );
					break;
				case ControlLocationType.RightBottom:
				case ControlLocationType.ScreenRightBottom:
					result = new Vector2(width, height);
					break;
				case ControlLocationType.RightCenter:
				case ControlLocationType.ScreenRightCenter:
					result = new Vector2(width, height / 2f);
					break;
				case ControlLocationType.RightTop:
				case ControlLocationType.ScreenRightTop:
					result = new Vector2(width, 0f);
					break;
				case ControlLocationType.CenterTop:
				case ControlLocationType.ScreenCenterTop:
					result = new Vector2(width / 2f, 0f);
					break;
				case ControlLocationType.Center:
				case ControlLocationType.ScreenCenter:
					result = new Vector2(width / 2f, height / 2f);
					break;
			}
			
			return result;
		}
		
		/// <summary>
		/// LeftTop is the origin, matching the zero that GetSizePoint returns for left-top.
		/// </summary>
		public static Vector2 LeftTop {
			get{
				return Vector2.zero;
			}
		}
		
		public static Vector2 LeftCenter {
			get{
				// Screen.height is an int, so it is cast before halving: 601 gives 300.5 instead
				// of 300.
				return new Vector2(0f, (float)Screen.height / 2f);
			}
		}		
		
		public static Vector2 LeftBottom
		{
			get{
				// No cast is needed where there is no division; the int converts to float
				// implicitly.
				return new Vector2(0f, Screen.height);
			}
		}
		
		public static Vector2 CenterBottom
		{
			get{
				return new Vector2((float)Screen.width / 2f, Screen.height);
			}
		}
		
		public static Vector2 RightBottom
		{
			get{
				return new Vector2(Screen.width, Screen.height);
			}
		}
		
		public static Vector2 RightCenter
		{
			get{
				return new Vector2(Screen.width, (float)Screen.height / 2f);
			}	
		}
		
		public static Vector2 RightTop
		{
			get{
				return new Vector2(Screen.width, 0f);
			}
		}
		
		public static Vector2 CenterTop
		{
			get{
				return new Vector2((float)Screen.width / 2f, 0f);
			}
		}
		
		public static Vector2 Center
		{
			get{
				return new Vector2((float)Screen.width / 2f, (float)Screen.height / 2f);
			}
		}
	}
}
