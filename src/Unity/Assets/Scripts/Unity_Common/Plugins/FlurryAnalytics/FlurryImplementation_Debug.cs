// Stand-in for the Flurry analytics service (its SDK is not here). It lives in src beside IFlurryImplementation because
// stubs cannot reference that interface: it takes the events as the service would and logs each one.
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

internal class FlurryImplementation_Debug : IFlurryImplementation
{
	HashSet<string> _timedEvents = new HashSet<string>();

	public void Start(string flurryAppID, bool crashReport)
	{
		Debug.Log("Flurry: session started for app '" + flurryAppID + "' (crash reports " + (crashReport ? "on" : "off") + ")");
	}

	public void LogEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		if(isTimed)
			_timedEvents.Add(eventName);

		string values = parameters == null ? string.Empty : string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value).ToArray());
		Debug.Log("Flurry: event " + eventName + (isTimed ? " (timed)" : string.Empty) + " {" + values + "}");
	}

	public void EndTimedEvent(string eventName)
	{
		if(_timedEvents.Remove(eventName))
			Debug.Log("Flurry: timed event " + eventName + " ended");
		else
			Debug.LogWarning("Flurry: no timed event " + eventName + " to end");
	}

	public void LogError(string errorId, string message)
	{
		Debug.Log("Flurry: error " + errorId + ": " + message);
	}
}
