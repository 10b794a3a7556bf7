using System.Reflection;
using UnityEngine;

namespace BridgeConstructorStart
{
	public static partial class Scenes
	{
		/// <summary>
		/// Region{r}Level{l}: a gap of the table's length between two cliffs (plane x from -length/2 to length/2), grounded
		/// anchor joints on both edges, the start and goal of the vehicles, the construction plane (scaled 10: one world
		/// unit a grid step), the cameras, the GameController and the prefabs it
		/// instantiates, among them the whole in-game GUI.
		/// </summary>
		static void BuildLevel(int region, int level)
		{
			float half = LevelLength(region, level) / 2;
			int gui = LayerMask.NameToLayer("GUI");

			GameObject cameraObject = Root("Main Camera", "MainCamera");
			Camera main = Add<Camera>(cameraObject);
			main.fieldOfView = 40;
			main.cullingMask = ~(1 << gui);
			cameraObject.transform.position = new Vector3(0, 2, 25);
			cameraObject.transform.rotation = Quaternion.Euler(0, 180, 0);
			Add<Camera>(Root("Sky Camera", "SkyCamera")).depth = -1;

			LevelSettings(Root("Level"), region, level);
			Add<LevelInterstitial>(Root("LevelInterstitial"));

			GameObject plane = Root("ConstructionPlane");
			plane.transform.localScale = new Vector3(10, 10, 1);
			Add<ConstructionPlane>(plane);
			Add<BoxCollider>(plane).size = new Vector3(10, 10, 0.01f);
			Add<MeshRenderer>(plane);
			Sprite("CursorOnPlane", Root("Cursor"));

			GameObject terrain = Root("Terrain");
			foreach (float side in new[] { -1f, 1f })
			{
				GameObject cliff = Make(side < 0 ? "CliffLeft" : "CliffRight", terrain, -side * (half + 15), -15);
				cliff.tag = "DisallowBuilding";
				Add<BoxCollider>(cliff).size = new Vector3(30, 30, 10);
				Add<MeshRenderer>(cliff);
			}
			GameObject water = Root("Water", "Water");
			Make("Tile", water, 0, -6);

			GameObject anchors = Root("Anchors");
			foreach (float side in new[] { -1f, 1f })
			{
				foreach (float y in new[] { 0f, -2f })
					Joint(anchors, side * half, y).Grounded = true;
			}
			if (LevelInfo(region, level)[3].Length > 0)
			{
				BridgeJoint foundation = Joint(anchors, 0, -6);	// a concrete pillar rises from it, on the water line
				foundation.Grounded = foundation.ConcreteBase = true;
			}
			Add<MeshRenderer>(Root("Vehicle Start Position")).transform.position = new Vector3(half + 6, 0.5f, 0);
			GameObject goal = Root("Vehicle Goal");
			goal.transform.position = new Vector3(-half - 6, 0.5f, 0);
			Add<VehicleGoalTrigger>(goal);
			BoxCollider goalCollider = Add<BoxCollider>(goal);
			goalCollider.size = new Vector3(1, 6, 10);
			goalCollider.isTrigger = true;
			Add<MeshRenderer>(goal);
			Marker("LevelTop", 0, 12);
			Marker("LevelBottom", 0, -10);
			Marker("LevelLeft", -half - 10, 0);
			Marker("LevelRight", half + 10, 0);

			GameObject prefabs = Prefabs();
			GameObject controller = Root("GameController");
			controller.transform.position = new Vector3(1000, 0, 0);	// BridgeController puts the GUI 1000 to the left: at the origin
			GameInputController input = Add<GameInputController>(controller);
			input.MouseBorderScrollingAcceleration = input.MaxScrollingSpeed = 10;	// grid units a second: at 1 a frame's scroll stays under the game's least scroll step
			BridgeController bridge = Add<BridgeController>(controller);
			bridge.BridgeJointPrefab = Joint(prefabs, 0, 0).gameObject;
			foreach (FieldInfo field in typeof(BridgeController).GetFields())
			{
				if (field.Name.StartsWith("BridgeLinkPrefab_Concrete_") && !field.Name.EndsWith("Dummy"))
					field.SetValue(bridge, Part(prefabs, field.Name.Substring("BridgeLinkPrefab_".Length), 1));
				else if (field.Name.StartsWith("BridgeLinkPrefab_"))
					field.SetValue(bridge, Link(prefabs, field.Name.Substring("BridgeLinkPrefab_".Length)));
				else if (field.FieldType == typeof(BridgeLinkMaterialSet))
					field.SetValue(bridge, new BridgeLinkMaterialSet { MaterialColor = new Material(Shader.Find("Diffuse")), VertexColor = new Material(Shader.Find("Diffuse")) });
			}
			bridge.Vehicles = new[] {
				new VehicleSpecs { Prefab = Vehicle(prefabs, "Car", 1), StartPosOffset = new Vector2(0, 0.5f) },
				new VehicleSpecs { Prefab = Vehicle(prefabs, "Truck", 2), StartPosOffset = new Vector2(0, 0.5f), Mass = 2 },
			};
			GameObject popup = GuiPrefab("AchievementPopup", prefabs, 0, 300);
			Label("Text_AchievementTitle", popup, 0, 10, string.Empty);
			Label("Text_AchievementState", popup, 0, -10, string.Empty);
			bridge.achievementPopupGUIPrefab = popup;
			bridge.guiPrefab = IngameGui(prefabs);
		}

