// Stand-in for the Flurry analytics plug-in for Android (an analytics service, not rebuilt): it
// records the sessions and events it is sent.
using System.Collections.Generic;

public static class FlurryAndroid
{
	public static bool inSession;
	public static readonly List<string> events = new List<string>();
	public static readonly List<string> endedEvents = new List<string>();

	public static void onStartSession(string apiKey, bool enableAds, bool enableTestAds) { inSession = true; }
	public static void onEndSession() { inSession = false; }
	public static void logEvent(string eventName, bool isTimed) { events.Add(eventName); }
	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed) { events.Add(eventName); }
	public static void endTimedEvent(string eventName) { endedEvents.Add(eventName); }
}
