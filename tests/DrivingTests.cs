/*
 * Each test starts or loads a race with chosen GAME_SETTINGS, then feeds key, gamepad, touch or
 * tilt commands through Do. It then reads the car's inputs, HUD widget states and the race camera
 * to check how each control reaches the car. Touch builds its command from a HUD object's pixel
 * centre, so the tests follow the HUD layout rather than fixed coordinates. Settings assigned
 * before StartRace are the ones the loaded race uses.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class DrivingTests : GameTest
{
	/// <summary>
	/// Looked up again on every read, so it always gives the PlayerCar of the latest load.
	/// </summary>
	private static carController Car
	{
		get { return Get<carController>("PlayerCar"); }
	}

	/// <summary>
	/// "touch FINGER X Y" on a HUD object's centre, moved by dx, dy pixels.
	/// </summary>
	private static string Touch(int finger, string objectName, float dx = 0.0f, float dy = 0.0f)
	{
		// Only x and y of this point go into the command; z is dropped.
		Vector3 p = ScreenPoint(objectName);
		// InvariantCulture keeps '.' as the decimal separator on any locale, so the command text
		// does not change with the machine. With a centre of (400, 240) and dx 36, the result is
		// "touch 0 436 240".
		return string.Format(CultureInfo.InvariantCulture, "touch {0} {1} {2}", finger, p.x + dx, p.y + dy);
	}

	private static string State(string objectName)
	{
		// The asserts expect "PRESSED" while a finger or key holds the control and "NORMAL" after
		// release.
		return Get<UIStateToggleBtn>(objectName).StateName;
	}

	[Fact]
	public void KeyboardAndGamepadKeysDriveTheCar()
	{
		StartRace("race");

		// W is the gas (motorInput 1) and Space the brake; one frame lets the held keys be read
		// before the asserts.
		Do("key W down", "key Space down", "frames 1");
		Assert.Equal(1.0f, Car.motorInput);
		Assert.False(Car.motorReleased);
		Assert.True(Car.brakeInput);
		// Letting go of W zeroes the motor and sets motorReleased; S gives a fixed reverse of
		// -0.5, not -1.
		Do("key W up", "key Space up", "key S down", "frames 1");
		Assert.Equal(0.0f, Car.motorInput);
		Assert.True(Car.motorReleased);
		Assert.False(Car.brakeInput);
		Assert.Equal(-0.5f, Car.reverseInput);
		Assert.False(Car.reverseReleased);
		Do("key S up", "frames 1");
		Assert.True(Car.reverseReleased);
		// Once let go, the key leaves the motor to the other controls.
		Car.updateMotor(0.4f, false);
		Do("frames 1");
		Assert.Equal(0.4f, Car.motorInput);
		// From the default mode, C steps to High, which shows as a camera distance of 8 and a
		// height of 3.5.
		Do("press C");
		Assert.Equal(eCameraMode.High, GAME_SETTINGS.CameraMode);
		Assert.Equal(8.0f, Get<CameraFollow>("RaceCamera").distance);
		Assert.Equal(3.5f, Get<CameraFollow>("RaceCamera").height);

		// With the gamepad on, button 5 is the gas, button 6 the brake and button 4 reverse, the
		// same as W, Space and S.
		Do("gamepad on", "key JoystickButton5 down", "key JoystickButton6 down", "frames 1");
		Assert.Equal(1.0f, Car.motorInput);
		Assert.True(Car.brakeInput);
		Do("key JoystickButton5 up", "key JoystickButton6 up", "key JoystickButton4 down", "frames 1");
		Assert.True(Car.motorReleased);
		Assert.False(Car.brakeInput);
		Assert.Equal(-0.5f, Car.reverseInput);
		// Button 3 is the camera key and steps High on to Low.
		Do("key JoystickButton4 up", "press JoystickButton3");
		Assert.Equal(eCameraMode.Low, GAME_SETTINGS.CameraMode);
	}

	[Fact]
	public void CameraKeyWrapsTheModesOnlyWhileRacing()
	{
		// High is set before the load, so a single press shows the wrap back to Low.
		GAME_SETTINGS.CameraMode = eCameraMode.High;
		// After 4 seconds the race is still counting down (StartRace waits 12), and C must leave
		// the mode as it was.
		Do("load race race", "wait 4", "press C");
		Assert.Equal(eCameraMode.High, GAME_SETTINGS.CameraMode);

		Do("wait 8");
		// Drops the loading output, so the buffer starts empty for the press below.
		TakeOutput();
		Do("press C");
		// High wraps to Low, where the camera sits at distance 5 and height 1.2.
		Assert.Equal(eCameraMode.Low, GAME_SETTINGS.CameraMode);
		Assert.Equal(5.0f, Get<CameraFollow>("RaceCamera").distance);
		Assert.Equal(1.2f, Get<CameraFollow>("RaceCamera").height);
	}

	[Fact]
	public void TouchPedalsGiveGasAndReverseOneFingerEach()
	{
		// Pedal control puts GASPEDAL and its reverse arrow on the HUD in place of the throttle
		// bar.
		GAME_SETTINGS.ControlType = eControlType.pedal;
		StartRace("race");

		// Finger 0 holds the gas; two frames let the touch reach the car.
		Do(Touch(0, "GASPEDAL"), "frames 2");
		Assert.Equal(1.0f, Car.motorInput);
		Assert.Equal("PRESSED", State("GASPEDAL"));
		// Reverse waits while the gas is held, then takes over once it is let go.
		Do(Touch(1, "GASPEDAL_REVERSE_ARROW"), "frames 2");
		Assert.True(Car.reverseReleased);
		// Four frames after finger 0 lifts, the motor is at 0 and the reverse arrow, still held by
		// finger 1, gives -0.5.
		Do("release 0", "frames 4");
		Assert.Equal(0.0f, Car.motorInput);
		Assert.True(Car.motorReleased);
		Assert.Equal(-0.5f, Car.reverseInput);
		Assert.Equal("NORMAL", State("GASPEDAL"));
		Assert.Equal("PRESSED", State("GASPEDAL_REVERSE_ARROW"));
		Do("release 1", "frames 3");
		Assert.True(Car.reverseReleased);
		Assert.Equal("NORMAL", State("GASPEDAL_REVERSE_ARROW"));

		// A second finger on the gas does not keep it held when the first one lifts.
		Do(Touch(0, "GASPEDAL"), "frames 2", Touch(1, "GASPEDAL"), "frames 2", "release 0", "frames 2");
		// The motor counts as released even though finger 1 still touches the pedal.
		Assert.True(Car.motorReleased);
		Assert.Equal("NORMAL", State("GASPEDAL"));
	}

	[Fact]
	public void ThrottleBarGivesPartialThrottleAndReverse()
	{
		StartRace("race");

		// The middle of the bar: half throttle plus the 0.2 minimum; the bar in 15 steps.
		Do(Touch(0, "THROTTLEBAR_A"), "frames 2");
		Assert.Equal(0.7f, Car.motorInput, 3);
		Assert.False(Car.motorReleased);
		Assert.Equal(8.0f / 15.0f, Get<UIProgressBar>("THROTTLEBAR_A").Value, 3);
		// Above 0.8 the bar is full and the throttle capped at 1, one frame behind the finger.
		Do(Touch(0, "THROTTLEBAR_A", 0.0f, 80.0f), "frames 1");
		Assert.Equal(1.0f, Get<UIProgressBar>("THROTTLEBAR_A").Value);
		Assert.Equal(0.7f, Car.motorInput, 3);
		Do("frames 1");
		Assert.Equal(1.0f, Car.motorInput);
		// Three frames after the release, the motor is at zero and the bar is empty.
		Do("release 0", "frames 3");
		Assert.True(Car.motorReleased);
		Assert.Equal(0.0f, Car.motorInput);
		Assert.Equal(0.0f, Get<UIProgressBar>("THROTTLEBAR_A").Value);

		// Finger 1 is used for the reverse arrow, since finger 0 has been released.
		Do(Touch(1, "THROTTLE_REVERSE_ARROW_A"), "frames 2");
		Assert.Equal(-0.5f, Car.reverseInput);
		Assert.Equal("PRESSED", State("THROTTLE_REVERSE_ARROW_A"));
		Do("release 1", "frames 3");
		Assert.True(Car.reverseReleased);
		Assert.Equal("NORMAL", State("THROTTLE_REVERSE_ARROW_A"));
	}

	[Fact]
	public void ThrottleStyleBUsesItsOwnBarAndScale()
	{
		// Style B hides bar A and its arrow and uses THROTTLEBAR_B and THROTTLE_REVERSE_ARROW_B
		// instead.
		GAME_SETTINGS.ThrottleStyle = eThrottleStyle.style_b;
		StartRace("race");
		Assert.True(Get<UIProgressBar>("THROTTLEBAR_A").IsHidden());
		Assert.True(Get<UIStateToggleBtn>("THROTTLE_REVERSE_ARROW_A").IsHidden());

		Do(Touch(0, "THROTTLEBAR_B"), "frames 2");
		Assert.Equal(0.7f, Car.motorInput, 3);
		// The same 0.7 throttle shows on bar B as 7/15 × 0.87 + 0.17 ≈ 0.576.
		Assert.Equal(7.0f / 15.0f * 0.87f + 0.17f, Get<UIProgressBar>("THROTTLEBAR_B").Value, 3);
		// Finger 0 is released before finger 1 touches the arrow, so the gas is not held when
		// reverse is checked.
		Do("release 0", "frames 3", Touch(1, "THROTTLE_REVERSE_ARROW_B"), "frames 2");
		Assert.Equal(-0.5f, Car.reverseInput);
	}

	[Fact]
	public void VirtualWheelTurnsWithTheFinger()
	{
		GAME_SETTINGS.SteeringType = eSteeringType.virtual_wheel;
		StartRace("race");
		Transform wheel = Host.Find("HUD_STEERING").transform;

		// A quarter of the wheel's width right of centre: half right, applied a frame later.
		Do(Touch(0, "STEERING", 36.0f), "frames 1");
		// The wheel graphic turns at once by -90 degrees per unit of steering (0.5 × -90 = -45),
		// while steerInput stays 0 until the next frame.
		Assert.Equal(-45.0f, wheel.localEulerAngles.z, 3);
		Assert.Equal(0.0f, Car.steerInput);
		Do("frames 1");
		Assert.Equal(0.5f, Car.steerInput, 3);
		// The finger keeps the wheel when it slides off it, at full lock.
		Do(Touch(0, "STEERING", -200.0f), "frames 2");
		// 200 pixels left lies past the wheel's edge, and steering reaches -1; the wheel shows -1
		// × -90 = 90.
		Assert.Equal(-1.0f, Car.steerInput);
		Assert.Equal(90.0f, wheel.localEulerAngles.z, 3);
		// Three frames after release, both the steering and the wheel angle are back at 0.
		Do("release 0", "frames 3");
		Assert.Equal(0.0f, Car.steerInput);
		Assert.Equal(0.0f, wheel.localEulerAngles.z, 3);
	}

	[Fact]
	public void TiltSteersTimesTheSensitivity()
	{
		// High sensitivity scales tilt by 1.2, the same steerSensitivity that PauseMenuTests
		// expects for high.
		GAME_SETTINGS.SensitivitySettings = eSensitivitySettings.high;
		StartRace("race");
		// With tilt steering, the touch wheel is hidden.
		Assert.True(Get<UIStateToggleBtn>("STEERING").IsHidden());

		Do("tilt 0.5", "frames 1");
		// 0.5 × 1.2 = 0.6.
		Assert.Equal(0.6f, Car.steerInput, 3);
		Do("tilt -1", "frames 1");
		// -1 × 1.2 = -1.2, held at -1.
		Assert.Equal(-1.0f, Car.steerInput);
	}

	[Fact]
	public void HandbrakeButtonHoldsTheBrake()
	{
		StartRace("race");

		Do(Touch(0, "EBRAKE"), "frames 2");
		Assert.True(Car.brakeInput);
		Assert.Equal("PRESSED", State("EBRAKE"));
		// Three frames after release, the brake is off and the button is back to NORMAL.
		Do("release 0", "frames 3");
		Assert.False(Car.brakeInput);
		Assert.Equal("NORMAL", State("EBRAKE"));
	}

	[Fact]
	public void WithAGamepadOnlyTheBrakeKeyWorksTheHandbrake()
	{
		StartRace("race");
		// With the gamepad on, a touch held on EBRAKE for three frames neither brakes nor presses
		// the button.
		Do("gamepad on", Touch(0, "EBRAKE"), "frames 3");
		Assert.False(Car.brakeInput);
		Assert.Equal("NORMAL", State("EBRAKE"));

		// Button 6 also sets the HUD button to PRESSED, so the button's state follows the key.
		Do("key JoystickButton6 down", "frames 2");
		Assert.True(Car.brakeInput);
		Assert.Equal("PRESSED", State("EBRAKE"));
		Do("key JoystickButton6 up", "frames 2");
		Assert.False(Car.brakeInput);
		Assert.Equal("NORMAL", State("EBRAKE"));
	}
}
