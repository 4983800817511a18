// Stand-in for the Prime31 Facebook and Twitter plug-ins: init is printed, no one signs in.
using System;

// Some events are never raised: nothing signs in or fails here.
#pragma warning disable 0067

namespace Prime31
{
	public class P31Error
	{
		public string message;

		public override string ToString()
		{
			return message;
		}
	}

	public static class FacebookAndroid
	{
		public static void init(bool printDebug)
		{
			Console.WriteLine("Facebook init: debug=" + printDebug);
		}
	}

	public static class FacebookManager
	{
		public static event Action sessionOpenedEvent;
		public static event Action<P31Error> loginFailedEvent;
	}

	public static class TwitterAndroid
	{
		public static void init(string consumerKey, string consumerSecret)
		{
			Console.WriteLine("Twitter init: consumerKey=" + consumerKey);
		}
	}

	public static class TwitterManager
	{
		public static event Action<string> loginSucceededEvent;
		public static event Action<string> loginFailedEvent;
	}
}
