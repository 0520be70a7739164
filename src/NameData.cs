/*
 * Loads the localized weapon, upgrade and premium names and descriptions once, in Awake, into
 * public arrays that other components can index. Each loader builds its lookup keys by appending
 * the row and column numbers to a fixed prefix and asks Localization.instance for the text. The
 * premium loaders must run in the order shown, because the description loop takes its bound from
 * premiumName.
 */
using UnityEngine;
public class NameData : MonoBehaviour {
	public string[,] weaponName;
	public string[,] weaponDesc;
	public string[,] upgradeName;
	public string[,] upgradeDesc;
	public string[] premiumName;
	public string[] premiumDesc;
	void Awake(){
		InputWeaponName ();
		InputWeaponDesc ();
		InputUpgradeName ();
		InputUpgradeDesc ();
		InputPremiumName ();
		InputPremiumDesc ();
	}
	void InputWeaponName(){
		weaponName = new string[4,5];
		for (int o = 0; o < 4; o++) {
			for (int i = 0; i < 5; i++) {
				// Both ints are appended as decimal text, so o=2, i=3 looks up "weaponName23".
				weaponName[o,i] = Localization.instance.Get("weaponName"+o+i);
			}
		}
	}
	void InputWeaponDesc(){
		weaponDesc = new string[4,5];
		for (int o = 0; o < 4; o++) {
			for (int i = 0; i < 5; i++) {
				// Turns each two-character backslash-n sequence stored in the localized text into
				// a real line break.
				weaponDesc[o,i] = Localization.instance.Get("weaponDesc"+o+i).Replace("\\n","\n");
			}
		}
	}
	void InputUpgradeName(){
		upgradeName = new string[12,4];
		for (int o = 0; o < 12; o++) {
			for (int i = 0; i < 4; i++) {
				// With o up to 11 the key can have three digits, e.g. o=11, i=3 gives
				// "upgradeName113".
				upgradeName[o,i] = Localization.instance.Get("upgradeName"+o+i);
			}
		}
	}
	void InputUpgradeDesc(){
		upgradeDesc = new string[12,4];
		for (int o = 0; o < 12; o++) {
			for (int i = 0; i < 4; i++) {
				upgradeDesc[o,i] = Localization.instance.Get("upgradeDesc"+o+i).Replace("\\n","\n");
			}
		}
	}
	void InputPremiumName(){
		premiumName = new string[4];
		for (int o = 0; o < premiumName.Length; o++) {
			// Keys are 1-based, so slot 0 reads "premName1" and slot 3 reads "premName4".
			premiumName[o] = Localization.instance.Get("premName"+(o+1));
		}
	}
	void InputPremiumDesc(){
		premiumDesc = new string[4];
		// The bound comes from premiumName, so premiumName must already be allocated when this
		// runs.
		for (int o = 0; o < premiumName.Length; o++) {
			premiumDesc[o] = Localization.instance.Get("premConfirm"+(o+1)).Replace("\\n","\n");
		}
	}
}
