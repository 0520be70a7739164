// Stand-in for the Gimmie rewards plug-in (a reward service, not rebuilt): it records the country
// and the events it is sent, and how often the reward catalogue was opened.
using System.Collections.Generic;

public static class GimmieBinding
{
	public static string country;
	public static readonly List<string> events = new List<string>();
	public static int rewardsOpened;

	public static void UpdateCountry(string countryCode) { country = countryCode; }
	public static void GimmieTriggerEvent(string eventName) { events.Add(eventName); }
	public static void GimmieRewards() { rewardsOpened++; }
}
