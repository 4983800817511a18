using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

public class ServerTests : GameTest
{
	private bool PopupOpen
	{
		get { return PopUpController.INSTANCE.IsPopupActive(); }
	}

	/// <summary>
	/// Frames paced by the clock, like the host's sleep, until the condition holds (at most 10 s).
	/// </summary>
	private static void SleepUntil(Func<bool> condition)
	{
		for (DateTime end = DateTime.Now.AddSeconds(10); !condition() && DateTime.Now < end; Thread.Sleep(33))
			PlayerLoop.RunFrame(Host.FRAME);
	}

	/// <summary>
	/// Starts the game and waits for the server's versions to be checked; what was printed.
	/// </summary>
	private string StartAndCheckVersion()
	{
		string output = string.Empty;
		Do("load intro");
		SleepUntil(() => (output += TakeOutput()).Contains("platform_id"));
		return output;
	}

	[Fact]
	public void NewerVersionOnTheServerOffersGooglePlay()
	{
		// android/full lists 1.2 then 1.3: the last one is the newest.
		Do("set CONST.APP_VERSION 1.2");
		StartAndCheckVersion();
		Assert.Contains("UITextTitle: " + Language.Get("popup_app_update"), ShowScreen());
		Do("frames 20", "tap UICloseBtn");
		Assert.Contains("OpenURL: " + CONST.GOOGLE_PLAY_URL, TakeOutput());
	}

	[Fact]
	public void AmazonBuildChecksItsOwnEntryAndOpensItsStore()
	{
		// amazon/full is 1.4 (android/full 1.3).
		Do("set CONST.ANDROID_TARGET Amazon", "set CONST.APP_VERSION 1.4");
		StartAndCheckVersion();
		Assert.False(PopupOpen);

		// Only the minor number is newer.
		CONST.APP_VERSION = "1.3";
		VersionCheck.GetInstance().UpdateVersionCheck();
		Assert.True(PopupOpen);
		Do("frames 20", "tap UICloseBtn");
		string output = TakeOutput();
		Assert.Contains("OpenURL: " + CONST.AMAZONE_URL, output);
		Assert.DoesNotContain(CONST.GOOGLE_PLAY_URL, output);
	}

	[Fact]
	public void UpToDateShowsNoPopupAndTheCachedVersionIsCheckedAgain()
	{
		// android/lite 1.3 is this version; major and minor alone are compared.
		Do("set CONST.APP_TYPE lite", "set CONST.APP_VERSION 1.3.7");
		Assert.Contains("using latest version: 1.3", StartAndCheckVersion());
		Assert.False(PopupOpen);

		// Within the interval the server's answer is reused at once, without a new request.
		CONST.APP_VERSION = "0.9";
		VersionCheck.GetInstance().UpdateVersionCheck();
		Assert.True(PopupOpen);
	}

	[Fact]
	public void NoVersionCheckOffALocalNetwork()
	{
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Do("load intro", "sleep 2");
		Assert.Null(GameObject.Find("_VersionCheck"));
		Assert.False(PopupOpen);
	}

	[Fact]
	public void LeaderboardAndEmailArePostedEncryptedAndAnswered()
	{
		Do("load intro", "frames 3");
		int before = Server.Posts.Count;
		TakeOutput();
		Do("server leaderboard player=ace;score=1200", "server email ace@example.com");
		MatchCollection answers = Regex.Matches(TakeOutput(), @"response job (\d+) after ([\d.]+) s: OK");

		Assert.Equal(2, answers.Count);
		Assert.Equal(int.Parse(answers[0].Groups[1].Value) + 1, int.Parse(answers[1].Groups[1].Value));
		Assert.True(float.Parse(answers[0].Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture) > 0);
		List<string> posts = Server.Posts.GetRange(before, 2);
		Assert.StartsWith("viewscore.php data=", posts[0]);
		Assert.StartsWith("update_email.php data=", posts[1]);
		Assert.Equal("player=ace;score=1200", Decrypt(posts[0].Substring(posts[0].IndexOf('=') + 1)));
		Assert.Equal("ace@example.com", Decrypt(posts[1].Substring(posts[1].IndexOf('=') + 1)));
	}

