using UnityEngine;

/// <summary>
/// The region map: a level button ("Level{n}Button") chooses an open level and shows its info from the
/// level info table; Play loads it (with its autosave, the bridge left in it), Load opens the saved bridges
/// of it, Back returns to the overview.
/// Back from a level of this region, that level is chosen (the next one after it was accomplished),
/// else the last open level.
/// A level is open when it is the region's first, when the one before it is accomplished, or when the
/// cheats unlock all levels.
/// </summary>
[AddComponentMenu("TordeRel/Bridge/GUI/Screens/Region/RegionMapButtonHandler")]
public class RegionMapButtonHandler : ButtonHandler
{
	public int level;

	public tk2dTextMesh levelNameLabel;
	public tk2dTextMesh levelLengthLabel;
	public tk2dTextMesh levelMaterialLabel;
	public GameObject woodIcon;
	public GameObject steelIcon;
	public GameObject concreteIcon;
	public GameObject cableIcon;

	private int _region;

	private void Start()
	{
		RegionLoader regionLoader = SingletonMonoBehaviour<RegionLoader>.Instance;
		_region = regionLoader.currentRegion;
		level = SingletonMonoBehaviour<LevelLoader>.Instance.currentLevel;
		if (regionLoader.IsCurrentRegionSameAsPreviousRegion() && level >= 0 && IsLevelOpen(level))
		{
			// back from a level of this region: that level, or the next one once it is accomplished
			if (regionLoader.hasAccomplishedPreviousLevel && level + 1 < LevelLoader.LEVEL_COUNT && IsLevelOpen(level + 1))
			{
				++level;
			}
		}
		else
		{
			level = 0;
			for (int l = 1; l < LevelLoader.LEVEL_COUNT; ++l)
			{
				if (IsLevelOpen(l))
				{
					level = l;
				}
			}
		}
		regionLoader.hasAccomplishedPreviousLevel = false;
		UpdateLevelButtons();
		_ShowLevelInfo();
	}

	public bool IsLevelOpen(int l)
	{
		if (SingletonMonoBehaviour<TordeRel.Cheat>.DoesInstanceExist() && SingletonMonoBehaviour<TordeRel.Cheat>.Instance.unlockAllLevels)
		{
			return true;
		}
		if (l == 0)
		{
			return true;
		}
		return SingletonMonoBehaviour<PlayerProfile>.Instance.IsAccomplished(_region, l - 1, true);
	}

	public void UpdateLevelButtons()
	{
		for (int l = 0; l < LevelLoader.LEVEL_COUNT; ++l)
		{
			Transform levelButton = transform.Find(_GetLevelButtonName(l));
			if (levelButton != null)
			{
				levelButton.GetComponent<Button>().isEnabled = IsLevelOpen(l);
			}
		}
	}

	private static string _GetLevelButtonName(int l)
	{
		return LevelLoader.LEVEL_PREFIX + l + "Button";
	}

	private void _ShowLevelInfo()
	{
		LevelLoader levelLoader = SingletonMonoBehaviour<LevelLoader>.Instance;
		_SetLabel(levelNameLabel, levelLoader.GetLocalizedLevelName(level));
		_SetLabel(levelLengthLabel, levelLoader.GetLocalizedLevelInfoLength(_region, level));
		_SetLabel(levelMaterialLabel, levelLoader.GetLocalizedLevelInfoMaterial(_region, level));
		_SetIcon(woodIcon, levelLoader.IsWoodAvailable(_region, level));
		_SetIcon(steelIcon, levelLoader.IsSteelAvailable(_region, level));
		_SetIcon(concreteIcon, levelLoader.IsConcreteAvailable(_region, level));
		_SetIcon(cableIcon, levelLoader.IsCableAvailable(_region, level));
	}

	private static void _SetLabel(tk2dTextMesh label, string text)
	{
		if (label != null)
		{
			label.text = text;
			label.Commit();
		}
	}

	private static void _SetIcon(GameObject icon, bool isAvailable)
	{
		if (icon != null)
		{
			icon.SetActive(isAvailable);
		}
	}

	public override void OnButtonPressed(Button button)
	{
		switch (button.name)
		{
		case "PlayButton":
			if (SingletonMonoBehaviour<SavegameController>.Instance.HasAutosave(_region, level))
			{
				// the bridge left in the level comes back with it
				SingletonMonoBehaviour<SavegameController>.Instance.LoadAutosaveWithScene(_region, level);
			}
			else
			{
				SingletonMonoBehaviour<LevelLoader>.Instance.LoadLevel(_region, level);
			}
			break;
		case "LoadButton":
			transform.parent.GetComponent<RegionGUI>().SetLoadState();
			break;
		case "BackButton":
			SingletonMonoBehaviour<ScreenController>.Instance.LoadSceneWithLoadingScene("MenuLoadingScreen", "Overview");
			break;
		default:
			for (int l = 0; l < LevelLoader.LEVEL_COUNT; ++l)
			{
				if (button.name == _GetLevelButtonName(l))
				{
					if (IsLevelOpen(l))
					{
						level = l;
						_ShowLevelInfo();
					}
					return;
				}
			}
			Debug.LogError(name + ":ButtonHandler: Unhandled button press '" + button.name + "'");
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
