using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : PlayerTest
{
	[Fact]
	public void StartBringsTheGameFromTheEntrySceneToTheStartMenu()
	{
		BridgeConstructorStart.Player.Run(new StringReader("show\nquit\n"), _output);

		string shown = _output.ToString();
		_AssertNoProblems();
		Assert.Equal("StartMenu", Application.loadedLevelName);
		Assert.True(EngineHost.quitRequested);
		Assert.Contains("scene StartMenu", shown);
		foreach (string button in new[] { "PlayButton", "CreditsButton", "RestartGameButton", "ExitButton", "MusicButton" })
			Assert.Contains(button + " [button]", shown);
		Assert.Contains("\"Play\"", shown);
		Assert.Contains("\"1.3\"", shown);
		Assert.True(File.Exists(Path.Combine(_folder, "Profile.dat")));
		Assert.DoesNotContain("ShaderReferences", shown);
	}
}
