/*
 * Picks a track or sound by scene name and by GameData on the same object each time a level loads.
 * It starts the track through AudioController only when it is not already playing, so shared
 * tracks continue across scenes.
 */
using UnityEngine;

public class MusicController : MonoBehaviour 
{
	#region  Main Functions

	// On Level Loaded
	void OnLevelWasLoaded(int level)
	{
		Debug.Log ("ONLEVELWASLOADED");
		string sceneName = Application.loadedLevelName;
		PlayMusic (sceneName);
	}

	#endregion

	#region  Music Functions

	// Play music
	void PlayMusic( string scene ) 
	{
		if( scene == "RBRLoading" )
		{
			// The first stage of chapter 1, level 1 starts in silence.
			if (GetComponent<GameData> ().chapter == 1 && GetComponent<GameData> ().level == 1 && GetComponent<GameData> ().stage == 1) 
			{
				AudioController.StopMusic ();
			} 
			else 
			{
				Debug.Log("Play Gameplay Music");
				// The clip name follows the chapter, so chapter 2 plays Music_Gameplay_2.
				CheckAndPlayMusic( "Music_Gameplay_" + GetComponent<GameData>().chapter );
			}
		}
		else if( scene == "RBRScore" )
		{
			if( GetComponent<GameData>().levelSurvive )
			{
				CheckAndPlayMusic( "Sound_Score_Victory" );
			}
			else
			{
				CheckAndPlayMusic( "Sound_Score_Defeat" );
			}
		}
		else if( scene == "RBRShop" || scene == "RBRPremiumShop" || scene == "RBRCutscene" )
		{
			CheckAndPlayMusic( "Music_Shop" );
		}
		else if( scene == "RBRHighway" )
		{
			CheckAndPlayMusic( "Music_Gameplay_1" );
		}
		else
		{
			// Play Main Menu Music
			if( !AudioController.IsPlaying( "Music_MainMenu" ) )
			{
				// This outer check only keeps the log from repeating, since CheckAndPlayMusic
				// tests again.
				Debug.Log("Play Main Menu Music");
				CheckAndPlayMusic( "Music_MainMenu" );
			}
		}
	}
	
	private void OnEnable() 
	{

	}

	// Check and play music if not playing
	void CheckAndPlayMusic( string music ) 
	{
		if( !AudioController.IsPlaying( music ) )
		{
			AudioController.PlayMusic( music );
		}
	}

	#endregion
}
