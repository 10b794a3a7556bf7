using System;
using UnityEngine;

/// <summary>
/// Holds the game's Facebook authorizer and asks it for a session when the game wants to post.
/// </summary>
[AddComponentMenu("TordeRel/Facebook/FacebookAuthorizerController")]
public class FacebookAuthorizerController : SingletonMonoBehaviour<FacebookAuthorizerController>
{
	public bool disabled;
	public string applicationId;
	public string[] readPermissions;
	public string[] publishPermissions;
	public string urlSchemeSuffix;

	// token of an earlier session, kept in the player's profile
	[HideInInspector]
	public string previousAccessToken;

	IFacebookAuthorizer _authorizer;
	Action<bool> _onAuthorized;

	protected override void Awake()
	{
		base.Awake();
		_authorizer = new FacebookServiceAuthorizer();
		_authorizer.AuthorizationSucceeded += _OnAuthorizationSucceeded;
		_authorizer.AuthorizationFailed += _OnAuthorizationFailed;
	}

	void Update()
	{
		_authorizer.Update();
	}

	/// <summary>
	/// Calls back with true once a valid session is there, with false if the authorization failed.
	/// </summary>
	public void Authorize(Action<bool> onAuthorized)
	{
		if(disabled)
		{
			onAuthorized(false);
			return;
		}

		if(_authorizer.IsValidSession())
		{
			onAuthorized(true);
			return;
		}

		_onAuthorized = onAuthorized;
		_authorizer.Authorize(applicationId, readPermissions, publishPermissions, urlSchemeSuffix);
	}

	void _OnAuthorizationSucceeded(object sender, EventArgs e)
	{
		_Finish(true);
	}

	void _OnAuthorizationFailed(object sender, EventArgs e)
	{
		Debug.LogWarning("Facebook: authorization failed (" + _authorizer.state + ")");
		_Finish(false);
	}

	void _Finish(bool authorized)
	{
		Action<bool> onAuthorized = _onAuthorized;
		_onAuthorized = null;
		if(onAuthorized != null)
			onAuthorized(authorized);
	}
}
