using UnityEngine;

public class ButtonGainPowerUp : MonoBehaviour {
	/// <summary>
	/// Sends two zero arguments to GeneratePowerUp listeners. The button itself keeps no state.
	/// </summary>
	void OnClick () {
		Debug.LogWarning("Power Up!");
		// Get Random Power UP
		Messenger.Broadcast("GeneratePowerUp", 0f, 0f);
	}
}
