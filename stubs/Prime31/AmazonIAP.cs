// Stand-in for the Prime31 Amazon in-app purchase plug-in: every item asked for is unavailable.
using System;
using System.Collections.Generic;

// Some events are never raised: nothing signs in or fails here.
#pragma warning disable 0067

namespace Prime31
{
	public class AmazonItem
	{
		public string sku;
		public string title;
		public string price;

		public override string ToString()
		{
			return sku + " " + title + " " + price;
		}
	}

	public static class AmazonIAP
	{
		public static void initiateItemDataRequest(string[] skus)
		{
			List<string> unavailable = new List<string>(skus ?? new string[0]);
			Console.WriteLine("AmazonIAP initiateItemDataRequest: " + string.Join(", ", unavailable) + " -> all unavailable");
			AmazonIAPManager.RaiseItemDataRequestFinished(unavailable, new List<AmazonItem>());
		}
	}

	public static class AmazonIAPManager
	{
		public static event Action<bool> onSdkAvailableEvent;
		public static event Action<string> onGetUserIdResponseEvent;
		public static event Action itemDataRequestFailedEvent;
		public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;

		internal static void RaiseItemDataRequestFinished(List<string> unavailableSkus, List<AmazonItem> availableItems)
		{
			if (itemDataRequestFinishedEvent != null)
				itemDataRequestFinishedEvent(unavailableSkus, availableItems);
		}
	}
}
