/*
 * Draws the downward-arrow variant of the jump indicator whose states JumpGUI steps through. While
 * active it shows a blue arrow. On success it shows a green arrow with a check, and on fail a red
 * arrow with a cross, and in both cases the image fades out. Each fade method shrinks the alpha
 * toward zero on every call and hands the object back to notActive once it is nearly invisible.
 */
using UnityEngine;

public class DownMoveGUI : JumpGUI {    

    protected override void LoadImages() {
        moveImageBlueLight = (Texture2D)Resources.Load("arrowBlueDown");
        moveImageGreenLight = (Texture2D)Resources.Load("arrowGreenDown");
        moveImageRedLight = (Texture2D)Resources.Load("arrowRedDown");
        moveImageSucces = (Texture2D)Resources.Load("check");
        moveImageFail = (Texture2D)Resources.Load("cancel");
    }

    protected override void DrawTurn() {
        // The rect is 160 wide and starts 80 left of the lane offset, so the arrow is centred on
        // center.x + linePosition*100; linePosition 2 gives a left edge at center.x + 120.
        Rect turnRect = new Rect(center.x - 80+linePosition*100, center.y-147, 160, 293);
        GUI.Label(turnRect, moveImageBlueLight);
    }

    protected override void SuccessLight() {
        Vector4 color = GUI.color;
        // GUI.color is saved and restored around the two labels so the alpha fade does not leak
        // into later GUI drawing.
        Vector4 backupColor = GUI.color; 
        color = GUI.color; 
        color.w = colorValue;
        GUI.color = color;
        Rect turnRect = new Rect(center.x - 80+linePosition*100, center.y-147, 160, 293);
        GUI.Label(turnRect, moveImageGreenLight);
        GUI.Label(turnRect, moveImageSucces);
        GUI.color = backupColor;
        // Lerp toward 0 by deltaTime*3: at 60 fps the factor is about 0.05, so alpha drops roughly
        // 5% per call.
        colorValue = Mathf.Lerp(colorValue, 0, Time.deltaTime * 3);
        scaleValue = Mathf.Lerp(scaleValue, 0.2f, Time.deltaTime);

        if (colorValue < 0.01f) {
            objectState = State.notActive;
        }
    }

    protected override void FailLight() {
        Vector4 color = GUI.color;
        Vector4 backupColor = GUI.color; 
        color = GUI.color; 
        color.w = colorValue;
        GUI.color = color;
        Rect turnRect = new Rect(center.x - 80+linePosition*100, center.y-147, 160, 293);
        GUI.Label(turnRect, moveImageRedLight);
        GUI.Label(turnRect, moveImageFail);
        GUI.color = backupColor;
        // Fades at a third of the success rate and stops at 0.02, so the red cross lingers longer
        // than the green check.
        colorValue = Mathf.Lerp(colorValue, 0, Time.deltaTime);
        scaleValue = Mathf.Lerp(scaleValue, 0f, Time.deltaTime*0.1f);

        if (colorValue < 0.02f) {
            objectState = State.notActive;
        }
    }

    protected override void LightCounter() {
        if (Time.time - turnLightTimer > 0.08f) {
            turnLightCounter++;
            // The counter cycles through 0..imageCount, advancing at most once every 0.08 s; with
            // imageCount 6 one loop spans seven steps.
            if (turnLightCounter == imageCount+1) {
                turnLightCounter = 0;
            }
        turnLightTimer = Time.time;
        }
    }
}
