using UnityEngine;

namespace BridgeConstructorStart
{
	public static partial class Scenes
	{
		static TabDelimitedTableReader _levelInfo;

		/// <summary>The level info table's row of a level: length, then wood, steel, concrete and cable (a material is there when its column is not empty).</summary>
		static string[] LevelInfo(int region, int level)
		{
			if (_levelInfo == null)
				_levelInfo = new TabDelimitedTableReader(Data("LevelInfo.txt").text);
			return _levelInfo.GetRow(region * LevelLoader.LEVEL_COUNT + level);
		}

		static float LevelLength(int region, int level)
		{
			return float.Parse(LevelInfo(region, level)[0], System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>A level's LevelController settings, as its scene holds them: budget and badge limits grow with the gap, the materials follow the level info table.</summary>
		static LevelController LevelSettings(GameObject parent, int region, int level)
		{
			LevelController lc = Add<LevelController>(parent, "LevelController");
			string[] info = LevelInfo(region, level);
			int budget = Mathf.RoundToInt(LevelLength(region, level) * 250);
			lc.MoneyTotalAvailable = budget;
			lc.maxMoneyForSavetyBadge = budget;
			lc.maxMoneyForMaterialBadge = budget * 3 / 4;
			lc.maxElementsForMaterialBadge = 30;
			lc.isWoodAvailable = info[1].Length > 0;
			lc.isSteelAvailable = info[2].Length > 0;
			lc.isConcreteAvailable = info[3].Length > 0;
			lc.isCableAvailable = info[4].Length > 0;
			return lc;
		}

		static void BuildOverview()
		{
			GameObject overview = Make("Overview", Gui("GUI"));
			OverviewButtonHandler handler = Add<OverviewButtonHandler>(overview);
			for (int r = 0; r < RegionLoader.REGION_COUNT; r++)
			{
				float x = -300 + 200 * r, y = 60 - 40 * r;
				Button(RegionLoader.GetRegionIdentifier(r) + "Button", overview, x, y, 180, 100, "LC_Overview_Region" + r);
				Add<RegionBadgeCountImage>(Sprite("Region" + r + "BadgeImage", overview, x, y - 70)).region = r;
				Add<RegionBadgeCount>(Label("Region" + r + "BadgeCount", overview, x, y - 100, string.Empty).gameObject);
			}
			Add<TotalBadgeCount>(Label("TotalBadgeCount", overview, 0, -260, string.Empty).gameObject);
			handler.overviewTutorial = Label("OverviewTutorial", overview, 0, 260, "LC_Overview_Tutorial").transform;
			GameObject prefabs = Prefabs();
			handler.messageBoxPrefab = MessageBoxPrefab(prefabs, "MessageBox", string.Empty, true);
			handler.finishedMessageBoxPrefab = MessageBoxPrefab(prefabs, "FinishedMessageBox", string.Empty, true);
			Button("BackButton", overview, -400, -320, text: "LC_Back");
		}

		/// <summary>Region{n}: the map of its levels and the dialog that loads a saved bridge of the chosen level.</summary>
		static void BuildRegion(int region)
		{
			GameObject gui = Gui("RegionGUI");
			RegionGUI regionGui = Add<RegionGUI>(gui);
			GameObject map = Make("Map", gui);
			RegionMapButtonHandler handler = Add<RegionMapButtonHandler>(map);
			Label("RegionName", map, 0, 330, "LC_Overview_Region" + region);
			for (int l = 0; l < LevelLoader.LEVEL_COUNT; l++)
				Button(LevelLoader.LEVEL_PREFIX + l + "Button", map, -420 + 120 * l, 180, 100, 60, "LC_Region_Name_Level" + l);
			handler.levelNameLabel = Label("LevelName", map, 0, 60, string.Empty);
			handler.levelLengthLabel = Label("LevelLength", map, 0, 20, string.Empty);
			handler.levelMaterialLabel = Label("LevelMaterials", map, -200, -20, string.Empty);
			handler.woodIcon = Sprite("WoodIcon", map, -60, -20);
			handler.steelIcon = Sprite("SteelIcon", map, 0, -20);
			handler.concreteIcon = Sprite("ConcreteIcon", map, 60, -20);
			handler.cableIcon = Sprite("CableIcon", map, 120, -20);
			Button("PlayButton", map, 300, -200, text: "LC_Region_Play");
			Button("LoadButton", map, 0, -200, text: "LC_Region_Load");
			Button("BackButton", map, -400, -320, text: "LC_Back");
			regionGui.loadBridge = LoadBridgeDialog(gui);
		}

		/// <summary>The load dialog (region screen and level): five slot buttons in a toggle group, the screenshot pane, Load and Back.</summary>
		static LoadBridgeButtonHandler LoadBridgeDialog(GameObject parent)
		{
			GameObject dialog = Make("LoadBridge", parent);
			LoadBridgeButtonHandler handler = Add<LoadBridgeButtonHandler>(dialog);
			SlotDialog(handler, dialog);
			handler.loadButton = Button("LoadButton", dialog, 300, -200, text: "LC_Load").transform;
			Button("BackButton", dialog, -300, -200, text: "LC_Back");
			return handler;
		}

		static void SlotDialog(SavegameButtonHandler handler, GameObject dialog)
		{
			GameObject pane = Make("ScreenshotPane", dialog, 150, 60);
			Add<MeshRenderer>(pane).material = new Material(Shader.Find("Diffuse"));
			handler.screenshotPane = pane.transform;
			GameObject slots = Make("Slots", dialog);
			Add<ToggleButtonGroupHandler>(slots);
			handler.slotButtonGroup = slots.transform;
			for (int i = 0; i < SavegameController.SAVEGAME_COUNT; i++)
				Button("Savegame" + i + "Button", slots, -300, 160 - 70 * i, 160, 60, "LC_Slot" + i).isToggleButton = true;
		}
	}
}
