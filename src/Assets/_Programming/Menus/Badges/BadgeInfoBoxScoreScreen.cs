/*
 * Shows one badge's info box on the score screen while its icon is held down. Start picks the
 * sibling info box that matches the badge type. On each entry into the Score state, that box's
 * BadgeMenu is pointed at the current region and level, and the box is hidden once. Clicking the
 * icon shows the box and releasing hides it again.
 */
using UnityEngine;

public class BadgeInfoBoxScoreScreen : MonoBehaviour {
	
	public BadgeManager.Badge badgeType;
	Transform badgeInfoBox;
	
	bool _isSetInactive = false;
	
	void Start() {
		if(badgeType == BadgeManager.Badge.CARPROOF) {
			badgeInfoBox = transform.parent.FindChild("BadgeInfoBoxCar");
		}
		else if(badgeType == BadgeManager.Badge.TRUCKPROOF) {
			badgeInfoBox = transform.parent.FindChild("BadgeInfoBoxTruck");
		}
		else if(badgeType == BadgeManager.Badge.MONEYSAVER) {
			badgeInfoBox = transform.parent.FindChild("BadgeInfoBoxMoney");
		}
		else if(badgeType == BadgeManager.Badge.SAFETY) {
			badgeInfoBox = transform.parent.FindChild("BadgeInfoBoxSafety");
		}
		else if(badgeType == BadgeManager.Badge.MATERIAL) {
			badgeInfoBox = transform.parent.FindChild("BadgeInfoBoxMaterial");
		}
		
		UpdateBadgeMenu();
	}
	
	void Update() {
		// The flag makes the refresh run once per entry into Score; leaving the state clears it,
		// so the next score screen repeats it.
		if(SingletonMonoBehaviour<Ingame>.Instance.currentState == Ingame.State.Score) {
			if(!_isSetInactive) {
				UpdateBadgeMenu();
				badgeInfoBox.gameObject.SetActive(false);
				_isSetInactive = true;
			}
		}
		else {
			_isSetInactive = false;	
		}
	}
	
	private void UpdateBadgeMenu() {
		BadgeMenu badgeMenu = badgeInfoBox.GetComponent<BadgeMenu>();
		badgeMenu.region = SingletonMonoBehaviour<RegionLoader>.Instance.currentRegion;
		badgeMenu.level = SingletonMonoBehaviour<LevelLoader>.Instance.currentLevel;
	}
	
	private void OnClickableObjectClicked(Vector2 fingerPosition) {
		badgeInfoBox.gameObject.SetActive(true);
	}
	
	private void OnClickableObjectUp() {
		badgeInfoBox.gameObject.SetActive(false);
	}
}
