/*
 * Editor-only logging wrappers. The Conditional attribute removes calls outside editor builds, and
 * Log discards its message even in the editor.
 */
using System;
using System.Diagnostics;
using UnityEngine;

public static class Console
{
	#region Methods

	[Conditional("UNITY_EDITOR")]
	public static void Log (object message)
	{
	}

	[Conditional("UNITY_EDITOR")]
	public static void LogError (object message)
	{
		UnityEngine.Debug.LogError (message);
	}

	[Conditional("UNITY_EDITOR")]
	public static void LogWarning (object message)
	{
		UnityEngine.Debug.LogWarning (message);
	}

	#endregion
}
