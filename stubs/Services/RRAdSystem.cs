// Stand-in for the game's ad systems (RRAdSystem, RRAdSystemOld and their Android kinds): they keep
// and print what they are given, last for the whole run and show no ads.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RRAdSystem : MonoBehaviour
{
	public static RRAdSystem INSTANCE;
	private string m_serverInfoUrl;
	private string m_publisherId;
	private IDictionary m_placementIds;

	public bool IsBannerShown { get; private set; }

	void Awake()
	{
		INSTANCE = this;
		DontDestroyOnLoad(gameObject);
	}

	public void InitServerInfo(string url)
	{
		m_serverInfoUrl = url;
		Console.WriteLine("RRAdSystem InitServerInfo: " + url);
	}

	public void Initialize(string publisherId, IDictionary placementIds)
	{
		m_publisherId = publisherId;
		m_placementIds = placementIds;
		Console.WriteLine("RRAdSystem Initialize: publisher=" + publisherId + " placements " + Describe(placementIds));
	}

	public void ShowBannerAd(bool show)
	{
		IsBannerShown = show;
		Console.WriteLine("RRAdSystem ShowBannerAd: " + show);
	}

	internal static string Describe(IDictionary dictionary)
	{
		List<string> pairs = new List<string>();
		if (dictionary != null)
		{
			foreach (DictionaryEntry entry in dictionary)
				pairs.Add(entry.Key + "=" + entry.Value);
		}
		return "{" + string.Join(", ", pairs) + "}";
	}
}

public class RRAndroidAdSystem : RRAdSystem
{
}

public class RRAdSystemOld : MonoBehaviour
{
	private string m_requestUrl;
	private IDictionary m_placementIds;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void Initialize(string requestUrl, IDictionary placementIds)
	{
		m_requestUrl = requestUrl;
		m_placementIds = placementIds;
		Console.WriteLine("RRAdSystemOld Initialize: " + requestUrl + " placements " + RRAdSystem.Describe(placementIds));
	}
}

public class RRAndroidAdSystemOld : RRAdSystemOld
{
}
