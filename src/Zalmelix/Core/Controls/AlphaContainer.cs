/*
 * Hosts child controls in a box pinned to a screen anchor and drawn with one alpha. anchorPoint
 * holds the offset from a screen reference point to a chosen point of the control;
 * ApplyAlignmentPoint places the control from that offset, and UpdateAlignmentPoint reads the
 * offset back from where the control now is. Anchor changes and moves refresh the offset and
 * screen resizes reapply it, so the control keeps its distance from the reference as the screen
 * changes.
 */
namespace Zalmelix.Core.Controls
{
	using UnityEngine;
	
	public class AlphaContainer : Control
	{
		protected ControlAnchor anchor;
		protected ControlAnchor referenceAnchor;
		protected Vector2 anchorPoint;
		
		public AlphaContainer() : this( 0f, 0f )
		{
			
		}
		
		/// <summary>
		/// With anchor None, ApplyAlignmentPoint matches no case, so the container stays where its
		/// bounds put it.
		/// </summary>
		public AlphaContainer(float width, float height) : this( width, height, ControlAnchor.None, ControlAnchor.ScreenLeftTop, false )
		{
			
		}
		
		/// <summary>
		/// The offset comes from a rectangle at the origin: on an 800×600 screen a 100×50 box with
		/// both anchors ScreenRightBottom gets (100,50) minus (800,600), which is (-700,-550), and
		/// applying it puts its right-bottom back at (100,50).
		/// </summary>
		public AlphaContainer( float width, float height, ControlAnchor anch, ControlAnchor refAnch, bool applyAlphaToChildren ) : this( 
			new Vector2( width, height), CalculateAnchorPoint( new ControlRect( Vector2.zero, new Vector2( width, height) ), anch, refAnch ), 
			anch, refAnch, applyAlphaToChildren )
		{
			
		}
		
		public AlphaContainer( Vector2 size, Vector2 anchPoint, ControlAnchor anch, ControlAnchor refAnch, bool applyAlphaToChildren ) : base(string.Empty)
		{			
			this.bounds = new ControlRect( Vector2.zero, size );
			this.Alpha = 1f;
			this.BackgroundStyle = null;
			
			this.anchor = anch;
			this.referenceAnchor = refAnch;
			this.anchorPoint = anchPoint;
			this.ApplyAlignmentPoint();
			this.ApplyAlphaToChildren = applyAlphaToChildren;
			
			// Each later screen resize re-runs ApplyAlignmentPoint with the stored offset.
			GUIManager.Instance.ScreenResized += new System.EventHandler( Instance_ScreenResized );
		}
		
		public ControlAnchor Anchor
		{
			get { return this.anchor; }
			
			// Changing the anchor does not move the control; the offset is recomputed from its
			// current position for the new anchor.
			set 
			{ 
				this.anchor = value; 
				this.UpdateAlignmentPoint();
			}
		}
		
		public ControlAnchor ReferenceAnchor
		{
			get { return this.referenceAnchor; }
			
			set 
			{ 
				this.referenceAnchor = value;
				this.UpdateAlignmentPoint();
			}
		}

		public GUIStyle BackgroundStyle { get; set; }
		
		public float Alpha { get; set; }
		
		public bool ApplyAlphaToChildren { get; set; }
		
		/// <summary>
		/// Subtracts the screen reference point from the chosen point of bounds, giving the offset
		/// ApplyAlignmentPoint adds back.
		/// </summary>
		protected static Vector2 CalculateAnchorPoint( ControlRect bounds, ControlAnchor anch, ControlAnchor refAnch )
		{
			Vector2 controlAnchorPoint = ControlMetrics.GetControlRectScreenPoint( bounds, anch );
			Vector2 screenAlignmentPoint = ScreenMetrics.GetScreenPoint( refAnch );
			
			return controlAnchorPoint - screenAlignmentPoint;
		}
		
		protected void UpdateAlignmentPoint()
		{
			Vector2 controllAlignmentPoint = ControlMetrics.GetControlScreenPoint( this, this.anchor );
			Vector2 screenAlignmentPoint = ScreenMetrics.GetScreenPoint( this.referenceAnchor );
			
			this.anchorPoint = controllAlignmentPoint - screenAlignmentPoint;
		}
		
		protected void SilentApplyAlignmentPoint()
		{
		}
		
