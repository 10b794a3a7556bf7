/*
 * Fills a text mesh with one badge limit for the parent BadgeMenu's region and level, refreshing
 * in Start and OnEnable. The description enum chooses which BadgeManager getter is read and how
 * the value is formatted. Commit is called at the end in every case.
 */
using UnityEngine;

public class BadgeText : MonoBehaviour {

	public enum BadgeDescriptions {
		CARPROOF,
		TRUCKPROOF,
		MONEYMAXMONEY,
		SAFETYMAXMONEY,
		SAFETYMAXFORCE,
		MATERIALMAXMONEY,
		MATERIALMAXELEMENTS
	}
	
	public BadgeDescriptions badgeToDescribe;
	
	tk2dTextMesh _text;
	

	BadgeMenu badgeMenu;
	// Use this for initialization
	void Start () {
		badgeMenu = transform.parent.GetComponent<BadgeMenu>();
		_text = this.GetComponent<tk2dTextMesh>();
	
		UpdateBadgeText();
	}
	
	void OnEnable() {
		badgeMenu = transform.parent.GetComponent<BadgeMenu>();
		_text = this.GetComponent<tk2dTextMesh>();
	
		UpdateBadgeText();
	}
	
	public void UpdateBadgeText() {
		// The car and truck descriptions change no text, so the mesh keeps its authored content.
		if(badgeToDescribe == BadgeDescriptions.CARPROOF) {
			
		}
		else if(badgeToDescribe == BadgeDescriptions.TRUCKPROOF) {
			
		}
		else if(badgeToDescribe == BadgeDescriptions.MONEYMAXMONEY) {
			_text.text = Localizer.Text("LC_Max") + " " + SingletonMonoBehaviour<BadgeManager>.Instance.GetMoneyBadgeMaxMoney(badgeMenu.region, badgeMenu.level);
		}
		else if(badgeToDescribe == BadgeDescriptions.SAFETYMAXFORCE) {
			// The force limit is a fraction shown as a rounded percent: 0.756 becomes 75.6 + 0.5 =
			// 76.1, which the cast turns into 76.
			int force = (int)(SingletonMonoBehaviour<BadgeManager>.Instance.GetSafetyBadgeMaxForce(badgeMenu.region, badgeMenu.level) * 100 + 0.5f);
			_text.text = Localizer.Text("LC_Max") + " " + force + "%";
		}
		else if(badgeToDescribe == BadgeDescriptions.SAFETYMAXMONEY) {
			_text.text = Localizer.Text("LC_Max") + " " + SingletonMonoBehaviour<BadgeManager>.Instance.GetSafetyBadgeMaxMoney(badgeMenu.region, badgeMenu.level);
		}
		else if(badgeToDescribe == BadgeDescriptions.MATERIALMAXMONEY) {
			int maxMoney = SingletonMonoBehaviour<BadgeManager>.Instance.GetMaterialBadgeMaxMoney(badgeMenu.region, badgeMenu.level);
			// A limit of 0 or less clears the text instead of printing "Max 0".
			if(maxMoney > 0) {
				_text.text = Localizer.Text("LC_Max") + " " + maxMoney;
			}
			else {
				_text.text = string.Empty;
			}
		}
		else if(badgeToDescribe == BadgeDescriptions.MATERIALMAXELEMENTS) {
			int maxElements = SingletonMonoBehaviour<BadgeManager>.Instance.GetMaterialBadgeMaxElements(badgeMenu.region, badgeMenu.level);
			if(maxElements > 0) {
				_text.text = Localizer.Text("LC_Max") + " " + maxElements;
			}
			else {
				_text.text = string.Empty;
			}
		}
		
		_text.Commit();
	}
}
