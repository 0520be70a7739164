using UnityEngine;

public class OptionUIController : MonoBehaviour {

	void FixedUpdate()
	{
		// GetKey stays true while Escape is held, so this can request the main menu on several
		// physics steps in a row.
		if( Input.GetKey( KeyCode.Escape ) )
			Application.LoadLevel( "RBRMainMenu" );
	}

	// Leaving the options screen saves what was changed on it.
	void OnDestroy()
	{
		GameObject.FindGameObjectWithTag( "Game Data" ).GetComponent<GameData>().SaveOptions();
	}

}
