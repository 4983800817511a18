// Stand-in for the multiplayer ConnectionManager: race time, log, and counted pause/resume requests.
using System;
using UnityEngine;

public class ConnectionManager : MonoBehaviour
{
	public static ConnectionManager INSTANCE;
	public float RaceTime = 120f;
	public int PauseRequests;
	public int ResumeRequests;

	void Awake()
	{
		INSTANCE = this;
	}

	public void Log(string message)
	{
		Console.WriteLine("ConnectionManager: " + message);
	}

	public void SendPauseRequest()
	{
		PauseRequests++;
		Console.WriteLine("ConnectionManager: pause request " + PauseRequests);
	}

	public void SendResumeRequest()
	{
		ResumeRequests++;
		Console.WriteLine("ConnectionManager: resume request " + ResumeRequests);
	}
}
