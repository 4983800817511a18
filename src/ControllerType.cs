using UnityEngine;

// current android
// Xperia Pro
// Moga - LT2 devices
// Moga - 32Gb PhoneReady devices
// Joystick

// current iPhone
// Moga iPhone CE 16GB
// Joystick

// current iPad
// Joystick

public enum eControllerType
{
	/// <summary>
	/// Hardware sits at -1, outside the 0-based range that qty counts.
	/// </summary>
	Hardware = -1,
	Joystick = 0,
	Keyboard,
	MogaWP8,
	MogaAndroid,
	MogaIOS,
	Xperia,
	
	/// <summary>
	/// qty counts the controller types, six of them, and is not a controller itself.
	/// </summary>
	qty,
}

/// <summary>
/// A struct despite the e prefix. It pairs a controller type with a dirty flag.
/// </summary>
public struct eInputEvent
{
	public eControllerType controllerType;
	public bool isDirty;
}
