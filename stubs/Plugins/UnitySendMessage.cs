// Stand-in for the Java side's UnityPlayer.UnitySendMessage, which the Android plug-in stand-ins use
// to answer the game (and a record of the plug-in calls for the tests).
using System;
using System.Collections.Generic;
using UnityEngine;

internal static class AndroidPlugins
{
	/// <summary>As UnitySendMessage: the active object of that name gets SendMessage(method, message).
	/// A missing object drops the message (with a warning in the log).</summary>
	internal static void UnitySendMessage(string objectName, string methodName, string message)
	{
		Debug.Log("UnitySendMessage(" + objectName + ", " + methodName + ", " + message + ")");
		GameObject go = string.IsNullOrEmpty(objectName) ? null : GameObject.Find(objectName);
		if (go == null)
		{
			Debug.LogWarning("UnitySendMessage: no active object named " + objectName + "; " + methodName + " dropped");
			return;
		}
		go.SendMessage(methodName, message);
	}

	internal static void Record(List<string> calls, string call)
	{
		calls.Add(call);
		Debug.Log(call);
	}
}
