/*
 * Right-turn cue, the mirror of the left one: a row of arrow images running rightward from the
 * screen centre, one lit at a time while active, and a fading flash of all lit images on success
 * or failure that ends in notActive.
 */
using UnityEngine;

public class RightTurnGUI : TurnGUI
{

    void Awake()
    {
    }

    protected override void LoadImages()
    {        
        turnImageLight = Resources.Load("rightLight") as Texture2D;
        turnImageNoLight = Resources.Load("rightNoLight") as Texture2D;
    }
    
    protected override void DrawTurn()
    {
        for (int i = 0; i < imageCount; i++)
        {
            // Images start half an image right of centre and step a third of their width further
            // right; on a 1000 pixel screen at 0.1 they sit at x 550, 583.3, 616.7 and so on.
            Rect rect = new Rect(
                (Screen.width / 2) + ((i * Screen.width * guiTurnScale) / 3) + (Screen.width * guiTurnScale) / 2,
                 Screen.height / 6,
                 Screen.width * guiTurnScale, Screen.height * guiTurnScale
                );

            if (i == turnLightCounter)
            {
                GUI.Label(rect, turnImageLight);
            }
            else
            {
                GUI.Label(rect, turnImageNoLight);
            }
        }
    }

    protected override void SuccessLight()
    {
        Vector4 color = (GUI.color);
        Vector4 copyColor = (GUI.color);
        copyColor.w = colorValue;
        GUI.color = copyColor;

        for (int i = 0; i < imageCount; i++)
        {
            Rect rect = new Rect(
                (Screen.width / 2) + ((i * Screen.width * scaleValue) / 3) + (Screen.width * scaleValue) / 2,
                 Screen.height / 6,
                 Screen.width * scaleValue, Screen.height * scaleValue
                );

            GUI.Label(rect, turnImageLight);
        }

        GUI.color = color;

        // On success alpha drops quickly and the images grow toward 0.2 of the screen; on failure
        // alpha drops at a third of that speed and the images shrink slowly toward 0.
        colorValue = Mathf.Lerp(colorValue, 0, Time.deltaTime * 3);
        scaleValue = Mathf.Lerp(scaleValue, 0.2f, Time.deltaTime);

        if (colorValue < 0.01f)
        {
            objectState = TurnGUI.State.notActive;
        }
    }

    protected override void FailLight()
    {
        Vector4 color = (GUI.color);
        Vector4 copyColor = (GUI.color);
        copyColor.w = colorValue;
        GUI.color = copyColor;

        for (int i = 0; i < imageCount; i++)
        {
            Rect rect = new Rect(
                (Screen.width / 2) + ((i * Screen.width * scaleValue) / 3) + (Screen.width * scaleValue) / 2,
                 Screen.height / 6,
                 Screen.width * scaleValue, Screen.height * scaleValue
                );

            GUI.Label(rect, turnImageLight);
        }

        GUI.color = color;

        colorValue = Mathf.Lerp(colorValue, 0, Time.deltaTime);
        scaleValue = Mathf.Lerp(scaleValue, 0, Time.deltaTime * 0.1f);

        if (colorValue < 0.01f)
        {
            objectState = TurnGUI.State.notActive;
        }
    }
}
