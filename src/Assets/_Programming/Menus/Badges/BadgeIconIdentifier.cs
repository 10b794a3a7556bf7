/*
 * Pairs a badge with the names of its active and inactive sprites.
 */
using UnityEngine;

public class BadgeIconIdentifier : MonoBehaviour {
	
	public BadgeManager.Badge badge;
	
	public string activeSpriteID;
	public string deactiveSpriteID;
}
