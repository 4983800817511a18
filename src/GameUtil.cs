using UnityEngine;

public class GameUtil
{
	/// <summary>
	/// The first object of that name anywhere below root, inactive ones included; null if none.
	/// </summary>
	public static GameObject FindChildByName(GameObject root, string name)
	{
		for (int i = 0; i < root.transform.childCount; ++i)
		{
			GameObject child = root.transform.GetChild(i).gameObject;
			if (child.name == name)
				return child;

			GameObject found = FindChildByName(child, name);
			if (found != null)
				return found;
		}
		return null;
	}

	/// <summary>
	/// The screen rect, in pixels, centred on a UI point, with the shape's world size scaled by
	/// scaleWidth and scaleHeight. The camera is the UI camera named "UICamera" unless one is given.
	/// </summary>
	public static Rect CreateRectAroundUIShape(Vector3 position, float width, float height, float scaleWidth = 1.0f, float scaleHeight = 1.0f, Camera camera = null)
	{
		if (camera == null)
		{
			foreach (Camera cam in Camera.allCameras)
			{
				if (cam.name == "UICamera")
					camera = cam;
			}
		}
		if (camera == null)
		{
			Debug.LogWarning("GameUtil - no UICamera to build a rect with");
			return new Rect(0f, 0f, 0f, 0f);
		}

		Vector3 centre = camera.WorldToScreenPoint(position);
		Vector3 corner = camera.WorldToScreenPoint(position + new Vector3(width * scaleWidth, height * scaleHeight, 0f));
		float pixelWidth = Mathf.Abs(corner.x - centre.x);
		float pixelHeight = Mathf.Abs(corner.y - centre.y);

		return new Rect(centre.x - pixelWidth / 2.0f, centre.y - pixelHeight / 2.0f, pixelWidth, pixelHeight);
	}

	/// <summary>
	/// The device id, stored on first use.
	/// </summary>
	public static string GetUUID()
	{
		if (!PlayerPrefs.HasKey(CONST.KEY_UUID))
		{
			PlayerPrefs.SetString(CONST.KEY_UUID, SystemInfo.deviceUniqueIdentifier);
		}
		return PlayerPrefs.GetString(CONST.KEY_UUID);
	}

	/// <summary>
	/// The licence state CheckLVL last cached; pending until the licence server has answered.
	/// </summary>
	public static eLicenseState CacheLicense()
	{
		return (eLicenseState)PlayerPrefs.GetInt(CONST.KEY_LICENSE_STATE, (int)eLicenseState.LVL_PENDING);
	}
}
