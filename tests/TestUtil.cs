using System;
using System.Collections.Generic;
using System.IO;
using BridgeConstructorStart;
using UnityEngine;
using Xunit;

/// <summary>A test in a world of its own with a fresh folder as Application.persistentDataPath; afterwards the working folder and the path are as before.</summary>
public class PersistentDataTest : IDisposable
{
	protected readonly string _folder = Path.Combine(Path.GetTempPath(), "Tests-" + Guid.NewGuid().ToString("N"));
	private readonly string _previousPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
	private readonly string _previousDirectory = Directory.GetCurrentDirectory();

	public PersistentDataTest()
	{
		Directory.CreateDirectory(_folder);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", _folder);
		EngineHost.Reset();
	}

	public virtual void Dispose()
	{
		EngineHost.Reset();
		Directory.SetCurrentDirectory(_previousDirectory);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", _previousPath);
		Directory.Delete(_folder, true);
	}
}

/// <summary>A test that plays the program with typed commands (the start's Player) and keeps what the game logs.</summary>
public class PlayerTest : PersistentDataTest
{
	protected readonly List<string> _log = new List<string>();
	private readonly List<string> _problems = new List<string>();
	protected readonly StringWriter _output = new StringWriter();

	public PlayerTest()
	{
		Application.logMessageReceived += _OnLog;
	}

	public override void Dispose()
	{
		Application.logMessageReceived -= _OnLog;
		base.Dispose();
	}

	private void _OnLog(string message, string stackTrace, LogType type)
	{
		_log.Add(message);
		if (type == LogType.Exception || type == LogType.Error || type == LogType.Assert)
			_problems.Add(message + "\n" + stackTrace);
	}

	protected void _AssertNoProblems()
	{
		Assert.True(_problems.Count == 0, string.Join("\n", _problems));
	}

	/// <summary>Starts the program (entry scene to the start menu), then types the commands.</summary>
	protected void _Start(params string[] commands)
	{
		Player.Run(new StringReader(string.Empty), _output);
		_Type(commands);
	}

	protected void _Type(params string[] commands)
	{
		foreach (string command in commands)
			Assert.True(Player.Execute(command), command);
	}

	/// <summary>What the show command prints now.</summary>
	protected string _Show()
	{
		int from = _output.GetStringBuilder().Length;
		Player.Execute("show");
		return _output.ToString().Substring(from);
	}
}
