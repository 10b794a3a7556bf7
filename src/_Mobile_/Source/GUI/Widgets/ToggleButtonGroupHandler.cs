using UnityEngine;

/// <summary>
/// Keeps one button of a group toggled on (material buttons, savegame slots). It is the
/// ButtonHandler of the buttons below it: a pressed button of the group becomes the one
/// toggled on, and each notification goes on to the ButtonHandler above the group.
/// The buttons are the Buttons below it unless set.
/// </summary>
[AddComponentMenu("TordeRel/GUI/Widgets/ToggleButtonGroupHandler")]
public class ToggleButtonGroupHandler : ButtonHandler
{
	public Button[] buttons;

	void Awake()
	{
		if(buttons == null || buttons.Length == 0)
		{
			buttons = GetComponentsInChildren<Button>();
		}
	}

	public void SetSingleButtonToggledOn(int index)
	{
		for(int i = 0; i < buttons.Length; i++)
		{
			if(buttons[i] != null)
			{
				buttons[i].SetToggledOn(i == index);
			}
		}
	}

	public void SetSingleButtonToggledOn(string buttonName)
	{
		for(int i = 0; i < buttons.Length; i++)
		{
			if(buttons[i] != null && buttons[i].name == buttonName)
			{
				SetSingleButtonToggledOn(i);
				return;
			}
		}
		Debug.LogWarning(name + ":ToggleButtonGroupHandler: No button '" + buttonName + "' in the group");
	}

	public override void OnButtonPressed(Button button)
	{
		int index = System.Array.IndexOf(buttons, button);
		if(index >= 0)
		{
			SetSingleButtonToggledOn(index);
		}
		ButtonHandler parentHandler = Button.FindButtonHandler(transform);
		if(parentHandler != null)
		{
			parentHandler.OnButtonPressed(button);
		}
	}

	public override void OnButtonEntered(Button button)
	{
		ButtonHandler parentHandler = Button.FindButtonHandler(transform);
		if(parentHandler != null)
		{
			parentHandler.OnButtonEntered(button);
		}
	}

	public override void OnButtonExited(Button button)
	{
		ButtonHandler parentHandler = Button.FindButtonHandler(transform);
		if(parentHandler != null)
		{
			parentHandler.OnButtonExited(button);
		}
	}
}