		static void Marker(string name, float planeX, float planeY)
		{
			Add<MeshRenderer>(Root(name)).transform.position = new Vector3(-planeX, planeY, 0);
		}

		/// <summary>A bridge joint at a plane position (world x is the plane's -x).</summary>
		static BridgeJoint Joint(GameObject parent, float planeX, float planeY)
		{
			GameObject go = Make("BridgeJoint", parent, -planeX, planeY);
			Add<SphereCollider>(go).radius = 0.25f;
			Add<MeshRenderer>(go);
			return Add<BridgeJoint>(go);
		}

		static GameObject Link(GameObject parent, string name)
		{
			GameObject go = Part(parent, "BridgeLink_" + name, 0.2f);
			BridgeLink link = Add<BridgeLink>(go);
			link.Material_Highlighted = new Material(Shader.Find("Diffuse"));
			return go;
		}

		/// <summary>
		/// A link's body or a part of a concrete pillar (lower, tunnel, upper; the concrete link places them): geometry of a
		/// height and a collider around it, from the first joint (x 0) to the second (x -1: world x is the plane's -x).
		/// </summary>
		static GameObject Part(GameObject parent, string name, float height)
		{
			GameObject go = Make(name, parent);
			float h = height / 2;
			Add<MeshFilter>(go).sharedMesh = new Mesh { vertices = new[] { new Vector3(0, -h, 0), new Vector3(-1, -h, 0), new Vector3(-1, h, 0), new Vector3(0, h, 0) } };
			Add<MeshRenderer>(go).material = new Material(Shader.Find("Diffuse"));
			BoxCollider collider = Add<BoxCollider>(go);
			collider.size = new Vector3(1, height, 0.5f);
			collider.center = new Vector3(-0.5f, 0, 0);
			return go;
		}

		static GameObject Vehicle(GameObject parent, string name, float mass)
		{
			GameObject go = Make(name, parent);
			Add<Rigidbody>(go).mass = mass;
			Add<BoxCollider>(go).size = new Vector3(2, 1, 1);
			Add<MeshRenderer>(go);
			Add<Vehicle>(go);
			foreach (float x in new[] { -0.7f, 0.7f })
			{
				GameObject wheel = Make("Wheel", go, x, -0.5f);
				wheel.tag = "VehicleWheel";
				Add<SphereCollider>(wheel).radius = 0.3f;
				Add<VehicleWheel>(wheel).Radius = 0.3f;
			}
			return go;
		}

		static GameObject GuiPrefab(string name, GameObject prefabs, float x, float y)
		{
			GameObject go = Make(name, prefabs, x, y);
			go.layer = LayerMask.NameToLayer("GUI");
			return go;
		}

		/// <summary>A message box (label on a background, an OK button when asked) that the game instantiates.</summary>
		static GameObject MessageBoxPrefab(GameObject prefabs, string name, string text, bool withButton)
		{
			GameObject go = GuiPrefab(name, prefabs, 0, 150);
			TordeRel.MessageBox box = Add<TordeRel.MessageBox>(go);
			box.backgroundSprite = Sprite("Background", go).transform;
			box.label = Label("Text", go, 0, 20, text);
			box.lineWidth = 40;
			if (withButton)
				Button("OKButton", go, 0, -60, text: "LC_OK");
			return go;
		}

