/*
 * Plays UI sounds through the instance that GetInstance returns, which is the last one awakened;
 * playing a sound only logs its id.
 */
using UnityEngine;

/// <summary>
/// Plays the UI sounds.
/// </summary>
public class UISoundController : MonoBehaviour
{
	private static UISoundController instance = null;

	public static UISoundController GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	public void PlaySoundById(UISound soundId)
	{
		Debug.Log("UISound: " + soundId);
	}
}
