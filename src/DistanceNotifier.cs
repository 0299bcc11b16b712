/*
 * Watches the distance travelled and, each time it passes the next multiple of 500, raises game
 * speed, may trigger a jetpack boost, and shows a panel with the rounded distance. The panel runs
 * through a chain of iTween value tweens, each naming the next method by string: DownMove,
 * BeginAnimation, HoldAnimation, EndAnimation, UpMove, DeactiveAnimation. The tweens write
 * distanceY and notifierLength through UpdateCenterY and UpdateNotifier, and OnGUI draws from
 * those two fields whenever state is not Deactive.
 */
using UnityEngine;

public class DistanceNotifier : MonoBehaviour
{
    //Notifier
    public enum State { Deactive, Begin, Hold, End };
    /// <summary>
    /// Deactive hides the panel; Begin covers sliding in and widening, Hold the pause at full
    /// width, End the narrowing and slide out.
    /// </summary>
    public State state = State.Deactive;
    /// <summary>
    /// Width factor from 0 to 1 applied to the 328-pixel panel; 0.5 draws it 164 wide.
    /// </summary>
    public float notifierLength;
    public Vector2 center;
    /// <summary>
    /// Subtracted from center.y, so larger values place the panel higher; the tweens move it
    /// between 600 and 270.
    /// </summary>
    public float distanceY;
    private string distanceString;
    private Texture2D distancePanel;
    private Texture2D panelLeft;
    private Texture2D panelRight;
    private GUIStyle stringSkin;
    JetpackController jetPack;
    //Distance
    private int nextShowDistance = 500;
    private int distanceShowScale = 500;
    /// <summary>
    /// Passed to GameSystem.IncreaseSpeed and then incremented, so successive thresholds send 1, 2,
    /// 3 and so on.
    /// </summary>
    private int speedCounter = 1;

    void Start()
    {
        stringSkin = ((GUISkin)Resources.Load("GUISkin48")).label;
        jetPack = GameObject.Find("GraphFollower").GetComponent<JetpackController>();
        center.x = Screen.width / 2;
        center.y = Screen.height / 2;
        distanceY = -200;
        LoadTextures();
    }

    void Update()
    {
        int distance = (int)GraphFollower.Instance.GetFineTunedMoveDistance();

        if (distance > nextShowDistance)
        {
            // Rounds down to a multiple of the scale for display: 501 minus 501 % 500 gives 500,
            // shown as "500 m".
            distance -= distance % distanceShowScale;
            // Only one step is added per frame, so a distance past several thresholds triggers
            // again on the following frames until nextShowDistance catches up.
            nextShowDistance += distanceShowScale;
            StartNotifier(distance);
            GameSystem.IncreaseSpeed(speedCounter);
            speedCounter++;

            // The boost sound, jetpack speed-up and faceIndex increment happen only while
            // faceIndex is below 4, whereas the speed increase happens at every threshold.
            if (SingletonBehaviour<CharacterHUD>.Instance.faceIndex < 4)
            {
                GameObject.Find("Sound Manager").GetComponent<SoundController>().PlayBoost();
                jetPack.JetpackSpeedUp();
                SingletonBehaviour<CharacterHUD>.Instance.faceIndex++;
            }
        }
    }

    void StartNotifier(int distance)
    {
        distanceString = distance.ToString() + " m";
        DownMove();
    }

    void LoadTextures()
    {
        distancePanel = (Texture2D)Resources.Load("dis_panel_bg");
        panelRight = (Texture2D)Resources.Load("dis_panel_right");
        panelLeft = (Texture2D)Resources.Load("dis_panel_left");
    }

    /// <summary>
    /// Down move of panel
    /// </summary>
    void DownMove()
    {
        state = State.Begin; //Notifier panel is visible
        // iTween calls UpdateCenterY and BeginAnimation on this object by name, so renaming those
        // methods breaks the chain without a compile error.
        iTween.ValueTo(gameObject, iTween.Hash("from", 600f, "to", 270f, "onupdatetarget", gameObject, "onupdate", "UpdateCenterY",
                                                                          "time", 1, "easetype", iTween.EaseType.easeInOutElastic,
                                                                          "oncompletetarget", gameObject, "oncomplete", "BeginAnimation"));
    }

    void BeginAnimation()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "onupdatetarget", gameObject, "onupdate", "UpdateNotifier",
                                                                     "time", 1, "easetype", iTween.EaseType.easeInOutQuad, "delay", .1f,
                                                                     "oncompletetarget", gameObject, "oncomplete", "HoldAnimation"));
    }

    void HoldAnimation()
    {
        state = State.Hold; //Notifier panel is on the screen
        // Tweening from 1 to 1 keeps the panel at full width for one second, acting only as a
        // timer before EndAnimation.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 1f, "onupdatetarget", gameObject, "onupdate", "UpdateNotifier",
                                                                     "time", 1, "easetype", iTween.EaseType.linear,
                                                                     "oncompletetarget", gameObject, "oncomplete", "EndAnimation"));
    }

    void EndAnimation()
    {
        state = State.End; //Notifier panel is disappearing
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "onupdatetarget", gameObject, "onupdate", "UpdateNotifier",
                                                                     "time", 1, "easetype", iTween.EaseType.linear, "delay", .1f,
                                                                     "oncompletetarget", gameObject, "oncomplete", "UpMove"));
    }

    void UpMove()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 270f, "to", 600f, "onupdatetarget", gameObject, "onupdate", "UpdateCenterY",
                                                                          "time", 1, "easetype", iTween.EaseType.easeInOutQuad, "delay", .1f,
                                                                          "oncompletetarget", gameObject, "oncomplete", "DeactiveAnimation"));
    }

    void DeactiveAnimation()
    {
        state = State.Deactive; //Notifier panel is again invisible       
    }

    public void UpdateNotifier(float newValue)
    {
        notifierLength = newValue;
    }

    public void UpdateCenterY(float newValue)
    {
        distanceY = newValue;
    }

    /// <summary>
    /// Reference resolution; OnGUI scales by screen size divided by these values around the screen
    /// centre.
    /// </summary>
    private float defaultWidth = 1024f;
    private float defaultHeight = 600f;

    void OnGUI()
    {
        if (state != State.Deactive)
        {
            GUIUtility.ScaleAroundPivot(new Vector2(Screen.width/defaultWidth, Screen.height/defaultHeight), new Vector2(Screen.width/2, Screen.height/2));
            // The group clips the 328 by 109 background to the current width centred on center.x,
            // so the panel appears to open from the middle.
            GUI.BeginGroup(new Rect((center.x - (328*notifierLength / 2)), center.y - distanceY, 328 * notifierLength, 109));
            GUI.DrawTexture(new Rect(0, 0, 328, 109), distancePanel);
            GUI.Label(new Rect((328 * notifierLength / 2 - 100), 10, 200, 109), distanceString, stringSkin);
            GUI.EndGroup();
            // The 23-pixel end caps sit just outside the group's left and right edges and follow
            // them as the width changes.
            GUI.DrawTexture(new Rect((center.x - (328 * notifierLength / 2)) - 23, center.y - distanceY, 23, 109), panelLeft);
            GUI.DrawTexture(new Rect((center.x + (328 * notifierLength / 2)), center.y - distanceY, 23, 109), panelRight);
        }
    }
}
