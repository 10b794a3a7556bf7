/*
 * Holds the region and level that a badge info panel describes, and can close the panel on touch.
 * Child scripts read region and level, which BadgeInfoBoxScoreScreen sets. With
 * registerFingerEvents on, the panel subscribes to global finger events while enabled and
 * unsubscribes when disabled.
 */
using UnityEngine;

public class BadgeMenu : MonoBehaviour {
	
	public bool registerFingerEvents = false;
	
	[HideInInspector]public int region;
	[HideInInspector]public int level;
	
	//----------------------
	// FingerGesture support
	//----------------------
	
	bool _isClicked = false;
	//----
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable() {
		if(registerFingerEvents) {
			OldFingerGestures.FingerGestures.OnFingerDown += OnFingerDown;
			OldFingerGestures.FingerGestures.OnFingerUp += OnFingerUp;
		}
	}
	
	void OnDisable() {
		if(registerFingerEvents) {
			OldFingerGestures.FingerGestures.OnFingerDown -= OnFingerDown;
			OldFingerGestures.FingerGestures.OnFingerUp -= OnFingerUp;
		}
	}
	
	//---------------------
	// FingerGesture support
	//---------------------
	void OnFingerUp(int fingerIndex, Vector2 fingerPosition, float timeHeldDown) {
		// Any finger going down and then up destroys this panel; positions are not checked.
		if(_isClicked) {
			_isClicked = false;
			Destroy(this.gameObject);
		}
	}

	public void OnFingerDown(int fingerIndex, Vector2 fingerPosition) {
		if(!_isClicked) {
			_isClicked = true;
		}
	}
  
	//---------------------
	// Old clickable support
	//---------------------
	void OnClickableObjectClicked (Vector2 fingerPosition) {
	}
	void OnClickableObjectUp () {
	}
	
}
