using UnityEngine;

public class ShowFPS : MonoBehaviour
{
	public GUIText m_Info = null;
	float m_FPSValue = 0.0f;
	
	// Use this for initialization
	void Start ()
	{
		// Seeds the average with the first frame's rate so the smoothing does not ramp up from
		// zero.
		m_FPSValue = 1.0f / Time.deltaTime;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The blend factor is the frame time, so older samples fade over roughly one second.
		m_FPSValue = Mathf.Lerp (m_FPSValue, 1.0f / Time.deltaTime, Time.deltaTime);	
	}
	
	void OnGUI ()
	{
		GUI.Label (new Rect (Screen.width / 6, Screen.height / 2, 200, 200), "FPS: " + m_FPSValue.ToString ());
	}
}
