/*
 * Up arrow for the jump input row: a blue arrow while waiting, a green arrow with a check mark on
 * success and a red arrow with a fail mark on failure. The last two fade out until the state
 * returns to notActive.
 */
using UnityEngine;

public class UpMoveGUI : JumpGUI
{
    protected override void LoadImages()
    {
        moveImageBlueLight = Resources.Load("arrowBlueUp") as Texture2D;
        moveImageGreenLight = Resources.Load("arrowGreenUp") as Texture2D;
        moveImageRedLight = Resources.Load("arrowRedUp") as Texture2D;
        moveImageSucces = Resources.Load("check") as Texture2D;
        moveImageFail = Resources.Load("cancel") as Texture2D;
    }

    protected override void DrawTurn()
    {
        // A 160 by 293 image centred on center and shifted 100 pixels per slot; linePosition -3
        // puts its left edge at center.x - 380.
        Rect rect = new Rect(center.x - 80 + linePosition * 100, center.y - 147, 160, 293);

        GUI.Label(rect, moveImageBlueLight);
    }
    protected override void SuccessLight()
    {
        Vector4 color = (GUI.color);
        Vector4 copyColor = (GUI.color);
        copyColor.w = colorValue;
        GUI.color = copyColor;

        Rect rect = new Rect(center.x - 80 * (1) + linePosition * 100, center.y - 147, 160, 293);
        GUI.Label(rect, moveImageGreenLight);
        GUI.Label(rect, moveImageSucces);

        GUI.color = color;

        // Success fades alpha three times faster than failure and ends below 0.01 alpha rather
        // than 0.02.
        colorValue = Mathf.Lerp(colorValue, 0, Time.deltaTime * 3);
        scaleValue = Mathf.Lerp(scaleValue, 0.2f, Time.deltaTime);

        if (colorValue < 0.01f)
        {
            objectState = JumpGUI.State.notActive;
        }
    }

    protected override void FailLight()
    {
        Vector4 color = (GUI.color);
        Vector4 copyColor = (GUI.color);
        copyColor.w = colorValue;
        GUI.color = copyColor;

        Rect rect = new Rect(center.x - 80 * (1) + linePosition * 100, center.y - 147, 160, 293);
        GUI.Label(rect, moveImageRedLight);
        GUI.Label(rect, moveImageFail);

        GUI.color = color;

        colorValue = Mathf.Lerp(colorValue, 0, Time.deltaTime);
        scaleValue = Mathf.Lerp(scaleValue, 0, Time.deltaTime * 0.1f);

        if (colorValue < .02f)
        {
            objectState = JumpGUI.State.notActive;
        }
    }

    protected override void LightCounter()
    {
        if (Time.time - turnLightTimer > 0.08f)
        {
            // Counts down and wraps from -1 back to imageCount, so the cycle runs from imageCount
            // down to 0.
            turnLightCounter--;

            if (turnLightCounter == -1)
            {
                turnLightCounter = imageCount;
            }

            turnLightTimer = Time.time;
        }
    }
}
