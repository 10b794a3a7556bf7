using UnityEngine;

/// <summary>
/// The game's leaderboards (the total score of each region's levels, and the overall score), registered with the GamersNetwork.
/// </summary>
[AddComponentMenu("TordeRel/Bridge/Leaderboards")]
public class Leaderboards : SingletonMonoBehaviour<Leaderboards>
{
	public GamersNetworkLeaderboard BCP_Region0Score = new GamersNetworkLeaderboard();
	public GamersNetworkLeaderboard BCP_Region1Score = new GamersNetworkLeaderboard();
	public GamersNetworkLeaderboard BCP_Region2Score = new GamersNetworkLeaderboard();
	public GamersNetworkLeaderboard BCP_Region3Score = new GamersNetworkLeaderboard();
	public GamersNetworkLeaderboard BCP_OverallScore = new GamersNetworkLeaderboard();

	protected override void Awake()
	{
		base.Awake();
		MemberNames.Set(this);
	}

	private void Start()
	{
		foreach (GamersNetworkLeaderboard leaderboard in MemberList.GetPublicMembersOfType<GamersNetworkLeaderboard>(this))
		{
			GamersNetwork.Instance.RegisterLeaderboard(leaderboard);
		}
	}

	public GamersNetworkLeaderboard GetRegionLevelLeaderboard(int region)
	{
		switch (region)
		{
			case 0:
				return BCP_Region0Score;
			case 1:
				return BCP_Region1Score;
			case 2:
				return BCP_Region2Score;
			case 3:
				return BCP_Region3Score;
		}
		return null;
	}

	public GamersNetworkLeaderboard GetOverallLeadeboard()
	{
		return BCP_OverallScore;
	}
}
