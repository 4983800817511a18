using System.Collections;
using UnityEngine;

/// <summary>
/// Loads levels by name and puts the time scale back to 1 once the level is there, since a level
/// can be left from a paused race.
/// </summary>
public class LevelLoading : MonoBehaviour
{
	public static LevelLoading INSTANCE = null;

	private string m_loadingLevel = null;

	void Awake()
	{
		INSTANCE = this;
		DontDestroyOnLoad(gameObject);
	}

	public IEnumerator LoadLevelByName(string levelName)
	{
		m_loadingLevel = levelName;
		Application.LoadLevel(levelName);
		yield return null;
	}

	void Update()
	{
		if (m_loadingLevel != null && Application.loadedLevelName == m_loadingLevel)
		{
			m_loadingLevel = null;
			Time.timeScale = 1.0f;
		}
	}
}
