/*
 * Chooses between two reward back ends by the player's country and grants rewards when a level is
 * completed. Start and OnCountryDetected both set rewardSystem to 2 for the four listed country
 * codes and to 1 otherwise. OnEndLevel reads that flag to send either a Kiip moment or a Gimmie
 * event. Kiip content whose moment id is "coins" adds its quantity to the gold in GameData.
 */
using UnityEngine;

public class RewardsManager : SingletonMonoBehaviour<RewardsManager>
{
	private string _countryCode;
	private GameData gameData;
    public int rewardSystem = 1;

	void Start ()
	{
		gameData = GameObject.FindGameObjectWithTag("Game Data").GetComponent<GameData>();
		// The detected code is upper-cased before comparison, because CheckCountryValid matches
		// upper-case codes only.
		_countryCode = DetectLocale.DetectCountry().ToUpper();

		if (CheckCountryValid ())
		{
			rewardSystem = 2;
			GimmieBinding.UpdateCountry (_countryCode);
		}
		else
		{
            rewardSystem = 1;		 
		}
	}

	public bool CheckCountryValid ()
	{
		// Exact, case-sensitive match against four two-letter codes.
		if (_countryCode == "ID" || _countryCode == "SG" || _countryCode == "PH" || _countryCode == "MY")
		{
			return true;	
		}
		else
		{
			return false;	
		}
	}
	
	void OnCountryDetected (string countryCode)
	{
		// The code is stored as received, without upper-casing.
		_countryCode = countryCode;

		if (CheckCountryValid ())
		{
			rewardSystem = 2;
		}
		else
		{
            rewardSystem = 1;
		}
	}

	void OnEnable ()
	{
		Messenger.AddListener<string>("CountryDetected", OnCountryDetected);
		Messenger.AddListener<int, int, int>("LevelComplete", OnEndLevel);
		
		Kiip.onContentEvent += OnReceiveContent;
		Kiip.onSaveMomentFinishedEvent += OnMomentSaved;		
	}
	
	void OnDisable ()
	{
		// Removal is done only when the event is still in the table.
		if (Messenger.eventTable.ContainsKey("CountryDetected"))
		{
			Messenger.RemoveListener<string>("CountryDetected", OnCountryDetected);
		}
		
		if (Messenger.eventTable.ContainsKey("LevelComplete"))
		{
			Messenger.RemoveListener<int, int, int>("LevelComplete", OnEndLevel);
		}
	
		Kiip.onContentEvent -= OnReceiveContent;
		Kiip.onSaveMomentFinishedEvent -= OnMomentSaved;
	}

	void OnEndLevel (int stars, int chapter, int stage)
	{
        // Chapter 1, stage 1 grants no reward.
        if (chapter == 1 && stage == 1) { }
        else {
            Debug.Log("Getting rewards..");

            // Three or more stars counts as a perfect level; anything less counts as a plain
            // completion.
            if (stars >= 3) {
                if (rewardSystem == 1)
                    Kiip.saveMoment("perfect-level");
                else
                    GimmieBinding.GimmieTriggerEvent("perfect_level"); // Perfect Level
            } else {
                if (rewardSystem == 1)
                    Kiip.saveMoment("complete-level", Random.Range(1, 101));
                else
                    GimmieBinding.GimmieTriggerEvent("complete_level"); // Complete Level
            }
        }
	}
	
	void OnMomentSaved ()
	{
		Debug.Log("KIIP Moment Saved");
	}
	
	void OnReceiveContent (Kiip.Content obj)
	{
		Debug.Log("KIIP Received Content: " + obj.momentId);
		
		// Only content with the moment id "coins" changes game state; any other id is only logged.
		if (obj.momentId == "coins")
		{
			Debug.LogError("KIIP: " + obj.quantity + " gold added");
			// Uses the GameData found in Start.
			gameData.gold += obj.quantity;
		}
	}
}
