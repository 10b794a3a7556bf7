using UnityEngine;

/// <summary>
/// The overview: a region button ("Region{n}Button") loads the region when the profile has opened it
/// (or the cheats unlock all regions); Back returns to the start menu. The overview tutorial shows
/// until the player has chosen a region once. Back from the game's last level (or with every level done by
/// trucks) the finished-game message shows, else a new rank or all badges once; its OK button closes it.
/// </summary>
[AddComponentMenu("TordeRel/Bridge/GUI/Screens/Overview/OverviewButtonHandler")]
public class OverviewButtonHandler : AccomplishedMessageBoxButtonHandler
{
	public Transform overviewTutorial;

	private void Start()
	{
		for (int region = 0; region < RegionLoader.REGION_COUNT; ++region)
		{
			Transform regionButton = transform.Find(RegionLoader.GetRegionIdentifier(region) + "Button");
			if (regionButton != null)
			{
				regionButton.GetComponent<Button>().isEnabled = IsRegionOpen(region);
			}
		}

		if (overviewTutorial != null)
		{
			overviewTutorial.SetEnabledBranchAll(!SingletonMonoBehaviour<PlayerProfile>.Instance.IsOverviewTutorialPassed());
		}

		bool isGameCompletedWithTrucks = SingletonMonoBehaviour<PlayerProfile>.Instance.IsGameCompletedWithTrucksAndReset();
		bool isLastLevelFinished = SingletonMonoBehaviour<PlayerProfile>.Instance.IsLastLevelFinishedAndReset();
		if (isGameCompletedWithTrucks)
		{
			_ShowMessageBox(MessageBoxType.FinishedGameWithTrucks, finishedMessageBoxPrefab.transform, "LC_Info_Game_Finished_Trucks");
		}
		else if (isLastLevelFinished)
		{
			_ShowMessageBox(MessageBoxType.FinishedGameWithCars, finishedMessageBoxPrefab.transform, "LC_Info_Game_Finished_Cars");
		}
		else
		{
			_CheckForBadgesAccomplishedMessage();
		}
	}

	public bool IsRegionOpen(int region)
	{
		if (SingletonMonoBehaviour<TordeRel.Cheat>.DoesInstanceExist() && SingletonMonoBehaviour<TordeRel.Cheat>.Instance.unlockAllRegions)
		{
			return true;
		}
		return SingletonMonoBehaviour<PlayerProfile>.Instance.IsActiveRegion(region);
	}

	public override void OnButtonPressed(Button button)
	{
		if (button.name == "OKButton")
		{
			_HideMessageBox();
			return;
		}

		if (button.name == "BackButton")
		{
			SingletonMonoBehaviour<ScreenController>.Instance.LoadSceneWithLoadingScene("MenuLoadingScreen", "StartMenu");
			return;
		}

		for (int region = 0; region < RegionLoader.REGION_COUNT; ++region)
		{
			if (button.name == RegionLoader.GetRegionIdentifier(region) + "Button")
			{
				if (IsRegionOpen(region))
				{
					SingletonMonoBehaviour<PlayerProfile>.Instance.NotifyOverviewTutorialPassed();
					SingletonMonoBehaviour<RegionLoader>.Instance.LoadRegion(region);
				}
				return;
			}
		}

		Debug.LogError(name + ":ButtonHandler: Unhandled button press '" + button.name + "'");
	}

	public override void OnButtonEntered(Button button)
	{
	}

	public override void OnButtonExited(Button button)
	{
	}
}
