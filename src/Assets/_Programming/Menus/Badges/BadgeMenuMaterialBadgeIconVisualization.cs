/*
 * Hides a material badge limit icon when BadgeManager gives the level no money or element limit.
 * The check runs in Start and OnEnable against the BadgeMenu on the direct parent, and it only
 * ever switches the renderer off.
 */
using UnityEngine;

public class BadgeMenuMaterialBadgeIconVisualization : MonoBehaviour {
	
	public enum MaterialProperties {
		MONEY,
		ELEMENTS
	}
	
	public MaterialProperties materialProperty;
	
	// Use this for initialization
	void Start () {
		UpdateBadgeMaterialIcon();
	}
	
	void OnEnable() {
		UpdateBadgeMaterialIcon();
	}
	
	void UpdateBadgeMaterialIcon() {
		BadgeMenu badgeMenu = transform.parent.GetComponent<BadgeMenu>();
		
		if(materialProperty == MaterialProperties.MONEY) {
			if(SingletonMonoBehaviour<BadgeManager>.Instance.GetMaterialBadgeMaxMoney(badgeMenu.region, badgeMenu.level) <= 0) {
				renderer.enabled = false;
			}
		}
		else if(materialProperty == MaterialProperties.ELEMENTS) {
			if(SingletonMonoBehaviour<BadgeManager>.Instance.GetMaterialBadgeMaxElements(badgeMenu.region, badgeMenu.level) <= 0) {
				renderer.enabled = false;
			}
		}
	}
	
}
