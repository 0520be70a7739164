/*
 * Sets tk2d's current platform from the screen height in Awake, then logs the choice.
 */
using UnityEngine;

public class ResolutionCheck : MonoBehaviour {

	private void Awake ()
	{
	    // A height of exactly 1000 selects "2x", and 999 selects "1x".
	    if (Screen.height >= 1000) // 2x
	    {
	        tk2dSystem.CurrentPlatform = "2x";
	    }
	    else
	    {
	        tk2dSystem.CurrentPlatform = "1x";
	    }
	    
	    Debug.Log("Check Resolution: " + tk2dSystem.CurrentPlatform);
	    
	}

}
