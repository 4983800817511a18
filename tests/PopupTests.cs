/*
 * Opens each kind of PopUpController popup (info, queued, yes/no, purchase, confirm and upgrade)
 * on the widgets scene or in a paused race. Target records which callback each close invokes.
 * Shown waits out the 20-frame input block before printing, so later taps reach the popup. Calls
 * only grows, so each assert checks the whole sequence of callbacks so far.
 */
using UnityEngine;
using Xunit;

public class PopupTests : GameTest
{
	/// <summary>
	/// A screen the popups call back by method name.
	/// </summary>
	private class Target : MonoBehaviour
	{
		public string Calls = string.Empty;

		private void Yes()
		{
			// Each callback adds its word and a space, so the asserts compare whole sequences such
			// as "yes no ".
			Calls += "yes ";
		}

		private void No()
		{
			Calls += "no ";
		}

		private void Done()
		{
			Calls += "done ";
		}
	}

	/// <summary>
	/// Set by Start; the test that uses StartRace reads PopUpController.INSTANCE directly.
	/// </summary>
	private PopUpController m_popups;

	private Target Start()
	{
		// Loads the widgets scene, then adds a fresh Target to call back.
		Do("load widgets");
		m_popups = PopUpController.INSTANCE;
		return new GameObject("Target").AddComponent<Target>();
	}

	/// <summary>
	/// What shows once the input block is over.
	/// </summary>
	private string Shown()
	{
		Do("frames 20");
		return ShowScreen();
	}

	[Fact]
	public void APopupBlocksInputAtFirstAndItsNoButtonClosesIt()
	{
		StartRace("race");
		// The No tap lands inside the input block, so it is ignored and the popup stays open.
		Do("press P", "tap UI1MainMenuBtn", "tap UILeftBtn");
		Assert.True(PopUpController.INSTANCE.IsPopupActive());
		Assert.True(UIManager.instance.IsInputLocked());
		// Still locked after 10 frames and free after 20.
		Do("frames 10");
		Assert.True(UIManager.instance.IsInputLocked());
		Do("frames 10");
		Assert.False(UIManager.instance.IsInputLocked());
		Assert.Contains("UITextTitle: PAUSED", ShowScreen());

		// No closes the popup; the race stays paused on track_1.
		Do("tap UILeftBtn");
		Assert.False(PopUpController.INSTANCE.IsPopupActive());
		Assert.Equal(GameState.GamePaused, GameController.GetInstance().GameCurrentState);
		Assert.Equal("track_1", Application.loadedLevelName);
	}

	[Fact]
	public void InfoAndQueuedPopupsCallTheirTargetByNameWhenClosed()
	{
		Target target = Start();
		// The info title keeps its case ("Title"), while queued titles below show upper-cased.
		m_popups.ShowInfoPopup("Title", "Body", target, "Done");
		string screen = Shown();
		Assert.Contains("UITextTitle: Title", screen);
		Assert.Contains("UITextBody: Body", screen);
		Assert.Contains("UICloseBtn: X", screen);
		Do("tap UICloseBtn");
		Assert.Equal("done ", target.Calls);
		Assert.False(m_popups.IsPopupActive());

		m_popups.AddQueuedInfoPopup("first", "one");
		m_popups.AddQueuedInfoPopup("second", "two");
		m_popups.ShowQueuedPopup(target, "Done");
		// Queued popups show one at a time in the order added; the callback runs once, after the
		// last one closes.
		Assert.Contains("UITextTitle: FIRST", Shown());
		Do("tap UICloseBtn");
		Assert.Contains("UITextTitle: SECOND", Shown());
		Assert.Equal("done ", target.Calls);
		Do("tap UICloseBtn");
		Assert.False(m_popups.IsPopupActive());
		Assert.Equal("done done ", target.Calls);
		// An empty queue calls back at once.
		m_popups.ShowQueuedPopup(target, "Done");
		Assert.Equal("done done done ", target.Calls);

		// A gamepad's select goes through the queue as the close button does.
		m_popups.AddQueuedInfoPopup("third", "three");
		m_popups.AddQueuedInfoPopup("fourth", "four");
		Do("gamepad on");
		m_popups.ShowQueuedPopup(target, "Done");
		// Button 0 closes THIRD as the close button would, and FOURTH follows.
		Do("frames 20", "press JoystickButton0", "frames 10");
		Assert.Contains("UITextTitle: FOURTH", Shown());
		Do("press JoystickButton0", "frames 10");
		Assert.False(m_popups.IsPopupActive());
		Assert.Equal("done done done done ", target.Calls);
	}

	[Fact]
	public void QueryPopupsCallYesOrNoAndBackCancelsOnlyACancellablePopup()
	{
		Target target = Start();
		// 1500 shows as " $1,500"; UIRightBtn is yes.
		m_popups.ShowYesNoPopup("Buy", "Sure?", target, "Yes", "No", 1500, true);
		string screen = Shown();
		Assert.Contains("UITextTitle: BUY", screen);
		Assert.Contains("UITextPrice:  $1,500", screen);
		Assert.Contains("NORMAL: YES", screen);
		Do("tap UIRightBtn");
		Assert.Equal("yes ", target.Calls);

		// The purchase popup has no title; UILeftBtn is no.
		m_popups.ShowPurchasePopup(target, "Yes", "No", 1500);
		screen = Shown();
		Assert.Contains("UITextPrice:  $1,500", screen);
		Assert.DoesNotContain("UITextTitle", screen);
		Do("tap UILeftBtn");
		Assert.Equal("yes no ", target.Calls);

		// The confirm popup puts its last argument on the yes button; Escape cancels it and calls
		// No.
		m_popups.ShowConfirmPopup("Sell", "Sure?", target, "Yes", "No", "Sell it");
		Assert.Contains("NORMAL: SELL IT", Shown());
		Do("press Escape");
		Assert.False(m_popups.IsPopupActive());
		Assert.Equal("yes no no ", target.Calls);
		// Back closes an info popup as its close button does.
		m_popups.ShowInfoPopup("Note", "Body", target, "Done");
		Do("frames 20", "press Escape");
		Assert.False(m_popups.IsPopupActive());
		Assert.Equal("yes no no done ", target.Calls);

		// With the extra true, the close button is hidden and Escape leaves the popup open without
		// a callback.
		m_popups.ShowInfoPopup("Wait", "Body", target, "Done", true);
		Do("frames 20", "press Escape");
		Assert.True(Get<UIButton>("UICloseBtn").IsHidden());
		Assert.DoesNotContain("UICloseBtn: X", ShowScreen());
		Assert.True(m_popups.IsPopupActive());
		Assert.Equal("yes no no done ", target.Calls);
	}

	[Fact]
	public void TheUpgradePopupShowsTheUpgradeTextsAndCloses()
	{
		Target target = Start();
		m_popups.ShowInfoPopup("Title", "Body", target, "Done");
		Do("frames 20", "tap UICloseBtn");
		// The upgrade popup has only a close button, and closing it calls nothing on the target.
		m_popups.ShowUpgradePopup();
		string screen = Shown();
		Assert.Contains("UITextTitle: UPGRADE TO THE FULL GAME", screen);
		Assert.Contains("UITextBody: GET THE FULL GAME TO UNLOCK EVERY CAR AND TRACK.", screen);
		Assert.DoesNotContain("UIRightBtn", screen);
		Do("tap UICloseBtn");
		Assert.False(m_popups.IsPopupActive());
		// The info popup before it is not called back again.
		Assert.Equal("done ", target.Calls);
	}
}
