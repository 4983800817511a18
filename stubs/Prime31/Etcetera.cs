// Stand-in for the Prime31 Etcetera plug-in: the review prompt, printed.
using System;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		public static void askForReviewNow(string title, string message, bool hideNeverButton)
		{
			Console.WriteLine("Etcetera askForReviewNow: " + title + " / " + message);
		}
	}
}
