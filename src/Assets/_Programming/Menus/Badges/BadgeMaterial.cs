/*
 * Shows whether a material may be used for a level's material badge by swapping between two
 * sprites. The game object's name selects which of the four BadgeManager material flags is read.
 * The flag is read for the region and level held by the BadgeMenu two levels up. OnEnable repeats
 * the lookup, so a reused menu shows its current level.
 */
using UnityEngine;

public class BadgeMaterial : MonoBehaviour {
	
	BadgeMenu _badgeMenu;
	tk2dSprite _sprite;
	
	public string idActive;
	public string idDeactive;
	
	// Use this for initialization
	void Start () {
		_badgeMenu = transform.parent.parent.GetComponent<BadgeMenu>();
		_sprite = transform.GetComponent<tk2dSprite>();
		
		UpdateBadgeMaterials();
	}
	
	void OnEnable() {
		_badgeMenu = transform.parent.parent.GetComponent<BadgeMenu>();
		_sprite = transform.GetComponent<tk2dSprite>();
		
		UpdateBadgeMaterials();
	}
	
	public void UpdateBadgeMaterials() {
		bool active = false;
		
		// Any name other than Wood, Steel, Concrete or Cable leaves active false and shows the
		// inactive sprite.
		if(name == "Wood") {
			if(SingletonMonoBehaviour<BadgeManager>.Instance.GetMaterialBadgeCanUseWood(_badgeMenu.region, _badgeMenu.level)) {
				active = true;
			}
		}
		else if(name == "Steel") {
			if(SingletonMonoBehaviour<BadgeManager>.Instance.GetMaterialBadgeCanUseSteel(_badgeMenu.region, _badgeMenu.level)) {
				active = true;
			}
		}
		else if(name == "Concrete") {
			if(SingletonMonoBehaviour<BadgeManager>.Instance.GetMaterialBadgeCanUseConcrete(_badgeMenu.region, _badgeMenu.level)) {
				active = true;
			}
		}
		else if(name == "Cable") {
			if(SingletonMonoBehaviour<BadgeManager>.Instance.GetMaterialBadgeCanUseCable(_badgeMenu.region, _badgeMenu.level)) {
				active = true;
			}
		}
		
		// set the sprite
		if(active) {
			tk2dExtensions.SetSpriteIdByName(_sprite, idActive);
		}
		else {
			tk2dExtensions.SetSpriteIdByName(_sprite, idDeactive);
		}
	}
	
}
