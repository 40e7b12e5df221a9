// Stand-in for the Alvara analytics plug-in wrapper (AlvaraCountAndroid): records the session calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AlvaraCountAndroid
{
	static AlvaraCountAndroid instance;
	public static AlvaraCountAndroid Instance { get { if (instance == null) instance = new AlvaraCountAndroid(); return instance; } }

	/// <summary>The calls made to the plug-in, in order (for the tests).</summary>
	public static readonly List<string> calls = new List<string>();
	/// <summary>Whether a session is open (between onStartSession and onEndSession).</summary>
	public static bool inSession { get; private set; }

	public void onStartSession()
	{
		inSession = true;
		AndroidPlugins.Record(calls, "AlvaraCountAndroid.onStartSession()");
	}

	public void onEndSession()
	{
		inSession = false;
		AndroidPlugins.Record(calls, "AlvaraCountAndroid.onEndSession()");
	}
}
