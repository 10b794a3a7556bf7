using UnityEngine;

[AddComponentMenu("TordeRel/Bridge/GUI/RestartConfirmationButtonHandler")]
public class RestartConfirmationButtonHandler : ButtonHandler
{
	public override void OnButtonPressed(Button button)
	{
		switch (button.name)
		{
		case "YesButton":
			SingletonMonoBehaviour<PlayerProfile>.Instance.Reset(true);
			SingletonMonoBehaviour<ScreenController>.Instance.LoadSceneWithLoadingScene("MenuLoadingScreen", "StartMenu");
			break;
		case "NoButton":
			SingletonMonoBehaviour<ScreenController>.Instance.LoadSceneWithLoadingScene("MenuLoadingScreen", "StartMenu");
			break;
		default:
			Debug.LogError(base.name + ":ButtonHandler: Unhandled button press '" + button.name + "'");
			break;
		}
	}

	public override void OnButtonEntered(Button button)
	{
	}

	public override void OnButtonExited(Button button)
	{
	}
}
