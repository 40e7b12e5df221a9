// Stand-in for the Alvara payment plug-in wrapper (AlvaraBillingAndroid): nothing is contacted; the
// payment is answered through the callback the SDK would use.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>pay(billingcode, objectName, methodName) answers at once, by UnitySendMessage to that
/// object and method: unpaid as "0@&lt;billingcode&gt;", or, only when a test has set answerPaid, paid as
/// "1@&lt;billingcode&gt;".</summary>
public class AlvaraBillingAndroid
{
	static AlvaraBillingAndroid instance;
	public static AlvaraBillingAndroid Instance { get { if (instance == null) instance = new AlvaraBillingAndroid(); return instance; } }

	/// <summary>For tests only: when true, pay answers paid. Defaults to false; nothing in the game,
	/// the host or the prefabs sets it.</summary>
	public static bool answerPaid;
	/// <summary>The calls made to the plug-in, in order (for the tests).</summary>
	public static readonly List<string> calls = new List<string>();

	public void pay(string billingcode, string gameObjectName, string methodName)
	{
		AndroidPlugins.Record(calls, "AlvaraBillingAndroid.pay(" + billingcode + ", " + gameObjectName + ", " + methodName + ")");
		AndroidPlugins.UnitySendMessage(gameObjectName, methodName, (answerPaid ? "1@" : "0@") + billingcode);
	}
}
