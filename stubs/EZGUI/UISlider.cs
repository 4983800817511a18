// Stand-in for the EZ GUI UISlider and UIScrollKnob controls: a value from 0 to 1 and a knob
// child that the slider builds in Start.
using UnityEngine;

public class UISlider : AutoSpriteControlBase
{
	public float defaultValue;
	private float m_value;
	private bool m_valueSet;
	private UIScrollKnob m_knob;

	/// <summary>
	/// defaultValue until set.
	/// </summary>
	public float Value
	{
		get { return Mathf.Clamp(m_valueSet ? m_value : defaultValue, 0f, 1f); }
		set
		{
			m_value = Mathf.Clamp(value, 0f, 1f);
			m_valueSet = true;
		}
	}

	/// <summary>
	/// Null until the slider's Start has run.
	/// </summary>
	public UIScrollKnob GetKnob()
	{
		return m_knob;
	}

	void Start()
	{
		Transform knob = transform.FindChild("Knob");
		if (knob == null)
		{
			knob = new GameObject("Knob").transform;
			knob.parent = transform;
			knob.localPosition = Vector3.zero;
		}
		m_knob = knob.GetComponent<UIScrollKnob>() ?? knob.gameObject.AddComponent<UIScrollKnob>();
	}
}

public class UIScrollKnob : AutoSpriteControlBase
{
}
