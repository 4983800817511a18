using UnityEngine;

public class CAR_SPECS
{
	public static int GetCurrentCarIndex()
	{
		return PlayerPrefs.GetInt(CONST.KEY_CURRENT_CAR, 0);
	}

	/// <summary>
	/// Cars unlock in eCarType order; an index outside the list gives car_current.
	/// </summary>
	public static eCarType GetCarUnlockOrder(int index)
	{
		if (index < 0 || index >= (int)eCarType.car_qty)
			return eCarType.car_current;
		return (eCarType)index;
	}
}
