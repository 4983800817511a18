// Stand-in for the Prime31 Google Play game services plug-in: sign-in and toast settings, printed.
using System;

namespace Prime31
{
	public enum GPGToastPlacement
	{
		TopCenter,
		BottomCenter,
		Center,
	}

	public static class PlayGameServices
	{
		public static void authenticate()
		{
			Console.WriteLine("PlayGameServices authenticate");
		}

		public static void setWelcomeBackToastSettings(GPGToastPlacement placement, int offset)
		{
			Console.WriteLine("PlayGameServices setWelcomeBackToastSettings: " + placement + " " + offset);
		}

		public static void setAchievementToastSettings(GPGToastPlacement placement, int offset)
		{
			Console.WriteLine("PlayGameServices setAchievementToastSettings: " + placement + " " + offset);
		}
	}
}
