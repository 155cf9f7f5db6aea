// Stand-ins for the ad and analytics services the game calls (not rebuilt): Unity Ads
// (UnityEngine.Advertisements), Firebase Analytics and the game's AdsManager. Each writes its
// call to the console.
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>Not Unity's: how the next video ends, set by the host or a test; null, none is ready.</summary>
		public static ShowResult? nextVideo;

		public static bool IsReady(string placementId) => nextVideo != null;

		public static void Show(string placementId, ShowOptions showOptions)
		{
			ShowResult result = nextVideo ?? ShowResult.Failed;
			nextVideo = null;
			Console.WriteLine("[ads] " + placementId + " " + result);
			showOptions.resultCallback?.Invoke(result);
		}
	}
}

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static void LogEvent(string name) => Console.WriteLine("[analytics] " + name);
	}
}

public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager();

	static void Log([CallerMemberName] string call = "") => Console.WriteLine("[ads] " + call);

	public void showBanner() => Log();
	public void hideBanner() => Log();
	public void showBanner1() => Log();
	public void hideBanner1() => Log();
	public void ShowInterstitail() => Log();
	public void showPauseCompleteFail() => Log();
	public void showQuitAdsAll() => Log();
}
