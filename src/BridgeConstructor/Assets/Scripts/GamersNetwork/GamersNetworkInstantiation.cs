using UnityEngine;

/// <summary>
/// Signs the player in to the gamers network at the start when they signed in from the start menu before
/// (until they sign out).
/// </summary>
[AddComponentMenu("TordeRel/Bridge/GamersNetworkInstantiation")]
public class GamersNetworkInstantiation : SingletonMonoBehaviour<GamersNetworkInstantiation>
{
	private const string SIGN_IN_KEY = "GamersNetworkSignIn";

	private void Start()
	{
		GamersNetwork.Instance.OnPlayerLoggedOut += _OnPlayerLoggedOut;

		if (PlayerPrefs.GetInt(SIGN_IN_KEY, 0) == 1)
		{
			GamersNetwork.Instance.Initialize();
		}
	}

	public void OnGamersNetworkButtonClicked()
	{
		PlayerPrefs.SetInt(SIGN_IN_KEY, 1);
	}

	private void _OnPlayerLoggedOut()
	{
		PlayerPrefs.SetInt(SIGN_IN_KEY, 0);
	}
}
