// Stand-in for the EZ GUI PackedSprite component and its SpriteMesh: colour, render camera and a
// mesh that can be hidden.
using UnityEngine;

public class SpriteMesh
{
	private bool m_hidden;

	public void Hide(bool tf)
	{
		m_hidden = tf;
	}

	public bool IsHidden()
	{
		return m_hidden;
	}
}

public class PackedSprite : MonoBehaviour
{
	// Read-only so that instantiation gives each copy its own mesh; hidden carries the state over.
	public readonly SpriteMesh spriteMesh = new SpriteMesh();
	public Color color = Color.white;

	public Camera RenderCamera { get; set; }

	public bool hidden
	{
		get { return spriteMesh.IsHidden(); }
		set { spriteMesh.Hide(value); }
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	public void Hide(bool tf)
	{
		spriteMesh.Hide(tf);
	}
}
