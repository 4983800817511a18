// Stand-in for the licence server check: it always refuses.
using System;

public static class LicenseServer
{
	public static void Check(string deviceId, Action<bool> onResponse)
	{
		Console.WriteLine("LicenseServer: refused licence for device " + deviceId);
		if (onResponse != null)
			onResponse(false);
	}
}
