/*
 * Base for drawable GUI pieces: Draw does nothing and InitializeStyle returns null unless a
 * subclass overrides them.
 */
using UnityEngine;

public class GUIComponent
{
    protected Texture2D texture;
    protected Texture2D downTexture;
    protected Vector2 position;
    protected GUIStyle style;
    protected Rect rect;

    public virtual void Draw()
    {
    }

    protected virtual GUIStyle InitializeStyle()
    {
        return null;
    }
}
