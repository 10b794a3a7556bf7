using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using BridgeConstructorStart;
using UnityEngine;
using Xunit;

// Jobs 1-3, 13 and 14 run from the start as a player runs them (typed commands), and the rules of the menus.
public class MenuTests : PlayerTest
{
	readonly string _directory = Directory.GetCurrentDirectory();

	// Starts the game (from the folder `from` when given: its Cfg/game.cfg and Data/), runs the commands, answers what they printed.
	string Play(string commands, string from = null)
	{
		Directory.SetCurrentDirectory(from ?? _directory);
		int start = _output.GetStringBuilder().Length;
		Player.Run(new StringReader(commands.Replace(';', '\n')), _output);
		_AssertNoProblems();
		return _output.ToString().Substring(start);
	}

	// More commands in the running game; answers what they printed.
	string Then(params string[] commands)
	{
		int start = _output.GetStringBuilder().Length;
		foreach (string command in commands)
			Player.Execute(command);
		_AssertNoProblems();
		return _output.ToString().Substring(start);
	}

	static PlayerProfile Profile { get { return SingletonMonoBehaviour<PlayerProfile>.Instance; } }

	[Fact]
	public void Job1_NextStartReadsTheKeptProfileAndMusicSetting()
	{
		Play("press MusicButton;press PlayButton;press Region0Button;quit");
		Assert.False(AudioController.IsPlaying("Menu_Music"));

		string shown = Play("press PlayButton;show");
		Assert.True(Profile.IsOverviewTutorialPassed());
		Assert.DoesNotContain("OverviewTutorial", shown);
		Assert.False(AudioController.IsMusicEnabled());
		Assert.False(AudioController.IsPlaying("Menu_Music"));
	}

	[Fact]
	public void Job2_StartMenuButtons()
	{
		Play("press PlayButton;press Region0Button;press BackButton;press BackButton");
		Assert.True(Profile.IsOverviewTutorialPassed());

		Assert.Contains("scene Credits", Then("press CreditsButton", "show"));
		Assert.Contains("scene StartMenu", Then("press BackButton", "show"));
		Assert.Contains("scene ExitConfirmation", Then("press ExitButton", "show"));
		Then("press NoButton");
		Assert.Equal("StartMenu", Application.loadedLevelName);

		Then("press MusicButton");
		Assert.Equal(0, PlayerPrefs.GetInt("MusicEnabled", 1));
		Assert.False(AudioController.IsPlaying("Menu_Music"));

		string signedIn = Then("press GamersNetworkButton", "wait 120", "press GamersNetworkButton", "show");
		Assert.Contains("AchievementButton [button]", signedIn);
		Assert.Contains("LeaderboardButton [button]", signedIn);
		Then("press AchievementButton", "press LeaderboardButton");
		Assert.Contains("GamersNetwork: ShowAchievements()", _log);
		Assert.Contains(_log, m => m.StartsWith("GamersNetwork: ShowLeaderboard"));
		string signedOut = Then("press SignoutButton", "show");
		Assert.False(SingletonMonoBehaviour<GamersNetwork>.Instance.isPlayerAuthenticated);
		Assert.DoesNotContain("AchievementButton", signedOut);
		Assert.DoesNotContain("MoreGamesButton", signedOut);	// no ad cached: More games stays hidden

		Assert.Contains("scene RestartConfirmation", Then("press RestartGameButton", "show"));
		Then("press YesButton");
		Assert.Contains("Deleting profile", _log);
		Assert.Equal("StartMenu", Application.loadedLevelName);
		Assert.False(Profile.IsOverviewTutorialPassed());

		Then("press ExitButton", "press YesButton");
		Assert.True(EngineHost.quitRequested);
	}

	// The entry scene's ad object, here with a PlayHaven manager (given a token and secret), started as a scene starts it.
	static PlayHaven.PlayHavenManager StartAds()
	{
		GameObject ads = new GameObject("AdProvider");
		ads.SetActive(false);
		PlayHaven.PlayHavenManager manager = ads.AddComponent<PlayHaven.PlayHavenManager>();
		manager.token = manager.secret = "BridgeConstructor";
		AdProviderImplementation_PlayHaven playHaven = ads.AddComponent<AdProviderImplementation_PlayHaven>();
		playHaven.location_Default.internalLocationID = "default";
		playHaven.location_LevelFinished.internalLocationID = "level_finished";
		ads.AddComponent<BridgeConstructorAdProvider>().adProvider_Fullscreens = BridgeConstructorAdProvider.Provider.PlayHaven;
		ads.SetActive(true);
		return manager;
	}

