/*
 * Quits the application when Escape is held, checked each physics step.
 */
using UnityEngine;

public class SplashScreenController : MonoBehaviour {
	
	void FixedUpdate()
	{
		if (Input.GetKey(KeyCode.Escape)) {
			Application.Quit();
		}
	}
}
