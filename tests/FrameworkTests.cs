using System.Collections;
using System.Collections.Generic;
using TordeRel;
using TordeRel.Coroutines.CustomCoroutines;
using TordeRel.Localization;
using UnityEngine;
using Xunit;

public class FrameworkTests : PersistentDataTest
{
	// A screen's handler as the game's screens have one: it hears of each press.
	public class RecordingButtonHandler : ButtonHandler
	{
		public List<string> pressed = new List<string>();
		public override void OnButtonPressed(Button button) { pressed.Add(button.name); }
		public override void OnButtonEntered(Button button) { }
		public override void OnButtonExited(Button button) { }
	}

	// A user of services, as the game's InitializationBehaviours are.
	public class ServiceUser : InitializationBehaviour
	{
		public TranslationService translations;
		public SlowService slow;
		public bool enabledEx;

		protected override IEnumerable AwakeEx()
		{
			yield return base.AwakeEx();
			yield return GetService(out translations);
			yield return GetService(out slow);
		}

		protected override void OnEnableEx() { enabledEx = true; }
	}

	// A service that needs a frame to initialize.
	public class SlowService : InitializationBehaviour
	{
		protected override IEnumerable AwakeEx()
		{
			yield return base.AwakeEx();
			yield return null;
		}
	}

	// The game's one tooltip, as BridgeTooltip is, keeping the tips it showed, and its widgets.
	public class RecordingTooltip : Tooltip<string>
	{
		public List<string> triggered = new List<string>();
		public override void OnEnter() { }
		public override void OnTrigger(string tip) { triggered.Add(tip); }
		public override void OnExit() { }
		public override void OnReset() { }
	}

	public class TextTooltipWidget : TooltipWidget<string, RecordingTooltip> { }

	// A behaviour with a coroutine that waits on game time, as the score screen's badges do.
	public class WaitingBehaviour : MonoBehaviour
	{
		public int resumed;
		void Start() { StartCoroutine(WaitThenCount()); }
		IEnumerator WaitThenCount() { while (true) { yield return new WaitForSeconds(0.1f); resumed++; } }
	}

	[Fact]
	public void CoroutinesStopWhenTheirBehaviourIsDestroyedByDestroyOrWithTheScene()
	{
		WaitingBehaviour inScene = null;
		EngineHost.RegisterScene("Level", () => inScene = new GameObject("Badges").AddComponent<WaitingBehaviour>());
		EngineHost.RegisterScene("Next", () => { });
		EngineHost.LoadScene("Level");
		WaitingBehaviour destroyed = new GameObject("Tutorial").AddComponent<WaitingBehaviour>();
		EngineHost.Step(10);
		Assert.Equal(1, inScene.resumed);

		Object.Destroy(destroyed.gameObject);
		Application.LoadLevel("Next");
		EngineHost.Step(30);
		Assert.Equal(1, inScene.resumed);
		Assert.Equal(1, destroyed.resumed);
	}

	[Fact]
	public void SingletonIsFoundAsTheLoopCreatesAndDestroysIt()
	{
		EngineHost.RegisterScene("WithScreens", () => new GameObject("ScreenController").AddComponent<BridgeScreenController>());
		EngineHost.RegisterScene("Empty", () => { });
		Assert.False(SingletonMonoBehaviour<ScreenController>.DoesInstanceExist());

		EngineHost.LoadScene("WithScreens");
		Assert.True(SingletonMonoBehaviour<ScreenController>.DoesInstanceExist());
		ScreenController screens = ScreenController.Instance;
		Assert.IsType<BridgeScreenController>(screens);
		Assert.Equal("ScreenController", screens.name);

		Application.LoadLevel("Empty");
		Assert.Same(screens, ScreenController.Instance);
		EngineHost.Step();
		Assert.Equal("Empty", Application.loadedLevelName);
		Assert.False(SingletonMonoBehaviour<ScreenController>.DoesInstanceExist());
		Assert.Null(SingletonMonoBehaviour<ScreenController>.Instance);
	}

