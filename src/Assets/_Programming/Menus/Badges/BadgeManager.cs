/*
 * Tracks which of the five badges each level has earned, mirrors that state to PlayerPrefs, and
 * turns the total into a player rank. Start first loads every badge from PlayerPrefs into the
 * three-dimensional badges array. It then copies each level's badge limits from its
 * LevelController into flat per-level arrays. SaveBadge writes a key, logs a one-time Flurry event
 * and marks the in-memory entry; the count, rank and menu queries read only the in-memory array.
 * Rank and all-badges message flags live in separate PlayerPrefs keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class BadgeManager : SingletonMonoBehaviour<BadgeManager> {
	
	public enum Badge {
		CARPROOF,
		TRUCKPROOF,
		MONEYSAVER,
		SAFETY,
		MATERIAL
	}
	
	/// <summary>
	/// Indexed like the flat limit arrays, so entry i must belong to the level whose
	/// GetOneDimensionalIndex(region, level) is i; null entries are skipped.
	/// </summary>
	public Transform[] levelControllers = new Transform[32];
	
	const int badgeCountPerLevel = 5;
	/// <summary>
	/// AllBadgesAccomplished compares the in-memory count against this fixed total.
	/// </summary>
	[HideInInspector]public const int badgeCount = 160; //32 * 5;
	/// <summary>
	/// Cumulative badge totals per rank, in ascending order; its length is the rank count, and
	/// GetCurrentRankIndex and GetBadgesRequiredForRegion both read it.
	/// </summary>
	public int[] badgesRequiredForRegion = new int[3];
	int[] moneyBadgeMaxMoney = new int[32];
	
	float[] safetyBadgeMaxForce = new float[32];
	int[] safetyBadgeMaxMoney = new int[32];
	
	int[] materialBadgeMaxMoney = new int[32];
	int[] materialBadgeMaxElements = new int[32];
	bool[] materialBadgeCanUseWood = new bool[32];
	bool[] materialBadgeCanUseSteel = new bool[32];
	bool[] materialBadgeCanUseConcrete = new bool[32];
	bool[] materialBadgeCanUseCable = new bool[32];
	
	public struct BadgeData {
		public Badge badge;
		public bool accomplished;
	}
	/// <summary>
	/// The last index is the badge slot, in Badge enum order: 0 car, 1 truck, 2 money, 3 safety, 4
	/// material.
	/// </summary>
	public BadgeData[,,] badges = new BadgeData[RegionLoader.REGION_COUNT,LevelLoader.LEVEL_COUNT,badgeCountPerLevel];
	
	const string allBadgesAccomplishedMsgShownID = "AllBadgesAccomplishedMessageShown";
	const string reachedRankMsgShownID = "ReachedRankMessageShown";
	
	//--------------------------
	// SETTERS / GETTERS and INIT
	//--------------------------
	
	public int GetBadgeCountPerLevel() { return badgeCountPerLevel; }
	
	public int GetRankCount() {
		return badgesRequiredForRegion.Length;
	}
	
	/// <summary>
	/// Fills the badge array from saved keys, then the per-level limits from the level controllers.
	/// </summary>
	void Start() {
		_UpdateBadges();
		_UpdateBadgeDescriptions();
	}
	
	void Update() {
		
	}
	
	/// <summary>
	/// Logs only while the stored value is below 1, so a badge earned again does not log twice. The
	/// level parameter keeps the first 13 characters of the id, e.g. "Region0Level3_SAFETY" gives
	/// "Region0Level3".
	/// </summary>
	void _SendFlurryEventForSavingBadge(Badge badge, string id) {
		if(PlayerPrefs.GetInt(id, 0) < 1) {
			Dictionary<string, string> eventParams = new Dictionary<string, string>();
			
			eventParams.Add("level", id.Substring(0, 5+8));
			
			if(badge == BadgeManager.Badge.CARPROOF) {
				Flurry.LogEvent("Badge CarProof", eventParams);
			}
			else if(badge == BadgeManager.Badge.TRUCKPROOF) {
				Flurry.LogEvent("Badge TruckProof", eventParams);
			}
			else if(badge == BadgeManager.Badge.MONEYSAVER) {
				Flurry.LogEvent("Badge MoneySaver", eventParams);
			}
			else if(badge == BadgeManager.Badge.SAFETY) {
				Flurry.LogEvent("Badge Safety", eventParams);
			}
			else if(badge == BadgeManager.Badge.MATERIAL) {
				Flurry.LogEvent("Badge Material", eventParams);
			}
		}
	}
	
	public void SaveBadge(Badge badge, string id) {
		// The event is sent before SetInt because it checks the stored value; reversing the two
		// would suppress every event.
		_SendFlurryEventForSavingBadge(badge, id);
		
		PlayerPrefs.SetInt(id, 1);
		_UpdateBadge(badge, id);
	}
	
	/// <summary>
	/// Ids look like "Region1Level4_MONEYSAVER"; _UpdateBadges and _UpdateBadge both depend on this
	/// shape.
	/// </summary>
	public static string GetBadgeId(string level, Badge badge) {
		return level + "_" + badge.ToString();
	}
	
	public int GetBadgeValueFromPlayerprefs(string badgeID) {
		return PlayerPrefs.GetInt(badgeID, 0);
	}
	
	public bool IsBadgeAccomplishedFromPlayerprefs(string level, Badge badge) {
		int val = GetBadgeValueFromPlayerprefs(GetBadgeId(level, badge));
		
		if(val > 0) {
			return true;
		}
		else {
			return false;	
		}
	}
	
	/// <summary>
	/// Reads the region and level back out of the id by taking the single character after "REGION"
	/// and after "LEVEL" in an upper-cased copy. For example, "Region2Level5_CARPROOF" yields
	/// region 2 and level 5. A missing marker, or one at the end of the string, logs an error and
	/// leaves the array unchanged; a non-digit character leaves that index at 0.
	/// </summary>
	void _UpdateBadge(Badge badge, string id) {
		
		int region = 0;
		int level = 0;
		
		string upperCaseID = id.ToUpperInvariant();
		int levelStringIndex = upperCaseID.IndexOf("LEVEL");
		int regionStringIndex = upperCaseID.IndexOf("REGION");
		if(levelStringIndex < 0 || regionStringIndex < 0) {
			Debug.LogError("_UpdateBadge: Invalid id: " + id);
			return;
		}
		else {
			levelStringIndex += 5; //lenght of "level"
			regionStringIndex += 6; // length of "region"
			
			if(levelStringIndex >= upperCaseID.Length || regionStringIndex >= upperCaseID.Length) {
				Debug.LogError("_UpdateBadge: Invalid id: " + id);
				return;
			}
			
			string regionIndex = upperCaseID.Substring(regionStringIndex, 1);
			string levelIndex = upperCaseID.Substring(levelStringIndex, 1);
			
			int indexValue = 0;
			if(int.TryParse(levelIndex, out indexValue)) {
				level = indexValue;
			}
			if(int.TryParse(regionIndex, out indexValue)) {
				region = indexValue;
			}
		}
		
		// The badge picks the slot, in the same order that _UpdateBadges uses.
		if(badge == Badge.CARPROOF) {
			badges[region, level, 0].accomplished = true;
		}
		else if(badge == Badge.TRUCKPROOF) {
			badges[region, level, 1].accomplished = true;
		}
		else if(badge == Badge.MONEYSAVER) {
			badges[region, level, 2].accomplished = true;
		}
		else if(badge == Badge.SAFETY) {
			badges[region, level, 3].accomplished = true;
		}
		else if(badge == Badge.MATERIAL) {
			badges[region, level, 4].accomplished = true;
		}
	}
	
	void OnGUI() {
		
	}
	
	public void UpdateBadges() {
		_UpdateBadges();
	}
	
	/// <summary>
	/// Rebuilds every entry from PlayerPrefs, overwriting in-memory changes such as
	/// AccomplishAllBadges; a missing key or a value of 0 counts as not accomplished.
	/// </summary>
	void _UpdateBadges() {
		for(int i = 0; i < RegionLoader.REGION_COUNT; i++) {
			for(int j = 0; j < LevelLoader.LEVEL_COUNT; j++) {
				string level = "Region" + i + "Level" + j;
				string[] badgeStrings = {GetBadgeId(level, Badge.CARPROOF),
										 GetBadgeId(level, Badge.TRUCKPROOF),
										 GetBadgeId(level, Badge.MONEYSAVER),
										 GetBadgeId(level, Badge.SAFETY),
				                         GetBadgeId(level, Badge.MATERIAL)};
				
				badges[i,j,0] = new BadgeData();
				badges[i,j,0].badge = Badge.CARPROOF;
				badges[i,j,0].accomplished = GetBadgeValueFromPlayerprefs(badgeStrings[0])>0?true:false;
				
				badges[i,j,1] = new BadgeData();
				badges[i,j,1].badge = Badge.TRUCKPROOF;
				badges[i,j,1].accomplished = GetBadgeValueFromPlayerprefs(badgeStrings[1])>0?true:false;
				
				badges[i,j,2] = new BadgeData();
				badges[i,j,2].badge = Badge.MONEYSAVER;
				badges[i,j,2].accomplished = GetBadgeValueFromPlayerprefs(badgeStrings[2])>0?true:false;
				
				badges[i,j,3] = new BadgeData();
				badges[i,j,3].badge = Badge.SAFETY;
				badges[i,j,3].accomplished = GetBadgeValueFromPlayerprefs(badgeStrings[3])>0?true:false;
				
				badges[i,j,4] = new BadgeData();
				badges[i,j,4].badge = Badge.MATERIAL;
				badges[i,j,4].accomplished = GetBadgeValueFromPlayerprefs(badgeStrings[4])>0?true:false;
			}
		}
	}
	
	/// <summary>
	/// Walks all regions, levels and slots; the result feeds the rank and all-badges checks.
	/// </summary>
	public int GetAllAccomplishedBadgeCount() {
		int count = 0;
		for(int i = 0; i < RegionLoader.REGION_COUNT; i++) {
			for(int j = 0; j < LevelLoader.LEVEL_COUNT; j++) {
				for(int l = 0; l < badgeCountPerLevel; l++) {
					if(badges[i,j,l].accomplished == true) {
						count++;
					}
				}
			}
		}
		return count;
	}
	
	/// <summary>
	/// Uses &gt;= against the fixed 160, not against the array size.
	/// </summary>
	public bool AllBadgesAccomplished() {
		int count = GetAllAccomplishedBadgeCount();
		if(count >= badgeCount)
			return true;
		return false;
	}
	
	/// <summary>
	/// region must be a valid first index of badges, otherwise the array access throws.
	/// </summary>
	public int GetAccomplishedBadgeCount(int region) {
		int count = 0;
		for(int j = 0; j < LevelLoader.LEVEL_COUNT; j++) {
			for(int l = 0; l < badgeCountPerLevel; l++) {
				if(badges[region, j,l].accomplished == true) {
					count++;
				}
			}
		}
		return count;
	}
	
	public int GetBadgeCountPerRegion() {
		return 40;
	}
	
	/// <summary>
	/// Changes memory only and writes nothing to PlayerPrefs, so the next _UpdateBadges restores
	/// the saved state.
	/// </summary>
	public void AccomplishAllBadges() {
		for(int i = 0; i < RegionLoader.REGION_COUNT; i++) {
			for(int j = 0; j < LevelLoader.LEVEL_COUNT; j++) {
				for(int l = 0; l < badgeCountPerLevel; l++) {
					badges[i,j,l].accomplished = true;
				}
			}
		}
	}
	
	public static bool IsRankAccomplishedMessageShown(int rankIndex) {
		return PlayerPrefs.GetInt(_GetRankMessageID(rankIndex), 0)>0?true:false;
	}
	
	/// <summary>
	/// For example, rank 2 gives "ReachedRankMessageShown2".
	/// </summary>
	static string _GetRankMessageID(int rankIndex) {
		return string.Format("{0}{1}", reachedRankMsgShownID, rankIndex);
	}
	
	public static void SetIsRankAccomplishedMessageShown(int rankIndex, bool value) {
		string id = _GetRankMessageID(rankIndex);
		
		if(value) {
			PlayerPrefs.SetInt( id, 1 );
		}
		else {
			PlayerPrefs.SetInt(id, 0);
		}
	}
	
	public static bool IsAllBadgesAccomplishedMessageShown() {
		return PlayerPrefs.GetInt(allBadgesAccomplishedMsgShownID, 0)>0?true:false;
	}
	
	public static void SetIsAllBadgesAccomplishedMessageShown(bool value) {
		if(value) {
			PlayerPrefs.SetInt(allBadgesAccomplishedMsgShownID, 1);
		}
		else {
			PlayerPrefs.SetInt(allBadgesAccomplishedMsgShownID, 0);
		}
	}
	
	/// <summary>
	/// Deletes the rank keys numbered 1 through GetRankCount(), i.e. 1 to 3 with a three-entry
	/// array, then deletes the all-badges key.
	/// </summary>
	void _ResetAllBadgesAccomplishedMessageShown() {
		for(int i = 0; i < GetRankCount(); ++i) {
			_RemoveKey(_GetRankMessageID(i+1));
		}
		
		_RemoveKey(allBadgesAccomplishedMsgShownID);
	}
	
	static void _RemoveKey(string id) {
		if(PlayerPrefs.HasKey(id)) {
			PlayerPrefs.DeleteKey(id);
		}
	}
	
	/// <summary>
	/// The order of the id list does not matter because every id is deleted; the final UpdateBadges
	/// reloads the array, so all entries become false.
	/// </summary>
	void _ResetBadges() {
		for(int i = 0; i < RegionLoader.REGION_COUNT; i++) {
			for(int j = 0; j < LevelLoader.LEVEL_COUNT; j++) {
				string level = "Region" + i + "Level" + j;
				string[] badgeStrings = {GetBadgeId(level, Badge.TRUCKPROOF),
										 GetBadgeId(level, Badge.CARPROOF),
										 GetBadgeId(level, Badge.MONEYSAVER),
										 GetBadgeId(level, Badge.MATERIAL),
				                         GetBadgeId(level, Badge.SAFETY) };
				
				foreach(string badge in badgeStrings) {
					if(PlayerPrefs.HasKey(badge)) {
						PlayerPrefs.DeleteKey(badge);
					}
				}
			}
		}
		
		UpdateBadges();
	}
	
	public void ResetBadges() {
		// Clears the message flags together with the badges, so every shown-flag reads false
		// again.
		_ResetAllBadgesAccomplishedMessageShown();
		_ResetBadges();
	}
	
	public int GetAccomplishedBadgeCountForLevel(int region, int level) {
		int accomplishedBadgeCount = 0;
		for(int i = 0; i < badgeCountPerLevel; i++) {
			if(badges[region, level, i].accomplished == true) {
				accomplishedBadgeCount++;
			}
		}
		return accomplishedBadgeCount;
	}
	
	/// <summary>
	/// Maps the badge to its slot as _UpdateBadge does and returns that slot's flag.
	/// </summary>
	public bool IsBadgeAccomplished(int region, int level, Badge badge) {
		if(badge == Badge.CARPROOF) {
			if(badges[region,level,0].accomplished == true) {
				return true;
			}
		}
		else if(badge == Badge.TRUCKPROOF) {
			if(badges[region,level,1].accomplished == true) {
				return true;
			}
		}
		else if(badge == Badge.MONEYSAVER) {
			if(badges[region,level,2].accomplished == true) {
				return true;
			}
		}
		else if(badge == Badge.SAFETY) {
			if(badges[region,level,3].accomplished == true) {
				return true;
			}
		}
		else if(badge == Badge.MATERIAL) {
			if(badges[region,level,4].accomplished == true) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// The limit getters all read the flat arrays filled by _UpdateBadgeDescriptions; a level with
	/// no controller keeps the default 0 or false.
	/// </summary>
	public int GetMoneyBadgeMaxMoney(int region, int level) {
		int index = GetOneDimensionalIndex(region, level);
		return moneyBadgeMaxMoney[index];
	}
	
	public float GetSafetyBadgeMaxForce(int region, int level) {
		int index = GetOneDimensionalIndex(region, level);
		return safetyBadgeMaxForce[index];
	}
	
	public int GetSafetyBadgeMaxMoney(int region, int level) {
		int index = GetOneDimensionalIndex(region, level);
		return safetyBadgeMaxMoney[index];
	}
	
	public int GetMaterialBadgeMaxMoney(int region, int level) {
		int index = GetOneDimensionalIndex(region, level);
		return materialBadgeMaxMoney[index];
	}
	
	public int GetMaterialBadgeMaxElements(int region, int level) {
		int index = GetOneDimensionalIndex(region, level);
		return materialBadgeMaxElements[index];
	}
	
	public bool GetMaterialBadgeCanUseWood(int region, int level) {
		int index = GetOneDimensionalIndex(region, level);
		return materialBadgeCanUseWood[index];
	}
	
	public bool GetMaterialBadgeCanUseSteel(int region, int level) {
		int index = GetOneDimensionalIndex(region, level);
		return materialBadgeCanUseSteel[index];
	}
	
	public bool GetMaterialBadgeCanUseConcrete(int region, int level) {
		int index = GetOneDimensionalIndex(region, level);
		return materialBadgeCanUseConcrete[index];
	}
	
	public bool GetMaterialBadgeCanUseCable(int region, int level) {
		int index = GetOneDimensionalIndex(region, level);
		return materialBadgeCanUseCable[index];
	}

	/// <summary>
	/// Row-major flattening: with a LEVEL_COUNT of 8, region 1 level 2 maps to 10.
	/// </summary>
	public int GetOneDimensionalIndex(int region, int level) {
		return level + region * LevelLoader.LEVEL_COUNT;
	}
	
	/// <summary>
	/// Region 0 needs no badges, and region n reads element n-1; any region past the end of the
	/// array uses the last element. With three entries, region 5 gives arrayIndex 4 and returns
	/// element 2.
	/// </summary>
	public int GetBadgesRequiredForRegion(int regionIndex) {
		if(regionIndex <= 0) {
			return 0;
		}
		
		int rankCount = GetRankCount();
		int arrayIndex = regionIndex - 1; // 0-2 region levels array index
		
		if(arrayIndex >= rankCount) {
			return badgesRequiredForRegion[rankCount -1]; // return the last element
		}
		else {
			return badgesRequiredForRegion[arrayIndex];
		}
	}
	
	/// <summary>
	/// Returns the first rank whose threshold the current count has not reached, or the array
	/// length once every threshold is met. With thresholds 10, 30 and 60 and a count of 35, the
	/// loop stops at index 2.
	/// </summary>
	public int GetCurrentRankIndex() {
		int rankIndex = 0;
		int accomplishedCount = GetAllAccomplishedBadgeCount();
		
		for(; rankIndex < badgesRequiredForRegion.Length; rankIndex++) {
			if(accomplishedCount < badgesRequiredForRegion[rankIndex]) {
				return rankIndex;
			}
		}
		
		
		return rankIndex; // this is the last rank
	}
	
	/// <summary>
	/// A negative index gives an empty string; any other index becomes a localization key such as
	/// "LC_Rank2".
	/// </summary>
	public string GetRankFromIndex(int index) {

		if( index < 0 ) {
			return string.Empty;
		}
		return Localizer.Text(string.Format("LC_Rank{0}", index));
	}

	public string GetCurrentRank() { 
		int index = GetCurrentRankIndex();
		return GetRankFromIndex(index);
	}
	
	/// <summary>
	/// Each non-null entry must have a child named "LevelController"; its values are copied to the
	/// same index i in the flat arrays.
	/// </summary>
	void _UpdateBadgeDescriptions() {
		for(int i = 0; i < levelControllers.Length; ++i) {
			if(levelControllers[i] != null) {
				 LevelController lc = levelControllers[i].FindChild("LevelController").GetComponent<LevelController>();
				
				// money badge
				moneyBadgeMaxMoney[i] = lc.MoneyTotalAvailable;
				
				// safety badge
				safetyBadgeMaxForce[i] = lc.maxForceForSavetyBadge;
				safetyBadgeMaxMoney[i] = lc.maxMoneyForSavetyBadge;
				
				// material badge
				if(lc.materialBadgeOptions == LevelController.MaterialBadgeOptions.USE_BUDGET) {
					materialBadgeMaxMoney[i] = lc.maxMoneyForMaterialBadge;
					materialBadgeMaxElements[i] = 0;
				}
				else if(lc.materialBadgeOptions == LevelController.MaterialBadgeOptions.USE_ELEMENTS) {
					materialBadgeMaxMoney[i] = 0;
					materialBadgeMaxElements[i] = lc.maxElementsForMaterialBadge;
				}
				else if(lc.materialBadgeOptions == LevelController.MaterialBadgeOptions.USE_BOTH) {
					materialBadgeMaxMoney[i] = lc.maxMoneyForMaterialBadge;
					materialBadgeMaxElements[i] = lc.maxElementsForMaterialBadge;
				}
				else if(lc.materialBadgeOptions == LevelController.MaterialBadgeOptions.USE_NONE) {
					materialBadgeMaxMoney[i] = 0;
					materialBadgeMaxElements[i] = 0;
				}
				
				materialBadgeCanUseWood[i] = lc.canUseWoodForMaterialBadge;
				materialBadgeCanUseSteel[i] = lc.canUseSteelForMaterialBadge;
				materialBadgeCanUseConcrete[i] = lc.canUseConcreteForMaterialBadge;
				materialBadgeCanUseCable[i] = lc.canUseCableForMaterialBadge;
			}
		}
	}
}
