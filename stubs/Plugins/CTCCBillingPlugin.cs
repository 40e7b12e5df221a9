// Stand-in for the China Telecom SMS billing plug-in wrapper (CTCCBillingPlugin): no SMS is sent and
// nothing is contacted; the purchase is answered through the callback the carrier SDK would use.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>InitSMS(name) registers the object that gets the answers. SMSCheck(feecode, ...) answers at
/// once, by UnitySendMessage to that object: unpaid as smsFail("&lt;feecode&gt;,0") (the user did not
/// pay), or, only when a test has set answerPaid, paid as smsOK("&lt;feecode&gt;").</summary>
public class CTCCBillingPlugin
{
	static CTCCBillingPlugin instance;
	public static CTCCBillingPlugin Instance { get { if (instance == null) instance = new CTCCBillingPlugin(); return instance; } }

	/// <summary>For tests only: when true, SMSCheck answers paid. Defaults to false; nothing in the
	/// game, the host or the prefabs sets it.</summary>
	public static bool answerPaid;
	/// <summary>The calls made to the plug-in, in order (for the tests).</summary>
	public static readonly List<string> calls = new List<string>();

	string callbackObject;

	public void InitSMS(string gameObjectName)
	{
		callbackObject = gameObjectName;
		AndroidPlugins.Record(calls, "CTCCBillingPlugin.InitSMS(" + gameObjectName + ")");
	}

	public void SMSCheck(string feecode, string billingcode, string confirmText, string successText, bool flag)
	{
		AndroidPlugins.Record(calls, "CTCCBillingPlugin.SMSCheck(" + feecode + ", " + billingcode + ", " + confirmText + ", " + successText + ", " + flag + ")");
		if (callbackObject == null)
		{
			Debug.LogWarning("CTCCBillingPlugin: SMSCheck before InitSMS; no answer");
			return;
		}
		if (answerPaid) AndroidPlugins.UnitySendMessage(callbackObject, "smsOK", feecode);
		else AndroidPlugins.UnitySendMessage(callbackObject, "smsFail", feecode + ",0");
	}
}
