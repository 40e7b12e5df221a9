// Stand-in for the China Mobile MM billing plug-in wrapper (CMCCMMAdnroid, spelled as the game spells
// it): nothing is contacted; orders and queries are answered through the callbacks the SDK would use.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The MM SDK answers a fixed object, gameObjectName ("CMCC_MMSDK"). MMOrder(paycode[, count])
/// answers at once: unpaid as onBillingFail("Paycode:&lt;paycode&gt;,Status:fail"), or, only when a test
/// has set answerPaid, paid as onBillingSuccess("Time:..,OrderID:..,Paycode:&lt;paycode&gt;,tradeID:..").
/// MMQuery(paycode) answers OnQuerySuccess (same format) for an item paid through it in this run, else
/// OnQueryFail("Paycode:&lt;paycode&gt;,Status:notpaid").</summary>
public class CMCCMMAdnroid
{
	static CMCCMMAdnroid instance;
	public static CMCCMMAdnroid Instance { get { if (instance == null) instance = new CMCCMMAdnroid(); return instance; } }

	/// <summary>For tests only: when true, MMOrder answers paid. Defaults to false; nothing in the
	/// game, the host or the prefabs sets it.</summary>
	public static bool answerPaid;
	/// <summary>The object the SDK's callbacks go to.</summary>
	public static string gameObjectName = "CMCC_MMSDK";
	/// <summary>The calls made to the plug-in, in order (for the tests).</summary>
	public static readonly List<string> calls = new List<string>();

	readonly Dictionary<string, string> paid = new Dictionary<string, string>();
	int orders;

	public void MMOrder(string paycode) { Order(paycode, 1); }
	public void MMOrder(string paycode, int count) { Order(paycode, count); }

	void Order(string paycode, int count)
	{
		AndroidPlugins.Record(calls, "CMCCMMAdnroid.MMOrder(" + paycode + ", " + count + ")");
		if (!answerPaid)
		{
			AndroidPlugins.UnitySendMessage(gameObjectName, "onBillingFail", "Paycode:" + paycode + ",Status:fail");
			return;
		}
		orders++;
		string msg = "Time:" + DateTime.UtcNow.ToString("yyyyMMddHHmmss") + ",OrderID:MM" + orders.ToString("D6") + ",Paycode:" + paycode + ",tradeID:T" + orders.ToString("D6");
		paid[paycode] = msg;
		AndroidPlugins.UnitySendMessage(gameObjectName, "onBillingSuccess", msg);
	}

	public void MMQuery(string paycode)
	{
		AndroidPlugins.Record(calls, "CMCCMMAdnroid.MMQuery(" + paycode + ")");
		string msg;
		if (paid.TryGetValue(paycode, out msg)) AndroidPlugins.UnitySendMessage(gameObjectName, "OnQuerySuccess", msg);
		else AndroidPlugins.UnitySendMessage(gameObjectName, "OnQueryFail", "Paycode:" + paycode + ",Status:notpaid");
	}
}