		static Transform TutorialPrefab(GameObject prefabs, string name)
		{
			GameObject go = name.StartsWith("tutorialMsgBox") ? MessageBoxPrefab(prefabs, name, "LC_Tutorial_" + name, false) : Sprite(name, prefabs);
			go.layer = LayerMask.NameToLayer("GUI");
			Add<AnimateableDestroy>(go);
			if (name == "tutorialArrow")
				Add<TutorialArrow>(go);
			if (name == "tutorialMsgBox_Badges")
			{
				Add<BadgesTutorialButtonHandler>(go);
				Button("Ok", go, 0, -60, text: "LC_OK");
			}
			return go.transform;
		}

		/// <summary>The in-game GUI that BridgeController instantiates: Build (Edit, Simulate, Fixed), Tutorial and Score, with the dialogs as prefabs.</summary>
		static GameObject IngameGui(GameObject prefabs)
		{
			GameObject root = GuiPrefab("IngameGUI", prefabs, 0, 0);
			Camera camera = GuiCamera(root);
			Add<OldFingerGestures.DragGestureRecognizer>(root);
			Add<OldFingerGestures.FingerMotionDetector>(root);
			Ingame ingame = Add<Ingame>(root);
			ingame.GUICamera = ingame.mouseOverGUICamera = camera;
			foreach (FieldInfo field in typeof(Ingame).GetFields())
			{
				if (field.FieldType == typeof(TutorialButtonHandler.TutorialElement))
					((TutorialButtonHandler.TutorialElement)field.GetValue(ingame)).text = "LC_Tutorial_" + field.Name;	// the element AddComponent made
				else if (field.FieldType == typeof(Transform) && field.Name.StartsWith("tutorial"))
					field.SetValue(ingame, TutorialPrefab(prefabs, field.Name));
			}
			_glow = Sprite("Glow", prefabs).transform;
			ingame.destructionFx = Sprite("DestructionFx", prefabs).transform;
			ingame.loadBridgePrefab = LoadBridgeDialog(GuiPrefab("LoadBridgePrefab", prefabs, 0, 0)).gameObject;
			GameObject save = GuiPrefab("SaveBridgePrefab", prefabs, 0, 0);
			SlotDialog(Add<SaveBridgeButtonHandler>(save), save);
			Button("SaveButton", save, 300, -200, text: "LC_Save");
			Button("BackButton", save, -300, -200, text: "LC_Back");
			ingame.saveBridgePrefab = save;

			GameObject build = Make("Build", root);
			GameObject edit = Make("Edit", build);
			EditMapButtonHandler editHandler = Add<EditMapButtonHandler>(edit);
			Make("CenterCenter", edit);
			ingame.leftFoldout = Foldout(edit, "LeftFoldout", -440, ingame);
			ingame.rightFoldout = Foldout(edit, "RightFoldout", 440, ingame);
			ingame.leftFoldoutHandle = Handle(ingame.leftFoldout, "Handle", 60, 0);
			ingame.leftFoldoutHandle2 = Handle(ingame.leftFoldout, "Handle2", 60, -100);
			ingame.rightFoldoutHandle = Handle(ingame.rightFoldout, "Handle", -60, 0);
			ingame.rightFoldoutHandle2 = Handle(ingame.rightFoldout, "Handle2", -60, -100);
			editHandler.foldoutLeft = ingame.leftFoldoutButton = FoldoutButton(build, "LeftFoldoutButton", -500);
			editHandler.foldoutRight = ingame.rightFoldoutButton = FoldoutButton(build, "RightFoldoutButton", 500);
			GameObject materials = Make("Materials", ingame.leftFoldout.gameObject);
			Add<ToggleButtonGroupHandler>(materials);
			Add<MaterialButtonsEnabler>(materials);
			Transform unlocked = Sprite("UnlockedIcon", prefabs).transform;
			string[] names = { MaterialButtonsEnabler.woodButtonName, MaterialButtonsEnabler.steelButtonName, MaterialButtonsEnabler.concreteButtonName, MaterialButtonsEnabler.cableButtonName };
			Transform[] materialButtons = new Transform[4];
			for (int i = 0; i < 4; i++)
			{
				SpriteButton button = Button(names[i], materials, 0, 150 - 70 * i, 64, 64);
				button.isToggleButton = true;
				Highlightable(button);
				Add<MaterialFreeBuildModeVisualization>(button.gameObject).unlockedIcon = unlocked;
				materialButtons[i] = button.transform;
			}
			ingame.steelButton = materialButtons[1];
			ingame.concreteButton = materialButtons[2];
			ingame.cableButton = materialButtons[3];
			GameObject right = ingame.rightFoldout.gameObject;
			ingame.saveButton = Highlightable(Button("SaveButton", right, 0, 150, 64, 64));
			Button("LoadButton", right, 0, 80, 64, 64);
			Button("ResetButton", right, 0, 10, 64, 64);
			Button("BadgeMenuButton", right, 0, -60, 64, 64);
			ingame.simulateButton = Highlightable(Button("SimulateButton", edit, 440, -320, 96, 64));
			ingame.undoButton = Highlightable(Button("UndoButton", edit, 340, -320, 64, 64));
			Button("BackButton", edit, -440, 330, 64, 64);
			editHandler.badgeMenu = BadgeMenuPrefab(GuiPrefab("BadgeMenu", prefabs, 0, 0)).transform;
			GameObject clear = GuiPrefab("ClearBridgeMenu", prefabs, 0, 0);
			Add<ClearBridgeMenuButtonHandler>(clear);
			Label("Question", clear, 0, 60, "LC_Clear_Question");
			Button("Yes", clear, -120, -40, text: "LC_Yes");
			Button("No", clear, 120, -40, text: "LC_No");
			editHandler.ClearBridgeMenu = clear.transform;

			GameObject simulate = Make("Simulate", build);
			Add<SimulateMapButtonHandler>(simulate);
			Button("EditButton", simulate, 440, -320, 96, 64);
			ingame.carDriveButton = Highlightable(Button("CarsButton", simulate, 340, -320, 64, 64)).transform;
			ingame.truckDriveButton = Highlightable(Button("TrucksButton", simulate, 260, -320, 64, 64)).transform;
			ingame.pauseButtonGameObject = Button("PauseButton", simulate, 180, -320, 64, 64).gameObject;
			Button("ResetButton", simulate, 100, -320, 64, 64);
			ingame.stressButtonGameObject = Button("StressButton", simulate, 20, -320, 64, 64).gameObject;
			Add<StressButton>(ingame.stressButtonGameObject);
			Button("BackButton", simulate, -440, 330, 64, 64);
			Add<StressVisualization>(Label("StressLabel", simulate, 0, 330, string.Empty).gameObject);

			GameObject fixedPart = Make("Fixed", build);
			MapButtonHandler map = Add<MapButtonHandler>(fixedPart);
			ingame.zoomButtons = new[] { Button("ZoomInButton", fixedPart, 440, 250, 48, 48), Button("ZoomOutButton", fixedPart, 440, 190, 48, 48) };
			ingame.unlockFreeBuildModeButton = Button("InAppStoreMenuButton", fixedPart, 440, 330, 64, 64);
			GameObject store = GuiPrefab("InAppStoreMenu", prefabs, 0, 0);
			Add<InAppStoreButtonHandler>(store);
			Sprite("Background", store);
			Label("Offer", store, 0, 80, "LC_Store_FreeBuildMode");
			Button("UnlockFreeBuildModeButton", store, 0, 0, text: "LC_Store_Unlock");
			Button("CloseButton", store, 0, -80, text: "LC_Store_Close");
			map.inAppStoreMenu = store.transform;
			Label("LevelNameLabel", fixedPart, 0, 350, string.Empty);
			Add<MoneyLabel>(Label("MoneyLabel", fixedPart, -200, 350, string.Empty).gameObject);
			Add<BuildElementsCounter>(Label("ElementsCounter", fixedPart, 200, 350, string.Empty).gameObject);
			Add<BarMoneyUnlocked>(Sprite("BarMoneyUnlocked", fixedPart, -300, 350));

			GameObject tutorial = Make("Tutorial", root);
			Add<TutorialButtonHandler>(tutorial).messageBoxPrefab = MessageBoxPrefab(prefabs, "TutorialMessageBox", string.Empty, true);

			ScoreScreen(Make("Score", root), prefabs);
			return root;
		}

