/*
 * Plays a pop animation on the notice. An AnimateMultiplierNotice message sets state 1, which
 * grows the scale toward 240 each physics step; state 2 then shrinks it to 160 and snaps it there
 * before going idle at state 0.
 */
using UnityEngine;

public class MultiplierNotice : MonoBehaviour 
{
	public int animationState;
	
	//--------------------------------------------------------------------------------------------------------------
	// Use this for initialization
	void Start () 
	{	
		// Deactivating here also runs OnDisable, so the message is heard only while something else
		// keeps the object active.
		gameObject.SetActive (false);
	}
	
	void OnEnable ()
	{
		Messenger.AddListener ("AnimateMultiplierNotice", OnAnimateMultiplierNotice);
	}
	
	void OnDisable ()
	{
		Messenger.RemoveListener ("AnimateMultiplierNotice", OnAnimateMultiplierNotice);
	}
	
	void FixedUpdate ()
	{
		if (animationState == 1) 
		{
			transform.localScale = Vector3.MoveTowards (transform.localScale, new Vector3 (240f, 240f, 240f), Time.deltaTime * 780f);
			if (transform.localScale.x >= 240f) 
			{
				animationState = 2;
			}
		}
		
		else if (animationState == 2) 
		{
			transform.localScale = Vector3.MoveTowards (transform.localScale, new Vector3 (160f, 160f, 160f), Time.deltaTime * 750f);
			if (transform.localScale.x <= 160f) 
			{
				transform.localScale = new Vector3 (160f, 160f, 160f);
				animationState = 0;
			}
		}
	}
	
	void OnAnimateMultiplierNotice ()
	{
		animationState = 1;
	}
}
