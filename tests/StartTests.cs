using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartBringsTheGameFromTheEntrySceneToTheStartMenu()
	{
		string data = Path.Combine(Path.GetTempPath(), "bc-start-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		string oldData = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
		string oldDirectory = Directory.GetCurrentDirectory();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data);
		var problems = new List<string>();
		Application.LogCallback listener = delegate(string message, string stackTrace, LogType type)
		{
			if (type == LogType.Exception || type == LogType.Error || type == LogType.Assert)
				problems.Add(message);
		};
		Application.logMessageReceived += listener;
		var output = new StringWriter();
		try
		{
			BridgeConstructorStart.Player.Run(new StringReader("show\nquit\n"), output);
		}
		finally
		{
			Application.logMessageReceived -= listener;
			Directory.SetCurrentDirectory(oldDirectory);
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", oldData);
		}

		string shown = output.ToString();
		Assert.Empty(problems);
		Assert.Equal("StartMenu", Application.loadedLevelName);
		Assert.True(EngineHost.quitRequested);
		Assert.Contains("scene StartMenu", shown);
		foreach (string button in new[] { "PlayButton", "CreditsButton", "RestartGameButton", "ExitButton", "MusicButton" })
			Assert.Contains(button + " [button]", shown);
		Assert.Contains("\"Play\"", shown);
		Assert.Contains("\"1.3\"", shown);
		Assert.True(File.Exists(Path.Combine(data, "Profile.dat")));
		Assert.DoesNotContain("ShaderReferences", shown);
		EngineHost.Reset();
		Directory.Delete(data, true);
	}
}
