using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TordeRel.InAppStore;
using UnityEngine;
using Xunit;

public class ServiceTests : IDisposable
{
	private readonly List<string> _log = new List<string>();
	private readonly string _folder;
	private readonly string _previousPath;

	public ServiceTests()
	{
		_previousPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
		_folder = Path.Combine(Path.GetTempPath(), "ServiceTests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(_folder);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", _folder);
		TordeRel.LogHook.OnUnityLog += _OnLog;
	}

	public void Dispose()
	{
		TordeRel.LogHook.OnUnityLog -= _OnLog;
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", _previousPath);
		Directory.Delete(_folder, true);
	}

	private void _OnLog(string condition, string stackTrace, LogType type)
	{
		_log.Add(condition);
	}

	[Fact]
	public void AchievementReportedBeforeSignInIsQueuedAndSentOnceSignedIn()
	{
		EngineHost.Reset();
		new GameObject("Flurry").AddComponent<Flurry>();
		GamersNetwork network = new GameObject("GamersNetwork").AddComponent<GamersNetwork>();
		network.useDebugImplementation = true;
		var achievement = new BridgeAchievements { gamersNetworkID = "BCP_CloseCall" };
		network.RegisterAchievement(achievement);
		network.Initialize(); // the Debug implementation signs the player in at once
		network.Logout();
		Assert.False(network.isPlayerAuthenticated);

		achievement.Report(100f);
		EngineHost.Step(5 * 60); // the retries every 3 seconds find the player still signed out
		Assert.Contains("GamersNetwork: player not authenticated, postponing report", _log);
		Assert.DoesNotContain("GamersNetwork: ReportAchievementSuccess: BCP_CloseCall", _log);
		Assert.Contains("Flurry: event Achievement {id=BCP_CloseCall}", _log);

		network.Initialize(); // signs in again, as the start menu's sign-in button does
		Assert.True(network.isPlayerAuthenticated);
		EngineHost.Step(4 * 60);
		Assert.DoesNotContain("GamersNetwork: ReportAchievementSuccess: BCP_CloseCall", _log); // no network: no retry

		Application.SetInternetReachability(NetworkReachability.ReachableViaLocalAreaNetwork); // the host reports a network
		EngineHost.Step(4 * 60);
		Assert.Contains("GamersNetwork: ReportAchievementSuccess: BCP_CloseCall", _log);
		Assert.Equal(100f, achievement.percent);
	}

	[Fact]
	public void PurchaseAttemptLeavesFreeBuildModeLocked()
	{
		EngineHost.Reset();
		GameObject store = new GameObject("InAppStore");
		store.AddComponent<DebugInAppStoreImplementation>();
		store.AddComponent<BridgeConstructorInAppStore>();
		Assert.True(InAppStore.Instance.IsAccessible());

		// what the map disabled when it opened the store menu over the level
		BoxCollider levelButton = new GameObject("SimulateButton").AddComponent<BoxCollider>();
		levelButton.enabled = false;
		GameObject hidden = new GameObject("Foldout");
		hidden.SetActive(false);

		GameObject menu = new GameObject("InAppStoreMenu");
		InAppStoreButtonHandler handler = menu.AddComponent<InAppStoreButtonHandler>();
		handler.disabledColliders = new List<BoxCollider> { levelButton };
		handler.disabledGameObjects = new List<GameObject> { hidden };
		SpriteButton unlock = _AddButton(menu, "UnlockFreeBuildModeButton");
		SpriteButton close = _AddButton(menu, "CloseButton");
		EngineHost.Step();

		handler.OnButtonPressed(unlock);
		EngineHost.Step();
		Assert.Contains("DebugInAppStoreImplementation: purchase of FreeBuildMode asked: not paid", _log);
		Assert.False(InAppStoreManager.freeBuildModeUnlocked);
		Assert.True(menu != null);

		handler.OnButtonPressed(close);
		EngineHost.Step();
		Assert.True(menu == null);
		Assert.True(levelButton.enabled);
		Assert.True(hidden.activeSelf);
		Assert.False(InAppStoreManager.freeBuildModeUnlocked);
	}

	private static SpriteButton _AddButton(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.AddComponent<BoxCollider>();
		return go.AddComponent<SpriteButton>();
	}

	[Fact]
	public void UnitySendLogUploadsToTheLogServerAndReadsReceived()
	{
		EngineHost.Reset();
		int port = LogServerStandIn.Start(0);
		try
		{
			// UnitySendLog is internal to the game
			Type type = typeof(GamersNetwork).Assembly.GetType("UnitySendLog.UnitySendLog");
			Component sendLog = new GameObject("UnitySendLog").AddComponent(type);
			type.GetField("_port").SetValue(sendLog, port.ToString());
			type.GetField("ApplicationName").SetValue(sendLog, "BridgeConstructor");
			Debug.Log("a line for the log upload");

			type.GetMethod("SendLog").Invoke(sendLog, null);

			string response = (string)type.GetField("_response", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sendLog);
			Assert.Equal("Success!", response); // what UnitySendLog shows when the server answered "Received"
			Assert.Contains("App Name: BridgeConstructor", LogServerStandIn.lastUpload);
			Assert.Contains("a line for the log upload", LogServerStandIn.lastUpload);
		}
		finally
		{
			LogServerStandIn.Stop();
		}
	}
}
