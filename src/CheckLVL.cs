using UnityEngine;

/// <summary>
/// The licence check: asks the licence server and caches its answer for GameUtil.CacheLicense.
/// </summary>
public class CheckLVL
{
	private static CheckLVL instance = null;

	public static CheckLVL INSTANCE
	{
		get
		{
			if (instance == null)
				instance = new CheckLVL();
			return instance;
		}
	}

	public void StartChecking()
	{
		LicenseServer.Check(GameUtil.GetUUID(), OnResponse);
	}

	private void OnResponse(bool isLicensed)
	{
		eLicenseState state = isLicensed ? eLicenseState.LVL_LICENSED : eLicenseState.LVL_NOT_LICENSED;
		PlayerPrefs.SetInt(CONST.KEY_LICENSE_STATE, (int)state);
		Debug.Log("CheckLVL: " + state);
	}
}
