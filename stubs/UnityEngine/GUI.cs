// Stand-in for the Unity engine: the immediate-mode GUI and the legacy GUI elements. Nothing is
// rendered: each draw of a Repaint is recorded as a line (kind, text or texture, screen rect) for
// the host to print.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's immediate-mode GUI and legacy GUI elements without rendering anything.
    /// RunEvents replays the frame's input events to the OnGUI behaviours in ascending depth, with
    /// a Layout pass before each event. It then renders the GUIElements and sends a Repaint in
    /// descending depth. During a Repaint, the draw calls and GUIStyle.Draw add text lines through
    /// Record, which maps each rect through the group offsets and the matrix to screen space.
    /// TakeDrawList hands over those lines and starts a fresh list. Pass resets the matrix, color
    /// and group stack before each behaviour, so these settings do not carry from one OnGUI to the
    /// next.
    /// </summary>
    public enum EventType
    {
        MouseDown = 0,
        MouseUp = 1,
        KeyDown = 4,
        KeyUp = 5,
        ScrollWheel = 6,
        Repaint = 7,
        Layout = 8,
    }

    public sealed class Event
    {
        readonly Vector2 screenMouse;
        internal bool used;

        internal Event(EventType type, Vector2 screenMouse)
        {
            this.type = type;
            this.screenMouse = screenMouse;
        }

        public static Event current { get; internal set; }

        public EventType type { get; }
        public int button { get; internal set; }
        public char character { get; internal set; }
        public KeyCode keyCode { get; internal set; }
        public Vector2 delta { get; internal set; }

        /// <summary>In the coordinates of the current GUI matrix and group, as the engine gives it.</summary>
        public Vector2 mousePosition { get { return GUI.ToLocal(screenMouse); } }

        internal Vector2 screenMousePosition { get { return screenMouse; } }
    }

    public enum ScaleMode
    {
        StretchToFill = 0,
    }

    public enum TextAnchor
    {
        MiddleLeft = 3,
    }

    public class GUI
    {
        static Matrix4x4 currentMatrix = Matrix4x4.identity;
        static Color currentColor = Color.white;
        static readonly List<Vector2> groups = new List<Vector2>();
        static List<string> draws = new List<string>();
        static MonoBehaviour currentBehaviour;
        static Vector2 lastMouseDown;

        public static Color color { get { return currentColor; } set { currentColor = value; } }
        public static Matrix4x4 matrix { get { return currentMatrix; } set { currentMatrix = value; } }

        public static int depth
        {
            get { return currentBehaviour == null ? 0 : currentBehaviour.guiDepth; }
            set { if (currentBehaviour != null) currentBehaviour.guiDepth = value; }
        }

        static Vector2 GroupOffset { get { return groups.Count == 0 ? Vector2.zero : groups[groups.Count - 1]; } }

        public static void BeginGroup(Rect position)
        {
            groups.Add(GroupOffset + new Vector2(position.x, position.y));
        }

        public static void EndGroup()
        {
            if (groups.Count > 0) groups.RemoveAt(groups.Count - 1);
        }

        /// <summary>True in the mouse-up event of a click whose press and release fall inside the rect.</summary>
        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            Event e = Event.current;
            if (e == null) return false;
            if (e.type == EventType.Repaint) Record("Button", Name(image), position, style);
            if (e.type != EventType.MouseUp || e.used) return false;
            if (!position.Contains(e.mousePosition) || !position.Contains(ToLocal(lastMouseDown))) return false;
            e.used = true;
            return true;
        }

        public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill, true); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image, scaleMode, true); }

        /// <summary>
        /// alphaBlend is ignored here and the full position rect is recorded, while Unity draws the
        /// texture without alpha blending when alphaBlend is false.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
        {
            if (IsRepaint) Record("Texture", Name(image), position, null);
        }

        public static void Label(Rect position, string text) { Label(position, text, null); }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            if (IsRepaint) Record("Label", Quote(text), position, style);
        }

        public static void Label(Rect position, Texture image) { Label(position, image, null); }

        public static void Label(Rect position, Texture image, GUIStyle style)
        {
            if (IsRepaint) Record("Label", Name(image), position, style);
        }

        static bool IsRepaint { get { return Event.current != null && Event.current.type == EventType.Repaint; } }

        internal static string Quote(string text) { return "\"" + (text ?? string.Empty).Replace("\n", "\\n") + "\""; }

        static string Name(Texture image) { return image == null ? "(none)" : image.name; }

        /// <summary>A point of the screen in the current matrix and group's coordinates.</summary>
        internal static Vector2 ToLocal(Vector2 screen)
        {
            Vector3 p = currentMatrix.inverse.MultiplyPoint3x4(new Vector3(screen.x, screen.y, 0));
            return new Vector2(p.x, p.y) - GroupOffset;
        }

        internal static Vector2 ToScreenPoint(Vector2 local)
        {
            Vector2 offset = GroupOffset;
            Vector3 p = currentMatrix.MultiplyPoint3x4(new Vector3(local.x + offset.x, local.y + offset.y, 0));
            return new Vector2(p.x, p.y);
        }

        static Rect ToScreen(Rect r)
        {
            Vector2 offset = GroupOffset;
            Vector3 a = currentMatrix.MultiplyPoint3x4(new Vector3(r.x + offset.x, r.y + offset.y, 0));
            Vector3 b = currentMatrix.MultiplyPoint3x4(new Vector3(r.x + offset.x + r.width, r.y + offset.y + r.height, 0));
            return new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y));
        }

        internal static void Record(string kind, string what, Rect position, GUIStyle style)
        {
            string line = kind + " " + what + " " + ToScreen(position);
            if (style != null && !string.IsNullOrEmpty(style.name)) line += " [" + style.name + "]";
            if (currentColor.a < 0.995f) line += " a=" + currentColor.a.ToString("0.##", CultureInfo.InvariantCulture);
            draws.Add(line);
        }

        internal static void RecordLine(string line) { draws.Add(line); }

        internal static List<string> TakeDrawList()
        {
            var taken = draws;
            draws = new List<string>();
            return taken;
        }

        /// <summary>
        /// Calls the OnGUI behaviours once per event: each input event of the frame (a layout pass
        /// before it), then the repaint. Input goes first to the lowest depth, drawing ends with it.
        /// </summary>
        internal static void RunEvents(List<MonoBehaviour> behaviours, Action<MonoBehaviour> onGUI)
        {
            var inputOrder = behaviours.OrderBy(b => b.guiDepth).ToList();
            foreach (var e in Input.TakeEvents())
            {
                if (e.type == EventType.MouseDown) lastMouseDown = e.screenMousePosition;
                Pass(new Event(EventType.Layout, e.screenMousePosition), inputOrder, onGUI);
                Pass(e, inputOrder, onGUI);
            }
            Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            Pass(new Event(EventType.Layout, mouse), inputOrder, onGUI);
            var repaint = new Event(EventType.Repaint, mouse);
            Event.current = repaint;
            GUIElement.RenderAll();
            Pass(repaint, behaviours.OrderByDescending(b => b.guiDepth).ToList(), onGUI);
        }

        static void Pass(Event e, List<MonoBehaviour> order, Action<MonoBehaviour> onGUI)
        {
            Event.current = e;
            foreach (var b in order)
            {
                if (b.destroyed || !b.enabled) continue;
                currentMatrix = Matrix4x4.identity;
                currentColor = Color.white;
                groups.Clear();
                currentBehaviour = b;
                onGUI(b);
            }
            currentBehaviour = null;
            currentMatrix = Matrix4x4.identity;
            currentColor = Color.white;
            groups.Clear();
        }

        internal static void Reset()
        {
            draws = new List<string>();
            Event.current = null;
            lastMouseDown = Vector2.zero;
        }
    }

    public class GUIUtility
    {
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
        {
            Vector2 pivot = GUI.ToScreenPoint(pivotPoint);
            var m = Matrix4x4.identity;
            m[0, 0] = scale.x;
            m[1, 1] = scale.y;
            m[0, 3] = pivot.x - scale.x * pivot.x;
            m[1, 3] = pivot.y - scale.y * pivot.y;
            GUI.matrix = m * GUI.matrix;
        }
    }

    public class GUIContent
    {
        static readonly GUIContent empty = new GUIContent(string.Empty);

        public GUIContent(string text) { this.text = text; }

        public static GUIContent none { get { return empty; } }

        public string text { get; set; }
    }

    public sealed class GUIStyleState
    {
        /// <summary>Set by the host's skins.</summary>
        public Texture2D background { get; set; }
        public Color textColor { get; set; } = Color.black;
    }

    /// <summary>
    /// A style with text metrics of a fixed-width font: 10 pixels a character, 20 a line.
    /// </summary>
    public sealed class GUIStyle
    {
        internal const float CharWidth = 10f, LineHeight = 20f;
        static readonly GUIStyle noStyle = new GUIStyle();

        /// <summary>For the host's skins.</summary>
        public GUIStyle() { }

        public GUIStyle(GUIStyle other)
        {
            name = other.name;
            normal = new GUIStyleState { background = other.normal.background, textColor = other.normal.textColor };
            hover = new GUIStyleState { background = other.hover.background, textColor = other.hover.textColor };
            active = new GUIStyleState { background = other.active.background, textColor = other.active.textColor };
            alignment = other.alignment;
            contentOffset = other.contentOffset;
            fixedWidth = other.fixedWidth;
            fixedHeight = other.fixedHeight;
            padding = new RectOffset { left = other.padding.left, right = other.padding.right, top = other.padding.top, bottom = other.padding.bottom };
            stretchHeight = other.stretchHeight;
            wordWrap = other.wordWrap;
        }

        public static GUIStyle none { get { return noStyle; } }

        public string name { get; set; } = string.Empty;
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState hover { get; set; } = new GUIStyleState();
        public GUIStyleState active { get; set; } = new GUIStyleState();
        public TextAnchor alignment { get; set; }
        public Vector2 contentOffset { get; set; }
        public float fixedWidth { get; set; }
        public float fixedHeight { get; set; }
        public RectOffset padding { get; set; } = new RectOffset();
        public bool stretchHeight { get; set; }
        public bool wordWrap { get; set; }

        /// <summary>
        /// A newline counts here as one more character width, and the height is a single line.
        /// Unity measures the text in the style's font and adds a line for each newline.
        /// </summary>
        public Vector2 CalcSize(GUIContent content)
        {
            string text = content == null ? string.Empty : content.text ?? string.Empty;
            float width = fixedWidth > 0 ? fixedWidth : text.Length * CharWidth + padding.left + padding.right;
            float height = fixedHeight > 0 ? fixedHeight : LineHeight + padding.top + padding.bottom;
            return new Vector2(width, height);
        }

        /// <summary>
        /// Newlines count here as characters, not as line breaks as in Unity, so text without word
        /// wrap comes out one line high.
        /// </summary>
        public float CalcHeight(GUIContent content, float width)
        {
            if (fixedHeight > 0) return fixedHeight;
            string text = content == null ? string.Empty : content.text ?? string.Empty;
            int lines = 1;
            float room = width - padding.left - padding.right;
            if (wordWrap && room > 0) lines = Math.Max(1, (int)Math.Ceiling(text.Length * CharWidth / room));
            return lines * LineHeight + padding.top + padding.bottom;
        }

        public void Draw(Rect position, GUIContent content, bool isHover, bool isActive, bool on, bool hasKeyboardFocus)
        {
            Draw(position, content == null ? string.Empty : content.text, isHover, isActive, on, hasKeyboardFocus);
        }

        public void Draw(Rect position, string text, bool isHover, bool isActive, bool on, bool hasKeyboardFocus)
        {
            if (Event.current == null || Event.current.type != EventType.Repaint) return;
            GUIStyleState state = isActive ? active : isHover ? hover : normal;
            string what = GUI.Quote(text);
            if (state.background != null) what += " on " + state.background.name;
            if (on) what += " (on)";
            GUI.Record("Style", what, position, this);
        }

        public void DrawCursor(Rect position, GUIContent content, int controlID, int character)
        {
            if (Event.current == null || Event.current.type != EventType.Repaint) return;
            Vector2 at = GetCursorPixelPosition(position, content, character);
            GUI.Record("Cursor", "|", new Rect(at.x, at.y, 1, LineHeight), null);
        }

        public Vector2 GetCursorPixelPosition(Rect position, GUIContent content, int cursorStringIndex)
        {
            int length = content == null || content.text == null ? 0 : content.text.Length;
            int index = Math.Max(0, Math.Min(cursorStringIndex, length));
            return new Vector2(position.x + padding.left + contentOffset.x + index * CharWidth, position.y + padding.top + contentOffset.y);
        }

        public int GetCursorStringIndex(Rect position, GUIContent content, Vector2 cursorPixelPosition)
        {
            int length = content == null || content.text == null ? 0 : content.text.Length;
            float x = cursorPixelPosition.x - position.x - padding.left - contentOffset.x;
            return Math.Max(0, Math.Min(length, (int)Math.Round(x / CharWidth)));
        }
    }

    public sealed class GUISkin : Object
    {
        /// <summary>For the host: a skin whose styles are blank unless it sets them.</summary>
        public GUIStyle button { get; set; } = new GUIStyle { name = "button" };
        public GUIStyle label { get; set; } = new GUIStyle { name = "label" };
        public GUIStyle[] customStyles { get; set; } = new GUIStyle[0];

        public GUIStyle FindStyle(string styleName)
        {
            if (button.name == styleName) return button;
            if (label.name == styleName) return label;
            var style = customStyles.FirstOrDefault(s => s.name == styleName);
            if (style == null) Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
            return style;
        }
    }

    public sealed class Font : Object
    {
    }

    public class GUIElement : Behaviour
    {
        internal virtual Rect ScreenRect { get { return new Rect(); } }

        public bool HitTest(Vector3 screenPosition)
        {
            return ScreenRect.Contains(new Vector2(screenPosition.x, screenPosition.y));
        }

        static GUIElement hovered, pressedOn;

        /// <summary>
        /// OnMouseEnter/Exit/Down/Up to the element under the fed mouse, as the engine sends them
        /// before Update.
        /// </summary>
        internal static void SendMouseMessages()
        {
            // Only OnMouseEnter, OnMouseExit, OnMouseDown and OnMouseUp are sent here; Unity also
            // sends OnMouseOver, OnMouseDrag and OnMouseUpAsButton.
            var hit = Host.SceneComponents<GUIElement>()
                .Where(e => e.enabled && e.HitTest(Input.mousePosition))
                .OrderBy(e => e.transform.position.z).LastOrDefault();
            if (hit != hovered)
            {
                if (hovered != null) Host.SendToObject(hovered.go, m => m.OnMouseExit, null);
                if (hit != null) Host.SendToObject(hit.go, m => m.OnMouseEnter, null);
                hovered = hit;
            }
            if (Input.GetMouseButtonDown(0) && hit != null)
            {
                pressedOn = hit;
                Host.SendToObject(hit.go, m => m.OnMouseDown, null);
            }
            if (Input.GetMouseButtonUp(0) && pressedOn != null)
            {
                var element = pressedOn;
                pressedOn = null;
                Host.SendToObject(element.go, m => m.OnMouseUp, null);
            }
        }

        internal static void RenderAll()
        {
            foreach (var e in Host.SceneComponents<GUIElement>().Where(e => e.enabled).OrderBy(e => e.transform.position.z))
                e.Render();
        }

        internal virtual void Render() { }

        internal static void Reset() { hovered = pressedOn = null; }

        /// <summary>A rect from the bottom left of the screen in GUI coordinates (from the top left).</summary>
        internal static Rect ToGuiRect(Rect r) { return new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height); }
    }

    public sealed class GUITexture : GUIElement
    {
        public Rect pixelInset { get; set; }
        public Texture texture { get; set; }

        /// <summary>The position places it in the viewport; the scale and the pixel inset size it.</summary>
        internal override Rect ScreenRect
        {
            get
            {
                Vector3 p = transform.position, s = transform.localScale;
                return new Rect(p.x * Screen.width + pixelInset.x - s.x * Screen.width / 2f,
                    p.y * Screen.height + pixelInset.y - s.y * Screen.height / 2f,
                    pixelInset.width + s.x * Screen.width, pixelInset.height + s.y * Screen.height);
            }
        }

        internal override void Render()
        {
            GUI.RecordLine("GUITexture " + (texture == null ? "(none)" : texture.name) + " " + ToGuiRect(ScreenRect));
        }
    }

    /// <summary>
    /// ScreenRect is not overridden, so the empty rect makes HitTest false for every point and a
    /// GUIText never gets mouse messages, while Unity hit-tests the text's bounds.
    /// </summary>
    public sealed class GUIText : GUIElement
    {
        public string text { get; set; }
        public Font font { get; set; }
        public Material material { get; set; }

        internal override void Render()
        {
            Vector3 p = transform.position;
            GUI.RecordLine("GUIText " + GUI.Quote(text) + " at " + new Vector2(p.x * Screen.width, Screen.height - p.y * Screen.height));
        }
    }
}
