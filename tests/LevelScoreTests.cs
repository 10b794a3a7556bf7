using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BridgeConstructorStart;
using UnityEngine;
using Xunit;

// Level jobs 7-12 and 15-19 run from the start as a player runs them (typed commands), then the rules they rest on.
// The engine stand-in simulates no contacts or joints, so vehicles never drive across a bridge on their own: where a job
// needs them at the goal, the test puts them into the goal's trigger, as the physics would, and the game goes on from
// its VehicleGoalTrigger.
public class LevelScoreTests : PlayerTest
{
	// ------------------------------------------------------------ the start and the player's commands

	private static string[] _ToLevel(int level)
	{
		return new[] { "press PlayButton", "press Region0Button", "press Level" + level + "Button", "press PlayButton", "wait 60" };
	}

	/// <summary>Clicks the points of the construction plane one after another (a chain of links), then right-clicks to end the chain.</summary>
	private void _Build(params float[] planePoints)
	{
		Vector3 p = Vector3.zero;
		for (int i = 0; i < planePoints.Length; i += 2)
		{
			p = Camera.main.WorldToScreenPoint(BridgeController.Instance.CoordWorld(new Vector2(planePoints[i], planePoints[i + 1])));
			_Type(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", p.x, p.y));
		}
		_Type("wait 30", string.Format(CultureInfo.InvariantCulture, "rclick {0} {1}", p.x, p.y));	// later than a double tap
	}

	/// <summary>Where the stand-in stops: the vehicles sent off are put into the goal's trigger, as the physics would carry them there.</summary>
	private void _VehiclesReachTheGoal()
	{
		Transform goal = GameObject.Find("Vehicle Goal").transform;
		Assert.NotEmpty(BridgeController.Instance._vehicles);
		foreach (Vehicle vehicle in BridgeController.Instance._vehicles)
		{
			vehicle.transform.position = goal.position;
			vehicle.rigidbody.velocity = Vector3.zero;
		}
	}

	/// <summary>A player's progress from earlier runs: Profile.dat with the levels of region 0 before the given one passed.</summary>
	private static void _WriteProfile(int levelsPassed, Action<PersistentProfile> change = null)
	{
		var profile = new PersistentProfile();
		profile.Initialize(RegionLoader.REGION_COUNT, LevelLoader.LEVEL_COUNT);
		profile.ingameCredits.Set(2);
		profile.hasPassedOverviewTutorial = true;
		for (int level = 0; level < levelsPassed; level++)
		{
			profile.levelProfiles[level].vehiclePassedID = 2;
			profile.levelProfiles[level].maxScore = 1000;
		}
		if (change != null)
			change(profile);
		Assert.True(PlayerProfile.Serialize(profile));
	}

	private static PersistentProfile _ReadProfile()
	{
		PersistentProfile profile;
		Assert.True(PlayerProfile.Deserialize(out profile));
		return profile;
	}

	// ------------------------------------------------------------ job 7: level accomplished and score

	[Fact]
	public void TrucksReachingTheGoalFinishTheLevelWithScoreBadgesAndTheNextLevel()
	{
		_WriteProfile(2);
		_Start(_ToLevel(2));
		Assert.Equal("Region0Level2", Application.loadedLevelName);
		Assert.Contains("PlayHaven: ShowInterstitial default", _log);	// the interstitial as the level starts
		_Type("press OKButton", "wait 30");
		_Build(-5, 0, -1, 0);
		_Type("press SimulateButton", "press TrucksButton", "wait 5");

		_VehiclesReachTheGoal();
		_Type("wait 240");
		LevelController level = LevelController.Instance;
		string shown = _Show();
		Assert.Equal(Ingame.State.Score, Ingame.Instance.currentState);
		int total = level.GetTotalScore();
		Assert.True(level.GetBonusScore() > 0);
		Assert.Contains("Headline \"Even the trucks made it!\"", shown);
		Assert.Contains("BaseScore \"Base score: " + level.GetBaseScore() + "\"", shown);
		Assert.Contains("BonusScore \"Bonus: " + level.GetBonusScore() + "\"", shown);
		Assert.Contains("TotalScore \"Total: " + total + "\"", shown);
		Assert.Contains("NextButton [button]", shown);

		// the profile records the score and the vehicle; the badges of this pass are saved and shown
		Assert.Equal(total, PlayerProfile.Instance.GetHighScore(0, 2));
		Assert.True(PlayerProfile.Instance.IsTruckAccomplished(0, 2, false));
		BadgeManager badges = BadgeManager.Instance;
		Assert.True(badges.IsBadgeAccomplished(0, 2, BadgeManager.Badge.CARPROOF));
		Assert.True(badges.IsBadgeAccomplished(0, 2, BadgeManager.Badge.TRUCKPROOF));
		Assert.True(level.moneyBadgeAccomplishedThisRound);
		Assert.Equal(level.safetyBadgeAccomplishedThisRound, badges.IsBadgeAccomplished(0, 2, BadgeManager.Badge.SAFETY));
		Assert.Equal(level.materialBadgeAccomplishedThisRound, badges.IsBadgeAccomplished(0, 2, BadgeManager.Badge.MATERIAL));
		Assert.Equal(1, PlayerPrefs.GetInt("Region0Level2_MONEYSAVER"));
		foreach (string badge in new[] { "CarBadge", "TruckBadge", "MoneyBadge" })
			Assert.Contains(badge, shown);
		Assert.Equal(badges.GetAccomplishedBadgeCountForLevel(0, 2), badges.GetAllAccomplishedBadgeCount());
		Assert.Equal("Apprentice", badges.GetCurrentRank());
		Assert.Contains("Flurry: event AccomplishedLevel {level=R0L2, vehicle=2}", _log);

		// next: back to the region with the next level chosen and open
		_Type("press NextButton", "wait 60");
		shown = _Show();
		Assert.Equal("Region0", Application.loadedLevelName);
		Assert.Contains("Level3Button [button]", shown);
		Assert.Contains("LevelName \"Level 4\"", shown);
		Assert.True(File.Exists(Path.Combine(_folder, "Region0", "Level2", "Autosave.bridge")));
		LevelProfile record = _ReadProfile().levelProfiles[2];	// stored on the way out
		Assert.Equal(total, record.maxScore);
		Assert.Equal(2, record.vehiclePassedID);
		_AssertNoProblems();
	}

	// ------------------------------------------------------------ job 8: save and load

	[Fact]
	public void BridgeIsSavedToASlotAndLoadedInTheLevelFromTheRegionAndAfterANewStart()
	{
		_WriteProfile(2);
		_Start(_ToLevel(2));
		_Type("press OKButton", "wait 30");
		_Build(-5, 0, -1, 0);
		_Type("press SaveButton", "press Savegame1Button", "press SaveButton", "wait 5");
		string slot = Path.Combine(_folder, "Region0", "Level2", "Savegame1.bridge");
		Assert.True(File.Exists(slot));
		Assert.True(File.Exists(slot + ".png"));	// the slot's screenshot
		Assert.Equal(Ingame.State.Edit, Ingame.Instance.currentState);

		// in the level: the bridge is cleared, then loaded back from the slot
		_Type("press ResetButton", "press Yes");
		Assert.Equal(0, BridgeController.Instance.GetTotalLinkCount());
		_Type("press LoadButton");
		string shown = _Show();
		Assert.Contains("Savegame1Button [button]", shown);
		Assert.Contains("Savegame0Button [button, disabled]", shown);
		_Type("press LoadButton");
		Assert.Equal(1, BridgeController.Instance.GetTotalLinkCount());

		// leaving the level writes the autosave; the region screen loads the slot with its level
		_Type("press BackButton", "wait 60");
		Assert.True(File.Exists(Path.Combine(_folder, "Region0", "Level2", "Autosave.bridge")));
		Assert.Equal("Region0", Application.loadedLevelName);
		_Type("press LoadButton");
		Assert.Contains("Savegame1Button [button]", _Show());
		_Type("press LoadButton", "wait 60");
		Assert.Equal("Region0Level2", Application.loadedLevelName);
		Assert.Contains("Loading game from '" + SavegameController.Instance.GetSavegamePath(0, 2, 1) + "'", _log);
		Assert.Equal(1, BridgeController.Instance.GetTotalLinkCount());

		// a new start of the program: the level comes back with its autosave, the slot is still there
		_Start("press PlayButton", "press Region0Button", "press PlayButton", "wait 60");
		Assert.Equal("Region0Level2", Application.loadedLevelName);
		Assert.Contains("Loading game from '" + SavegameController.Instance.GetAutosavePath(0, 2) + "'", _log);
		Assert.Equal(1, BridgeController.Instance.GetTotalLinkCount());
		_Type("press OKButton", "press LoadButton");
		Assert.Contains("Savegame1Button [button]", _Show());
		_AssertNoProblems();
	}

	// ------------------------------------------------------------ job 9: the profile

	[Fact]
	public void ProfileIsKeptFromRunToRunWithItsCreditsAndTheOverviewTutorialShownOnce()
	{
		_Start("press PlayButton");
		Assert.True(File.Exists(Path.Combine(_folder, PlayerProfile.PERSISTENT_PROFILE_PATH)));
		Assert.Equal(2, PlayerProfile.Instance.ingameCredits);	// a new player's free credits
		Assert.Contains("OverviewTutorial \"Choose a region", _Show());
		_Type("press Region0Button");
		Player.Execute("quit");
		Assert.True(_ReadProfile().hasPassedOverviewTutorial);

		_Start("press PlayButton");
		Assert.Equal(2, PlayerProfile.Instance.ingameCredits);
		string shown = _Show();
		Assert.Contains("Region0Button [button]", shown);
		Assert.DoesNotContain("OverviewTutorial", shown);	// passed in the first run
		_AssertNoProblems();
	}

	// ------------------------------------------------------------ job 10: tutorials

	[Fact]
	public void FirstLevelLeadsThroughItsTutorialStepsAndTheBadgesTutorial()
	{
		_Start(_ToLevel(0));
		Assert.Contains("Text \"Build a bridge across the gap", _Show());
		_Type("press OKButton", "wait 60");
		string shown = _Show();
		foreach (string step in new[] { "TutorialMsgBox_Build", "TutorialHand", "TutorialArrow" })
			Assert.Contains(step, shown);

		_Build(-4, 0, 0, 0);	// the link the tutorial asks for
		_Type("wait 90");
		shown = _Show();
		Assert.DoesNotContain("TutorialMsgBox_Build", shown);
		Assert.Contains("Text \"Well done! Undo takes back the last", shown);
		_Type("press OKButton", "wait 30");
		Assert.Contains("TutorialMsgBox_Play", _Show());
		_Type("press SimulateButton", "wait 60");
		shown = _Show();
		Assert.DoesNotContain("TutorialMsgBox_Play", shown);
		Assert.Contains("TutorialMsgBox_CarDrive", shown);
		_Type("press CarsButton", "wait 30");
		Assert.DoesNotContain("TutorialMsgBox_CarDrive", _Show());

		// the badges tutorial on the score screen holds the screen's buttons until its Ok
		_VehiclesReachTheGoal();
		_Type("wait 240");
		Assert.Contains("Text \"Collect badges for your bridges.\"", _Show());
		_Type("press NextButton");
		Assert.Equal(Ingame.State.Score, Ingame.Instance.currentState);
		_Type("press Ok");
		Assert.Contains("TutorialHand_PushBadge", _Show());

		// pushing a badge shows its info box while held and ends the tutorial
		Transform symbol = GameObject.Find("BadgeSymbolCar").transform;
		GameObject infoBox = symbol.parent.Find("BadgeInfoBoxCar").gameObject;
		Assert.False(infoBox.activeSelf);
		Input.SetMousePosition(Ingame.Instance.GUICamera.WorldToScreenPoint(symbol.position));
		EngineHost.Step(1);
		Input.SetMouseButton(0, true);
		EngineHost.Step(2);
		Assert.True(infoBox.activeSelf);
		Assert.Contains("CarDescription \"Car proof: the cars made it across.\"", _Show());
		Input.SetMouseButton(0, false);
		EngineHost.Step(60);
		Assert.False(infoBox.activeSelf);
		Assert.DoesNotContain("TutorialHand_PushBadge", _Show());
		_AssertNoProblems();
	}

	// ------------------------------------------------------------ job 11: badges

	[Fact]
	public void BadgeCountsShowOnTheOverviewAndTheLevelsBadgeMenu()
	{
		_WriteProfile(1);
		PlayerPrefs.SetInt("Region0Level0_CARPROOF", 1);	// badges won in earlier runs
		PlayerPrefs.SetInt("Region0Level0_TRUCKPROOF", 1);
		PlayerPrefs.SetInt("Region1Level3_MONEYSAVER", 1);
		_Start("press PlayButton");
		string shown = _Show();
		Assert.Contains("Region0BadgeCount \"2/40\"", shown);
		Assert.DoesNotContain("Region1BadgeCount", shown);	// region 1 is not open yet
		Assert.Contains("TotalBadgeCount \"Badges: 3\"", shown);

		_Type("press Region0Button", "press Level0Button", "press PlayButton", "wait 60", "press OKButton", "wait 30", "press BadgeMenuButton");
		GameObject menu = GameObject.Find("BadgeMenu");
		Assert.NotNull(menu);
		Func<string, string> sprite = path => menu.transform.Find(path).GetComponent<tk2dSprite>().CurrentSprite.name;
		Assert.Equal("badge_car", sprite("Icons/CarIcon"));
		Assert.Equal("badge_truck", sprite("Icons/TruckIcon"));
		Assert.Equal("badge_money_inactive", sprite("Icons/MoneyIcon"));
		Assert.Equal("material_wood", sprite("Materials/Wood"));
		Assert.Equal("material_steel_inactive", sprite("Materials/Steel"));
		shown = _Show();
		Assert.Contains("MaxMoney \"Max 2000\"", shown);	// the level's budget
		Assert.Contains("MaxForce \"Max 50%\"", shown);
		Assert.Contains("MaxMaterialMoney \"Max 1500\"", shown);

		_Type("click 512 700");	// a tap closes it
		Assert.Null(GameObject.Find("BadgeMenu"));
		_AssertNoProblems();
	}

	// ------------------------------------------------------------ job 12: store and free build mode

	[Fact]
	public void StoreCannotSellFreeBuildModeWhileTheLevelProfileCanHaveIt()
	{
		_Start(_ToLevel(0));
		_Type("press OKButton", "press InAppStoreMenuButton");
		Assert.Contains("UnlockFreeBuildModeButton [button]", _Show());
		_Type("press UnlockFreeBuildModeButton");
		Assert.Contains("DebugInAppStoreImplementation: purchase of FreeBuildMode asked: not paid", _log);
		Assert.False(InAppStoreManager.freeBuildModeUnlocked);
		Assert.False(LevelController.Instance.isFreeBuildModeEnabledInCurrentLevel);
		_Type("press CloseButton");
		string shown = _Show();
		Assert.DoesNotContain("InAppStoreMenu", shown.Replace("InAppStoreMenuButton", string.Empty));
		Assert.True(Ingame.Instance.enabled && GameObject.Find("InAppStoreMenuButton").collider.enabled);	// the level's GUI given back
		Assert.Contains("SteelButton [button, disabled]", shown);	// this level builds with wood
		Assert.DoesNotContain("BarMoneyUnlocked", shown);

		// a level whose profile has free build mode unlocked: every material, no budget
		_WriteProfile(0, p => p.levelProfiles[0].freeBuildModeUnlocked.Set(1));
		_Start(_ToLevel(0));
		_Type("press OKButton");
		Assert.True(LevelController.Instance.isFreeBuildModeEnabledInCurrentLevel);
		Assert.False(InAppStoreManager.freeBuildModeUnlocked);
		shown = _Show();
		foreach (string material in new[] { "WoodButton", "SteelButton", "ConcreteButton", "CableButton" })
			Assert.Contains(material + " [button]", shown);
		Assert.Contains("BarMoneyUnlocked", shown);
		_AssertNoProblems();
	}

	// ------------------------------------------------------------ job 15: achievements

	[Fact]
	public void RegionAchievementsAreQueuedUntilSignedInThenSentAndPoppedUp()
	{
		_WriteProfile(7);
		_Start("press GamersNetworkButton", "wait 120", "press GamersNetworkButton", "press SignoutButton");	// signed in once, then out
		Assert.False(GamersNetwork.Instance.isPlayerAuthenticated);
		_Type("press PlayButton", "press Region0Button", "press PlayButton", "wait 60");
		Assert.Equal("Region0Level7", Application.loadedLevelName);	// the region's last level
		_Build(-8, 0, -4, 0);
		_Type("press SimulateButton", "press CarsButton", "wait 5");
		_VehiclesReachTheGoal();
		_Type("wait 240");
		Assert.Contains("Flurry: event Achievement {id=BCP_LandTutorialDoneWithCar}", _log);
		Assert.Contains("GamersNetwork: player not authenticated, postponing report", _log);
		Assert.DoesNotContain("AchievementPopup(Clone)", _Show());	// shown to signed-in players only

		// back on the start menu the player signs in: the queued report goes out once there is a network
		_Type("press NextButton", "wait 60", "press BackButton", "press BackButton");
		Assert.Equal("StartMenu", Application.loadedLevelName);
		_Type("press GamersNetworkButton", "wait 120", "press GamersNetworkButton");
		Assert.True(GamersNetwork.Instance.isPlayerAuthenticated);
		Assert.DoesNotContain("GamersNetwork: ReportAchievementSuccess: BCP_LandTutorialDoneWithCar", _log);
		Application.SetInternetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
		_Type("wait 240");
		Assert.Contains("GamersNetwork: ReportAchievementSuccess: BCP_LandTutorialDoneWithCar", _log);

		// signed in, the trucks finish the region: reported at once, with the popup
		_Type("press PlayButton", "press Region0Button", "press Level7Button", "press PlayButton", "wait 60");
		_Type("press SimulateButton", "press TrucksButton", "wait 5");
		_VehiclesReachTheGoal();
		_Type("wait 30");
		Assert.Contains("GamersNetwork: ReportAchievementSuccess: BCP_LandTutorialDoneWithTruck", _log);
		string shown = _Show();
		Assert.Contains("AchievementPopup(Clone)", shown);
		Assert.Contains("Text_AchievementTitle \"BCP_LandTutorialDoneWithTruck\"", shown);
		Assert.Contains("Text_AchievementState \"Achievement unlocked\"", shown);
		_AssertNoProblems();
	}

	[Fact]
	public void AchievementsAreLoadedAgainAfterAFailedLoadingAndTheWaitingReportGoesOut()
	{
		_Start("press GamersNetworkButton", "wait 120");	// signed in
		var callbacks = (GamersNetwork.Callbacks)typeof(GamersNetwork).GetField("_callbacks", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GamersNetwork.Instance);
		callbacks.achievementsLoadingFailed();	// as the network answers when the achievements could not be loaded
		Achievements.Instance.BCP_CloseCall.Report();
		Application.SetInternetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
		_Type("wait 240");
		Assert.Contains("GamersNetwork: ReportAchievementSuccess: BCP_CloseCall", _log);
	}

	// ------------------------------------------------------------ job 16: analytics

	[Fact]
	public void GameEventsReachTheAnalyticsService()
	{
		_Start(_ToLevel(0));
		_Type("press OKButton", "press BackButton", "wait 60");
		Assert.Equal("Region0", Application.loadedLevelName);
		string[] events = {
			"Flurry: session started for app 'BridgeConstructor' (crash reports off)",
			"Flurry: event AppInfo {version=1.3, language=English, systemLanguage=English}",
			"Flurry: event ButtonPressed {name=PlayGame}",
			"Flurry: event PlayLevel_R0L0 (timed) {}",
			"Flurry: timed event PlayLevel_R0L0 ended",
		};
		int at = -1;
		foreach (string e in events)
		{
			int next = _log.IndexOf(e);
			Assert.True(next > at, e);
			at = next;
		}
		_AssertNoProblems();
	}

	// ------------------------------------------------------------ job 17: Facebook

	[Fact]
	public void PostingTheScoreToFacebookShowsTheGamesErrorWhenNotAuthorized()
	{
		_WriteProfile(1);
		_Start(_ToLevel(1));
		_Type("press OKButton", "wait 30", "press SimulateButton", "press CarsButton", "wait 5");	// on the level's ready-built bridge
		_VehiclesReachTheGoal();
		_Type("wait 240", "press FacebookButton", "wait 10");
		Assert.Contains("FacebookService: login for app 'BridgeConstructor' (publish_actions) asked: not granted", _log);
		string shown = _Show();
		Assert.Contains("FacebookDialog(Clone)", shown);
		Assert.Contains("Text \"Posting to Facebook failed.\"", shown);
		Assert.Contains("NextButton [button, disabled]", shown);
		Assert.Equal(Color.red, GameObject.Find("FacebookDialog(Clone)").GetComponent<FacebookBox>().label.color);
		Assert.Contains("Flurry: event FacebookPost {from=scorescreen, state=fail}", _log);

		_Type("press CancelButton");
		shown = _Show();
		Assert.DoesNotContain("FacebookDialog", shown);
		Assert.Contains("NextButton [button]", shown);
		_Type("press BackButton");	// Retry: back to building
		Assert.Equal(Ingame.State.Edit, Ingame.Instance.currentState);
		Assert.Empty(BridgeController.Instance._vehicles);
		_AssertNoProblems();
	}

	// ------------------------------------------------------------ job 18: push notifications

	[Fact]
	public void PushNotificationsAreSetUpWithTheDebugImplementation()
	{
		_Start();
		Assert.IsType<BridgeConstructor.BridgeConstructorPushwoosh>(TordeRel.Pushwoosh.PushwooshSingleton.Instance);
		Assert.Contains("DebugPushwooshImplementation: registered for push notifications (listener [Pushwoosh]); none will arrive", _log);
		Assert.NotNull(GameObject.Find("[Pushwoosh]"));	// the listener that notifications would reach
		_AssertNoProblems();
	}

	// ------------------------------------------------------------ job 19: log capture and upload

	[Fact]
	public void LogToolUploadsThePreviousAndTheCurrentLogToTheLogServer()
	{
		_Start();
		Debug.Log("a line of the first run");
		PlayerPrefs.SetString("DebugLogServerPassword", "tollhaus");	// as typed in the tool before
		_Start("key LeftControl+L");	// the tool opens on the start menu
		var saver = new UnitySendLog.UnitySendLogSaver();
		Assert.Contains("a line of the first run", File.ReadAllText(saver.GetOutputLog()));	// the previous log file
		Debug.Log("a line of the second run");
		Assert.Contains("a line of the second run", File.ReadAllText(saver.GetTempLog()));	// the current one
		Assert.Contains("OnGUI \"Show Log\" \"Server Passwort\" \"tollhaus\" \"Response\" \"Send Now\"", _Show());

		_Type("click 720 667");	// Send Now, as the tool draws it (800x480 scaled to the screen)
		Assert.Contains("\"Success!\"", _Show());
		string upload = LogServerStandIn.lastUpload;
		Assert.Contains("App Name: BridgeConstructor", upload);
		Assert.StartsWith("tollhaus", upload);	// the server checks it
		Assert.Contains("Used PW: ********", upload);	// the stored header does not repeat it
		int newLog = upload.IndexOf("New Log");
		Assert.Contains("a line of the first run", upload.Substring(0, newLog));
		Assert.Contains("a line of the second run", upload.Substring(newLog));
		_AssertNoProblems();
	}

	[Fact]
	public void LogToolFollowsTheScreenSize()
	{
		_Start("key LeftControl+L");
		Screen.SetResolution(800, 480, false);	// the window made smaller
		_Type("click 560 417");	// Send Now, as the tool draws it at its own size
		Assert.Contains("\"Success!\"", _Show());
	}

	// ------------------------------------------------------------ the rules these jobs rest on

	private static int _RoundTo50(float score)
	{
		return Mathf.RoundToInt(score / 50) * 50;
	}

	/// <summary>Region0Level2 (budget 2500, wood only) with free build mode unlocked in its profile, started and ready to build.</summary>
	private LevelController _StartFreeBuildLevel2()
	{
		_WriteProfile(2, p => p.levelProfiles[2].freeBuildModeUnlocked.Set(1));
		_Start(_ToLevel(2));
		_Type("press OKButton", "wait 30");
		return LevelController.Instance;
	}

	[Fact]
	public void ScoreRewardsMoneyLeftTrucksAndTheLevelsOwnMaterials()
	{
		LevelController level = _StartFreeBuildLevel2();
		Assert.Equal(2500, level.MoneyTotalAvailable);
		_Build(-5, 0, -1, 0);
		int left = level.MoneyLeft;
		Assert.InRange(left, 1, 2499);
		// half of (10000 + 1 a unit of budget), counted twice with the level's own materials, and 10 a unit of money left
		Assert.Equal(_RoundTo50(6250 + 6250 + 10 * left), level.GetBaseScore());
		Assert.Equal(0, level.GetBaseScore() % 50);
		Assert.Equal(0, level.GetBonusScore());

		level.NotifyLevelAccomplished(BridgeController.VehicleType.Car);	// as the goal trigger does
		Assert.Equal(0, level.GetBonusScore());
		Assert.Equal(level.GetBaseScore(), level.GetTotalScore());
		level.NotifyLevelAccomplished(BridgeController.VehicleType.Truck);
		// the trucks' bonus: half of (10000 + 0.5 a unit of budget), twice, and 15 a unit of money left
		Assert.Equal(_RoundTo50(5625 + 5625 + 15 * left), level.GetBonusScore());
		Assert.Equal(level.GetBaseScore() + level.GetBonusScore(), level.GetTotalScore());
		Assert.Equal(level.GetTotalScore(), PlayerProfile.Instance.GetHighScore(0, 2));

		// steel is not a material of this level: free build mode may use it, the score loses the doubled part
		_Type("press SteelButton");
		_Build(-1, 0, 2, 0);
		Assert.False(level.wasLevelBuiltWithOriginalMaterials);
		int leftWithSteel = level.MoneyLeft;
		Assert.True(leftWithSteel < left);
		Assert.Equal(_RoundTo50(6250 + Mathf.Max(10 * leftWithSteel, 0)), level.GetBaseScore());
		_AssertNoProblems();
	}

	[Fact]
	public void BadgesFollowTheVehicleBudgetLoadAndMaterialsAndTheRankFollowsTheirCount()
	{
		foreach (int earlier in new[] { 0, 1, 3 })	// 15 badges of earlier levels
		{
			foreach (BadgeManager.Badge badge in Enum.GetValues(typeof(BadgeManager.Badge)))
				PlayerPrefs.SetInt(BadgeManager.GetBadgeId("Region0Level" + earlier, badge), 1);
		}
		LevelController level = _StartFreeBuildLevel2();
		BadgeManager badges = BadgeManager.Instance;
		Assert.Equal(15, badges.GetAllAccomplishedBadgeCount());
		Assert.Equal("Apprentice", badges.GetCurrentRank());
		_Build(-5, 0, -1, 0);
		_Type("press SimulateButton");
		Ingame ingame = Ingame.Instance;

		// cars: the car badge only
		ingame.maxSimulateForceOfCurrentLevel = 0.9f;
		level.NotifyLevelAccomplished(BridgeController.VehicleType.Car);
		Assert.True(level.carBadgeAccomplishedThisRound);
		Assert.False(level.truckBadgeAccomplishedThisRound || level.moneyBadgeAccomplishedThisRound || level.safetyBadgeAccomplishedThisRound || level.materialBadgeAccomplishedThisRound);

		// trucks within the budget, wood only: truck, money and material; a link loaded to 90 %: no safety
		level.NotifyLevelAccomplished(BridgeController.VehicleType.Truck);
		Assert.True(level.carBadgeAccomplishedBeforeThisRound);
		Assert.True(level.truckBadgeAccomplishedThisRound && level.moneyBadgeAccomplishedThisRound && level.materialBadgeAccomplishedThisRound);
		Assert.False(level.safetyBadgeAccomplishedThisRound);
		Assert.Equal(19, badges.GetAllAccomplishedBadgeCount());
		Assert.Equal(0, badges.GetCurrentRankIndex());

		// no link past half its strength: safety, the 20th badge, and the next rank with its achievement
		ingame.maxSimulateForceOfCurrentLevel = 0.3f;
		level.NotifyLevelAccomplished(BridgeController.VehicleType.Truck);
		Assert.True(level.safetyBadgeAccomplishedThisRound);
		Assert.Equal(1, PlayerPrefs.GetInt("Region0Level2_SAFETY"));
		Assert.Equal(20, badges.GetAllAccomplishedBadgeCount());
		Assert.Equal("Engineer", badges.GetCurrentRank());
		Assert.Contains("Flurry: event Achievement {id=BCP_Rank1Reached}", _log);

		// a steel link (free build mode): past the budget, and a material the material badge does not allow
		_Type("press EditButton", "press SteelButton");
		_Build(-1, 0, 2, 0);
		Assert.True(level.MoneyLeft < 0);
		_Type("press SimulateButton");
		ingame.maxSimulateForceOfCurrentLevel = 0.3f;
		level.NotifyLevelAccomplished(BridgeController.VehicleType.Truck);
		Assert.True(level.truckBadgeAccomplishedThisRound);
		Assert.False(level.moneyBadgeAccomplishedThisRound || level.safetyBadgeAccomplishedThisRound || level.materialBadgeAccomplishedThisRound);
		_AssertNoProblems();
	}

	[Fact]
	public void OldProfileIsUpgradedWithItsLevelsAndSavesMovedToTheNewOrder()
	{
		// a profile of version 1.2: five regions of six levels, its saves in RegionN/LevelM
		var old = new PersistentProfile();
		old.Initialize(RegionLoader.REGION_COUNT_v1_2, LevelLoader.LEVEL_COUNT_v1_2);
		old.saveGameVersion = 2;
		old.ingameCredits.Set(7);
		old.hasPassedOverviewTutorial = true;
		old.levelProfiles[1].vehiclePassedID = 2;	// region 1, level 2 of 1.2
		old.levelProfiles[1].maxScore = 4000;
		old.levelProfiles[LevelLoader.LEVEL_COUNT_v1_2 + 2].vehiclePassedID = 1;	// region 2, level 3
		old.levelProfiles[LevelLoader.LEVEL_COUNT_v1_2 + 2].maxScore = 2500;
		old.levelProfiles[4 * LevelLoader.LEVEL_COUNT_v1_2].maxScore = 999;	// region 5, which 1.3 no longer has
		Assert.True(PlayerProfile.Serialize(old));
		string oldSave = Path.Combine(_folder, "Region0", "Level1", "Savegame0.bridge");
		Directory.CreateDirectory(Path.GetDirectoryName(oldSave));
		File.WriteAllText(oldSave, "a bridge");

		_Start("press PlayButton", "press Region0Button");
		Assert.Contains("Upgrading savegames from v1.2 or earlier to v1.3", _log);
		PersistentProfile upgraded = _ReadProfile();
		Assert.Equal(3, upgraded.saveGameVersion);
		Assert.Equal(RegionLoader.REGION_COUNT * LevelLoader.LEVEL_COUNT, upgraded.levelProfiles.Length);
		Assert.Equal(4000, upgraded.levelProfiles[2].maxScore);	// level 2 of 1.2 is level 3 now
		Assert.Equal(2, upgraded.levelProfiles[2].vehiclePassedID);
		Assert.Equal(2500, upgraded.levelProfiles[LevelLoader.LEVEL_COUNT + 5].maxScore);	// region 2, level 3 is level 6
		Assert.Equal(0, upgraded.levelProfiles[1].maxScore);
		Assert.Equal(0, upgraded.levelProfiles[0].maxScore);
		int credits = 0;
		Assert.True(upgraded.ingameCredits.Get(ref credits));
		Assert.Equal(2, credits);
		Assert.Equal("a bridge", File.ReadAllText(Path.Combine(_folder, "Region0", "Level2", "Savegame0.bridge")));
		Assert.False(File.Exists(oldSave));
		Assert.False(Directory.Exists(Path.Combine(_folder, "Region0_old")));

		// the region screen follows: level 3 is open after it
		string shown = _Show();
		Assert.Contains("Level3Button [button]", shown);
		Assert.Contains("Level2Button [button, disabled]", shown);
		_AssertNoProblems();
	}

	[Fact]
	public void DoubleTapReminderIsShownOnceForTheProfile()
	{
		_WriteProfile(2);
		_Start(_ToLevel(2));
		_Type("press OKButton", "wait 30");
		_Build(-5, 0, -3, 0, -1, 0, 1, 0, 3, 0);
		Assert.Equal(4, BridgeController.Instance.GetTotalLinkCount());
		_Type("press UndoButton", "press UndoButton", "press UndoButton", "press UndoButton");
		Assert.Contains("Text \"Tip: right-click a link to remove it.\"", _Show());
		Assert.True(PlayerProfile.Instance.WasDoubleTapTutorialDisplayed());
		_Type("press OKButton", "press BackButton", "wait 60");
		Assert.True(_ReadProfile().wasDoubleTapReminderTutorialDisplayed);

		_Start("press PlayButton", "press Region0Button", "press PlayButton", "wait 60", "press OKButton", "wait 30");
		_Build(-5, 0, -3, 0, -1, 0, 1, 0, 3, 0);
		_Type("press UndoButton", "press UndoButton", "press UndoButton", "press UndoButton");
		Assert.Equal(0, BridgeController.Instance.GetTotalLinkCount());
		Assert.DoesNotContain("Tip: right-click", _Show());
		_AssertNoProblems();
	}
}
