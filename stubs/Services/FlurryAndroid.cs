// Stand-in for the Flurry analytics plug-in for Android (an analytics service, not rebuilt): it
// records the sessions and events it is sent, each event with its parameters.
using System.Collections.Generic;

public static class FlurryAndroid
{
	public static bool inSession;
	/// <summary>Every event logged, with the parameters sent with it (null when none were).</summary>
	public static readonly List<KeyValuePair<string, Dictionary<string, string>>> events = new List<KeyValuePair<string, Dictionary<string, string>>>();
	public static readonly List<string> endedEvents = new List<string>();

	public static void onStartSession(string apiKey, bool enableAds, bool enableTestAds) { inSession = true; }
	public static void onEndSession() { inSession = false; }
	public static void logEvent(string eventName, bool isTimed) { logEvent(eventName, null, isTimed); }
	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed) { events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, parameters)); }
	public static void endTimedEvent(string eventName) { endedEvents.Add(eventName); }
}
