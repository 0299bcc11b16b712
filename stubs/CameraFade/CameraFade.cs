// Stands in for the outside CameraFade script (a full-screen colour overlay on the camera), written
// from the game's calls only: SetScreenOverlayColor and StartFade.
using UnityEngine;

public class CameraFade : MonoBehaviour
{
    Color color = new Color(0f, 0f, 0f, 0f);
    Color fadeFrom;
    Color fadeTo;
    float fadeTime;
    float elapsed;
    Texture2D fill;

    /// <summary>Sets the overlay's colour at once, stopping a running fade.</summary>
    public void SetScreenOverlayColor(Color color)
    {
        this.color = color;
        fadeTime = 0f;
    }

    /// <summary>Moves the overlay's colour from the current one to the target over the given seconds.</summary>
    public void StartFade(Color target, float seconds)
    {
        fadeFrom = color;
        fadeTo = target;
        fadeTime = seconds;
        elapsed = 0f;
    }

    void Update()
    {
        if (fadeTime <= 0f)
            return;
        elapsed += Time.deltaTime;
        float t = Mathf.Min(elapsed / fadeTime, 1f);
        color = new Color(fadeFrom.r + (fadeTo.r - fadeFrom.r) * t, fadeFrom.g + (fadeTo.g - fadeFrom.g) * t,
                          fadeFrom.b + (fadeTo.b - fadeFrom.b) * t, fadeFrom.a + (fadeTo.a - fadeFrom.a) * t);
        if (t >= 1f)
            fadeTime = 0f;
    }

    /// <summary>Draws the overlay over the other GUI.</summary>
    void OnGUI()
    {
        if (color.a <= 0f)
            return;
        if (fill == null)
            fill = Resources.Load("GUI/fill") as Texture2D;
        GUI.depth = -1000;
        Color old = GUI.color;
        GUI.color = color;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fill);
        GUI.color = old;
    }
}
