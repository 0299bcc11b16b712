/*
 * A text input control drawn with Unity's GUIStyle calls. Key and mouse input edit a copy of Text
 * and check it with IsValidText. Only a valid copy is assigned through the Text setter, which
 * raises TextChanging before the change and TextChanged after it. CursorLocation is a character
 * index kept within 0..Text.Length, and Paint draws the background, the text and, while focused,
 * the cursor at that index.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Zalmelix.Core;
using Zalmelix.Core.Controls;
using Zalmelix.Core.Events;
using UnityEngine;

public class TextBox : Control {
	
	public event EventHandler TextChanging;
	
	public event EventHandler TextChanged;

	public GUIStyle Style { get; protected set; }
	
	private GUIStyle textStyle;
	/// <summary>
	/// Copies the given style, then takes Style's padding and forces middle-left alignment, so
	/// Style must already be set; the constructor assigns Style first.
	/// </summary>
	public GUIStyle TextStyle {
		get { return textStyle; }
		set {
			textStyle = new GUIStyle(value);
			textStyle.padding = Style.padding;
			textStyle.alignment = TextAnchor.MiddleLeft;
		}
	}

	protected GUIContent Content { get; set; }

	public string Text {
		get { return Content.text; }
		set {
			// Null is stored as an empty string. An invalid value is dropped without raising
			// either event. A valid one raises TextChanging, is stored, re-clamps the cursor to
			// the new length and then raises TextChanged, even if the text is unchanged.
			string sValue = value ?? string.Empty;
			if (IsValidText(sValue)) {
				if (TextChanging != null) {
					TextChanging(this, EventArgs.Empty);
				}
        Content.text = sValue;
        this.CursorLocation = cursorLocation;
				if (TextChanged != null) {
					TextChanged(this, EventArgs.Empty);
				}
			}
		}
	}

	public string Mask { get; set; }

	public int MaxTextLength { get; set; }

	protected static bool TryInsert(ref string text,int index, string insertion) {
      bool success = false;
      if (index >= 0 && index <= text.Length)
      {
          success = true;
          text = text.Insert(index, insertion);
      }
		return success;
	}

    /// <summary>
    /// Removes the single character just before index, as Backspace does. Index 0 or an index past
    /// the end fails and leaves text untouched; for "abc" and index 2 the result is "ac".
    /// </summary>
    protected static bool TryRemove(ref string text, int index, int count)
    {
        bool success = false;
        if (index >= 1 && index <= text.Length)
        {
            success = true;
            text = text.Remove(index - 1, 1);
        }
        return success;
    }

    protected static bool TryRemove(ref string text, int index)
    {
        return TryRemove(ref text, index, 1);
    }

	private int cursorLocation;
    protected int CursorLocation
    {
        get { return cursorLocation; }
        set { this.cursorLocation = Mathf.Clamp(value, 0, this.Text.Length); }
    }

    public override void OnGotFocus(EventArgs e) {
      TouchScreenKeyboard.Open(this.Text);
			base.OnGotFocus(e);
		}

    public override void OnLostFocus(EventArgs e)
    {
        base.OnLostFocus(e);
    }

	public TextBox(string styleName, GUIStyle style)
		: base(styleName) {
		Content = new GUIContent(string.Empty);
		Style = style;
    TextStyle = style.NeedTextStyle();
		//Unity 4.5b3 Bug: Size equal zero makes GUIStyle.GetCursorStringIndex crash
		Width = 80f;
		Height = 30f;
		MaxTextLength = Int32.MaxValue;
	}

	public TextBox(string styleName)
		: this(styleName, GUIStyleProvider.Current["textBox", styleName]) {
	}

	public TextBox()
		: this(string.Empty) {
	}

    /// <summary>
    /// Empty text is always valid. Otherwise a newline is allowed only when TextStyle wraps words,
    /// the length must not exceed MaxTextLength, and a set Mask must find a regular-expression
    /// match in the text.
    /// </summary>
    protected virtual bool IsValidText(string s)
    {
      return !String.IsNullOrEmpty(s) ?
          (TextStyle.wordWrap || !s.Contains('\n')) &&
            (s.Length <= MaxTextLength) &&
            (Mask != null ? Regex.IsMatch(s, this.Mask) : true) : true;
	}

	public override void OnKeyDown(KeyEventArgs e) {
		if (Enabled) {
			if (e.IsValidCharacter) {
        // Example: with Text "ab" and the cursor at 1, typing 'x' builds "axb"; if that is valid
        // it becomes Text and the cursor moves to 2.
        string proccedText = Text;
        if (TextBox.TryInsert(ref proccedText,CursorLocation, string.Empty + e.Character) && this.IsValidText(proccedText))
        {
          this.Text = proccedText;
          CursorLocation++;
        }
			} else if (e.Key == KeyCode.Backspace) {
        string proccedText = Text;
        if (TextBox.TryRemove(ref proccedText, CursorLocation) && this.IsValidText(proccedText))
        {
          // The cursor steps back before Text is assigned, and the setter then clamps it again
          // against the shorter text.
          CursorLocation--;
          this.Text = proccedText;
        }
			} else if (e.Key == KeyCode.LeftArrow) {
				  CursorLocation--;
			} else if (e.Key == KeyCode.RightArrow) {
                  CursorLocation++;
			}
			// Any key is marked consumed while enabled, including keys this control ignores.
			e.Consumed = true;
		}
		base.OnKeyDown(e);
	}

	public override void OnMouseDown(MouseEventArgs e) {
    // Maps the click point to a character index within the screen rectangle, and the
    // CursorLocation setter clamps the result.
    CursorLocation = TextStyle.GetCursorStringIndex(
        ScreenRectangle.AsUnityRect,
        Content,
        e.MousePosition);
		base.OnMouseDown(e);
	}

	protected override void Paint() {
		if (Enabled) {
			Style.Draw(DisplayRectangle.AsUnityRect, GUIContent.none, false, false, false, false);
			TextStyle.Draw(DisplayRectangle.AsUnityRect, Text, false, false, false, false);
			if (GUIManager.Instance.FocusedControl == this) {
                var cursorPoint = TextStyle.GetCursorPixelPosition(DisplayRectangle.AsUnityRect,
                    this.Content, CursorLocation);
                // The cursor is drawn only when its pixel position falls inside the display
                // rectangle.
                if (this.DisplayRectangle.Contains(cursorPoint))
                    TextStyle.DrawCursor(DisplayRectangle.AsUnityRect, Content, 0, CursorLocation);
			}
		} else {
			GUIHelper.GUIStyleStatelessDrawWithGuiColor(DisplayRectangle, Style, GUIContent.none, new Color(1, 1, 1, 0.5f));
			GUIHelper.GUIStyleStatelessDrawWithGuiColor(DisplayRectangle, TextStyle, Text, new Color(1, 1, 1, 0.5f));
		}
	}

}
