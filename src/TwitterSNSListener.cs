/*
 * Listens for Twitter plugin events and writes each outcome to the Unity log while debug is true.
 * Awake first registers this game object with TwitterSNSAgent using a static flag, then
 * initializes TwitterSNS. OnEnable attaches a handler to each static event on TwitterSNSAgent, and
 * OnDisable detaches the same set, so the listener only gets callbacks while enabled. No handler
 * changes game state; each one only logs, and does nothing when debug is false.
 */
using UnityEngine;
using System.Collections.Generic;

public class TwitterSNSListener : MonoBehaviour 
{
	/// <summary>
	/// Checked by every handler before it logs, so setting it false silences all of them while the
	/// subscriptions stay in place.
	/// </summary>
	public bool debug = true;
	
	/// <summary>
	/// Static, so one value is shared by every instance of this listener; it is passed by ref so
	/// RetainGameObject can read and update it.
	/// </summary>
	private static bool _instanceFound;
	
	void Awake()
	{
		// Runs before TwitterSNS.Instance(), so this object is registered with the agent before
		// Twitter is initialized.
		TwitterSNSAgent.RetainGameObject(ref _instanceFound, gameObject, null);
		//Twitter Init
		TwitterSNS.Instance();
	}
	
	void OnEnable()
	{
		// These events are static, so each += here needs a matching -= in OnDisable; otherwise a
		// disabled or destroyed listener would still be referenced and called.
		TwitterSNSAgent.OnUserLoggedIn 					+= OnUserLoggedIn;
		TwitterSNSAgent.OnUserFailedToLogIn 			+= OnUserFailedToLogIn;
		TwitterSNSAgent.OnUserLoggedOut 				+= OnUserLoggedOut;
		
		TwitterSNSAgent.OnScreenShotPosted 				+= OnScreenShotPosted;
		TwitterSNSAgent.OnFailedToPostScreenShot 		+= OnFailedToPostScreenShot;
		
		TwitterSNSAgent.OnMessagePosted					+= OnMessagePosted;
		TwitterSNSAgent.OnFailedToPostMessage			+= OnFailedToPostMessage;
		
		TwitterSNSAgent.OnUserInfoArrived				+= OnUserInfoArrived;
		TwitterSNSAgent.OnFailedToGetUserInfo			+= OnFailedToGetUserInfo;		
		
		TwitterSNSAgent.OnUserTimelineDataArrived		+= OnUserTimelineDataArrived;
		TwitterSNSAgent.OnFailedToGetUserTimelineData	+= OnFailedToGetUserTimelineData;
		
		TwitterSNSAgent.OnImagePosted					+= OnImagePosted;
		TwitterSNSAgent.OnFailedToPostImage				+= OnFailedToPostImage;
		
		TwitterSNSAgent.OnUserFollowed					+= OnUserFollowed;
		TwitterSNSAgent.OnFailedToFollowUser			+= OnFailedToFollowUser;
	}
	
	void OnDisable()
	{
		// Mirrors OnEnable one for one; any event added there must also be removed here.
		TwitterSNSAgent.OnUserLoggedIn 					-= OnUserLoggedIn;
		TwitterSNSAgent.OnUserFailedToLogIn 			-= OnUserFailedToLogIn;
		TwitterSNSAgent.OnUserLoggedOut 				-= OnUserLoggedOut;
		
		TwitterSNSAgent.OnScreenShotPosted 				-= OnScreenShotPosted;
		TwitterSNSAgent.OnFailedToPostScreenShot 		-= OnFailedToPostScreenShot;
		
		TwitterSNSAgent.OnMessagePosted					-= OnMessagePosted;
		TwitterSNSAgent.OnFailedToPostMessage			-= OnFailedToPostMessage;
		
		TwitterSNSAgent.OnUserInfoArrived				-= OnUserInfoArrived;
		TwitterSNSAgent.OnFailedToGetUserInfo			-= OnFailedToGetUserInfo;
		
		TwitterSNSAgent.OnUserTimelineDataArrived		-= OnUserTimelineDataArrived;
		TwitterSNSAgent.OnFailedToGetUserTimelineData	-= OnFailedToGetUserTimelineData;
		
		TwitterSNSAgent.OnImagePosted					-= OnImagePosted;
		TwitterSNSAgent.OnFailedToPostImage				-= OnFailedToPostImage;
		
		TwitterSNSAgent.OnUserFollowed					-= OnUserFollowed;
		TwitterSNSAgent.OnFailedToFollowUser			-= OnFailedToFollowUser;		
	}
	
