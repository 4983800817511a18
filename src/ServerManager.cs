/*
 * Sends HTTP requests through WWW and tracks each one as a ServerJob. The job's coroutine waits
 * for the response, records how long it took, passes it to the callback and asks
 * ServerManager.INSTANCE to drop the job from the list. Job ids come from one static counter
 * shared by all requests.
 */
using UnityEngine;
using System.Collections;
using System;

public class ServerJob
{
	public ServerJob(WWW request, ServerCallback callBack, int id)
	{
		m_request = request;
		m_callBack = callBack;
		m_jobId = id;
	}
	
	public int JobId
	{
		get{return m_jobId;}
	}
	
	/// <summary>
	/// Clearing the callback stops StartJob from calling it, though the copy stored in the response
	/// is left as it was.
	/// </summary>
	public void RemoveCallBack()
	{
		m_callBack = null;
	}
	
	public IEnumerator StartJob()
	{
		m_response = new sServerResponse();
		m_response.m_startTime = Time.time;
		m_response.m_resuestedWWW = m_request;
		m_response.m_callBack = m_callBack;
		m_response.m_jobId = m_jobId;
		// Time.time is scaled game time, so the measured response time follows timeScale.
		yield return m_request;
		m_response.m_endTime = Time.time;
		m_response.m_responseTime = m_response.m_endTime - m_response.m_startTime;
		if(m_callBack != null)
			m_callBack(m_response);
		ServerManager.INSTANCE.JobDone(this);
	}
	
	private int			m_jobId;
	private WWW			m_request;
	private ServerCallback	m_callBack;
	private sServerResponse m_response;
}

public class ServerManager : MonoBehaviour
{
	public static ServerManager INSTANCE;
	
	void Awake()
	{
		INSTANCE = this;
	}
	
	/// <summary>
	/// Incremented on every request, so ids start at 0 and do not repeat within a run.
	/// </summary>
	static int		JOB_COUNT = 0;
    static string		SCORE_URL_DEV = "http://scores.example/leaderboards/lb_driftmania2_live/viewscore.php";
    static string		EMAIL_URL_DEV = "http://scores.example/leaderboards/lb_driftmania2_live/update_email.php";
    static string		VERSION_URL_DEV = "http://scores.example/version_check/dmc2_versions.xml";
    static ArrayList	m_jobList = new ArrayList();
	
	public ServerJob UpdateLeaderBoard(string data, ServerCallback callBack)
	{
		Debug.Log("UpdateLeaderBoard -> " + data);
		// The payload is encrypted before being posted as the single form field "data".
		string buffer = Encription.SimpleTripleDes(data);
		WWWForm form = new WWWForm();
	    form.AddField("data", buffer);
		WWW uRequest = new WWW(SCORE_URL_DEV, form);
        ServerJob job = new ServerJob(uRequest, callBack, JOB_COUNT++);
		StartCoroutine(job.StartJob());
		m_jobList.Add(job);
		return job;
	}
	
	public int UpdateEmail(string data, ServerCallback callBack) {
		
		string buffer = Encription.SimpleTripleDes(data);
		WWWForm form = new WWWForm();
        form.AddField("data", buffer);
		
		WWW uRequest = new WWW(EMAIL_URL_DEV, form);

        // This job is not added to m_jobList; JobDone then calls ArrayList.Remove, which does
        // nothing when the item is absent.
        ServerJob job = new ServerJob( uRequest, callBack, JOB_COUNT++);
		StartCoroutine(job.StartJob());
        return job.JobId;
	}
	
	public int GetVersion(ServerCallback callBack) {
        // A random query value makes each version request URL different.
        WWW uRequest = new WWW(VERSION_URL_DEV + "?nocache=" + UnityEngine.Random.Range(0, int.MaxValue));
        ServerJob job = new ServerJob(uRequest, callBack, JOB_COUNT++);
		StartCoroutine(job.StartJob());
		m_jobList.Add(job);
        return job.JobId;
	}
	
	public void JobDone(ServerJob job)
	{
		m_jobList.Remove(job);
	}
}
