// Stand-in for the Prime31 Flurry analytics plug-in, printed. Global namespace: PauseMenuController
// calls it without "using Prime31".
using System;
using System.Collections.Generic;

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool enableLogging, bool enableCrashReports)
	{
		Console.WriteLine("Flurry onStartSession: key=" + apiKey + " logging=" + enableLogging + " crashReports=" + enableCrashReports);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		List<string> pairs = new List<string>();
		if (parameters != null)
		{
			foreach (KeyValuePair<string, string> pair in parameters)
				pairs.Add(pair.Key + "=" + pair.Value);
		}
		Console.WriteLine("Flurry logEvent: " + eventName + " {" + string.Join(", ", pairs) + "}");
	}
}