	[Fact]
	public void Job2_MoreGamesAndInterstitialsAreAskedForInTurnWhilePreloadsFail()
	{
		StartAds();
		EngineHost.Step(5);
		Assert.Contains("PlayHaven: CacheInterstitial more_games", _log);
		Assert.Contains("PlayHaven: CacheInterstitial default", _log);
		Assert.Contains("PlayHaven: CacheInterstitial level_finished", _log);
		Assert.False(TordeRel.AdProvider.AdProvider.HasCachedMoreApps());	// none had content: More games stays hidden
		_AssertNoProblems();
	}

	[Fact]
	public void Job2_AdRewardReachesTheGameThatListensAfterTheAdsStarted()
	{
		PlayHaven.PlayHavenManager manager = StartAds();
		string rewarded = null;
		Action<string, int> listener = (name, quantity) => rewarded = name + " x" + quantity;
		TordeRel.AdProvider.AdProvider.OnRewardPlayer += listener;
		// PlayHaven gives a reward
		var given = (PlayHaven.RewardTriggerHandler)typeof(PlayHaven.PlayHavenManager).GetField("OnRewardGiven", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
		given(1, new PlayHaven.Reward { name = "coins", quantity = 5 });
		TordeRel.AdProvider.AdProvider.OnRewardPlayer -= listener;
		Assert.Equal("coins x5", rewarded);
	}

	[Fact]
	public void Job2_BannerStoppedAndShownAgainRunsOneLoop()
	{
		AppearingBanner banner = new GameObject("AppearingBanner").AddComponent<AppearingBanner>();
		banner.ShowBanner(0, 0.4f, 10f, 1f);	// as the demo's start menu shows it, the first after a second
		EngineHost.Step(30);
		banner.StopBanner();
		banner.ShowBanner(0, 0.4f, 10f, 2f);
		UnityEngine.Random.seed = 3;
		EngineHost.Step(150);	// each showing draws the wait for the next one
		float next = UnityEngine.Random.Range(0f, 1f);
		UnityEngine.Random.seed = 3;
		UnityEngine.Random.Range(0f, 1f);	// the one showing's draw
		Assert.Equal(UnityEngine.Random.Range(0f, 1f), next);
	}

	[Fact]
	public void Job3_OverviewRegionLevelAndBack()
	{
		Assert.Contains("Region1Button [button, disabled]", Play("press PlayButton;show"));
		var secondScenes = new List<string>();
		var loadingScreenStates = new List<ScreenController.LoadState>();
		ScreenController.Instance.SecondSceneLoadedEvent += (sender, arguments) => secondScenes.Add(Application.loadedLevelName);
		ScreenController.Instance.StartCoroutine(WatchLoadingScreens(loadingScreenStates));
		string region = Then("press Region0Button", "show");
		Assert.Contains("scene Region0", region);
		Assert.Contains("Level1Button [button, disabled]", region);
		Assert.Contains("LevelLength \"8 m\"", region);
		Assert.Contains("WoodIcon", region);
		Assert.DoesNotContain("SteelIcon", region);

		Then("press PlayButton");
		Assert.Equal("Region0Level0", Application.loadedLevelName);
		Assert.Equal(0, SingletonMonoBehaviour<LevelLoader>.Instance.currentLevel);
		// the second scene is the one after the loading screen, which shows while that scene loads
		Assert.Equal(new[] { "Region0", "Region0Level0" }, secondScenes);
		Assert.Equal(new[] { ScreenController.LoadState.LoadRequested, ScreenController.LoadState.LoadRequested }, loadingScreenStates);

		Then("press OKButton", "press BackButton");
		Assert.Equal("Region0", Application.loadedLevelName);
		Then("press BackButton");
		Assert.Equal("Overview", Application.loadedLevelName);
	}

	// the load state in each frame that a loading screen shows
	static IEnumerator WatchLoadingScreens(List<ScreenController.LoadState> states)
	{
		while (true)
		{
			if (Application.loadedLevelName.EndsWith("LoadingScreen"))
				states.Add(ScreenController.Instance.GetLoadState());
			yield return null;
		}
	}

	[Fact]
	public void OverviewShowsANewRankOnceUntilItsOKButton()
	{
		Play("press PlayButton;press Region0Button");
		for (int l = 0; l < 4; l++)
		{
			foreach (BadgeManager.Badge badge in Enum.GetValues(typeof(BadgeManager.Badge)))
				BadgeManager.Instance.SaveBadge(badge, BadgeManager.GetBadgeId("Region0Level" + l, badge));
		}
		string shown = Then("press BackButton", "press Region0Button", "show");
		Assert.Contains("Text \"You have collected 20 badges and reached\\nthe rank Engineer.", shown);
		Assert.Equal("Overview", Application.loadedLevelName);	// the box holds the region buttons

		Assert.DoesNotContain("NewRankAccomplished", Then("press OKButton", "show"));
		Then("press Region0Button", "press BackButton");
		Assert.DoesNotContain("NewRankAccomplished", Then("show"));
	}

	[Fact]
	public void LockedLevelsAndRegionsOpenAsTheProfileAccomplishesThem()
	{
		Play("press PlayButton;press Region0Button");
		RegionMapButtonHandler map = UnityEngine.Object.FindObjectOfType<RegionMapButtonHandler>();
		Then("press Level2Button");
		Assert.Equal(0, map.level);
		Assert.False(map.IsLevelOpen(2));

		for (int l = 0; l < 3; l++)
			Profile.NotifyLevelAccomplished(0, l, 1, 100, false);
		Then("press BackButton", "press Region0Button");
		map = UnityEngine.Object.FindObjectOfType<RegionMapButtonHandler>();
		Assert.Equal(3, map.level);	// the last open level
		Assert.False(map.IsLevelOpen(4));

		// back from a level: that level again, the next one once it is accomplished
		Then("press Level1Button", "press PlayButton");
		SingletonMonoBehaviour<RegionLoader>.Instance.LoadCurrentRegion();
		EngineHost.Step(5);
		Assert.Equal(1, UnityEngine.Object.FindObjectOfType<RegionMapButtonHandler>().level);
		Then("press PlayButton");
		SingletonMonoBehaviour<RegionLoader>.Instance.hasAccomplishedPreviousLevel = true;
		SingletonMonoBehaviour<RegionLoader>.Instance.LoadCurrentRegion();
		EngineHost.Step(5);
		map = UnityEngine.Object.FindObjectOfType<RegionMapButtonHandler>();
		Assert.Equal(2, map.level);
		Cheat("_unlockAllLevels");
		Assert.True(map.IsLevelOpen(7));

		for (int l = 3; l < LevelLoader.LEVEL_COUNT; l++)
			Profile.NotifyLevelAccomplished(0, l, 1, 100, false);
		Then("press BackButton");
		OverviewButtonHandler overview = UnityEngine.Object.FindObjectOfType<OverviewButtonHandler>();
		Assert.True(overview.IsRegionOpen(1));
		Assert.False(overview.IsRegionOpen(2));
		Cheat("_unlockAllRegions");
		Assert.True(overview.IsRegionOpen(3));
	}

	// the cheat's inspector switch
	static void Cheat(string field)
	{
		typeof(TordeRel.Cheat).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(SingletonMonoBehaviour<TordeRel.Cheat>.Instance, true);
	}

	[Fact]
	public void Job14_SettingsFileKeys()
	{
		string from = Path.Combine(_folder, "game");
		Directory.CreateDirectory(Path.Combine(from, "Cfg"));
		Directory.CreateDirectory(Path.Combine(from, "Data"));
		foreach (string file in Directory.GetFiles(Path.Combine(Scenes.FindSourceFolder(), "Data")))
			File.Copy(file, Path.Combine(from, "Data", Path.GetFileName(file)));
		File.WriteAllText(Path.Combine(from, "Cfg", "game.cfg"), "DisplayFPS=1\nMusic=0\nAudio=0\nUnlockAllLevels=1\n");

		string shown = Play("press PlayButton;press Region3Button;show", from);
		Assert.Contains("Level7Button [button]", shown);
		Assert.DoesNotContain("disabled", shown);
		Assert.True(Profile.allLevelsUnlocked);
		Assert.Equal(DisplayFPS.Position.eCenterTop, SingletonMonoBehaviour<DisplayFPS>.Instance.position);
		Assert.True(SingletonMonoBehaviour<DisplayFPS>.Instance.lastFPS > 0);
		Assert.True(SingletonMonoBehaviour<AudioController>.Instance.DisableAudio);
		Assert.False(AudioController.IsPlaying("Menu_Music"));
	}

	[Fact]
	public void Job13_LocalizedLabelsLanguageSwitchAndTranslationService()
	{
		string shown = Play("press CreditsButton;show");
		Assert.Contains("BackButton [button]", shown);
		Assert.Contains("Label \"Back\"", shown);
		Assert.Equal("Do you really want to quit?", Localizer.Text("LC_Exit_Question"));

		Assert.True(Localizer.Instance.SetLanguage("German"));
		Assert.Contains("Label \"Spielen\"", Then("press BackButton", "show"));
		Assert.Equal("Willst du das Spiel wirklich beenden?", Localizer.Text("LC_Exit_Question"));

		TordeRel.Localization.TranslationService translation = UnityEngine.Object.FindObjectOfType<TordeRel.Localization.TranslationService>();
		Assert.Equal("Back", translation.GetTranslation("LC_Back"));
		translation.currentLanguage = "de";
		Assert.Equal("Zurück", translation.GetTranslation("LC_Back"));
	}
}
