using UnityEngine;

/// <summary>
/// A car's driving inputs, held in public fields for the physics to use. With accelerometer
/// steering the player's car steers from the device tilt.
/// </summary>
public class carController : MonoBehaviour
{
	/// <summary>
	/// Steering multiplier of each eSensitivitySettings level.
	/// </summary>
	private static float[] SENSITIVITY = new float[] { 0.6f, 0.8f, 1.0f, 1.2f, 1.4f };

	public eCarDriver driver = eCarDriver.player;

	public float motorInput = 0.0f;
	public bool motorReleased = true;
	public float reverseInput = 0.0f;
	public bool reverseReleased = true;
	public bool brakeInput = false;
	public float steerInput = 0.0f;
	public float steerSensitivity = 1.0f;
	public bool accelerometerSteering = false;

	void Start()
	{
		UpdateSteering();
		SetSteerSensitivity();
	}

	void Update()
	{
		if (driver == eCarDriver.player && accelerometerSteering)
		{
			SteerInput(Input.acceleration.x);
		}
	}

	public void updateMotor(float value, bool isReleased)
	{
		motorInput = value;
		motorReleased = isReleased;
	}

	public void updateReverseMotor(float value, bool isReleased)
	{
		reverseInput = value;
		reverseReleased = isReleased;
	}

	public void updateBrake(bool isBraking)
	{
		brakeInput = isBraking;
	}

	/// <summary>
	/// -1 is full left, 1 full right, after the sensitivity.
	/// </summary>
	public void SteerInput(float value)
	{
		steerInput = Mathf.Clamp(value * steerSensitivity, -1.0f, 1.0f);
	}

	public void UpdateSteering()
	{
		accelerometerSteering = GAME_SETTINGS.SteeringType == eSteeringType.accelerometer;
	}

	public void SetSteerSensitivity()
	{
		steerSensitivity = SENSITIVITY[(int)GAME_SETTINGS.SensitivitySettings];
	}
}
