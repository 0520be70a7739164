/*
 * Checks country detection and analytics tracking. Detect loads a main-menu scene with a
 * RewardsManager and a DetectCountry, then polls until the DetectCountry's WebServiceProxy is
 * removed. The tests then read the detected country and the reward system chosen from it. The
 * analytics test loads two scenes in turn and reads the static FiveRocks and Flurry event lists.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using UnityEngine;
using Xunit;

public class ServicesTests : Host
{
	/// <summary>
	/// The proxy URL and the culture are static, so their values at construction are kept and put
	/// back in Dispose before the base cleanup runs.
	/// </summary>
	readonly string serviceUrl = WebServiceProxy.serviceUrl;
	readonly CultureInfo culture = CultureInfo.CurrentCulture;

	public override void Dispose()
	{
		WebServiceProxy.serviceUrl = serviceUrl;
		CultureInfo.CurrentCulture = culture;
		base.Dispose();
	}

	/// <summary>A scene with the rewards manager and the country detection, stepped until the request is answered.</summary>
	static (RewardsManager, DetectCountry) Detect()
	{
		// The culture is fixed so the culture-dependent part of the reward choice is the same on
		// every machine.
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		StartGame();
		RewardsManager rewards = null;
		DetectCountry detect = null;
		Load("RBRMainMenu", 1, () =>
		{
			rewards = new GameObject("rewards").AddComponent<RewardsManager>();
			detect = new GameObject("detect country").AddComponent<DetectCountry>();
		});
		// The answer arrives in real time rather than per step, so the loop polls at most 500
		// times with 10 ms sleeps (about 5 seconds). Removal of the proxy component marks the
		// answer, and the assertion below fails if it never came.
		for (int i = 0; i < 500 && detect.GetComponent<WebServiceProxy>() != null; i++)
		{
			Engine.Step();
			Thread.Sleep(10);
		}
		Assert.Null(detect.GetComponent<WebServiceProxy>());
		return (rewards, detect);
	}

	[Fact]
	public void TheGeoIpCountryChoosesTheRewardSystem()
	{
		GeoIpService geo = new GeoIpService();
		// The loopback address maps to the Philippines, which selects reward system 2.
		geo.countries["127.0.0.1"] = new KeyValuePair<string, string>("PH", "Philippines");
		WebServiceProxy.serviceUrl = geo.Url;
		try
		{
			(RewardsManager rewards, DetectCountry detect) = Detect();
			Assert.Equal("PH", detect.CountryID);
			Assert.Equal("Philippines", detect.Country);
			Assert.Equal("127.0.0.1", detect.IPAddress);
			Assert.Equal(2, rewards.rewardSystem);
		}
		finally { geo.Stop(); }
	}

	[Fact]
	public void AFailedLookupLeavesTheCountryEmptyAndSendsNothing()
	{
		GeoIpService geo = new GeoIpService();
		// The service is stopped before its URL is used, so the lookup finds no listener and
		// fails.
		geo.Stop();
		WebServiceProxy.serviceUrl = geo.Url;
		bool sent = false;
		Messenger.AddListener<string>("CountryDetected", code => sent = true);
		(RewardsManager rewards, DetectCountry detect) = Detect();
		Assert.Equal(new[] { "", "", "" }, new[] { detect.CountryID, detect.Country, detect.IPAddress });
		Assert.False(sent);
		// With no country detected, the reward system stays at 1.
		Assert.Equal(1, rewards.rewardSystem);
	}

	[Fact]
	public void EachSceneIsTrackedAndItsTimedEventEndsWhenItCloses()
	{
		FiveRocksUnity.FiveRocks.events.Clear();
		FlurryAndroid.events.Clear();
		FlurryAndroid.endedEvents.Clear();
		StartGame();
		GameObject first = null;
		Load("RBRMainMenu", 1, () =>
		{
			first = new GameObject("analytics").AddComponent<AnalyticsManager>().gameObject;
			new GameObject("in-app").AddComponent<InAppManagerSingleton>();
			new GameObject("twitter").AddComponent<TwitterSNSListener>();
		});
		// Pausing the app ends the Flurry session and resuming starts it again.
		Assert.True(FlurryAndroid.inSession);
		Engine.Send(first, "OnApplicationPause", true);
		Assert.False(FlurryAndroid.inSession);
		Engine.Send(first, "OnApplicationPause", false);
		Assert.True(FlurryAndroid.inSession);

		InAppManagerSingleton inApp = InAppManagerSingleton.Instance;
		// The second scene brings its own managers. The first in-app singleton must survive with
		// no second copy left, and the main-menu timed event must end as gameplay is tracked.
		Load("RBRLoading", 2, () =>
		{
			new GameObject("analytics").AddComponent<AnalyticsManager>();
			new GameObject("in-app").AddComponent<InAppManagerSingleton>();
		});
		Engine.Step();
		Assert.Equal(new[] { "[TrackScene] Scene: Main Menu:0", "[TrackScene] Scene: Gameplay:0" }, FiveRocksUnity.FiveRocks.events);
		Assert.Equal(new[] { "Scene: Main Menu", "Scene: Gameplay" }, FlurryAndroid.events.ConvertAll(e => e.Key));
		Assert.Equal(new[] { "Scene: Main Menu" }, FlurryAndroid.endedEvents);
		Assert.Same(inApp, InAppManagerSingleton.Instance);
		Assert.Single(Object.FindObjectsOfType(typeof(InAppManagerSingleton)));

		// An event is logged once, by the scene's own manager.
		Messenger.Broadcast<int>("AnalyticsInAppPurchase", 4);
		Assert.Equal("In App Purchase", FlurryAndroid.events[2].Key);
		// The three events are two scene events plus the purchase, so the purchase was logged
		// exactly once.
		Assert.Equal(3, FlurryAndroid.events.Count);
	}
}
