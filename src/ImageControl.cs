/*
 * Draws a texture into the control's display rectangle, tinted by a colour. The constructors chain
 * down to the texture constructor: a style name resolves an "image" style, and a style supplies
 * its normal background as the texture.
 */
using Zalmelix.Core;
using Zalmelix.Core.Controls;
using UnityEngine;

public class ImageControl : Control
{
    public ImageControl(string styleName) : this(GUIStyleProvider.Current["image", styleName]) {}
    /// <summary>
    /// The style's background texture becomes the image.
    /// </summary>
    public ImageControl(GUIStyle style) : this(style.normal.background) {}

    public ImageControl(Texture image) : base(string.Empty)
    {
        this.Image = image;
        this.Color = new Color(1, 1, 1, 1f);
        // The control starts at the texture's pixel size, so a 64x32 texture gives a 64x32
        // control.
        this.Size = new Vector2(image.width, image.height);
    }

    protected Color color;
    public Texture Image { get; set; }
    public float Alpha
    {
        get { return color.a; }
        // Only the alpha channel of the tint changes; RGB stays as it was.
        set { color.a = value; }
    }
    public Color Color
    {
        get { return color; }
        set { color = value; }
    }

    ScaleMode scaleMode;
    public ScaleMode ScaleMode
    {
        get { return scaleMode; }
        set { scaleMode = value; }
    }

    protected override void Paint()
    {
        Color oldColor = GUI.color;
        // GUI.color is shared GUI state, so it is saved and restored to keep this tint off later
        // controls.
        GUI.color = Color;
        GUI.DrawTexture(DisplayRectangle.AsUnityRect, Image, ScaleMode);
        GUI.color = oldColor;
    }

    public override string ToString()
    {
        return base.ToString() + "[" + Id + "]";
    }
}
