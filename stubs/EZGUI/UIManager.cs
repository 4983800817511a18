// Stand-in for the EZ GUI UIManager: the UI input lock and multitouch flag, on an object made on
// first use.
using UnityEngine;

public class UIManager : MonoBehaviour
{
	private static UIManager s_instance;
	public bool isMultitouchEnabled;
	private bool m_inputLocked;

	public static UIManager instance
	{
		get
		{
			if (s_instance == null)
			{
				GameObject go = new GameObject("UIManager");
				DontDestroyOnLoad(go);
				s_instance = go.AddComponent<UIManager>();
			}
			return s_instance;
		}
	}

	void Awake()
	{
		if (s_instance == null)
			s_instance = this;
	}

	public void LockInput()
	{
		m_inputLocked = true;
	}

	public void UnlockInput()
	{
		m_inputLocked = false;
	}

	public bool IsInputLocked()
	{
		return m_inputLocked;
	}
}
