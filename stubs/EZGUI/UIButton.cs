// Stand-in for the EZ GUI UIButton and UIBtnChangePanel controls: a tap calls methodToInvoke on
// scriptWithMethodToInvoke at once.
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
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
			Messages.Call(scriptWithMethodToInvoke, methodToInvoke);
	}
}

public class UIBtnChangePanel : UIButton
{
}