		static Transform _glow;

		static SpriteButton Highlightable(SpriteButton button)
		{
			HighlightableButton highlightable = Add<HighlightableButton>(button.gameObject);
			highlightable.additionalGlow = highlightable.additionalHightlight = _glow;
			return button;
		}

		static Transform Foldout(GameObject edit, string name, float x, Ingame ingame)
		{
			GameObject foldout = Make(name, edit, x, 0);
			AnimationClip clip = new AnimationClip();
			clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", new AnimationCurve(new Keyframe(0f, x), new Keyframe(0.3f, x)));
			Add<Animation>(foldout).AddClip(clip, name);
			Add<FoldoutAnimationEventForwarder>(foldout).ingame = ingame;
			return foldout.transform;
		}

		static Transform Handle(Transform foldout, string name, float x, float y)
		{
			GameObject go = Make(name, foldout.gameObject, x, y);
			Add<BoxCollider>(go).size = new Vector3(20, 80, 1);
			return go.transform;
		}

		static Transform FoldoutButton(GameObject edit, string name, float x)
		{
			GameObject go = Sprite(name, edit, x, 0);
			Add<BoxCollider>(go).size = new Vector3(24, 120, 1);
			Add<ButtonActiveVisualization>(go);
			return go.transform;
		}

		static void ScoreScreen(GameObject score, GameObject prefabs)
		{
			ScoreButtonHandler handler = Add<ScoreButtonHandler>(score);
			GameObject center = Make("CenterCenter", score);
			handler.headlineLabel = Label("Headline", center, 0, 250, string.Empty);
			handler.headlineLabel_penalty = Label("HeadlinePenalty", center, 0, 220, "LC_ExtraMaterialUsedPenalty");
			GameObject text = Make("TextBlock", center);
			handler.textBlock = text.transform;
			handler.baseScoreLabel = Label("BaseScore", text, 0, 120, string.Empty);
			handler.bonusScoreLabel = Label("BonusScore", text, 0, 90, string.Empty);
			handler.totalScoreLabel = Label("TotalScore", text, 0, 60, string.Empty);
			handler.newHighScoreLabel = Label("NewHighScore", text, 0, 30, string.Empty);
			handler.newHighScoreStamp = Sprite("NewHighScoreStamp", text, 200, 60);
			handler.rateButton = Button("BewertenButton", center, 0, -120, text: "LC_Rate").transform;
			handler.rateText = Label("RateText", center, 0, -60, "LC_Rate_Text").transform;
			handler.retryButton = Button("BackButton", center, -300, -250, text: "LC_Retry");
			handler.nextButton = Button("NextButton", center, 300, -250, text: "LC_Next");
			handler.facebookButton = Button("FacebookButton", center, 0, -250, text: "LC_Facebook");
			handler.facebookDialogPrefab = FacebookDialogPrefab(prefabs);
			GameObject badges = Make("Badges", center, 0, -10);
			handler.badges = badges.transform;
			ScoreScreenBadgeVisualization visualization = Add<ScoreScreenBadgeVisualization>(badges);
			for (int i = 0; i < _badgeNames.Length; i++)
			{
				// a badge symbol shows its info box while it is held
				string badge = _badgeNames[i];
				GameObject symbol = Sprite("BadgeSymbol" + badge, badges, -200 + 100 * i, 0);
				Add<BoxCollider>(symbol).size = new Vector3(80, 80, 1);
				Add<ClickableObject>(symbol);
				Add<BadgeInfoBoxScoreScreen>(symbol).badgeType = (BadgeManager.Badge)i;
				Sprite("BadgeSymbol" + badge + "Done", badges, -200 + 100 * i, 0);
				GameObject infoBox = Make("BadgeInfoBox" + badge, badges, 0, 120);
				Add<BadgeMenu>(infoBox);
				Sprite("Background", infoBox);
				BadgeInfo(infoBox, (BadgeManager.Badge)i, 0, 0);
				typeof(ScoreScreenBadgeVisualization).GetField(badge.ToLowerInvariant() + "Badge").SetValue(visualization, Sprite(badge + "Badge", prefabs).transform);
			}
		}

