// Stand-in for the Steam service (Steamworks is not here). It lives in src because it implements the project's
// IGamersNetworkImplementation for the GamersNetwork, which stubs cannot reference. Steam is there, but no Steam user
// is signed in on this machine: the player never becomes authenticated, so the GamersNetwork keeps its reports
// queued, and the overlays show nothing. It logs what it is asked.
using UnityEngine;

public class GamersNetworkImplementation_Steam : IGamersNetworkImplementation
{
	GamersNetwork _gamersNetwork;
	GamersNetwork.Callbacks _callbacks;

	public GamersNetworkImplementation_Steam(GamersNetwork gamersNetwork)
	{
		_gamersNetwork = gamersNetwork;
	}

	public GamersNetworkError Initialize(GamersNetwork.Callbacks callbacks)
	{
		_callbacks = callbacks;
		Debug.Log("Steam: initialized (leaderboards '" + _gamersNetwork.SteamLeaderboard + "'); no Steam user signed in");
		return GamersNetworkError.Success;
	}

	public GamersNetworkError ReportAchievement(GamersNetworkAchievement achievement, float percent)
	{
		Debug.Log("Steam: achievement " + GetImplementationID(achievement) + " not reported: not signed in");
		_callbacks.reportAchievementFailed(achievement.gamersNetworkID);
		return GamersNetworkError.NotAuthenticated;
	}

	public GamersNetworkError ReportLeaderboardScore(GamersNetworkLeaderboard leaderboard, long score)
	{
		Debug.Log("Steam: score " + score + " for " + GetImplementationID(leaderboard) + " not reported: not signed in");
		_callbacks.reportLeaderboardFailed(leaderboard.gamersNetworkID);
		return GamersNetworkError.NotAuthenticated;
	}

	public bool IsPlayerAuthenticated()
	{
		return false;
	}

	public string GetImplementationID(GamersNetworkImplementationIDs implementationIDs)
	{
		return string.IsNullOrEmpty(implementationIDs.steamID) ? implementationIDs.gamersNetworkID : implementationIDs.steamID;
	}

	public GamersNetworkError LoadAchievements()
	{
		Debug.Log("Steam: achievements not loaded: not signed in");
		return GamersNetworkError.NotAuthenticated;
	}

	public GamersNetworkError ResetAchievements()
	{
		Debug.Log("Steam: achievements not reset: not signed in");
		return GamersNetworkError.NotAuthenticated;
	}

	public GamersNetworkError ShowAchievements()
	{
		Debug.Log("Steam: achievements overlay not shown: not signed in");
		return GamersNetworkError.NotAuthenticated;
	}

	public GamersNetworkError ShowLeaderboard(GamersNetworkLeaderboard leaderboard)
	{
		Debug.Log("Steam: leaderboard overlay not shown: not signed in");
		return GamersNetworkError.NotAuthenticated;
	}

	public void DeInitialize()
	{
		Debug.Log("Steam: shut down");
	}

	public void CalledEverySecond()
	{
	}

	public void Logout()
	{
		Debug.Log("Steam: logout asked: nobody signed in");
	}
}