	[Fact]
	public void ButtonPressedThroughTheMouseReachesItsHandler()
	{
		GameObject gui = new GameObject("GUI");
		RecordingButtonHandler handler = gui.AddComponent<RecordingButtonHandler>();
		Camera camera = new GameObject("Camera").AddComponent<Camera>();
		camera.transform.parent = gui.transform;
		camera.transform.position = new Vector3(0f, 0f, -10f);
		camera.orthographic = true;
		camera.orthographicSize = 5f;
		GameObject play = new GameObject("PlayButton");
		play.transform.parent = gui.transform;
		play.AddComponent<BoxCollider>().size = new Vector3(2f, 1f, 0.2f);
		SpriteButton button = play.AddComponent<SpriteButton>();
		button.inputAxisName = "";
		button.up = "play_up";
		button.down = "play_down";
		button.UpdateSpriteIds();
		tk2dSprite sprite = play.GetComponent<tk2dSprite>();

		Input.SetMousePosition(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f));
		EngineHost.Step();
		Input.SetMouseButton(0, true);
		EngineHost.Step();
		Assert.Equal("play_down", sprite.CurrentSprite.name);
		Assert.Empty(handler.pressed);
		Input.SetMouseButton(0, false);
		EngineHost.Step();
		Assert.Equal("play_up", sprite.CurrentSprite.name);
		Assert.Equal(new[] { "PlayButton" }, handler.pressed);

