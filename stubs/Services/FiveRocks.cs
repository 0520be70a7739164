// Stand-in for the 5Rocks analytics plug-in (an analytics service, not rebuilt): it records the
// events and purchases it is sent.
using System.Collections.Generic;

namespace FiveRocksUnity
{
	public static class FiveRocks
	{
		public static readonly List<string> events = new List<string>();
		public static readonly List<string> purchases = new List<string>();

		public static void TrackEvent(string category, string name, long value) { events.Add(category + name + ":" + value); }

		public static void TrackPurchase(string productId, string currencyCode, double price, string campaignId = null)
		{
			purchases.Add(productId + ":" + currencyCode + ":" + price);
		}
	}
}
