using System;

/// <summary>
/// Posts to Facebook once the FacebookAuthorizerController has a session.
/// </summary>
public static class FacebookController
{
	/// <summary>
	/// Posts an image with a message: onPosted gets the error (null when posted) and the result;
	/// onFail is called when no session could be had.
	/// </summary>
	public static void PostImage(byte[] image, string message, Action<string, object> onPosted, Action onFail)
	{
		if(!FacebookAuthorizerController.DoesInstanceExist())
		{
			onFail();
			return;
		}

		FacebookAuthorizerController.Instance.Authorize(delegate(bool authorized)
		{
			if(!authorized)
			{
				onFail();
				return;
			}

			string error = FacebookService.PostPhoto(image, message);
			onPosted(error, null);
		});
	}
}
