// Stand-in for the Facebook service (its SDK's login and photo upload; not reachable here): the service is there, but
// no Facebook account signs in on this machine, so a login is never granted and a photo is never posted.
// It logs what it is asked.
using UnityEngine;

public static class FacebookService
{
	/// <summary>Asks for a login with these permissions; answers whether it was granted.</summary>
	public static bool Login(string applicationId, string[] permissions)
	{
		Debug.Log("FacebookService: login for app '" + applicationId + "' (" + string.Join(", ", permissions ?? new string[0]) + ") asked: not granted");
		return false;
	}

	/// <summary>Posts a photo with a message for the signed-in user; answers the error (null when posted).</summary>
	public static string PostPhoto(byte[] image, string message)
	{
		Debug.Log("FacebookService: photo post (" + (image == null ? 0 : image.Length) + " bytes, \"" + message + "\") asked: nobody signed in");
		return "not signed in";
	}
}
