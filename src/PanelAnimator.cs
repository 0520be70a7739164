/*
 * Slides a sprite panel from an offset start back to its placed position while fading it in, and
 * destroys it when "DestroyPanels" is broadcast; the listener is added on enable and removed on
 * disable or destroy.
 */
using UnityEngine;

public class PanelAnimator : MonoBehaviour {
	
	public Vector3 originPos;
	public float offsetX;
	public float offsetY;
	public float moveSpeed;
	public float fadeInSpeed;

	// Use this for initialization
	void Start () {
		// Saved before the offset is applied, so the panel returns to its scene position.
		originPos = transform.position;

		transform.position  = new Vector3(transform.position.x + offsetX, transform.position.y + offsetY, transform.position.z);

		gameObject.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0f);
	}
	
	void OnEnable()
	{
		Messenger.AddListener("DestroyPanels", OnDestroyPanels);
	}
	
	void OnDisable()
	{
		Messenger.RemoveListener("DestroyPanels", OnDestroyPanels);
	}

	void FixedUpdate () {
		transform.position = Vector3.MoveTowards (transform.position,originPos, Time.deltaTime*moveSpeed);

		// Each step closes a fraction of the remaining gap, so alpha eases toward 1.
		gameObject.GetComponent<tk2dSprite> ().color = Color.Lerp (gameObject.GetComponent<tk2dSprite> ().color,new Color (1f, 1f, 1f, 1f), Time.deltaTime*fadeInSpeed);
	}

	private void OnDestroyPanels(){
		if(gameObject != null){
			Destroy(gameObject);
		}
	}
	
	void OnDestroy() {
		// Removal is attempted only while the table still has an entry for this event.
		if(Messenger.eventTable.ContainsKey("DestroyPanels"))
		{
			Messenger.RemoveListener("DestroyPanels", OnDestroyPanels);
		}
	}
}
