// Stand-in for the EZ GUI SpriteText component: a text that can be hidden.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public bool hidden;
	private string m_text = "";

	public string Text
	{
		get { return m_text; }
		set { m_text = value ?? ""; }
	}

	public void Hide(bool tf)
	{
		hidden = tf;
	}

	public bool IsHidden()
	{
		return hidden;
	}
}
