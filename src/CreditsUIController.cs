/*
 * Holding Escape, polled on every physics step, loads RBROptions.
 */
using UnityEngine;

public class CreditsUIController : MonoBehaviour {

	void FixedUpdate()
	{
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel("RBROptions");
		}
		
	}
}
