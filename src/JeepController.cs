/*
 * Moves the player's jeep each physics step from tilt, editor axes or a held pointer, depending on
 * GameData.controlType. It then clamps the jeep to the road and places the camera by cameraType.
 */
using UnityEngine;

public class JeepController : MonoBehaviour {

	public GameObject gameData;
	public GameObject theCamera;
	public float speed;

	public float translationX, translationY;

	void Awake()
	{
		gameData = GameObject.FindGameObjectWithTag("Game Data");
	}

	void FixedUpdate()
	{
		// Control 2 steers by tilt as control 0 does; its fire button has no use here.
		if(gameData.GetComponent<GameData>().controlType == 0 || gameData.GetComponent<GameData>().controlType == 2)
		{
			if(Application.isEditor)
			{
				translationX = Input.GetAxis("Horizontal")*speed;
				translationY = Input.GetAxis("Vertical")*speed;
				// Movement goes along (x, -y, y), so the jeep stays on a plane where height is
				// minus depth.
				transform.Translate(new Vector3(translationX, -translationY, translationY));
			}
			else
			{
				translationX = -Input.acceleration.y*speed;
				translationY = Input.acceleration.x*speed;
				transform.Translate(new Vector3(translationX, -translationY, translationY));
			}

		}

		if(gameData.GetComponent<GameData>().controlType == 1 && Input.GetButton ("Fire1"))
		{
			// With control type 1, each axis moves at half speed towards the pointer's world point
			// while Fire1 is held.
			if(theCamera.camera.ScreenToWorldPoint(Input.mousePosition).x < transform.position.x)
			{
				translationX = -speed * 0.5f;
			}
			else
			{
				translationX = speed * 0.5f;
			}

			if(theCamera.camera.ScreenToWorldPoint(Input.mousePosition).z < transform.position.z)
			{
				translationY = -speed * 0.5f;
			}
			else
			{
				translationY = speed * 0.5f;
			}

			transform.Translate(new Vector3(translationX, -translationY, translationY));
		}

		// The clamp keeps x in -50..50 and z in -100..100 and resets y to -z; a z of 130 becomes z
		// 100, y -100.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -50, 50), -Mathf.Clamp(transform.position.z, -100, 100), Mathf.Clamp(transform.position.z, -100, 100));

		if(gameData.GetComponent<GameData>().cameraType == 0)
		{
			theCamera.transform.position = new Vector3(0, 300, 0);
		}
		else if(gameData.GetComponent<GameData>().cameraType == 1)
		{
			theCamera.transform.position = transform.position;
			theCamera.transform.position = new Vector3(Mathf.Clamp(theCamera.transform.position.x, -30, 30), 300, 0);
		}
	}

}
