// Stand-in for the EZ GUI UIButton and UIBtnChangePanel controls: a tap calls methodToInvoke on
// scriptWithMethodToInvoke at once.
using System;
using System.Reflection;
using UnityEngine;

public class UIButton : AutoSpriteControlBase
{
	public enum CONTROL_STATE
	{
		NORMAL,
		OVER,
		ACTIVE,
		DISABLED,
	}

	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public CONTROL_STATE controlState;

	public Vector3 GetCenterPoint()
	{
		return transform.position;
	}

	public void SetControlState(CONTROL_STATE s)
	{
		controlState = s;
	}

	protected override void OnTapped()
	{
		if (scriptWithMethodToInvoke == null || string.IsNullOrEmpty(methodToInvoke))
			return;
		for (Type t = scriptWithMethodToInvoke.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(methodToInvoke, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m == null)
				continue;
			try
			{
				m.Invoke(scriptWithMethodToInvoke, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			return;
		}
	}
}

public class UIBtnChangePanel : UIButton
{
}
