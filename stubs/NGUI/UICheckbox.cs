// Replacement for NGUI's checkbox: Set checks or clears it and tells the receiver (functionName
// with the new state). Checkboxes under the same radio root uncheck each other.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;
	public Transform radioButtonRoot;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	public void Set(bool state)
	{
		if (state && radioButtonRoot != null)
		{
			foreach (Transform child in radioButtonRoot)
			{
				UICheckbox other = child.GetComponent<UICheckbox>();
				if (other != null && other != this && other.isChecked) other.Set(false);
			}
		}
		if (isChecked == state) return;
		isChecked = state;
		if (eventReceiver != null) Engine.Send(eventReceiver, functionName, state);
	}

	void OnClick() { Set(radioButtonRoot != null || !isChecked); }
}
