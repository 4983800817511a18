using UnityEngine;

/// <summary>
/// What ServerJob hands its callback: the finished request, its job id and its timing.
/// </summary>
public struct sServerResponse
{
	public int m_jobId;
	public WWW m_resuestedWWW;
	public ServerCallback m_callBack;
	public float m_startTime;
	public float m_endTime;
	public float m_responseTime;
}
