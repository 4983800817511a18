// Stand-in for the EZ GUI UIProgressBar control: a value from 0 to 1.
using UnityEngine;

public class UIProgressBar : AutoSpriteControlBase
{
	private float m_value;

	public float Value
	{
		get { return m_value; }
		set { m_value = Mathf.Clamp(value, 0f, 1f); }
	}
}