	//Twitter Events
	//user login/logout
	private void OnUserLoggedIn()
	{
		// GetType() gives the runtime type, so the log prefix reads "TwitterSNSListener" unless a
		// subclass is used.
		if(debug) Debug.Log(GetType().ToString() + " - OnUserLoggedIn() Fired.");
	}
	
	private void OnUserFailedToLogIn(string err)
	{
    	if(debug) Debug.Log(GetType().ToString() + " - OnUserFailedToLogIn() Fired. Error: " + err);
	}
	
	private void OnUserLoggedOut()
	{
    	if(debug) Debug.Log(GetType().ToString() + " - OnUserLoggedOut() Fired.");		
	}
	
	//screen shot
	private void OnScreenShotPosted()
	{
		if(debug) Debug.Log(GetType().ToString() + " - OnScreenShotPosted() Fired.");
	}
	
	private void OnFailedToPostScreenShot(string err)
	{
		if(debug) Debug.Log(GetType().ToString() + " - OnFailedToPostScreenShot() Fired. Error: " + err);
	}
	
	//image
	private void OnImagePosted()
	{
		if(debug) Debug.Log(GetType().ToString() + " - OnImagePosted() Fired.");
	}
	
	private void OnFailedToPostImage(string err)
	{
		if(debug) Debug.Log(GetType().ToString() + " - OnFailedToPostImage() Fired. Error: " + err);
	}
	
	//message
	private void OnMessagePosted()
	{
		if(debug) Debug.Log(GetType().ToString() + " - OnMessagePosted() Fired.");
	}
	
	private void OnFailedToPostMessage(string err)
	{
		if(debug) Debug.Log(GetType().ToString() + " - OnFailedToPostMessage() Fired. Error: " + err);
	}
	
	//user timeline
	private void OnUserTimelineDataArrived(List<TwitterTimelineStatus> statuses)
	{
		if(debug)
		{
			Debug.Log(GetType().ToString() + " - OnUserTimelineDataArrived() Fired.");
			// A null list logs only the header line; an empty list does the same, since the loop
			// runs zero times. With two statuses, it logs StatusInfo[0] and then StatusInfo[1].
			if(statuses != null)
			{
				//loop through and print
				for(int i = 0; i < statuses.Count; i++)
					Debug.Log("StatusInfo[" + i + "]: id -> " + statuses[i].id + ", dateCreated -> " + statuses[i].dateCreated.ToString() + ", text -> " + statuses[i].text);
			}
		}
	}
	
	private void OnFailedToGetUserTimelineData(string err)
	{
		if(debug) Debug.Log(GetType().ToString() + " - OnFailedToGetUserTimelineData() Fired. Error: " + err);
	}		
	
	private void OnUserInfoArrived(TwitterUserInfo userInfo)
	{
		// Logs only the id and screenName fields of the arriving user info.
		if(debug) Debug.Log(GetType().ToString() + " - OnUserInfoArrived Fired. id -> " + userInfo.id + ", screenName -> " + userInfo.screenName);
	}
	
	private void OnFailedToGetUserInfo(string err)
	{
		if(debug) Debug.Log(GetType().ToString() + " - OnFailedToGetUserInfo() Fired. Error: " + err);
	}

	private void OnUserFollowed(string userScreenName)
	{
		if(debug) Debug.Log(GetType().ToString() + " - OnUserFollowed() Fired. userScreenName: " + userScreenName);
	}
	
	private void OnFailedToFollowUser(string userScreenName, string err)
	{
		// The failure carries the target screen name along with the error, so the log shows which
		// follow request failed.
		if(debug) Debug.Log(GetType().ToString() + " - OnFailedToFollowUser() Fired. userScreenName -> " + userScreenName + ", Error -> " + err);
	}
}
