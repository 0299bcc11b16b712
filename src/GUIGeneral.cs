/*
 * Scales immediate-mode GUI to a 1024-pixel-wide reference layout, scaling around the screen
 * centre before DoOnGUI and applying the inverse afterwards.
 */
using UnityEngine;

public class GUIGeneral : MonoBehaviour
{
    protected Vector2 center;
    protected float defaultWidth = 1024f;
    protected float scale = 1f;
    protected float scaleInverse = 1f;
    public bool Visible = true;

    protected virtual void Awake()
    {
        center.x = Screen.width / 2f;
        center.y = Screen.height / 2f;
        // The width ratio is used for both axes: a 2048-wide screen gives scale 2 and scaleInverse
        // 0.5.
        scale = Screen.width / defaultWidth;
        scaleInverse = 1 / scale;
        // Runs during Awake, so subclass setup in DoStart happens before any Start.
        DoStart();
    }

    public virtual void DoStart()
    {

    }

    void OnGUI()
    {
        if (Visible)
        {
            GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2(center.x, center.y));
            DoOnGUI();
            GUIUtility.ScaleAroundPivot(new Vector2(scaleInverse, scaleInverse), new Vector2(center.x, center.y));
        }
    }

    //OnGui function of GUIGeneral. Used instead of OnGUI function of Unity
    protected virtual void DoOnGUI()
    {

    }
}
