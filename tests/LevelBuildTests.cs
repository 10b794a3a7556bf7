using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BridgeConstructorStart;
using StbImageSharp;
using UnityEngine;
using Xunit;

// Level jobs 4-6, 20 and 21 run from the start as a player runs them (typed commands), then the rules they rest on:
// what the build refuses and when a link breaks. The engine stand-in simulates no contacts or joints: vehicles sent
// off fall through the ground and never load the bridge, so the break rule is shown by stretching a link as a load would.
public class LevelBuildTests : PlayerTest
{
	// ------------------------------------------------------------ the start and the player's commands

	/// <summary>Starts the program and plays a level of a region; Region0Level0's first tutorial message is closed.</summary>
	private void _StartLevel(int region, int level, bool unlockAll = false)
	{
		_Start();
		if (unlockAll)
			PlayerProfile.Instance.UnlockAllLevels();
		_Type("press PlayButton", "press Region" + region + "Button", "press Level" + level + "Button", "press PlayButton", "wait 30");
		Assert.Equal("Region" + region + "Level" + level, Application.loadedLevelName);
		if (region == 0 && level == 0)
			_Type("press OKButton", "wait 30");
	}

	private static Vector3 _Screen(float planeX, float planeY)
	{
		return Camera.main.WorldToScreenPoint(BridgeController.Instance.CoordWorld(new Vector2(planeX, planeY)));
	}

	private static string _At(string command, float planeX, float planeY)
	{
		Vector3 p = _Screen(planeX, planeY);
		return string.Format(CultureInfo.InvariantCulture, "{0} {1:0} {2:0}", command, p.x, p.y);
	}

	/// <summary>Clicks plane points one after another (a chain of links), then right-clicks off the bridge to end the chain.</summary>
	private void _Build(params float[] planePoints)
	{
		for (int i = 0; i < planePoints.Length; i += 2)
			_Type(_At("click", planePoints[i], planePoints[i + 1]));
		_Type("rclick 600 650");
	}

	private static List<BridgeLinkType> _LinkTypes()
	{
		var types = new List<BridgeLinkType>();
		foreach (BridgeLink link in BridgeController.Instance.GetLinkList())
			types.Add(link.LinkType);
		types.Sort();
		return types;
	}

