/*
 * Drives the widgets scene, which holds label buttons, arrow pairs, state buttons, a slider,
 * fading backgrounds, a texture swapper and key-driven lamps. Each widget is moved either by
 * script commands or by pointer events handed straight to a control's OnInput. Child resolves
 * names of the form "Parent/child", and Shown joins every visible text under an object as
 * "NAME:text", so one string tells which look (NORMAL or HOVER) is up and what it says. Probe is
 * set as the target of widgets that call a named method, and it keeps each value they report so
 * tests can compare the values in order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WidgetTests : GameTest
{
	/// <summary>
	/// Takes what a widget reports to its script.
	/// </summary>
	private class Probe : MonoBehaviour
	{
		/// <summary>
		/// Values in the order the widget sent them. For example, two taps on ModeButton give 1 and
		/// then 0.
		/// </summary>
		public List<object> Got = new List<object>();

		/// <summary>
		/// Tests name this method as a string in the widget settings, so the name Report must stay
		/// as it is.
		/// </summary>
		void Report(object value)
		{
			Got.Add(value);
		}
	}

	/// <summary>
	/// xUnit builds a new instance for every test, so this setting is in place before each one.
	/// </summary>
	public WidgetTests()
	{
		// No version check: its update popup would lock the UI input.
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
	}

	private static GameObject Child(string path)
	{
		int slash = path.IndexOf('/');
		// Only the first slash splits the path. "LanguageButton/UILeftButton" finds LanguageButton
		// and then hands "UILeftButton" to FindChild.
		return slash < 0 ? Host.Find(path) : Host.Find(path.Substring(0, slash)).transform.FindChild(path.Substring(slash + 1)).gameObject;
	}

	/// <summary>
	/// The texts shown under an object, as "NAME:text".
	/// </summary>
	private static string Shown(string path)
	{
		List<string> shown = new List<string>();
		// Inactive texts are collected too, and then only those that are active and not hidden are
		// kept.
		foreach (SpriteText text in Child(path).GetComponentsInChildren<SpriteText>(true))
		{
			if (!text.IsHidden() && text.gameObject.activeInHierarchy)
				shown.Add(text.name + ":" + text.Text);
		}
		// With nothing visible the result is an empty string. With several texts visible, they are
		// joined by commas.
		return string.Join(",", shown);
	}

	/// <summary>
	/// A pointer event on a control, dx pixels right of where it pressed.
	/// </summary>
	private static void Pointer(string path, POINTER_INFO.INPUT_EVENT evt, float dx = 0)
	{
		POINTER_INFO ptr = new POINTER_INFO();
		ptr.evt = evt;
		// Only x is set. Because the press happens at 0, a release at 30 reads as a swipe right
		// and a release at -30 as a swipe left.
		ptr.devicePos = new Vector3(dx, 0, 0);
		Child(path).GetComponent<AutoSpriteControlBase>().OnInput(ptr);
	}

	[Fact]
	public void LabelButtonsHoverWhilePressedAndCycleTheirTexts()
	{
		Do("load widgets", "frames 1");
		Assert.Equal("NORMAL:" + Language.Get("text_yes"), Shown("PlayButton"));
		Assert.Equal("NORMAL:" + Language.Get("confirm"), Shown("SoundToggle"));
		// A press shows the HOVER look, moving off goes back to NORMAL, and a full tap ends on
		// NORMAL.
		Pointer("PlayButton", POINTER_INFO.INPUT_EVENT.PRESS);
		Assert.Equal("HOVER:YES", Shown("PlayButton"));
		Pointer("PlayButton", POINTER_INFO.INPUT_EVENT.MOVE_OFF);
		Assert.Equal("NORMAL:YES", Shown("PlayButton"));
		Do("tap PlayButton");
		Assert.Equal("NORMAL:YES", Shown("PlayButton"));

		// Each tap shows the next text, back to the first after the last.
		Do("tap LanguageButton");
		// Three taps come back to YES, so this button cycles through three texts.
		Assert.Equal("HOVER:NO", Shown("LanguageButton"));
		Do("tap LanguageButton", "tap LanguageButton");
		Assert.Equal("HOVER:YES", Shown("LanguageButton"));
	}

	[Fact]
	public void LanguageArrowsWrapBothWaysOnTapsOnly()
	{
		Do("load widgets", "frames 1");
		// A press alone does not step the label. Only a TAP does, and left from the first text
		// wraps to the last one.
		Pointer("LanguageButton/UILeftButton", POINTER_INFO.INPUT_EVENT.PRESS);
		Assert.Equal("NORMAL:YES", Shown("LanguageButton"));
		Pointer("LanguageButton/UILeftButton", POINTER_INFO.INPUT_EVENT.TAP);
		Assert.Equal("NORMAL:" + Language.Get("cancel"), Shown("LanguageButton"));
		Pointer("LanguageButton/UIRightButton", POINTER_INFO.INPUT_EVENT.TAP);
		Assert.Equal("NORMAL:YES", Shown("LanguageButton"));

		// With no strings the arrows leave the label as it is.
		Get<UIButtonExtentionMulti>("LanguageButton").LocalizedStrings = new string[0];
		Pointer("LanguageButton/UILeftButton", POINTER_INFO.INPUT_EVENT.TAP);
		Pointer("LanguageButton/UIRightButton", POINTER_INFO.INPUT_EVENT.TAP);
		Assert.Equal("NORMAL:YES", Shown("LanguageButton"));
	}

	[Fact]
	public void StateButtonsStepThroughTheirStatesAndReportTheIndex()
	{
		// States are added by message before the first frame, and each one shows its own NORMAL
		// text.
		Do("load widgets", "send ModeButton AddState EASY", "send ModeButton AddState HARD",
			"send GestureButton AddState RED", "send GestureButton AddState BLUE", "frames 1");
		UIButtonExtPauseMenu mode = Get<UIButtonExtPauseMenu>("ModeButton");
		Probe probe = new GameObject("Probe").AddComponent<Probe>();
		mode.scriptTocall = probe;
		mode.methodTocall = "Report";

		Assert.Equal("NORMAL:easy", Shown("ModeButton"));
		Do("tap ModeButton");
		Assert.Equal("NORMAL:hard", Shown("ModeButton"));
		Do("tap ModeButton");
		Assert.Equal("NORMAL:easy", Shown("ModeButton"));
		// Moving to HARD reports index 1, and wrapping back to EASY reports index 0.
		Assert.Equal(new object[] { 1, 0 }, probe.Got);
		// With touch disabled, the tap leaves the state and the reports unchanged.
		mode.touchEnable = false;
		Do("tap ModeButton");
		Assert.Equal("NORMAL:easy", Shown("ModeButton"));

		Assert.Equal("NORMAL:red", Shown("GestureButton"));
		Do("tap GestureButton");
		Assert.Equal("NORMAL:blue", Shown("GestureButton"));

		// The arrows step the unit toggle and never stop on its disabled (last) state.
		Do("tap ArrowRight");
		Assert.Equal("KPH", Get<UIStateToggleBtn>("UnitToggle").StateName);
		Do("tap ArrowRight");
		Assert.Equal("MPH", Get<UIStateToggleBtn>("UnitToggle").StateName);
		Do("tap ArrowLeft");
		Assert.Equal("KPH", Get<UIStateToggleBtn>("UnitToggle").StateName);
	}

	[Fact]
	public void GestureButtonFollowsSwipesAndArrows()
	{
		Do("load widgets");
		// A GREEN child with HOVER and NORMAL texts is built before AddState GREEN, so the third
		// state has looks to show.
		GameObject green = new GameObject("GREEN");
		green.transform.parent = Host.Find("GestureButton").transform;
		foreach (string look in new[] { "HOVER", "NORMAL" })
		{
			GameObject text = new GameObject(look);
			text.transform.parent = green.transform;
			text.AddComponent<SpriteText>().Text = look == "HOVER" ? "GREEN" : "green";
		}
		Do("send GestureButton AddState RED", "send GestureButton AddState BLUE", "send GestureButton AddState GREEN", "frames 1");

		Pointer("GestureButton", POINTER_INFO.INPUT_EVENT.PRESS);
		Assert.Equal("HOVER:RED", Shown("GestureButton"));
		// A swipe right steps forward from RED to blue. A swipe left steps back, and from red it
		// wraps to green.
		Pointer("GestureButton", POINTER_INFO.INPUT_EVENT.RELEASE, 30);
		Assert.Equal("NORMAL:blue", Shown("GestureButton"));
		Pointer("GestureButton", POINTER_INFO.INPUT_EVENT.PRESS);
		Pointer("GestureButton", POINTER_INFO.INPUT_EVENT.RELEASE, -30);
		Assert.Equal("NORMAL:red", Shown("GestureButton"));
		Pointer("GestureButton", POINTER_INFO.INPUT_EVENT.PRESS);
		Pointer("GestureButton", POINTER_INFO.INPUT_EVENT.RELEASE, -30);
		Assert.Equal("NORMAL:green", Shown("GestureButton"));

		// The arrows wrap as well: right from green goes to red, and left goes back.
		Pointer("GestureButton/UIRightButton", POINTER_INFO.INPUT_EVENT.TAP);
		Assert.Equal("NORMAL:red", Shown("GestureButton"));
		Pointer("GestureButton/UILeftButton", POINTER_INFO.INPUT_EVENT.TAP);
		Assert.Equal("NORMAL:green", Shown("GestureButton"));
	}

	[Fact]
	public void SliderFollowsTheFingerAndReportsOnRelease()
	{
		Do("load widgets", "frames 2");
		UISliderExtention extension = Get<UISliderExtention>("VolumeSlider");
		Probe probe = new GameObject("Probe").AddComponent<Probe>();
		extension.ScriptTocall = probe;
		extension.CallbackOnRelease = "Report";

		// 16 units wide from x -8: pixels 208 to 592, at y 192.
		Do("touch 0 304 192", "frames 1");
		Assert.Equal(0.25f, extension.Slider.Value, 3);
		// The value follows the finger, but the callback waits for the release.
		Assert.Empty(probe.Got);
		Do("release 0", "frames 1");
		Assert.Equal(0.25f, (float)Assert.Single(probe.Got), 3);

		// The overlay button sets the value from the pointer's x.
		Do("mouse 300 192 up", "tap SliderOverlay");
		Assert.Equal(0.6f, extension.Slider.Value, 3);
	}

	[Fact]
	public void DecorationsFadeSwapDisableAndDestroyOnTime()
	{
		Do("load widgets", "frames 1");
		// The collider and the headlights start switched off, while the body stays on.
		Assert.False(Child("ShowroomCar/car_col").activeSelf);
		Assert.False(Child("ShowroomCar/lights/headlights").activeSelf);
		Assert.True(Child("ShowroomCar/body").activeSelf);

		// The first fade runs from UIBackground1 into UIBackground3, the others hidden.
		Func<string, PackedSprite> sprite = name => Get<PackedSprite>(name);
		Assert.Equal(new[] { true, false, true, false, true },
			Array.ConvertAll(new[] { 0, 1, 2, 3, 4 }, i => sprite("UIBackground" + i).hidden));
		Assert.Equal(0f, sprite("UIBackground3").color.a);

		// The flag shows the next texture every 0.5 s.
		Texture[] textures = Get<autoTextureSwapping>("Flag").materials;
		List<int> shown = new List<int>();
		// Only changes of index are recorded, so each entry is a new texture.
		for (int frame = 0; frame < 45; frame++)
		{
			Do("frames 1");
			int index = Array.IndexOf(textures, Get<Renderer>("Flag").material.mainTexture);
			if (shown.Count == 0 || shown[shown.Count - 1] != index)
				shown.Add(index);
		}
		Assert.InRange(shown.Count, 3, 4);
		for (int i = 1; i < shown.Count; i++)
			Assert.Equal((shown[i - 1] + 1) % textures.Length, shown[i]);

		// 1 s delay, then half of the 1 s fade.
		Assert.InRange(sprite("UIBackground3").color.a, 0.4f, 0.6f);
		Assert.InRange(sprite("UIBackground1").color.a, 0.4f, 0.6f);
		Assert.NotNull(GameObject.Find("Splash"));
		// After the fade, UIBackground1 is hidden, UIBackground4 is shown, and Splash has been
		// destroyed.
		Do("wait 2");
		Assert.True(sprite("UIBackground1").hidden);
		Assert.False(sprite("UIBackground4").hidden);
		Assert.Null(GameObject.Find("Splash"));
	}

	[Fact]
	public void AnyKeySkipsOnceAndTogglesTheLamps()
	{
		Do("load widgets", "frames 1");
		// One key turns both lamps off and removes the TouchToSkip component from SkipHint.
		Do("press Space");
		Assert.False(Get<Renderer>("Lamp1").enabled);
		Assert.False(Get<Renderer>("Lamp2").enabled);
		Assert.Null(Get<TouchToSkip>("SkipHint"));
		// A second key leaves Lamp1 off, so the skip acts only once.
		Do("press Return");
		Assert.False(Get<Renderer>("Lamp1").enabled);
	}
}
