// Stands in for the outside iTween plug-in (a tweening library), written from the game's calls only:
// Hash, ValueTo with its named update/complete callbacks and ease curves, and the camera fade overlay.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutQuad, easeInElastic, easeOutElastic, easeInOutElastic }

    static GameObject cameraFade;

    Hashtable args;
    float from, to, time, delay, elapsed;
    EaseType easeType;
    CameraFadeOverlay overlay;

    /// <summary>Builds the argument table from name/value pairs.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>
    /// After "delay" seconds, moves a value from "from" to "to" over "time" seconds along "easetype",
    /// calling "onupdate" on "onupdatetarget" with it every frame, then "oncomplete" on "oncompletetarget".
    /// </summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, Number(args, "from"), Number(args, "to"), args);
    }

    /// <summary>Adds the full-screen overlay that CameraFadeFrom/To animate.</summary>
    public static void CameraFadeAdd()
    {
        if (cameraFade == null)
        {
            cameraFade = new GameObject("iTween Camera Fade");
            cameraFade.AddComponent<CameraFadeOverlay>();
        }
    }

    /// <summary>Fades the overlay from "amount" back to clear over "time" seconds.</summary>
    public static void CameraFadeFrom(Hashtable args)
    {
        Launch(cameraFade, Number(args, "amount"), 0f, args).overlay = cameraFade.GetComponent<CameraFadeOverlay>();
    }

    /// <summary>Fades the overlay from its current amount to "amount" over "time" seconds.</summary>
    public static void CameraFadeTo(Hashtable args)
    {
        CameraFadeOverlay fade = cameraFade.GetComponent<CameraFadeOverlay>();
        Launch(cameraFade, fade.amount, Number(args, "amount"), args).overlay = fade;
    }

    static iTween Launch(GameObject target, float from, float to, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.from = from;
        tween.to = to;
        tween.time = Number(args, "time");
        tween.delay = Number(args, "delay");
        tween.easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        return tween;
    }

    static float Number(Hashtable args, string key)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : 0f;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
            return;
        float t = time > 0 ? Mathf.Clamp((elapsed - delay) / time, 0f, 1f) : 1f;
        float value = from + (to - from) * Ease(easeType, t);
        if (overlay != null)
            overlay.amount = value;
        else
            Call("onupdate", "onupdatetarget", value);
        if (t >= 1f)
        {
            Destroy(this);
            Call("oncomplete", "oncompletetarget", null);
        }
    }

    /// <summary>Calls the named method, public or not, on the target's scripts, as the engine's messages reach them.</summary>
    void Call(string methodKey, string targetKey, object value)
    {
        string name = args[methodKey] as string;
        GameObject target = args[targetKey] as GameObject;
        if (name == null || target == null)
            return;
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                continue;
            ParameterInfo[] parameters = method.GetParameters();
            method.Invoke(script, parameters.Length == 0 ? null : new object[] { Convert.ChangeType(value, parameters[0].ParameterType) });
        }
    }

    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeInOutQuad:
                return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case EaseType.easeInElastic:
                return 1f - ElasticOut(1f - t);
            case EaseType.easeOutElastic:
                return ElasticOut(t);
            case EaseType.easeInOutElastic:
                return t < 0.5f ? (1f - ElasticOut(1f - 2f * t)) / 2f : 0.5f + ElasticOut(2f * t - 1f) / 2f;
            default:
                return t;
        }
    }

    /// <summary>Overshoots and settles on 1 with a decaying oscillation of period 0.3.</summary>
    static float ElasticOut(float t)
    {
        if (t <= 0f || t >= 1f)
            return t <= 0f ? 0f : 1f;
        return 1f + (float)Math.Pow(2, -10 * t) * Mathf.Sin((t - 0.075f) * 2f * Mathf.PI / 0.3f);
    }

    /// <summary>The camera fade: a black full-screen overlay of opacity "amount", drawn behind the other GUI.</summary>
    class CameraFadeOverlay : MonoBehaviour
    {
        public float amount;
        Texture2D fill;

        void OnGUI()
        {
            if (amount <= 0f)
                return;
            if (fill == null)
                fill = Resources.Load("GUI/fill") as Texture2D;
            GUI.depth = 1000;
            Color old = GUI.color;
            GUI.color = new Color(0f, 0f, 0f, amount);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fill);
            GUI.color = old;
        }
    }
}
