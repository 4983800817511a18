using UnityEngine;

/// <summary>
/// The race messages of the HUD, shown on its drift text.
/// </summary>
public class ComboController
{
	public SpriteText TxtDrift;
	public GameObject ImgTireMark;
	public carController Car;

	public ComboController(GameObject hudRoot)
	{
		TxtDrift = GameUtil.FindChildByName(hudRoot, "HUD_TEXT_DRIFT").GetComponent<SpriteText>();
		ImgTireMark = GameUtil.FindChildByName(hudRoot, "HUD_TIREMARK");
	}

	private void ShowMessage(string messageKey)
	{
		TxtDrift.Text = Language.Get(messageKey);
		TxtDrift.Hide(false);
	}

	public void OnCollision()
	{
		ShowMessage(HUDMessages.PointsLost);
	}

	/// <summary>
	/// The message stays while the car goes the wrong way.
	/// </summary>
	public void OnWrongWay(bool isActive)
	{
		if (isActive)
			ShowMessage(HUDMessages.WrongWay);
		else
			TxtDrift.Hide(true);
	}

	public void OnOffTrack()
	{
		ShowMessage(HUDMessages.OffTrack);
	}

	public void OnTimeUp()
	{
		ShowMessage(HUDMessages.TimesUp);
	}

	public void OnGameFinished()
	{
		ShowMessage(HUDMessages.RaceFinished);
	}
}
