// Stand-in for the TalkingData Game Analytics Unity SDK (TalkingDataGA, TDGAAccount, TDGAItem,
// TDGAVirtualCurrency; global namespace here, as the game uses them). Nothing is sent anywhere: each
// call is recorded in TDGARecord.all and logged.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>One analytics call: the API ("TDGAItem.OnUse") and its arguments.</summary>
public sealed class TDGARecord
{
	/// <summary>Every call to the TalkingData stand-ins, in order (for the tests; they may Clear it).</summary>
	public static readonly List<TDGARecord> all = new List<TDGARecord>();

	public readonly string api;
	public readonly object[] args;
	TDGARecord(string api, object[] args) { this.api = api; this.args = args; }

	internal static void Add(string api, params object[] args)
	{
		TDGARecord r = new TDGARecord(api, args);
		all.Add(r);
		Debug.Log("TalkingData " + r);
	}

	/// <summary>The calls to one API, e.g. Of("TDGAVirtualCurrency.OnReward").</summary>
	public static List<TDGARecord> Of(string api) { return all.FindAll(r => r.api == api); }

	public override string ToString()
	{
		List<string> parts = new List<string>();
		foreach (object a in args)
		{
			if (a is Dictionary<string, object>)
			{
				List<string> kv = new List<string>();
				foreach (KeyValuePair<string, object> p in (Dictionary<string, object>)a) kv.Add(p.Key + "=" + p.Value);
				parts.Add("{" + string.Join(", ", kv) + "}");
			}
			else parts.Add(a == null ? "null" : Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture));
		}
		return api + "(" + string.Join(", ", parts) + ")";
	}
}

public static class TalkingDataGA
{
	static string deviceId;

	public static bool started { get; private set; }
	public static string channelId { get; private set; }

	public static void SetVerboseLogEnabled()
	{
		TDGARecord.Add("TalkingDataGA.SetVerboseLogEnabled");
	}

	public static void OnStart(string appId, string channelId)
	{
		TalkingDataGA.channelId = channelId;
		started = true;
		TDGARecord.Add("TalkingDataGA.OnStart", appId, channelId);
	}

	public static void OnEnd()
	{
		started = false;
		TDGARecord.Add("TalkingDataGA.OnEnd");
	}

	/// <summary>A custom event; the dictionary is copied as it is at the call.</summary>
	public static void OnEvent(string actionId, Dictionary<string, object> parameters)
	{
		TDGARecord.Add("TalkingDataGA.OnEvent", actionId, parameters == null ? null : new Dictionary<string, object>(parameters));
	}

	/// <summary>This machine's device id: 32 hex digits derived from the machine and user name, the
	/// same on every run.</summary>
	public static string GetDeviceId()
	{
		if (deviceId == null)
		{
			byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes("TalkingDataGA|" + Environment.MachineName + "|" + Environment.UserName));
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < 16; i++) sb.Append(hash[i].ToString("x2"));
			deviceId = sb.ToString();
		}
		return deviceId;
	}
}

public class TDGAAccount
{
	TDGAAccount() { }

	public static TDGAAccount SetAccount(string accountId)
	{
		TDGARecord.Add("TDGAAccount.SetAccount", accountId);
		return new TDGAAccount();
	}
}

public static class TDGAItem
{
	public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
	{
		TDGARecord.Add("TDGAItem.OnPurchase", item, itemNumber, priceInVirtualCurrency);
	}

	public static void OnUse(string item, int itemNumber)
	{
		TDGARecord.Add("TDGAItem.OnUse", item, itemNumber);
	}
}

public static class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
	{
		TDGARecord.Add("TDGAVirtualCurrency.OnChargeRequest", orderId, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
	}

	public static void OnChargeSuccess(string orderId)
	{
		TDGARecord.Add("TDGAVirtualCurrency.OnChargeSuccess", orderId);
	}

	public static void OnReward(double virtualCurrencyAmount, string reason)
	{
		TDGARecord.Add("TDGAVirtualCurrency.OnReward", virtualCurrencyAmount, reason);
	}
}
