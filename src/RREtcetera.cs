using UnityEngine;

public class RREtcetera
{
	/// <summary>
	/// Fire TV models are named AFT followed by letters.
	/// </summary>
	public static bool IsAmazonFireTV()
	{
		return SystemInfo.deviceModel.StartsWith("AFT");
	}
}
