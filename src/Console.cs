using System;
using System.Diagnostics;
using UnityEngine;

public static class Console
{
	#region Methods

	/// <summary>
	/// Under Conditional, calls and the evaluation of their arguments are removed outside the
	/// editor; Log prints nothing even in the editor.
	/// </summary>
	[Conditional("UNITY_EDITOR")]
	public static void Log (object m)
	{
	}

	[Conditional("UNITY_EDITOR")]
	public static void LogError (object m)
	{
		UnityEngine.Debug.LogError (m);
	}

	[Conditional("UNITY_EDITOR")]
	public static void LogWarning (object m)
	{
		UnityEngine.Debug.LogWarning (m);
	}

	#endregion
}
