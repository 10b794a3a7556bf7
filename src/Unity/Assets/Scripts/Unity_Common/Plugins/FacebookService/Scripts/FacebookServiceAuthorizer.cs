using System;
using System.Linq;

/// <summary>
/// Facebook authorizer that logs in through the Facebook service's own login.
/// </summary>
public class FacebookServiceAuthorizer : IFacebookAuthorizer
{
	FacebookAuthorizerState _state = FacebookAuthorizerState.notAuthorized;

	public event EventHandler AuthorizationSucceeded;
	public event EventHandler AuthorizationFailed;

	public FacebookAuthorizerState state
	{
		get { return _state; }
	}

	public void Authorize(string applicationId, string[] readPermissions, string[] publishPermissions, string urlSchemeSuffix)
	{
		_state = FacebookAuthorizerState.pendingAuthorize;

		string[] permissions = (readPermissions ?? new string[0]).Concat(publishPermissions ?? new string[0]).ToArray();
		if(FacebookService.Login(applicationId, permissions))
		{
			_state = FacebookAuthorizerState.authorized;
			if(AuthorizationSucceeded != null)
				AuthorizationSucceeded(this, EventArgs.Empty);
		}
		else
		{
			_state = FacebookAuthorizerState.errorAuthorize;
			if(AuthorizationFailed != null)
				AuthorizationFailed(this, EventArgs.Empty);
		}
	}

	public bool IsValidSession()
	{
		return _state == FacebookAuthorizerState.authorized;
	}

	public void Update()
	{
	}

	public void Reset()
	{
		_state = FacebookAuthorizerState.notAuthorized;
	}

	public void OnApplicationFocus(bool hasFocus)
	{
	}
}
