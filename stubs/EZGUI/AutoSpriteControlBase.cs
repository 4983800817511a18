// Stand-in for the EZ GUI control base (AutoSpriteControlBase) and its pointer types: size, hiding,
// colour, the enabled flag and input delegates. A pointer event is handed to a control by OnInput.
using System.Collections.Generic;
using UnityEngine;

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public struct POINTER_INFO
{
	public enum INPUT_EVENT
	{
		NO_CHANGE,
		PRESS,
		RELEASE,
		TAP,
		MOVE,
		MOVE_OFF,
		RELEASE_OFF,
		DRAG,
	}

	public INPUT_EVENT evt;
	public AutoSpriteControlBase targetObj;
	public Vector3 devicePos;
	public Vector3 origPos;
}

public class AutoSpriteControlBase : MonoBehaviour
{
	public float width;
	public float height;
	public bool controlIsEnabled = true;
	public bool hidden;
	public Color color = Color.white;
	private Camera m_renderCamera;
	private readonly List<EZInputDelegate> m_inputDelegates = new List<EZInputDelegate>();

	/// <summary>
	/// When not set, the camera of the GameObject named UICamera.
	/// </summary>
	public Camera renderCamera
	{
		get
		{
			if (m_renderCamera == null)
			{
				foreach (Camera cam in Camera.allCameras)
				{
					if (cam.name == "UICamera")
						return cam;
				}
			}
			return m_renderCamera;
		}
		set { m_renderCamera = value; }
	}

	public void Hide(bool tf)
	{
		hidden = tf;
		// The control's own text, a SpriteText on the same object, is hidden and shown with it.
		SpriteText text = GetComponent<SpriteText>();
		if (text != null)
			text.Hide(tf);
	}

	public bool IsHidden()
	{
		return hidden;
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	public void AddInputDelegate(EZInputDelegate del)
	{
		m_inputDelegates.Add(del);
	}

	/// <summary>
	/// Gives the control a pointer event: ignored when the control is hidden, inactive, disabled
	/// or UI input is locked; otherwise the input delegates run in order on the same ptr.
	/// </summary>
	public void OnInput(POINTER_INFO ptr)
	{
		if (hidden || !gameObject.activeInHierarchy || !controlIsEnabled || UIManager.instance.IsInputLocked())
			return;
		if (ptr.targetObj == null)
			ptr.targetObj = this;
		foreach (EZInputDelegate del in m_inputDelegates.ToArray())
			del(ref ptr);
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
			OnTapped();
	}

	public void OnInput(POINTER_INFO.INPUT_EVENT evt)
	{
		POINTER_INFO ptr = new POINTER_INFO();
		ptr.evt = evt;
		ptr.targetObj = this;
		OnInput(ptr);
	}

	protected virtual void OnTapped()
	{
	}
}
