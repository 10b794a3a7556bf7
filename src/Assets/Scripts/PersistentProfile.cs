using ProtoBuf;

/// <summary>
/// The player's profile as it is stored in Profile.dat (see PlayerProfile)
/// </summary>
[ProtoContract]
public class PersistentProfile {
	[ProtoMember(1)]
	public int saveGameVersion;
	[ProtoMember(2)]
	public LevelProfile[] levelProfiles;
	[ProtoMember(3, IsRequired = true)]
	public CheckedInt ingameCredits = new CheckedInt();
	[ProtoMember(4)]
	public string facebookAccessToken;
	[ProtoMember(5)]
	public bool wasDoubleTapReminderTutorialDisplayed;
	[ProtoMember(6)]
	public bool hasPassedOverviewTutorial;
	
	public void Initialize(int regions, int levels) {
		saveGameVersion = 3;
		levelProfiles = new LevelProfile[regions * levels];
		for (int i = 0; i < levelProfiles.Length; ++i) {
			levelProfiles[i] = new LevelProfile();
		}
	}
}
