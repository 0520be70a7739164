/*
 * Lazily created singleton that forwards analytics to FiveRocksUnity and logs each call first.
 * Instance returns the cached component; failing that it finds one in the scene, and failing that
 * it creates a new GameObject carrying one. Chapter completions and scene views are sent with
 * TrackEvent, and purchases go through TrackPurchase priced in USD.
 */
using UnityEngine;

public class FiveRocksCuteKillController : MonoBehaviour {

	private static FiveRocksCuteKillController _instance;

	public static FiveRocksCuteKillController Instance
	{
		get
		{
			if (_instance == null) {

				_instance = FindObjectOfType<FiveRocksCuteKillController>();
				if (_instance == null) {
						
					_instance = new GameObject("FiveRocksCuteKillController").AddComponent<FiveRocksCuteKillController>();
						
				}

			}
			return _instance;

		}
	}

	public void AnalyticsChapterFinished(int chapter, int stage)
	{
		Debug5Rocks("AnalyticsChapterFinished");

		FiveRocksUnity.FiveRocks.TrackEvent("[Chapter Finished] ", chapter.ToString(), stage);
	}
	
	public void AnalyticsTrackScene(string sceneName)
	{
		Debug5Rocks("AnalyticsTrackScene");

		FiveRocksUnity.FiveRocks.TrackEvent ("[TrackScene] ", sceneName, 0);
	}

	public void AnalyticsIAPPurchase(string purchaseId, double price)
	{
		Debug5Rocks("AnalyticsIAPPurchase");

		FiveRocksUnity.FiveRocks.TrackPurchase (purchaseId, "USD", price, null);
	}

	private void Debug5Rocks(string eventName)
	{
		Debug.Log ("[5Rocks] " + eventName);
	}

}//End
