using System;
using System.Collections.Generic;
using System.IO;
using BridgeConstructorStart;
using UnityEngine;
using Xunit;

// Level jobs 7-12 and 15-19 run from the start, as a player runs them, then the rules they rest on.
public class LevelScoreTests : IDisposable
{
	private readonly string _folder;
	private readonly string _previousPath;
	private readonly string _previousDirectory;
	private readonly List<string> _log = new List<string>();
	private readonly List<string> _problems = new List<string>();
	private StringWriter _output;

	public LevelScoreTests()
	{
		_previousPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
		_previousDirectory = Directory.GetCurrentDirectory();
		_folder = Path.Combine(Path.GetTempPath(), "LevelScoreTests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(_folder);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", _folder);
		Application.logMessageReceived += _OnLog;
	}

	public void Dispose()
	{
		Application.logMessageReceived -= _OnLog;
		EngineHost.Reset();
		Directory.SetCurrentDirectory(_previousDirectory);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", _previousPath);
		Directory.Delete(_folder, true);
	}

	private void _OnLog(string message, string stackTrace, LogType type)
	{
		_log.Add(message);
		if (type == LogType.Exception || type == LogType.Error || type == LogType.Assert)
			_problems.Add(message + "\n" + stackTrace);
	}

	// ------------------------------------------------------------ the start

	/// <summary>Starts the program (entry scene to start menu), then runs the commands a player types.</summary>
	private void _Start(params string[] commands)
	{
		_output = new StringWriter();
		Player.Run(new StringReader(string.Empty), _output);
		_Type(commands);
	}

	private void _Type(params string[] commands)
	{
		foreach (string command in commands)
			Player.Execute(command);
	}

	private string _Show()
	{
		int from = _output.GetStringBuilder().Length;
		Player.Execute("show");
		return _output.ToString().Substring(from);
	}

	private static readonly string[] _toLevel0 = { "press PlayButton", "press Region0Button", "press Level0Button", "press PlayButton", "wait 60", "press OKButton", "wait 30" };

	[Fact]
	public void Explore()
	{
		_Start(_toLevel0);
		_Type("drag 343 300 427 300", "drag 427 300 512 300", "drag 512 300 596 300", "drag 596 300 681 300", "press SimulateButton", "press CarsButton", "wait 5");
		GameObject goal = GameObject.Find("Vehicle Goal");
		foreach (Vehicle v in BridgeController.Instance._vehicles)
		{
			v.transform.position = goal.transform.position;
			v.rigidbody.velocity = Vector3.zero;
		}
		_Type("wait 120");
		string shown = _Show();
		File.WriteAllText("/tmp/j/explore.txt", _output.ToString() + "\n----LOG\n" + string.Join("\n", _log) + "\n----PROBLEMS\n" + string.Join("\n", _problems));
	}
}
