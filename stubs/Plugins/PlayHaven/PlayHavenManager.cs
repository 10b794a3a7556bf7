// Stand-in for the PlayHaven SDK (PlayHavenManager, Purchase, Reward, PurchaseResolution, Error): a service with no content to give; each request is logged, a preload request fails on the next frame for lack of content, and a content request ends at once as dismissed for lack of content.
using System.Collections;
using UnityEngine;

namespace PlayHaven
{
	public delegate void RequestCompletedHandler(int requestId);

	public delegate void PurchaseTriggerHandler(int requestId, Purchase purchase);

	public delegate void RewardTriggerHandler(int requestId, Reward reward);

	public enum PurchaseResolution
	{
		Buy,
		Cancel,
		Error,
	}

	public class Purchase
	{
		public string productIdentifier;
		public int quantity;
		public string receipt;
	}

	public class Reward
	{
		public string name;
		public int quantity;
	}

	public class Error
	{
	}

	public class PlayHavenManager : MonoBehaviour
	{
		public string token;
		public string secret;

		public event RequestCompletedHandler OnSuccessPreloadRequest;
		public event PurchaseTriggerHandler OnPurchasePresented;
		public event RewardTriggerHandler OnRewardGiven;
		public event DismissHandler OnDismissContent;
		public event ErrorHandler OnErrorContentRequest;

		private static PlayHavenManager _instance;
		private int _lastRequestId;

		public static PlayHavenManager instance
		{
			get
			{
				if (_instance == null)
					_instance = (PlayHavenManager)FindObjectOfType(typeof(PlayHavenManager));
				return _instance;
			}
		}

		public void OpenNotification()
		{
			Debug.Log("PlayHaven: open request " + _NextRequestId());
		}

		public int ContentPreloadRequest(string placement)
		{
			int id = _NextRequestId();
			Debug.Log("PlayHaven: preload request " + id + " for '" + placement + "': no content");
			StartCoroutine(_FailNextFrame(id));
			return id;
		}

		private IEnumerator _FailNextFrame(int requestId)
		{
			yield return null;
			if (OnErrorContentRequest != null)
				OnErrorContentRequest(requestId, new Error());
		}

		public int ContentRequest(string placement)
		{
			int id = _NextRequestId();
			Debug.Log("PlayHaven: content request " + id + " for '" + placement + "': no content");
			if (OnDismissContent != null)
				OnDismissContent(id, DismissType.PHPublisherNoContentTriggeredDismiss);
			return id;
		}

		public void ProductPurchaseTrackingRequest(Purchase purchase, PurchaseResolution resolution)
		{
			Debug.Log("PlayHaven: purchase tracking request " + _NextRequestId() + ": " + purchase.productIdentifier + " x" + purchase.quantity + " " + resolution);
		}

		private int _NextRequestId()
		{
			return ++_lastRequestId;
		}
	}
}
