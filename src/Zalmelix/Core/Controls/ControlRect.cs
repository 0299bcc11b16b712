/*
 * A small value type describes a rectangle as a left-top corner plus a size, both Unity Vector2
 * floats. Edges, corners and midpoints are computed on each read from those two fields, so nothing
 * cached can go stale. Translated, Positioned, Intersect and Union return new rects and leave the
 * original untouched. AsUnityRect hands the same numbers to Unity's own Rect.
 */
using UnityEngine;

namespace Zalmelix.Core.Controls
{
    // Draw rectangle.
    //
    public struct ControlRect
    {
        // Left-top anchor.
        //
        public Vector2 LeftTop;

        // Size.
        //
        public Vector2 Size;

        // Default constructor.
        //
        public ControlRect(Vector2 leftTop, Vector2 size)
        {
            LeftTop = leftTop;
            Size = size;
        }

        // Default constructor.
        //
        public ControlRect(Vector2 leftTop, float width, float height)
        {
            LeftTop = leftTop;
            Size = new Vector2(width, height);
        }

        // Primitive constructor.
        //
        public ControlRect(float left, float top, float width, float height)
        {
            LeftTop = new Vector2(left, top);
            Size = new Vector2(width, height);
        }

        // Default rect.
        //
        public static readonly ControlRect Zero = new ControlRect(0.0f, 0.0f, 0.0f, 0.0f);

        // Check the rect.
        //
        public bool IsValid()
        {
            // Zero width or height still counts as valid. A negative size fails, which is what
            // Intersect yields for disjoint rects.
            return (Size.x >= 0.0f) && (Size.y >= 0.0f);
        }

        // Width.
        //
        public float Width
        {
            get
            {
                return Size.x;
            }
            set
            {
                // Only Size changes, so the left edge stays put and the right edge moves. As this
                // is a struct, setting Width on a copy leaves the original unchanged.
                Size.x = value;
            }
        }

        // Height.
        //
        public float Height
        {
            get
            {
                return Size.y;
            }
            set
            {
                // Only Size changes, so the top edge stays put and the bottom edge moves.
                Size.y = value;
            }
        }

        // Right.
        //
        public float Right
        {
            get
            {
                // Right is left plus width. With LeftTop (10,20) and Size (30,40), Right is 40.
                return LeftTop.x + Size.x;
            }
        }

        // Left.
        //
        public float Left
        {
            get
            {
                return LeftTop.x;
            }
        }

        // Top.
        //
        public float Top
        {
            get
            {
                return LeftTop.y;
            }
        }

        // Bottom.
        //
        public float Bottom
        {
            get
            {
                // Bottom is top plus height, so y grows from Top to Bottom. With the same example,
                // Bottom is 60.
                return LeftTop.y + Size.y;
            }
        }

        // RightBottom.
        //
        public Vector2 RightBottom
        {
            get
            {
                return new Vector2(Right, Bottom);
            }
        }

        // Right center.
        //
        public Vector2 RightCenter
        {
            get
            {
                return new Vector2(Right, Center.y);
            }
        }

        // Left center.
        //
        public Vector2 LeftCenter
        {
            get
            {
                return new Vector2(Left, Center.y);
            }
        }

        // CenterTop.
        //
        public Vector2 CenterTop
        {
            get
            {
                return new Vector2(Center.x, Top);
            }
        }

        // CenterBottom.
        //
        public Vector2 CenterBottom
        {
            get
            {
                return new Vector2(Center.x, Bottom);
            }
        }

        // LeftBottom.
        //
        public Vector2 LeftBottom
        {
            get
            {
                return new Vector2(Left, Bottom);
            }
        }

        // RightTop.
        //
        public Vector2 RightTop
        {
            get
            {
                return new Vector2(Right, Top);
            }
        }

        // Center.
        //
        public Vector2 Center
        {
            get
            {
                // Half the size is added to the corner. (10,20) plus half of (30,40) gives
                // (25,40).
                return LeftTop + 0.5f * Size;
            }
        }

        // Translate rect.
        //
        public ControlRect Translated(Vector2 delta)
        {
            // The size is kept and only the corner shifts by delta.
            return new ControlRect(LeftTop + delta, Size);
        }

        // Return rect with new position.
        //
        public ControlRect Positioned(Vector2 pos)
        {
            return new ControlRect(pos, Size);
        }

        // Check point in rect.
        //
        public bool Contains(Vector2 point)
        {
            // Every edge is inclusive, so (40,60) lies inside the (10,20)/(30,40) rect. A rect
            // with a negative size contains no point, since vp cannot be both at least zero and at
            // most a negative size.
            Vector2 vp = point - LeftTop;
            return (vp.x >= 0.0f) && (vp.y >= 0.0f)
                && (vp.x <= Size.x) && (vp.y <= Size.y);
        }

        // Rect intersection.
        //
        public ControlRect Intersect(ControlRect rect)
        {
            float left = Mathf.Max(LeftTop.x, rect.LeftTop.x);
            float right = Mathf.Min(Right, rect.Right);
            float top = Mathf.Max(LeftTop.y, rect.LeftTop.y);
            float bottom = Mathf.Min(Bottom, rect.Bottom);
            // Disjoint inputs give a negative size rather than an empty rect. For [0,0,10,10] and
            // [20,0,5,5], left is 20 and right is 10, so the width is -10; callers should test
            // IsValid.
            return new ControlRect(left, top, right - left, bottom - top);
        }

        // Unite rectangles.
        //
        public ControlRect Union(ControlRect rect)
        {
            float left = Mathf.Min(LeftTop.x, rect.LeftTop.x);
            float right = Mathf.Max(Right, rect.Right);
            float top = Mathf.Min(LeftTop.y, rect.LeftTop.y);
            float bottom = Mathf.Max(Bottom, rect.Bottom);
            // The result is the bounding box, including any gap between the two rects. The same
            // pair gives left 0, right 25, top 0 and bottom 10, a size of 25 by 10.
            return new ControlRect(left, top, right - left, bottom - top);
        }

        // Printout.
        //
        public override string ToString()
        {
            // The two corners are printed, not the size.
            return "[" + LeftTop + "," + RightBottom + "]";
        }

        // Unity rect.
        //
        public Rect AsUnityRect
        {
            get
            {
                // Unity's Rect takes x, y, width and height in this same order, so the fields map
                // across one to one.
                return new Rect(LeftTop.x, LeftTop.y, Size.x, Size.y);
            }
        }
    }
}