		static readonly string[] _badgeNames = { "Car", "Truck", "Money", "Safety", "Material" };

		/// <summary>The dialog shown while the score screenshot is posted: its message, the cog wheels, and Cancel (pressed to the score screen it is put under).</summary>
		static GameObject FacebookDialogPrefab(GameObject prefabs)
		{
			GameObject go = GuiPrefab("FacebookDialog", prefabs, 0, 0);
			FacebookBox box = Add<FacebookBox>(go);
			box.backgroundSprite = Sprite("Background", go).transform;
			box.label = Label("Text", go, 0, 20, string.Empty);
			box.lineWidth = 40;
			box.largeCogWheel = Add<RotatingObject>(Sprite("LargeCogWheel", go, -30, 80));
			box.smallCogWheel = Add<RotatingObject>(Sprite("SmallCogWheel", go, 30, 100));
			Button("CancelButton", go, 0, -60, text: "LC_Cancel");
			return go;
		}

		/// <summary>The badge menu of a level (opened from the edit GUI, closed by a tap): each badge's icon, lit once the profile has it, and its limits.</summary>
		static GameObject BadgeMenuPrefab(GameObject menu)
		{
			Add<BadgeMenu>(menu).registerFingerEvents = true;
			Sprite("Background", menu);
			Label("Title", menu, 0, 200, "LC_Badges");
			GameObject icons = Make("Icons", menu, 0, 100);
			for (int i = 0; i < _badgeNames.Length; i++)
			{
				BadgeMenuIconIdentifier icon = Add<BadgeMenuIconIdentifier>(Sprite(_badgeNames[i] + "Icon", icons, -200 + 100 * i, 0));
				icon.badge = (BadgeManager.Badge)i;
				icon.activeSpriteID = "badge_" + _badgeNames[i].ToLowerInvariant();
				icon.deactiveSpriteID = icon.activeSpriteID + "_inactive";
				BadgeInfo(menu, (BadgeManager.Badge)i, -200 + 100 * i, 40);
			}
			return menu;
		}

