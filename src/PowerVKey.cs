/*
 * Button codes and key states for gamepad-style input; PowerVKeyCode.qty equals the 12 codes
 * before it, so it can size per-key arrays.
 */
using UnityEngine;

public enum PowerVKeyCode
{
	KEYCODE_BUTTON_A = 0,
	KEYCODE_BUTTON_B,
	KEYCODE_BUTTON_X,
	KEYCODE_BUTTON_Y,
	KEYCODE_BUTTON_START,
	KEYCODE_BUTTON_SELECT,
	KEYCODE_BUTTON_L1,
	KEYCODE_BUTTON_R1,
	KEYCODE_DPAD_UP,
	KEYCODE_DPAD_DOWN,
	KEYCODE_DPAD_LEFT,
	KEYCODE_DPAD_RIGHT,
	qty,
}

public enum PowerVKeyState
{
	POWERV_KEY_UP = 0,
	POWERV_KEY_HOLD,
	POWERV_KEY_DOWN,
	POWERV_KEY_UNDEFINE,
}
