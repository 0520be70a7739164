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
	/// Listeners exist only while this object is enabled. If it is inactive, "OpenDebt" cannot
	/// reach it to activate it.
	/// </summary>
	void OnEnable() {
		Messenger.AddListener<float>("OpenDebt", OnOpenDebt);
		Messenger.AddListener("CloseDebt", OnCloseDebt);
	}
	
	void OnDisable() {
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
