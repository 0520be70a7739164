/*
 * On click, broadcasts the parameterless "SlowMotion" message through Messenger.
 */
using UnityEngine;

public class ButtonSlowMo : MonoBehaviour {
	void OnClick() {
		Messenger.Broadcast("SlowMotion");
	}
}
