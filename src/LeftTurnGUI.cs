/*
 * Left-turn cue: a row of arrow images running leftward from the screen centre, one lit at a time
 * while active, and a fading flash of all lit images on success or failure. Both flashes lower
 * alpha each frame and set the state back to notActive once the images are nearly transparent.
 */
using UnityEngine;

public class LeftTurnGUI : TurnGUI
{

    protected override void LoadImages()
    {        
        turnImageLight = Resources.Load("leftLight") as Texture2D;
        turnImageNoLight = Resources.Load("leftNoLight") as Texture2D;
    }
    
    protected override void DrawTurn()
    {
        for (int i = 0; i < imageCount; i++)
        {
            // Each image is guiTurnScale of the screen wide and sits a third of its width further
            // left than the last; on a 1000 pixel screen at 0.1 they are 100 wide at x 450, 416.7,
            // 383.3 and so on.
            Rect rect = new Rect(
                (Screen.width / 2) - ((i * Screen.width * guiTurnScale) / 3) - (Screen.width * guiTurnScale) / 2,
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
        // The current GUI colour is kept and restored afterwards, so the lowered alpha affects
        // only these labels.
        Vector4 color = (GUI.color);
        Vector4 copyColor = (GUI.color);
        copyColor.w = colorValue;
        GUI.color = copyColor;

        for (int i = 0; i < imageCount; i++)
        {
            Rect rect = new Rect(
                (Screen.width / 2) - ((i * Screen.width * scaleValue) / 3) - (Screen.width * scaleValue) / 2,
                 Screen.height / 6,
                 Screen.width * scaleValue, Screen.height * scaleValue
                );
                GUI.Label(rect, turnImageLight);
        }

        GUI.color = color;

        // Alpha eases toward 0 three times faster than on failure, while the images grow toward
        // 0.2 of the screen.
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
                (Screen.width / 2) - ((i * Screen.width * scaleValue) / 3) - (Screen.width * scaleValue) / 2,
                 Screen.height / 6,
                 Screen.width * scaleValue, Screen.height * scaleValue
                );
            GUI.Label(rect, turnImageLight);
        }

        GUI.color = color;

        colorValue = Mathf.Lerp(colorValue, 0, Time.deltaTime);
        scaleValue = Mathf.Lerp(scaleValue, 0, Time.deltaTime * 0.1f);

        if (colorValue < .02f)
        {
            objectState = TurnGUI.State.notActive;
        }
    }
}