	/// <summary>A colour the game gave a material's shader (Material.SetColor; the game reads none back).</summary>
	private static Color _ShaderColour(Material material, string property)
	{
		var properties = (Dictionary<string, object>)typeof(Material).GetField("_properties", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(material);
		return (Color)properties[property];
	}

	private static string _Label(string name)
	{
		return GameObject.Find(name).GetComponent<tk2dTextMesh>().text;
	}

	// ------------------------------------------------------------ job 4: build

	[Fact]
	public void LinksOfEachMaterialAreBuiltOnTheGridWithMoneyAndCounterFollowingAndTheCameraZoomsAndPans()
	{
		Screen.sleepTimeout = -1;	// SleepTimeout.NeverSleep: the level keeps the screen on as it is
		_StartLevel(1, 7, true);	// 22 m, all four materials; anchors at x -11 and 11, the concrete foundation at (0, -6)
		Assert.Equal(-1, Screen.sleepTimeout);
		GameInputController input = BridgeController.Instance.inputCtrl;
		_Type("scroll -80");	// the wheel zooms out: the whole gap in sight
		Assert.Equal(input.Zoom_Default + 12, input.GetCameraZoom(), 2);

		_Build(-11, 0, -7.2f, 0.3f);	// the end snaps to the grid point (-7, 0)
		_Type("press SteelButton");
		_Build(-7, 0, -3, 0);
		_Type("press CableButton");
		_Build(-11, -2, -3, 0);
		_Type("press ConcreteButton");
		_Build(0, -6, 0, 0);

		Assert.Equal(new List<BridgeLinkType> { BridgeLinkType.Wood, BridgeLinkType.Steel, BridgeLinkType.Cable, BridgeLinkType.Concrete }, _LinkTypes());
		Assert.NotNull(BridgeController.Instance.GetLinkAtPos(new Vector2(-11, 0), new Vector2(-7, 0)));
		Assert.NotNull(BridgeController.Instance.GetLinkAtPos(new Vector2(-11, -2), new Vector2(-3, 0)));
		// wood 500 + steel 2500 + cable 1350 + concrete 7000 + two free joints 400; the level's budget of 5500 is no limit in playground mode
		Assert.Equal("11750", _Label("MoneyLabel"));
		Assert.Equal("4 / 100", _Label("ElementsCounter"));

		Vector3 anchor = _Screen(-11, 0);
		_Type("rclick 1 200", "wait 30", "rclick 600 650");	// the mouse at the screen's left edge pans
		Assert.True(_Screen(-11, 0).x > anchor.x + 20);
		Assert.Equal(4, BridgeController.Instance.GetTotalLinkCount());
		_AssertNoProblems();
	}

	// ------------------------------------------------------------ job 5: edit

	[Fact]
	public void ElementsAreDeletedByRightClickAndDoubleTapUndoneByKeyAndButtonAndTheBridgeIsCleared()
	{
		_StartLevel(1, 2, true);	// 16 m, anchors at x -8 and 8
		_Build(-8, 0, -4, 0, 0, 0);
		BridgeController bridge = BridgeController.Instance;
		Assert.Equal(2, bridge.GetTotalLinkCount());

		_Type(_At("rclick", -2, 0));
		Assert.Null(bridge.GetLinkAtPos(new Vector2(-4, 0), new Vector2(0, 0)));
		Assert.Equal(1, bridge.GetTotalLinkCount());
		Assert.Equal("1 / 100", _Label("ElementsCounter"));
		_Type("key Undo");
		Assert.NotNull(bridge.GetLinkAtPos(new Vector2(-4, 0), new Vector2(0, 0)));

		int steps = bridge.GetUndoStack().Count;
		_Type("wait 40", _At("click", -6, 0), _At("click", -6, 0), "wait 40", "rclick 600 650");	// a double tap
		Assert.Null(bridge.GetLinkAtPos(new Vector2(-8, 0), new Vector2(-4, 0)));
		Assert.Equal(steps + 1, bridge.GetUndoStack().Count);
		_Type("press UndoButton");
		Assert.Equal(2, bridge.GetTotalLinkCount());
		Assert.Equal(steps, bridge.GetUndoStack().Count);

		_Type("press ResetButton");
		Assert.Contains("Question \"Clear the whole bridge?\"", _Show());
		_Type("press No");
		Assert.Equal(2, bridge.GetTotalLinkCount());
		_Type("press ResetButton", "press Yes");
		Assert.Equal(0, bridge.GetTotalLinkCount());
		Assert.Equal("0", _Label("MoneyLabel"));
		Assert.Null(GameObject.Find("ClearBridgeMenu"));
		_AssertNoProblems();
	}

	// ------------------------------------------------------------ job 6: simulate

	[Fact]
	public void SimulationRunsVehiclesWithStressPausesResetsAndEditingRestoresTheStoredBridge()
	{
		_StartLevel(1, 2, true);
		_Build(-8, 0, -4, 0, 0, 0, 4, 0, 8, 0);
		BridgeController bridge = BridgeController.Instance;
		_Type("press SimulateButton", "wait 30");
		Assert.True(bridge.isSimulationRunning);
		Assert.Equal(Ingame.State.Simulate, Ingame.Instance.currentState);
		BridgeJoint middle = bridge.GetLinkAtPos(new Vector2(-4, 0), new Vector2(0, 0)).GetJoint(1);
		Assert.True(middle.GetCurrentPos().y < -0.1f);	// the deck sags under its weight
		float stress = Ingame.Instance.currentSimulateForceOfCurrentLevel;
		Assert.True(stress > 0);
		Assert.Equal((int)(stress * 100) + "%", _Label("StressLabel"));
		Color colour = _ShaderColour(bridge.GetLinkList()[0].renderer.material, "_LerpColor");
		Assert.True(colour.g > colour.r && colour.r > 0 && colour.a == 0.7f);	// green towards red with the stress

		_Type("press CarsButton", "wait 10");
		Assert.Equal(2, bridge._vehicles.Count);
		Assert.Equal("Car(Clone)", bridge._vehicles[0].name);
		_Type("press PauseButton");
		Assert.True(bridge.isSimulationPaused);
		Vector3 car = bridge._vehicles[0].transform.position;
		_Type("wait 30");
		Assert.Equal(car, bridge._vehicles[0].transform.position);
		_Type("press PauseButton", "press ResetButton");
		Assert.False(bridge.isSimulationPaused);
		Assert.Empty(bridge._vehicles);
		_Type("press TrucksButton", "wait 10");
		Assert.Equal("Truck(Clone)", bridge._vehicles[0].name);

		_Type("press EditButton");
		Assert.False(bridge.isSimulationRunning);
		Assert.Empty(bridge._vehicles);
		Assert.Equal(4, bridge.GetTotalLinkCount());
		Assert.Equal(new Vector2(0, 0), bridge.GetLinkAtPos(new Vector2(-4, 0), new Vector2(0, 0)).GetJoint(1).GetCurrentPos());
		_AssertNoProblems();	// the links removed as the bridge was restored run no Update after their removal
	}

	// ------------------------------------------------------------ job 20: screenshots

	[Fact]
	public void ScreenshooterWritesTheAutosavePngAndTheFacebookJpeg()
	{
		_StartLevel(0, 0);
		_Build(-4, 0, 0, 0);
		byte[] jpeg = Ingame.Instance.TakeScreenshotFacebookJPEG();
		ImageResult facebook = ImageResult.FromMemory(jpeg);
		Assert.Equal(0xD8, jpeg[1]);
		Assert.Equal(960, facebook.Width);
		Assert.Equal(720, facebook.Height);

		_Type("press BackButton", "wait 30");	// leaving the level autosaves with a screenshot
		Assert.Equal("Region0", Application.loadedLevelName);
		ImageResult autosave = ImageResult.FromMemory(File.ReadAllBytes(Path.Combine(_folder, "Region0", "Level0", "Autosave.bridge.png")));
		Assert.Equal(384, autosave.Width);	// DefaultScreenshots.screenshotSize at 1024 x 768
		Assert.Equal(256, autosave.Height);
		_AssertNoProblems();
	}

	// ------------------------------------------------------------ job 21: cheats and FPS

	[Fact]
	public void LongPressTogglesTheCheatGuiAndTheSettingShowsTheFps()
	{
		string player = Path.Combine(_folder, "player");	// the player's folder: the game's data, settings with DisplayFPS=1
		Directory.CreateDirectory(Path.Combine(player, "Cfg"));
		File.WriteAllText(Path.Combine(player, "Cfg", "game.cfg"), "DisplayFPS=1\nMusic=1\nAudio=1\nUnlockAllLevels=0\n");
		Directory.CreateSymbolicLink(Path.Combine(player, "Data"), Path.Combine(Scenes.FindSourceFolder(), "Data"));
		Directory.SetCurrentDirectory(player);
		_StartLevel(0, 0);

		TordeRel.Cheat cheat = TordeRel.Cheat.Instance;
		Assert.False(cheat.isGuiVisible);
		_Type("hold 600 650 70", "rclick 600 650");
		Assert.True(cheat.isGuiVisible);
		_Type("hold 600 650 70", "rclick 600 650");
		Assert.False(cheat.isGuiVisible);
		_Type("hold 600 650 30");	// too short
		Assert.False(cheat.isGuiVisible);

		Assert.Contains("OnGUI \"60.0 FPS\"", _Show());
		Assert.Equal(60f, DisplayFPS.Instance.lastFPS, 1);
		_AssertNoProblems();
	}

	// ------------------------------------------------------------ the rules

	[Fact]
	public void BuildingRefusesTooLongOverlappingDisallowedLinksAndLinksPastTheMaximumCount()
	{
		_StartLevel(1, 2, true);	// 16 m: anchors at x -8 and 8 on the cliffs' edges, the cliffs tagged DisallowBuilding
		BridgeController bridge = BridgeController.Instance;
		_Build(-8, 0, -4, 0);

		// too long: wood reaches 4 units; a longer pull stops at a grid point within reach
		Assert.True(bridge.CanAddLink(BridgeLinkType.Wood, new Vector2(-4, 0), new Vector2(0, 0)));
		Assert.False(bridge.CanAddLink(BridgeLinkType.Wood, new Vector2(-8, -2), new Vector2(-3, -2)));
		Assert.True(bridge.CanAddLink(BridgeLinkType.Cable, new Vector2(-8, -2), new Vector2(-3, -2)));
		_Build(-4, 0, 0, 3);	// 5 units asked: the link ends at (-1, 2), the grid point nearest the pull within 4 units
		Assert.Null(bridge.GetLinkAtPos(new Vector2(-4, 0), new Vector2(0, 3)));
		Assert.NotNull(bridge.GetLinkAtPos(new Vector2(-4, 0), new Vector2(-1, 2)));

		// overlapping: along an existing link, or the same link again
		Assert.False(bridge.CanAddLink(BridgeLinkType.Wood, new Vector2(-8, 0), new Vector2(-6, 0)));
		Assert.False(bridge.CanAddLink(BridgeLinkType.Wood, new Vector2(-4, 0), new Vector2(-8, 0)));
		Assert.True(bridge.CanAddLink(BridgeLinkType.Wood, new Vector2(-8, 0), new Vector2(-6, 2)));

		// not allowed: a joint inside a cliff, a link through it, a start below the water line
		Assert.False(bridge.CanAddLinkAtPosition(BridgeLinkType.Wood, new Vector2(-10, -2), false));
		Assert.True(bridge.CanAddLinkAtPosition(BridgeLinkType.Wood, new Vector2(-8, -2), false));
		Assert.False(bridge.CanAddLink(BridgeLinkType.Wood, new Vector2(-7, -2), new Vector2(-9, 1)));
		Assert.True(bridge.CanAddLink(BridgeLinkType.Wood, new Vector2(-7, -2), new Vector2(-7, 1)));
		Assert.False(bridge.CanAddLinkAtPosition(BridgeLinkType.Wood, new Vector2(0, -7), true));
		int links = bridge.GetTotalLinkCount();
		_Type("wait 40");
		_Build(-8, -2, -10, -2);	// by the mouse: the error sound, nothing built
		Assert.Equal(links, bridge.GetTotalLinkCount());
		Assert.Contains("AudioController: play 'BuildError'", _log);

		// the maximum link count (an inspector value of the level's BridgeController)
		bridge.MaximumAllowedLinks = links;
		Assert.False(LevelController.Instance.IsMaximumLinkCountReached());
		_Build(-8, 0, -6, 2);
		Assert.Equal(links, bridge.GetTotalLinkCount());
		Assert.Contains(Localizer.Text(Ingame.Instance.messageTooManyLinksBuilt.text), _Show().Replace("\\n", "\n"));
		_AssertNoProblems();
	}

	[Fact]
	public void ALinkBreaksOnceItsForcePassesTheBreakForce()
	{
		_StartLevel(1, 2, true);
		_Build(-8, 0, -4, 0, 0, 0, 4, 0, 8, 0);
		BridgeController bridge = BridgeController.Instance;
		BridgeLink left = bridge.GetLinkAtPos(new Vector2(-4, 0), new Vector2(0, 0));
		BridgeJoint middle = left.GetJoint(1);
		_Type("press SimulateButton", "wait 30");
		Assert.False(left.IsBroken());
		Assert.True(left.GetForce(middle).magnitude < bridge.GetBreakForce(BridgeLinkType.Wood));

		// a load the stand-in can't bring (vehicles fall through): the middle pulled 2 units down stretches the links to 4.5,
		// a force under wood's 500; 6 units down stretches them to 7.2, past it
		middle.transform.position = bridge.CoordWorld(new Vector2(0, -2));
		EngineHost.Step(1);
		Assert.False(left.IsBroken());
		Assert.True(left.GetForce(middle).magnitude < bridge.GetBreakForce(BridgeLinkType.Wood));
		for (int i = 0; i < 10 && !left.IsBroken(); i++)
		{
			middle.transform.position = bridge.CoordWorld(new Vector2(0, -6));
			EngineHost.Step(1);
		}
		Assert.True(left.IsBroken());
		Assert.False(bridge.isBridgeIntact);
		Assert.Null(left.GetJoint(0));
		Assert.Contains("Flurry: event BridgeBroke {level=R1L2, vehicle=0}", _log);
		_Type("press EditButton");	// editing brings the stored bridge back whole
		Assert.True(bridge.isBridgeIntact);
		Assert.Equal(4, bridge.GetTotalLinkCount());
		Assert.False(bridge.GetLinkAtPos(new Vector2(-4, 0), new Vector2(0, 0)).IsBroken());
		_AssertNoProblems();
	}

	[Fact]
	public void LimitVelocityHoldsABodyToTheBridgesMaximum()
	{
		_StartLevel(1, 2, true);
		BridgeController bridge = BridgeController.Instance;
		Rigidbody body = new GameObject("Body").AddComponent<Rigidbody>();
		body.velocity = new Vector3(300, 400, 0);
		body.angularVelocity = new Vector3(0, 0, 50);

		BridgeController.LimitVelocity(body);

		Assert.Equal(bridge.MaxPhysicsVelocity * bridge.WorldScaleFactor, body.velocity.magnitude, 3);
		Assert.Equal(0.6f, body.velocity.normalized.x, 3);
		Assert.Equal(bridge.MaxPhysicsVelocityAngular, body.angularVelocity.magnitude, 3);
	}
}