		/// <summary>
		/// Any anchor not listed, such as None, leaves the position unchanged.
		/// </summary>
		protected void ApplyAlignmentPoint()
		{
			switch( this.anchor )
			{
				case ControlAnchor.ScreenLeftTop:
					this.ScreenLeftTop = ScreenMetrics.GetScreenPoint( this.referenceAnchor ) + this.anchorPoint;
					break;
				case ControlAnchor.ScreenLeftCenter:
					this.ScreenLeftCenter = ScreenMetrics.GetScreenPoint( this.referenceAnchor ) + this.anchorPoint;
					break;
				case ControlAnchor.ScreenLeftBottom:
					this.ScreenLeftBottom = ScreenMetrics.GetScreenPoint( this.referenceAnchor ) + this.anchorPoint;
					break;
				case ControlAnchor.ScreenCenterBottom:
					this.ScreenCenterBottom = ScreenMetrics.GetScreenPoint( this.referenceAnchor ) + this.anchorPoint;
					break;
				case ControlAnchor.ScreenRightBottom:
					this.ScreenRightBottom = ScreenMetrics.GetScreenPoint( this.referenceAnchor ) + this.anchorPoint;
					break;
				case ControlAnchor.ScreenRightCenter:
					this.ScreenRightCenter = ScreenMetrics.GetScreenPoint( this.referenceAnchor ) + this.anchorPoint;
					break;
				case ControlAnchor.ScreenRightTop:
					this.ScreenRightTop = ScreenMetrics.GetScreenPoint( this.referenceAnchor ) + this.anchorPoint;
					break;
				case ControlAnchor.ScreenCenterTop:
					this.ScreenCenterTop = ScreenMetrics.GetScreenPoint( this.referenceAnchor ) + this.anchorPoint;
					break;
				case ControlAnchor.ScreenCenter:
					this.ScreenCenter = ScreenMetrics.GetScreenPoint( this.referenceAnchor ) + this.anchorPoint;
					break;
			}
		}
		
		/// <summary>
		/// Refreshing the offset on every move lets the next resize keep the control's new spot
		/// relative to its reference.
		/// </summary>
		protected override void OnLocationChanged ()
		{
			this.UpdateAlignmentPoint();
			base.OnLocationChanged ();
		}

		public void Instance_ScreenResized (object sender, System.EventArgs e)
		{
			ApplyAlignmentPoint();
		}
		
		protected override void OnDraw()
		{
			// The previous color is restored after the children are drawn, so the tint Paint sets
			// for them does not reach later GUI drawing.
			Color oldColor = GUI.color;
			base.OnDraw();
			GUI.color = oldColor;
		}
		
		protected override void Paint()
		{
			if( this.ApplyAlphaToChildren )
			{
				// Replaces the GUI tint with white at Alpha and leaves it on for the children;
				// OnDraw restores the previous color after them.
				GUI.color = new Color( 1f, 1f, 1f, this.Alpha );
				
				if( this.BackgroundStyle != null )
				{
					this.BackgroundStyle.Draw( this.DisplayRectangle.AsUnityRect, GUIContent.none, false, false, false, false );
				}
			}
			else
			{
				// Only the background gets Alpha here; the color is restored at once so children
				// draw with the incoming tint.
				if( this.BackgroundStyle != null )
				{
					Color oldColor = GUI.color;
					GUI.color = new Color( 1f, 1f, 1f, this.Alpha );
					this.BackgroundStyle.Draw( this.DisplayRectangle.AsUnityRect, GUIContent.none, false, false, false, false );
					GUI.color = oldColor;
				}
			}
		}
		
		/// <summary>
		/// Wraps an existing control in a new container of its size: the container joins the given
		/// parent, else the control's parent, else the GUI root, and the control moves to local
		/// (0,0) inside it.
		/// </summary>
		public static AlphaContainer DominateControl( ControlBase controlBase, ControlAnchor anch, ControlAnchor refAnch, Vector2 anchorPoint, bool applyAlphaToChildren, ControlBase parent )
		{			
			AlphaContainer alphaContainer = new AlphaContainer( controlBase.Size, anchorPoint, anch, refAnch, applyAlphaToChildren );
			// This reads the control's old parent, so it must run before the control is reparented
			// below.
			alphaContainer.Parent = parent == null ? (controlBase.Parent == null ? GUIManager.Instance.Root : controlBase.Parent) : parent;
			controlBase.LeftTop = Vector2.zero;
			controlBase.Parent = alphaContainer;			
			
			return alphaContainer;
		}
	}
}
