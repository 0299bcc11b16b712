/*
 * Keeps the most recently awakened instance in a static field so that AddText can append lines to
 * its Text from anywhere; any text added before an instance exists is dropped.
 */
using UnityEngine;

public class TimedDebugTextManager : MonoBehaviour {

    public TimedDebugTextManager()
    {

    }

    static TimedDebugTextManager instance = null;

    public void Awake()
    {
        instance = this;
        Text = string.Empty;
    }


	public string Text { get; protected set;}

	public static void AddText(string text)
	{
		if (instance != null) {
			instance.Text+="\n" + text;	
		}
	}
    
    public void OnGUI()
    {
    }
}
