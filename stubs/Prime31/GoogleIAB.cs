// Stand-in for the Prime31 Google Play billing plug-in: billing is there and nothing is bought.
using System;

// Some events are never raised: nothing signs in or fails here.
#pragma warning disable 0067

namespace Prime31
{
	public static class GoogleIAB
	{
		public static void init(string publicKey)
		{
			Console.WriteLine("GoogleIAB init: billing supported");
			GoogleIABManager.RaiseBillingSupported();
		}

		public static void queryInventory(string[] skus)
		{
			Console.WriteLine("GoogleIAB queryInventory: " + string.Join(", ", skus ?? new string[0]) + " -> no purchases");
		}

		public static void setAutoVerifySignatures(bool shouldVerify)
		{
			Console.WriteLine("GoogleIAB setAutoVerifySignatures: " + shouldVerify);
		}
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;

		internal static void RaiseBillingSupported()
		{
			if (billingSupportedEvent != null)
				billingSupportedEvent();
		}
	}
}
