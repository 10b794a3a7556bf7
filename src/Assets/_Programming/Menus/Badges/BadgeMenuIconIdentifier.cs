/*
 * Picks the badge icon sprite once in Start, based on whether the badge is accomplished for the
 * parent menu's region and level.
 */
using UnityEngine;

public class BadgeMenuIconIdentifier : BadgeIconIdentifier {

	void Start () {
		BadgeMenu badgeMenu = transform.parent.parent.GetComponent<BadgeMenu>();
		
		if(SingletonMonoBehaviour<BadgeManager>.Instance.IsBadgeAccomplished(badgeMenu.region, badgeMenu.level, badge)) {
			tk2dExtensions.SetSpriteIdByName(this.transform.GetComponent<tk2dSprite>(), activeSpriteID);
		}
		else {
			tk2dExtensions.SetSpriteIdByName(this.transform.GetComponent<tk2dSprite>(), deactiveSpriteID);
		}
	}
}