	/// <summary>
	/// TripleDES ECB/PKCS7 with the game's key, from Base64.
	/// </summary>
	private static string Decrypt(string base64)
	{
		string key = (string)typeof(Encription).GetField("TRIPLE_DES_KEY", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		using (TripleDES des = TripleDES.Create())
		{
			des.Key = Encoding.UTF8.GetBytes(key);
			des.Mode = CipherMode.ECB;
			des.Padding = PaddingMode.PKCS7;
			byte[] data = Convert.FromBase64String(base64);
			return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
		}
	}

	[Fact]
	public void PluginsStartWithAnalyticsSocialAndGooglePlay()
	{
		// A check cut short by an earlier test's reset would leave this set.
		typeof(PluginsController).GetField("isCheckingFB", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		string output = string.Empty;
		Do("load intro");
		SleepUntil(() => (output += TakeOutput()).Contains("Facebook"));

		Assert.Contains("Flurry onStartSession", output);
		Assert.Contains("Facebook Not reachable: 404", output);
		Assert.Contains("Twitter init", output);
		Assert.Contains("GoogleIAB init", output);
		Assert.Contains("PlayGameServices authenticate", output);
		Assert.Contains("GoogleCloudMessage: registered", output);
		// Unpaid: the inventory holds nothing; the full build has no ads and no rate prompt on run 1.
		Assert.Contains("-> no purchases", output);
		Assert.DoesNotContain("askForReviewNow", output);
		Assert.False(RRAdSystem.INSTANCE);

		// Billing is supported, so a restore queries the inventory; a re-init starts billing again.
		Do("send _GameManager RestoreIAP");
		Assert.Contains("GoogleIAB queryInventory", TakeOutput());
		Do("send _GameManager ReInitializeIAP");
		Assert.Contains("GoogleIAB init", TakeOutput());
	}

	[Fact]
	public void ThirdRunAsksForARating()
	{
		// Two runs stored; this start has not counted itself yet.
		CONST.APP_RUN_COUNT = 0;
		PlayerPrefs.SetInt(CONST.KEY_APP_RUN_COUNT, CONST.SHOW_POP_UP_AFTER - 1);
		Do("load intro", "frames 3");
		Assert.Equal(CONST.SHOW_POP_UP_AFTER, CONST.APP_RUN_COUNT);
		Assert.Contains("askForReviewNow: " + Language.Get("popup_rate_title"), TakeOutput());
	}

	[Fact]
	public void AmazonLiteRequestsNineItemsAndStartsTheAds()
	{
		Do("set CONST.ANDROID_TARGET Amazon", "set CONST.APP_TYPE lite", "load intro");
		string output = TakeOutput();

		Assert.Matches("initiateItemDataRequest: ([^,\n]+, ){8}[^,\n]+ -> all unavailable", output);
		Assert.Contains("unavailable skus: 9, avaiable items: 0", output);
		Assert.DoesNotContain("GoogleIAB", output);
		Assert.DoesNotContain("GoogleCloudMessage", output);
		Assert.Contains("RRAdSystem Initialize", output);

		// The Amazon store never reported itself available: a restore asks for the items again.
		Do("send _GameManager RestoreIAP");
		Assert.Contains("unavailable skus: 9, avaiable items: 0", TakeOutput());
		Assert.True(RRAdSystem.INSTANCE);
	}

	[Fact]
	public void NetControllerCallsBackCancelsAndStaysSingle()
	{
		Do("load intro", "frames 3");
		NetController net = NetController.GetInstance();
		WWW done = null;
		net.StartCoroutine(net.Call(new WWW("http://scores.example/version_check/dmc2_versions.xml"), www => done = www));
		SleepUntil(() => done != null);
		Assert.True(done.isDone);
		Assert.Null(done.error);
		Assert.Contains("<versions>", done.text);

		// The server stand-in records a post under a lock: holding it keeps the request open.
		object posts = typeof(ScoreServer).GetField("m_posts", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Server);
		WWW cancelled = null;
		lock (posts)
		{
			WWWForm form = new WWWForm();
			form.AddField("data", "cancelled");
			net.StartCoroutine(net.Call(new WWW("http://scores.example/update_email.php", form), www => cancelled = www));
			Do("sleep 0.5");
			Assert.Null(cancelled);
			net.CancelRequest();
			SleepUntil(() => cancelled != null);
		}
		Assert.NotNull(cancelled.error);

		new GameObject("SecondNet").AddComponent<NetController>();
		Do("frames 1");
		Assert.Null(GameObject.Find("SecondNet"));
		Assert.Same(net, NetController.GetInstance());
	}

	[Fact]
	public void NotificationsReachSubscribersAndTheScoreIsRecorded()
	{
		StartRace("race");
		// No subscriber for damage yet: nothing happens.
		Do("send GameNotification DamageUpdate 5");
		Assert.DoesNotContain("rror", TakeOutput());

		List<string> heard = new List<string>();
		Action<int> score = n => heard.Add("score " + n);
		Action<int> combo = n => heard.Add("combo " + n);
		Action<int> damage = n => heard.Add("damage " + n);
		Action offTrack = () => heard.Add("off track");
		GameNotification.scoreUpdate += score;
		GameNotification.comboFinish += combo;
		GameNotification.damageUpdate += damage;
		GameNotification.offTheTrack += offTrack;
		try
		{
			Do("send GameNotification ScoreUpdate 150", "send GameNotification ComboFinish 3", "send GameNotification DamageUpdate 20",
				"send GameNotification OffTheTrack", "send GameNotification ScoreUpdate 50");
		}
		finally
		{
			GameNotification.scoreUpdate -= score;
			GameNotification.comboFinish -= combo;
			GameNotification.damageUpdate -= damage;
			GameNotification.offTheTrack -= offTrack;
		}

		Assert.Equal(new[] { "score 150", "combo 3", "damage 20", "off track", "score 50" }, heard);
		GameController.GetInstance().UpdateScore(GameEvent.PRACTICE_END);
		Assert.Equal(200, PlayerPrefs.GetInt(CONST.KEY_LAST_SCORE));
	}
}
