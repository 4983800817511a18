// Stand-in for the EZ GUI UIStateToggleBtn control: a list of named states, the last one the
// disabled state; a tap steps to the next state.
using System;

public class UIStateToggleBtn : AutoSpriteControlBase
{
	public string[] states;
	public int defaultState;
	private int m_stateNum = -1;

	public int StateNum
	{
		get { return m_stateNum < 0 ? defaultState : m_stateNum; }
	}

	/// <summary>
	/// Setting it selects the state of that name, so the state survives instantiation.
	/// </summary>
	public string StateName
	{
		get { return states != null && StateNum >= 0 && StateNum < states.Length ? states[StateNum] : null; }
		set { SetToggleState(value); }
	}

	public void SetState(int s)
	{
		if (s < 0 || (states != null && s >= states.Length))
			return;
		m_stateNum = s;
	}

	public void SetToggleState(int s)
	{
		SetState(s);
	}

	public void SetToggleState(string stateName)
	{
		if (states == null || stateName == null)
			return;
		for (int i = 0; i < states.Length; i++)
		{
			if (string.Equals(states[i], stateName, StringComparison.OrdinalIgnoreCase))
			{
				SetState(i);
				return;
			}
		}
	}

	/// <summary>
	/// Steps to the next state, never onto the disabled (last) one.
	/// </summary>
	public void ToggleState()
	{
		if (states == null || states.Length < 2)
			return;
		SetState((StateNum + 1) % (states.Length - 1));
	}

	protected override void OnTapped()
	{
		ToggleState();
	}
}