		// A press that starts beside the button presses nothing.
		Input.SetMousePosition(new Vector3(10f, 10f, 0f));
		Input.SetMouseButton(0, true);
		EngineHost.Step();
		Input.SetMousePosition(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f));
		EngineHost.Step();
		Input.SetMouseButton(0, false);
		EngineHost.Step();
		Assert.Single(handler.pressed);

		// A button with no handler above it still calls back whoever listens to it.
		GameObject back = new GameObject("BackButton");
		back.transform.position = new Vector3(3f, 0f, 0f);
		back.AddComponent<BoxCollider>().size = new Vector3(2f, 1f, 0.2f);
		SpriteButton backButton = back.AddComponent<SpriteButton>();
		backButton.inputAxisName = "";
		back.GetComponent<PointableWidget>().viewCamera = camera;
		int backPressed = 0;
		backButton.OnPressed += () => backPressed++;
		Input.SetMousePosition(camera.WorldToScreenPoint(back.transform.position));
		EngineHost.Step();
		Input.SetMouseButton(0, true);
		EngineHost.Step();
		Input.SetMouseButton(0, false);
		EngineHost.Step();
		Assert.Equal(1, backPressed);
		Assert.Single(handler.pressed);
	}

	[Fact]
	public void TooltipShowsTheTipOfTheWidgetThePointerMovedOnto()
	{
		RecordingTooltip tooltip = new GameObject("Tooltip").AddComponent<RecordingTooltip>();
		tooltip.triggerDelay = 0.1f;
		GameObject gui = new GameObject("GUI");
		Camera camera = new GameObject("Camera").AddComponent<Camera>();
		camera.transform.parent = gui.transform;
		camera.transform.position = new Vector3(0f, 0f, -10f);
		camera.orthographic = true;
		camera.orthographicSize = 5f;
		foreach (string tip in new[] { "Simulate", "Pause" })	// side by side; the one on the right updates first
		{
			GameObject go = new GameObject(tip + "Button");
			go.transform.parent = gui.transform;
			go.transform.position = new Vector3(tip == "Pause" ? -1f : 1f, 0f, 0f);
			go.AddComponent<BoxCollider>().size = new Vector3(2f, 1f, 0.2f);
			go.AddComponent<TextTooltipWidget>().tip = tip;
		}

		Input.SetMousePosition(camera.WorldToScreenPoint(new Vector3(-1f, 0f, 0f)));
		EngineHost.Step(10);
		Input.SetMousePosition(camera.WorldToScreenPoint(new Vector3(1f, 0f, 0f)));
		EngineHost.Step(10);
		Assert.Equal(new[] { "Pause", "Simulate" }, tooltip.triggered);
	}

	[Fact]
	public void ToggleGroupKeepsOneButtonOnAndPassesPressesOn()
	{
		GameObject gui = new GameObject("GUI");
		RecordingButtonHandler handler = gui.AddComponent<RecordingButtonHandler>();
		GameObject group = new GameObject("Materials");
		group.transform.parent = gui.transform;
		var buttons = new List<SpriteButton>();
		foreach (string name in new[] { "WoodButton", "SteelButton" })
		{
			GameObject go = new GameObject(name);
			go.transform.parent = group.transform;
			SpriteButton b = go.AddComponent<SpriteButton>();
			b.inputAxisName = "";
			b.isToggleButton = true;
			buttons.Add(b);
		}
		ToggleButtonGroupHandler toggles = group.AddComponent<ToggleButtonGroupHandler>();
		Assert.Equal(2, toggles.buttons.Length);

		toggles.SetSingleButtonToggledOn("SteelButton");
		Assert.False(buttons[0].IsToggledOn());
		Assert.True(buttons[1].IsToggledOn());

		toggles.OnButtonPressed(buttons[0]);
		Assert.True(buttons[0].IsToggledOn());
		Assert.False(buttons[1].IsToggledOn());
		Assert.Equal(new[] { "WoodButton" }, handler.pressed);
	}

	[Fact]
	public void ConfigurableLocalizerAnswersTextsAndSwitchesLanguage()
	{
		GameObject go = new GameObject("Localizer");
		go.SetActive(false);
		ConfigurableLocalizer localizer = go.AddComponent<ConfigurableLocalizer>();
		localizer.localisations = new[]
		{
			new ConfigurableLocalizer.LanguageNameAndTextFile { name = "English", textFile = new TextAsset("LC_Max\tMax\nLC_TotalBadges\tBadges\\nin total\n") },
			new ConfigurableLocalizer.LanguageNameAndTextFile { name = "German", textFile = new TextAsset("LC_Max\tMax.\r\nLC_TotalBadges\tAbzeichen\r\n") },
		};
		go.SetActive(true);

		Assert.Equal("English", Localizer.Instance.currentLanguage);
		Assert.Equal("Max", Localizer.Text("LC_Max"));
		Assert.Equal("Badges\nin total", Localizer.Text("LC_TotalBadges"));
		Assert.True(Localizer.IsIdentifier("LC_Max"));
		Assert.False(Localizer.IsIdentifier("Max"));

		Assert.True(localizer.SetLanguage("German"));
		Assert.Equal("German", Localizer.Instance.currentLanguage);
		Assert.Equal("Abzeichen", Localizer.Text("LC_TotalBadges"));
		Assert.False(localizer.SetLanguage("Klingon"));
		Assert.Equal("German", Localizer.Instance.currentLanguage);
		Assert.Equal("LC_Missing", Localizer.Text("LC_Missing"));
	}

	[Fact]
	public void WordWrapKeepsExplicitLineBreaks()
	{
		Assert.Equal("The quick\nbrown fox\njumps\nover it",
			TextMeshUtility.GetWordWrappedTextExplicitLinebreaks("The quick brown fox jumps\nover it", 10, null));
		Assert.Equal("a\nextraordinarily\nlong", TextMeshUtility.GetWordWrappedTextExplicitLinebreaks("a extraordinarily long", 6, new[] { ' ' }));
		Assert.Equal("left as is", TextMeshUtility.GetWordWrappedTextExplicitLinebreaks("left as is", 0, null));

		GameObject box = new GameObject("MessageBox");
		box.SetActive(false);
		MessageBox messageBox = box.AddComponent<MessageBox>();
		messageBox.label = new GameObject("Label").AddComponent<tk2dTextMesh>();
		messageBox.backgroundSprite = new GameObject("Background").transform;
		messageBox.backgroundSprite.position = new Vector3(3f, 2f, 0f);
		messageBox.lineWidth = 12;
		box.SetActive(true);
		messageBox.text = "Build a bridge across the river";
		Assert.Equal("Build a\nbridge\nacross the\nriver", messageBox.label.text);
		Assert.Equal(3f, messageBox.label.transform.position.x, 4);
		Assert.Equal(2f, messageBox.label.transform.position.y, 4);
	}

	[Fact]
	public void InjectionFindsServicesThroughTheirProviderAndWaitsForThem()
	{
		new GameObject("Initializer").AddComponent<Initializer>();
		GameObject services = new GameObject("Services");
		services.SetActive(false);
		services.AddComponent<InstanceServiceProvider>();
		GameObject translation = new GameObject("Translation");
		translation.transform.parent = services.transform;
		translation.AddComponent<TranslationService>().languageFile = new TextAsset("{\"en\": {\"PLAY\": \"Play\"}, \"de\": {\"PLAY\": \"Spielen\"}}");
		GameObject slowObject = new GameObject("Slow");
		slowObject.transform.parent = services.transform;
		SlowService slow = slowObject.AddComponent<SlowService>();
		services.SetActive(true);
		Assert.False(slow.IsInitialized());
		Assert.True(Initializer.IsInitializing);

		ServiceUser user = new GameObject("User").AddComponent<ServiceUser>();
		Assert.NotNull(user.translations);
		Assert.True(user.translations.IsInitialized());
		Assert.Same(slow, user.slow);
		Assert.False(user.IsInitialized());
		Assert.False(user.enabledEx);

		EngineHost.Step(3);
		Assert.False(Initializer.IsInitializing);
		Assert.True(slow.IsInitialized());
		Assert.True(user.IsInitialized());
		Assert.True(user.enabledEx);
		Assert.True(user.enabled);
		Assert.Equal("Play", user.translations.GetTranslation("PLAY"));
		user.translations.currentLanguage = "de";
		Assert.Equal("Spielen", user.translations.GetTranslation("PLAY"));

		// A provider of instances makes its instance again once the old one is gone.
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		GameObject prefab = new GameObject("Handlers");
		prefab.transform.parent = prefabs.transform;
		prefab.AddComponent<RecordingButtonHandler>();
		DynamicInstanceServiceProvider dynamic = new GameObject("Dynamic").AddComponent<DynamicInstanceServiceProvider>();
		typeof(DynamicInstanceServiceProvider).GetField("prefabs", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(dynamic, new[] { prefab });
		RecordingButtonHandler handlers = Injection.Get<RecordingButtonHandler>(user);
		Assert.Equal("Handlers", handlers.name);
		Object.Destroy(handlers.gameObject);
		EngineHost.Step();
		Assert.True(Injection.Get<RecordingButtonHandler>(user));
	}

	[Fact]
	public void WaitAllIsDoneWhenAllItsYieldsAre()
	{
		var waitAll = new WaitAllYieldInstruction();
		Assert.Equal(YieldState.Done, waitAll.State);
		var finished = new List<IYield>();
		var host = new GameObject("Host").AddComponent<RecordingButtonHandler>();
		CoroutineEx frame = CoroutineEx.Start(host, new[] { (object)null });
		waitAll = new WaitAllYieldInstruction(new IYield[] { Yield.Done, frame });
		waitAll.WhenFinished(finished.Add);
		Assert.Equal(YieldState.Yielding, waitAll.State);
		EngineHost.Step(2);
		Assert.Equal(YieldState.Done, frame.State);
		Assert.Equal(new IYield[] { waitAll }, finished);
	}
}
