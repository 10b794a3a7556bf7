using System.Reflection;
using TordeRel;
using TordeRel.InAppStore;
using TordeRel.Pushwoosh;
using BridgeConstructor;
using UnityEngine;

namespace BridgeConstructorStart
{
	public static partial class Scenes
	{
		/// <summary>
		/// The entry scene: the shader loader with its progress message, then one persistent tree with the
		/// application and the managers that every later scene reaches through their singletons.
		/// BridgeConstructorApplication's Awake loads the shaders and then the first scene.
		/// </summary>
		static void BuildEntry()
		{
			GameObject shaders = Root("ShaderReferences");
			Add<ShaderReferences>(shaders).shaders = new[] { "Diffuse", "Transparent/Diffuse", "Unlit/Transparent", "tk2d/BlendVertexColor" };
			GameObject loading = Gui("LoadingGUI");
			GameObject progress = Make("MessageProgressIndicator", loading);
			MessageProgressIndicator indicator = Add<MessageProgressIndicator>(progress);
			indicator.messageLabel = Label("Message", progress, 0, -40, string.Empty);
			indicator.largeCogWheel = Add<RotatingObject>(Sprite("LargeCogWheel", progress, -30, 20));
			indicator.smallCogWheel = Add<RotatingObject>(Sprite("SmallCogWheel", progress, 30, 40));

			GameObject entry = Root(Entry);
			Add<EntryScene>(entry);
			GameObject prefabs = Prefabs();
			prefabs.transform.parent = entry.transform;

			// managers the application's Awake and Start reach
			GameObject app = Make("BridgeConstructorApplication", entry);
			app.tag = "BridgeConstructorApplication";
			Add<Flurry>(app).flurryAppID = "BridgeConstructor";
			BridgeConstructorApplication application = Add<BridgeConstructorApplication>(app);
			application.applicationVersion = "1.3";
			application.firstScene = "StartMenu";
			application.isDebugLoggingStatus = true;

			Add<BridgeScreenController>(entry, "ScreenController").isDebugLoggingStatus = true;
			tk2dTextMesh tooltip = Label("TooltipLabel", prefabs, 0, 0, string.Empty);
			Label("Background", tooltip.gameObject, 0, 0, string.Empty);
			Add<BridgeTooltip>(entry, "Tooltip").tooltipPrefab = tooltip;

			ConfigurableLocalizer localizer = Add<ConfigurableLocalizer>(entry, "Localizer");
			localizer.localisations = new[] {
				new ConfigurableLocalizer.LanguageNameAndTextFile { name = "English", textFile = Data("English.txt") },
				new ConfigurableLocalizer.LanguageNameAndTextFile { name = "German", textFile = Data("German.txt") },
			};
			GameObject translation = Make("TranslationService", entry);
			Add<Initializer>(translation);	// InitializationBehaviours initialize through it
			Add<TordeRel.Localization.TranslationService>(translation).languageFile = Data("Translation.json");

			// profile, loaders and settings
			FacebookAuthorizerController facebook = Add<FacebookAuthorizerController>(entry, "FacebookAuthorizerController");
			facebook.applicationId = "BridgeConstructor";
			facebook.publishPermissions = new[] { "publish_actions" };	// the score screen posts its screenshot
			Add<AudioController>(entry, "AudioController");
			Add<DisplayFPS>(entry, "DisplayFPS");
			Add<PlayerProfile>(entry, "PlayerProfile").isDebugLogging = true;
			LevelLoader levelLoader = Add<LevelLoader>(entry, "LevelLoader");
			levelLoader.levelInfoTable = Data("LevelInfo.txt");
			levelLoader.isDebugLoggingStatus = true;
			Add<RegionLoader>(entry, "RegionLoader").isDebugLoggingStatus = true;
			Add<SavegameController>(entry, "SavegameController").isDebugLoggingStatus = true;
			Add<BridgeGameCfgFile>(entry, "GameCfgFile");
			Cheat cheat = Add<Cheat>(entry, "Cheat");
			typeof(Cheat).GetField("_allowGui", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(cheat, true);	// a development build's setting
			GameObject cheatGui = Make("CheatGui", entry);
			Add<TordeRel.CheatGui.CheatGui>(cheatGui).enabled = false;	// shown while enabled
			Add<LongPressRecognizer>(cheatGui);
			Add<BridgeConstructorOnLongPressOrGestureToggler>(cheatGui).cheatGui = cheatGui.GetComponent<TordeRel.CheatGui.CheatGui>();
			Add<Screenshooter>(entry, "Screenshooter");
			DefaultScreenshots screenshots = Add<DefaultScreenshots>(entry, "DefaultScreenshots");
			screenshots.slotPlaceholderScreenshot = new Texture2D(64, 64);
			screenshots.region0DefaultScreenshots = Textures(8);
			screenshots.region1DefaultScreenshots = Textures(8);
			screenshots.region2DefaultScreenshots = Textures(8);
			screenshots.region3DefaultScreenshots = Textures(8);
			screenshots.region4DefaultScreenshots = Textures(8);

			Add<OldFingerGestures.FingerGestures>(entry, "FingerGestures");
			AnimationCurvesManager curves = Add<AnimationCurvesManager>(entry, "AnimationCurvesManager");
			curves.tutorialInit = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.3f, 1));
			curves.tutorialDestroy = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.3f, 0));
			curves.tutorialHighLightButton = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 1.2f), new Keyframe(1, 1));
			BadgeManager badges = Add<BadgeManager>(entry, "BadgeManager");
			badges.badgesRequiredForRegion = new[] { 20, 60, 120 };
			for (int r = 0; r < RegionLoader.REGION_COUNT; r++)
			{
				for (int l = 0; l < LevelLoader.LEVEL_COUNT; l++)
				{
					GameObject level = Make(RegionLoader.GetRegionIdentifier(r) + LevelLoader.GetLevelIdentifier(l), prefabs);
					LevelSettings(level, r, l);
					badges.levelControllers[r * LevelLoader.LEVEL_COUNT + l] = level.transform;
				}
			}

			// services
			GameObject gamersNetwork = Make("GamersNetwork", entry);
			GamersNetwork network = Add<GamersNetwork>(gamersNetwork);
			network.useDebugImplementation = true;
			Add<GamersNetworkInstantiation>(gamersNetwork);
			Add<Leaderboards>(gamersNetwork);
			Add<Achievements>(gamersNetwork);	// its achievements made by AddComponent, as Unity's serializer makes serialized fields
			GameObject ads = Make("AdProvider", entry);
			AdProviderImplementation_PlayHaven playHaven = Add<AdProviderImplementation_PlayHaven>(ads);
			playHaven.location_Default.internalLocationID = "default";
			playHaven.location_GameStart.internalLocationID = "game_start";
			playHaven.location_LevelStart.internalLocationID = "level_start";
			playHaven.location_LevelFinished.internalLocationID = "level_finished";
			Add<AdProviderImplementation_Chartboost>(ads);
			Add<BridgeConstructorAdProvider>(ads).adProvider_Fullscreens = BridgeConstructorAdProvider.Provider.PlayHaven;
			GameObject store = Make("InAppStore", entry);
			Add<DebugInAppStoreImplementation>(store);
			Add<BridgeConstructorInAppStore>(store);
			GameObject push = Make("[Pushwoosh]", entry);
			Add<DebugPushwooshImplementation>(push);
			Add<BridgeConstructorPushwoosh>(push);

			// the log upload tool (LogHook, the current and previous log files): Ctrl+L on the start menu opens it,
			// it uploads to the log server, here the stand-in on this machine
			global::UnitySendLog.UnitySendLog sendLog = Add<global::UnitySendLog.UnitySendLog>(entry, "UnitySendLog");
			sendLog.ApplicationName = "BridgeConstructor";
			sendLog.ShowGuiInSceneWithName = "StartMenu";
			sendLog._serverIp = "127.0.0.1";
			sendLog._port = LogServerStandIn.Start(0).ToString();
		}

		static Texture2D[] Textures(int count)
		{
			Texture2D[] textures = new Texture2D[count];
			for (int i = 0; i < count; i++)
				textures[i] = new Texture2D(64, 64);
			return textures;
		}
	}
}
