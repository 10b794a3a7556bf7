using ProtoBuf;
using UnityEngine;

/// <summary>
/// What the player has reached in one level (part of the PersistentProfile)
/// </summary>
[ProtoContract]
public class LevelProfile {
	[ProtoMember(1)]
	public int maxScore;
	[ProtoMember(2)]
	public int vehiclePassedID;
	[ProtoMember(3)]
	public int vehiclePassedID_freeBuildMode;
	[ProtoMember(4, IsRequired = true)]
	public CheckedInt freeBuildModeUnlocked = new CheckedInt();
	
	public int vehiclePassedID_Max {
		get { return Mathf.Max(vehiclePassedID, vehiclePassedID_freeBuildMode); }
	}
}
