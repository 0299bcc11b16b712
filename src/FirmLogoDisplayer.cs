/*
 * Shows a logo centred on a black background, fading it in over about one second, holding two
 * seconds, fading out, then loading the next scene. Clicks are ignored until the fade-in ends;
 * after that a click loads the next scene at once.
 */
using System.Collections;
using UnityEngine;

public class FirmLogoDisplayer : GUIGeneral
{
    public string FirmLogoName;
    public string NextSceneName;
    Texture2D firmLogo;
    float alphaValue;
    bool canSkip;

    protected override void Awake()
    {
        base.Awake();
        Camera.mainCamera.backgroundColor = new Color(0, 0, 0, 1);
        firmLogo = (Texture2D)Resources.Load(FirmLogoName);
    }

    void Start()
    {
        StartCoroutine(ChangeAlphaValue());
    }

    void Update()
    {
        if (canSkip && Input.GetMouseButtonDown(0))
        {
            Application.LoadLevel(NextSceneName);
        }
    }

    IEnumerator ChangeAlphaValue()
    {
        while (alphaValue < 1f)
        {
            // Adds one fixed time step per physics step, so alpha reaches 1 after about one second
            // of game time.
            alphaValue += Time.fixedDeltaTime;
            yield return new WaitForFixedUpdate();
        }

        canSkip = true;
        yield return new WaitForSeconds(2f);

        while (alphaValue > 0f)
        {
            alphaValue -= Time.fixedDeltaTime;
            yield return new WaitForFixedUpdate();
        }

        Application.LoadLevel(NextSceneName);
    }

    protected override void DoOnGUI()
    {
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alphaValue);
        GUI.DrawTexture(new Rect((Screen.width - firmLogo.width) / 2f, (Screen.height - firmLogo.height) / 2f, firmLogo.width, firmLogo.height), firmLogo);
        base.DoOnGUI();
    }
}