		/// <summary>One badge's description and limits (BadgeText labels) below a BadgeMenu; the material badge also shows which materials it allows.</summary>
		static void BadgeInfo(GameObject menu, BadgeManager.Badge badge, float x, float y)
		{
			string name = _badgeNames[(int)badge];
			Label(name + "Description", menu, x, y, "LC_Badge_" + name);
			switch (badge)
			{
			case BadgeManager.Badge.MONEYSAVER:
				Add<BadgeText>(Label("MaxMoney", menu, x, y - 30, string.Empty).gameObject).badgeToDescribe = BadgeText.BadgeDescriptions.MONEYMAXMONEY;
				break;
			case BadgeManager.Badge.SAFETY:
				Add<BadgeText>(Label("MaxForce", menu, x, y - 30, string.Empty).gameObject).badgeToDescribe = BadgeText.BadgeDescriptions.SAFETYMAXFORCE;
				Add<BadgeText>(Label("MaxMoney", menu, x, y - 60, string.Empty).gameObject).badgeToDescribe = BadgeText.BadgeDescriptions.SAFETYMAXMONEY;
				break;
			case BadgeManager.Badge.MATERIAL:
				Add<BadgeText>(Label("MaxMaterialMoney", menu, x, y - 30, string.Empty).gameObject).badgeToDescribe = BadgeText.BadgeDescriptions.MATERIALMAXMONEY;
				Add<BadgeText>(Label("MaxElements", menu, x, y - 60, string.Empty).gameObject).badgeToDescribe = BadgeText.BadgeDescriptions.MATERIALMAXELEMENTS;
				Add<BadgeMenuMaterialBadgeIconVisualization>(Sprite("MoneyIcon", menu, x - 40, y - 30)).materialProperty = BadgeMenuMaterialBadgeIconVisualization.MaterialProperties.MONEY;
				Add<BadgeMenuMaterialBadgeIconVisualization>(Sprite("ElementsIcon", menu, x - 40, y - 60)).materialProperty = BadgeMenuMaterialBadgeIconVisualization.MaterialProperties.ELEMENTS;
				GameObject materials = Make("Materials", menu, x, y - 90);
				string[] names = { "Wood", "Steel", "Concrete", "Cable" };
				for (int i = 0; i < names.Length; i++)
				{
					string material = names[i];
					BadgeMaterial icon = Add<BadgeMaterial>(Sprite(material, materials, -30 + 20 * i, 0));
					icon.idActive = "material_" + material.ToLowerInvariant();
					icon.idDeactive = icon.idActive + "_inactive";
				}
				break;
			}
		}
	}
}
