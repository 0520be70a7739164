using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class AnalyticsManager : MonoBehaviour {

	// Check if Flurry session is running.
	public bool isRunning;
	public string currentScene;

	// Keys for Flurry Analytics.
	private string iOSKey = "YOUR_FLURRY_IOS_KEY";
	private string androidKey = "YOUR_FLURRY_ANDROID_KEY";

	private string debugOutput;

	// Use this for initialization
	void Awake () {

		// Start Flurry session.
		#if UNITY_ANDROID
			FlurryAndroid.onStartSession(androidKey, false, false);
			isRunning = true;
		#endif
	}

	void OnEnable () {
		// Code listening for analytics to take!
		Messenger.AddListener<int, int>("AnalyticsCheckHealth", OnAnalyticsCheckHealth);
		Messenger.AddListener<int, int>("AnalyticsCheckWeapon", OnAnalyticsCheckWeapon);
		Messenger.AddListener<int, int>("AnalyticsCheckPerfectRun", OnAnalyticsCheckPerfectRun);
		Messenger.AddListener<int, int>("AnalyticsCheckComboReward", OnAnalyticsCheckComboReward);
		Messenger.AddListener<int, int>("AnalyticsCheckGoldGained", OnAnalyticsCheckGoldGained);
		Messenger.AddListener<int>("AnalyticsCheckEndlessDistance", OnAnalyticsCheckEndlessDistance);
		Messenger.AddListener<int, int>("AnalyticsCheckItemPurchaseProgression", OnAnalyticsCheckItemPurchaseProgression);
		Messenger.AddListener<int>("AnalyticsInAppPurchase", OnAnalyticsInAppPurchase);

		TrackScene();
	}

	void OnDisable () {
		Messenger.RemoveListener<int, int>("AnalyticsCheckHealth", OnAnalyticsCheckHealth);
		Messenger.RemoveListener<int, int>("AnalyticsCheckWeapon", OnAnalyticsCheckWeapon);
		Messenger.RemoveListener<int, int>("AnalyticsCheckPerfectRun", OnAnalyticsCheckPerfectRun);
		Messenger.RemoveListener<int, int>("AnalyticsCheckComboReward", OnAnalyticsCheckComboReward);
		Messenger.RemoveListener<int, int>("AnalyticsCheckGoldGained", OnAnalyticsCheckGoldGained);
		Messenger.RemoveListener<int>("AnalyticsCheckEndlessDistance", OnAnalyticsCheckEndlessDistance);
		Messenger.RemoveListener<int, int>("AnalyticsCheckItemPurchaseProgression", OnAnalyticsCheckItemPurchaseProgression);
		Messenger.RemoveListener<int>("AnalyticsInAppPurchase", OnAnalyticsInAppPurchase);

		EndTrackScene();
	}

	void OnApplicationPause (bool paused) {
		#if UNITY_ANDROID
			if (paused == true) { // Application PAUSE
				FlurryAndroid.onEndSession();
				isRunning = false;
			} else { // Application RESUME
				if (isRunning == false) {
					FlurryAndroid.onStartSession (androidKey, false, false);
					isRunning = true;
				}
			}
		#endif
	}

	void OnApplicationQuit () {
		#if UNITY_ANDROID
			FlurryAndroid.onEndSession();
			isRunning = false;
		#endif
	}

	void TrackScene () {
		currentScene = Application.loadedLevelName;

		switch (currentScene) {
		case "RBRSplashScreen":
			FiveRocksCuteKillController.Instance.AnalyticsTrackScene("Scene: Splash Screen");

			#if UNITY_ANDROID
				FlurryAndroid.logEvent("Scene: Splash Screen", true);
			#endif
			break;
		case "RBRMainMenu":
			FiveRocksCuteKillController.Instance.AnalyticsTrackScene("Scene: Main Menu");

			#if UNITY_ANDROID
				FlurryAndroid.logEvent("Scene: Main Menu", true);
			#endif
			break;
		case "RBRChapterSelect":
			FiveRocksCuteKillController.Instance.AnalyticsTrackScene("Scene: Chapter Select");

			#if UNITY_ANDROID
				FlurryAndroid.logEvent("Scene: Chapter Select", true);
			#endif
			break;
		case "RBRShop":
			FiveRocksCuteKillController.Instance.AnalyticsTrackScene("Scene: Shop");

			#if UNITY_ANDROID
				FlurryAndroid.logEvent("Scene: Shop", true);
			#endif
			break;
		case "RBRPremiumShop":
			FiveRocksCuteKillController.Instance.AnalyticsTrackScene("Scene: Premium Shop");

			#if UNITY_ANDROID
				FlurryAndroid.logEvent("Scene: Premium Shop", true);
			#endif
			break;
		case "RBROptions":
			FiveRocksCuteKillController.Instance.AnalyticsTrackScene("Scene: Options");

			#if UNITY_ANDROID
				FlurryAndroid.logEvent("Scene: Options", true);
			#endif
			break;
		case "RBRDiary":
			FiveRocksCuteKillController.Instance.AnalyticsTrackScene("Scene: Diary");

			#if UNITY_ANDROID
				FlurryAndroid.logEvent("Scene: Diary", true);
			#endif
			break;
		case "RBRCutscene":
			FiveRocksCuteKillController.Instance.AnalyticsTrackScene("Scene: Cutscene");

			#if UNITY_ANDROID
				FlurryAndroid.logEvent("Scene: Cutscene", true);
			#endif
			break;
		case "RBRLoadout":
			FiveRocksCuteKillController.Instance.AnalyticsTrackScene("Scene: Loadout");

			#if UNITY_ANDROID
				FlurryAndroid.logEvent("Scene: Loadout", true);
			#endif
			break;
		case "RBRGameplay":
			FiveRocksCuteKillController.Instance.AnalyticsTrackScene("Scene: Gameplay");
			
			#if UNITY_ANDROID
				FlurryAndroid.logEvent("Scene: Gameplay", true);
			#endif
			break;
		case "RBRLoading":
			FiveRocksCuteKillController.Instance.AnalyticsTrackScene("Scene: Gameplay");

			#if UNITY_ANDROID
				FlurryAndroid.logEvent("Scene: Gameplay", true);
			#endif
			break;
		case "RBRScore":
			FiveRocksCuteKillController.Instance.AnalyticsTrackScene("Scene: Score");

			#if UNITY_ANDROID
				FlurryAndroid.logEvent("Scene: Score", true);
			#endif
			break;
		case "RBREndlessSelect":
			FiveRocksCuteKillController.Instance.AnalyticsTrackScene("Scene: Endless Select");

			#if UNITY_ANDROID
				FlurryAndroid.logEvent("Scene: Endless Select", true);
			#endif
			break;
		}
	}

	void EndTrackScene () {
		switch (currentScene) {
		case "RBRSplashScreen":
			#if UNITY_ANDROID
				FlurryAndroid.endTimedEvent("Scene: Splash Screen");
			#endif
			break;
		case "RBRMainMenu":
			#if UNITY_ANDROID
				FlurryAndroid.endTimedEvent("Scene: Main Menu");
			#endif
			break;
		case "RBRChapterSelect":
			#if UNITY_ANDROID
				FlurryAndroid.endTimedEvent("Scene: Chapter Select");
			#endif
			break;
		case "RBRShop":
			#if UNITY_ANDROID
				FlurryAndroid.endTimedEvent("Scene: Shop");
			#endif
			break;
		case "RBRPremiumShop":
			#if UNITY_ANDROID
				FlurryAndroid.endTimedEvent("Scene: Premium Shop");
			#endif
			break;
		case "RBROptions":
			#if UNITY_ANDROID
				FlurryAndroid.endTimedEvent("Scene: Options");
			#endif
			break;
		case "RBRDiary":
			#if UNITY_ANDROID
				FlurryAndroid.endTimedEvent("Scene: Diary");
			#endif
			break;
		case "RBRCutscene":
			#if UNITY_ANDROID
				FlurryAndroid.endTimedEvent("Scene: Cutscene");
			#endif
			break;
		case "RBRLoadout":
			#if UNITY_ANDROID
				FlurryAndroid.endTimedEvent("Scene: Loadout");
			#endif
			break;
		case "RBRGameplay":
			#if UNITY_ANDROID
				FlurryAndroid.endTimedEvent("Scene: Gameplay");
			#endif
			break;
		case "RBRLoading":
			#if UNITY_ANDROID
				FlurryAndroid.endTimedEvent("Scene: Gameplay");
			#endif
			break;
		case "RBRScore":
			#if UNITY_ANDROID
				FlurryAndroid.endTimedEvent("Scene: Score");
			#endif
			break;
		case "RBREndlessSelect":
			#if UNITY_ANDROID
				FlurryAndroid.endTimedEvent("Scene: Endless Select");
			#endif
			break;
		}
	}

	void OnAnalyticsCheckHealth (int ch, int stg) {
		Dictionary<string, string> global = new Dictionary<string, string>(48);
		GameObject player = GameObject.FindGameObjectWithTag("Player Object");
		string key = "Ch " + ch.ToString() + " Stg " + stg.ToString();

		global.Add(key, player.GetComponent<PlayerController>().playerHealth.ToString());

		global.TryGetValue(key, out debugOutput);
		Debug.Log("Health when " + key + " is finished is " + debugOutput);

		#if UNITY_ANDROID
			FlurryAndroid.logEvent("Health at Finish", global, false);
		#endif
	}

	void OnAnalyticsCheckWeapon (int ch, int stg) {
		Dictionary<string, string> global = new Dictionary<string, string>(48);
		GameObject gameData = GameObject.FindGameObjectWithTag("Game Data");

		string key = "Ch " + ch.ToString() + " Stg " + stg.ToString();
		
		global.Add(key, gameData.GetComponent<GameData>().weapon.ToString());

		global.TryGetValue(key, out debugOutput);
		Debug.Log("Weapon used during " + key + " is weapon number " + debugOutput);
		
		#if UNITY_ANDROID
			FlurryAndroid.logEvent("Weapon Used", global, false);
		#endif
	}

	void OnAnalyticsCheckPerfectRun (int ch, int stg) {
		Dictionary<string, string> global = new Dictionary<string, string>(48);
		GameObject gameData = GameObject.FindGameObjectWithTag("Game Data");

		string key = "Ch " + ch.ToString() + " Stg " + stg.ToString();
		
		global.Add(key, gameData.GetComponent<GameData>().perfectRun.ToString());

		global.TryGetValue(key, out debugOutput);
		Debug.Log("The player completed " + key + " unscratched. Answer: " + debugOutput);
		
		#if UNITY_ANDROID
			FlurryAndroid.logEvent("Perfect Run", global, false);
		#endif
	}
	
	void OnAnalyticsCheckComboReward (int ch, int stg) {
		Dictionary<string, string> global = new Dictionary<string, string>(48);
		GameObject gameData = GameObject.FindGameObjectWithTag("Game Data");

		string key = "Ch " + ch.ToString() + " Stg " + stg.ToString();
		
		global.Add(key, gameData.GetComponent<GameData>().comboReward.ToString());

		global.TryGetValue(key, out debugOutput);
		Debug.Log("The player completed " + key + " and achieved the Combo Reward. Answer: " + debugOutput);
		
		#if UNITY_ANDROID
			FlurryAndroid.logEvent("Combo Reward", global, false);
		#endif
	}

	void OnAnalyticsCheckGoldGained (int ch, int stg) {
		Dictionary<string, string> global = new Dictionary<string, string>(48);
		GameObject gameData = GameObject.FindGameObjectWithTag("Game Data");

		// Find playerGainedScore value.
		string key = "Ch " + ch.ToString() + " Stg " + stg.ToString();
		int playerScore = gameData.GetComponent<GameData>().playerGainedScore;
		string scoreValues = string.Empty;

		if (playerScore < 10000) {
			for (int v = 0; v < 20; v++) {
				if (playerScore >= (v * 500) && playerScore < ((v + 1) * 500)) {
					scoreValues = (v * 500).ToString() + " to " + ((v + 1) * 500).ToString();
				}
			}
		} else if (playerScore < 50000) {
			for (int v = 10; v < 50; v++) {
				if (playerScore >= (v * 1000) && playerScore < ((v + 1) * 1000)) {
					scoreValues = (v * 1000).ToString() + " to " + ((v + 1) * 1000).ToString();
				}
			}
		} else {
			scoreValues = "> 50000";
		}

		global.Add(key, scoreValues);
		
		global.TryGetValue(key, out debugOutput);
		Debug.Log("Gold gained during " + key + " is between " + debugOutput);
		
		#if UNITY_ANDROID
			FlurryAndroid.logEvent("Gold Gained", global, false);
		#endif
	}

	void OnAnalyticsCheckEndlessDistance (int ch) {
		Dictionary<string, string> global = new Dictionary<string, string>(48);
		GameObject gameData = GameObject.FindGameObjectWithTag("Game Data");

		// Find distance value.
		string key = "Endless Ch " + ch.ToString();
		float distance = gameData.GetComponent<GameData>().distance;
		string distanceValues = string.Empty;

		if (distance < 500) {
			for (int d = 0; d < 20; d++) {
				if (distance >= (d * 25) && distance < ((d + 1) * 25)) {
					distanceValues = (d * 25).ToString() + " to " + ((d + 1) * 25).ToString() + "m";
				}
			}
		} else {
			distanceValues = "> 500m";
		}

		global.Add(key, distanceValues);
		
		global.TryGetValue(key, out debugOutput);
		Debug.Log("During " + key + ", the player survived between " + debugOutput);
		
		#if UNITY_ANDROID
			FlurryAndroid.logEvent("Endless Distance", global, false);
		#endif
	}

	void OnAnalyticsCheckItemPurchaseProgression (int itemNum, int itemLvl) {
		Dictionary<string, string> global = new Dictionary<string, string>(20);
		GameObject gameData = GameObject.FindGameObjectWithTag("Game Data");

		string key = "Item Num " + itemNum.ToString() + " Lvl " + itemLvl.ToString();
		
		global.Add(key, gameData.GetComponent<GameData>().progression.ToString());

		global.TryGetValue(key, out debugOutput);
		Debug.Log("The player purchased " + key + " during progression number " + debugOutput);
		
		#if UNITY_ANDROID
			FlurryAndroid.logEvent("Item Purchase Progression Time", global, false);
		#endif
	}

	void OnAnalyticsInAppPurchase (int num) {
		Dictionary<string, string> global = new Dictionary<string, string>(1);

		global.Add("IAP Number", num.ToString());

		global.TryGetValue("IAP Number", out debugOutput);
		Debug.Log("The player purchased IAP number " + debugOutput);
		
		#if UNITY_ANDROID
			FlurryAndroid.logEvent("In App Purchase", global, false);
		#endif
	}
}
