using UnityEngine;

/// <summary>
/// Debug switches, all off in a normal build.
/// </summary>
public class CHEATS
{
	public static ePlayMode s_forcePlayMode = ePlayMode.playmode_none;
	public static bool s_skipCountDown = false;
}
