/*
 * Picks one of two background materials at random on enable and enlarges the object in the
 * cutscene level. It scrolls the texture each physics step, with the vertical direction matching
 * the chosen material. Disabling destroys it.
 */
using UnityEngine;

public class TiledBG : MonoBehaviour {

	public Material mat;
	public float direction;

	void OnEnable ()
	{
		// enlarge and lower the background in the cutscene
		if (Application.loadedLevelName == "RBRCutscene")
		{
			transform.localScale = new Vector3(100.0f, 100.0f, 100.0f);
			transform.position = new Vector3(0.0f, -100.0f, 0.1f);
		}

		if( Random.value < 0.5f ) {
			mat = Resources.Load( "material_bg_1", typeof( Material ) ) as Material;
			direction = 25.0f;
		} else {
			mat = Resources.Load( "material_bg_2", typeof( Material ) ) as Material;
			direction = -25.0f;
		}

		gameObject.renderer.material = mat;
	}

	void OnDisable (){
		Destroy( gameObject );
	}

	void FixedUpdate(){
		// The horizontal offset advances one unit every 25 seconds.
		gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2( Time.time / 25.0f, Time.time / direction ) );
	}
}
