// Stand-in for the China Mobile GameBase billing plug-in wrapper (CmBillingAndroid): nothing is
// contacted; the purchase is answered through the callback the SDK would use.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>DoBilling(..., billingIndex, objectName, method) answers at once, by UnitySendMessage:
/// unpaid as "&lt;billingIndex&gt;|2" (failed), or, only when a test has set answerPaid, paid as
/// "&lt;billingIndex&gt;|1". GetActivateFlag(index) is true for the items paid through it in this run.
/// IsMusicEnabled() is the platform's music setting (musicEnabled, on by default).</summary>
public class CmBillingAndroid
{
	static CmBillingAndroid instance;
	public static CmBillingAndroid Instance { get { if (instance == null) instance = new CmBillingAndroid(); return instance; } }

	/// <summary>For tests only: when true, DoBilling answers paid. Defaults to false; nothing in the
	/// game, the host or the prefabs sets it.</summary>
	public static bool answerPaid;
	/// <summary>The platform's "music on" setting.</summary>
	public static bool musicEnabled = true;
	/// <summary>The calls made to the plug-in, in order (for the tests).</summary>
	public static readonly List<string> calls = new List<string>();

	readonly HashSet<string> activated = new HashSet<string>();

	public bool IsMusicEnabled()
	{
		AndroidPlugins.Record(calls, "CmBillingAndroid.IsMusicEnabled() = " + musicEnabled);
		return musicEnabled;
	}

	public bool GetActivateFlag(string billingIndex)
	{
		bool flag = activated.Contains(billingIndex);
		AndroidPlugins.Record(calls, "CmBillingAndroid.GetActivateFlag(" + billingIndex + ") = " + flag);
		return flag;
	}

	public void DoBilling(bool useSms, bool isRepeated, string billingIndex, string gameObjectName, string methodName)
	{
		AndroidPlugins.Record(calls, "CmBillingAndroid.DoBilling(" + useSms + ", " + isRepeated + ", " + billingIndex + ", " + gameObjectName + ", " + methodName + ")");
		if (answerPaid) activated.Add(billingIndex);
		AndroidPlugins.UnitySendMessage(gameObjectName, methodName, billingIndex + (answerPaid ? "|1" : "|2"));
	}
}
