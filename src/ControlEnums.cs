using UnityEngine;

public enum ePedalState
{
	None = 0,
	Accel,
	Reverse,
}

public enum eThrottleState
{
	None = 0,
	Acceleration,
	Reverse,
}

/// <summary>
/// State indexes of the pedal buttons.
/// </summary>
public enum PEDAL_GRAPHIC_STATE
{
	PEDAL_NORMAL = 0,
	PEDAL_PRESSED,
}

/// <summary>
/// State indexes of the throttle bar's reverse button.
/// </summary>
public enum THROTTLE_GRAPHIC_STATE
{
	REVERSE_NORMAL = 0,
	REVERSE_PRESSED,
}
