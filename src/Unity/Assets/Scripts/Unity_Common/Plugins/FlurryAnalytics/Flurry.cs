using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Analytics: hands the game's events to the platform's Flurry implementation.
/// </summary>
[AddComponentMenu("TordeRel/Flurry")]
public class Flurry : SingletonMonoBehaviour<Flurry>
{
	public string flurryAppID;
	public bool reportCrashes;
	public bool disabled;

	IFlurryImplementation _implementation;

	protected override void Awake()
	{
		base.Awake();

		if(!disabled)
		{
			// no native Flurry here: every platform gets the implementation that logs the events
			_implementation = new FlurryImplementation_Debug();
			_implementation.Start(flurryAppID, reportCrashes);
		}
	}

	/// <summary>
	/// Logs an event (timed events last until EndTimedEvent).
	/// </summary>
	public static void LogEvent(string eventName, Dictionary<string, string> parameters = null, bool timed = false)
	{
		if(DoesInstanceExist() && Instance._implementation != null)
			Instance._implementation.LogEvent(eventName, parameters, timed);
	}

	public static void EndTimedEvent(string eventName)
	{
		if(DoesInstanceExist() && Instance._implementation != null)
			Instance._implementation.EndTimedEvent(eventName);
	}
}
