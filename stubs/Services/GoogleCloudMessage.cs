// Stand-in for the Google Cloud Messaging push registration: a registration that lasts 7 days.
using System;
using UnityEngine;

public class GoogleCloudMessage : MonoBehaviour
{
	private static readonly TimeSpan Lifetime = TimeSpan.FromDays(7);
	private static DateTime? s_registeredAt;

	public static bool IsCacheExpire()
	{
		return s_registeredAt == null || DateTime.UtcNow - s_registeredAt.Value >= Lifetime;
	}

	public static void Register()
	{
		s_registeredAt = DateTime.UtcNow;
		Console.WriteLine("GoogleCloudMessage: registered for push until " + (s_registeredAt.Value + Lifetime).ToString("u"));
	}

	void Start()
	{
		Register();
	}
}
