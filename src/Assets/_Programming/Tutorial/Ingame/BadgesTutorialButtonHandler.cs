/*
 * When the Ok button is pressed, starts the badge push tutorial and removes this dialog; other
 * buttons do nothing.
 */
using UnityEngine;

public class BadgesTutorialButtonHandler : ButtonHandler {
	
	public override void OnButtonPressed (Button button) {
		switch (button.name)
		{
		case "Ok":
			SingletonMonoBehaviour<Ingame>.Instance.InitializePushBadgeTutorial();
			Destroy(this.gameObject);
			break;
		default: break;
		}
	}
	
	
	
	public override void OnButtonEntered (Button button) {}	
	
	public override void OnButtonExited (Button button){}
}
