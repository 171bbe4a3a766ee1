// Stand-ins for the services the game calls, none of which is here: Nend ads, Adfurikun movie
// rewards, GrowthPush notifications, APUnityPlugin's app wall and the blur image effect.
// They print their calls or keep a flag; the movie reward always fails to play, as with no network.
using System;
using System.Collections;
using UnityEngine;

namespace NendUnityPlugin.AD
{
	public class NendAdBanner : MonoBehaviour
	{
		public bool shown;
		public void Show() => shown = true;
		public void Hide() => shown = false;
	}

	public class NendAdInterstitial
	{
		public static readonly NendAdInterstitial Instance = new NendAdInterstitial();
		public void Load(string apiKey, string spotId) => Console.WriteLine("Nend interstitial: Load " + spotId);
		public void Show(string spotId) => Console.WriteLine("Nend interstitial: Show " + spotId);
	}
}

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
	public enum ADF_MovieStatus { PrepareFinish, PlayStart, PlayFinish, PlayFailure, AdClose }
	GameObject source;

	public void setMovieRewardSrcObject(GameObject obj) => source = obj;
	public void playMovieReward() =>
		source.SendMessage("MovieRewardCallback", new ArrayList { (int)ADF_MovieStatus.PlayFailure, "", "" });
}

public static class GrowthPush
{
	public enum Environment { Development, Production }
	public static void Initialize(int applicationId, string secret, Environment environment, bool debug, string senderId) =>
		Console.WriteLine($"GrowthPush: Initialize {applicationId} {environment} debug={debug} sender={senderId}");
	public static void TrackEvent(string name) => Console.WriteLine("GrowthPush: TrackEvent " + name);
	public static void SetDeviceTags() => Console.WriteLine("GrowthPush: SetDeviceTags");
	public static void ClearBadge() => Console.WriteLine("GrowthPush: ClearBadge");
}

public class APUnityPluginSetting
{
	public const string AndroidAppKey = "AndroidAppKey";
	public void setParam(string key, string value) { }
}

public static class APUnityPlugin
{
	public static void show(APUnityPluginSetting setting) => Console.WriteLine("APUnityPlugin: show app wall");
}

namespace UnityStandardAssets.ImageEffects
{
	public class BlurOptimized : MonoBehaviour
	{
		public float blurSize;
	}
}
