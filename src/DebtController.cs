using UnityEngine.SocialPlatforms;
using UnityEngine;

/// <summary>
/// Shows the running debt total as a dollar amount.
/// </summary>
public class DebtController : MonoBehaviour {
	
	public GameObject debtLabel;
	
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Listeners live from Awake to OnDestroy, so "OpenDebt" still reaches this object while
	/// "CloseDebt" keeps it hidden.
	/// </summary>
	void Awake() {
		Messenger.AddListener<float>("OpenDebt", OnOpenDebt);
		Messenger.AddListener("CloseDebt", OnCloseDebt);
	}
	
	void OnDestroy() {
		Messenger.RemoveListener<float>("OpenDebt", OnOpenDebt);
		Messenger.RemoveListener("CloseDebt", OnCloseDebt);
	}
	
	void OnOpenDebt(float debtAmt) {
		this.gameObject.SetActive(true);
		// The float is appended after "$", so a debt of 1.99 shows as "$1.99".
		debtLabel.GetComponent<tk2dTextMesh>().text = "$" + debtAmt;
		debtLabel.GetComponent<tk2dTextMesh>().Commit();
	}
	
	void OnCloseDebt() {
		this.gameObject.SetActive(false);
	}
	
}
