using System;
using System.IO;
using ProtoBuf;
using UnityEngine;
using Xunit;

public class DataTests : PersistentDataTest
{
	[Fact]
	public void EmptyBridgeIsReadBackEmpty()
	{
		string file = Path.Combine(_folder, "empty.dat");
		Assert.True(BridgeSerializer.SerializeBridge(file, new BridgeSaveData()));
		BridgeSaveData loaded;
		Assert.True(BridgeSerializer.DeSerializeBridge(file, out loaded));
		Assert.Empty(loaded.Links);

		// no bridge to save: the file that is there stays
		Assert.False(BridgeSerializer.SerializeBridge(file, null));
		Assert.True(BridgeSerializer.DeSerializeBridge(file, out loaded));
	}

	[Fact]
	public void FileWithBadHeaderIsRefused()
	{
		var bridge = new BridgeSaveData();
		bridge.Links.Add(new BridgeLinkSaveData(BridgeLinkType.Wood, new Vector2(0f, 0f), new Vector2(3f, 0f)));
		var serializer = new BridgeConstructorSerializer();
		BridgeSaveData loaded;

		// a header message whose id is not the valid one, followed by a well-formed bridge
		string badHeader = Path.Combine(_folder, "badheader.dat");
		using (Stream file = File.Open(badHeader, FileMode.Create))
		{
			file.Write(new byte[] { 2, 0, 0, 0, 0x08, 0x07 }, 0, 6);
			serializer.SerializeWithLengthPrefix(file, bridge, typeof(BridgeSaveData), PrefixStyle.Fixed32, 0);
		}
		Assert.False(BridgeSerializer.DeSerializeBridge(badHeader, out loaded));
		Assert.Null(loaded);

		// another save file (the profile) is not a bridge
		var profile = new PersistentProfile();
		profile.Initialize(4, LevelLoader.LEVEL_COUNT);
		string profileFile = Path.Combine(_folder, "profile.dat");
		Assert.True(PlayerProfile.Serialize(profileFile, profile));
		Assert.False(BridgeSerializer.DeSerializeBridge(profileFile, out loaded));

		// an empty file
		string empty = Path.Combine(_folder, "zero.dat");
		File.WriteAllBytes(empty, new byte[0]);
		Assert.False(BridgeSerializer.DeSerializeBridge(empty, out loaded));
	}

	[Fact]
	public void ProfileIsWrittenAndReadBack()
	{
		var profile = new PersistentProfile();
		profile.Initialize(4, LevelLoader.LEVEL_COUNT);
		profile.ingameCredits.Set(5);
		profile.facebookAccessToken = "token";
		profile.hasPassedOverviewTutorial = true;
		LevelProfile level = profile.levelProfiles[PlayerProfile.GetGlobalLevelIndex(1, 2)];
		level.maxScore = 1234;
		level.vehiclePassedID = 1;
		level.vehiclePassedID_freeBuildMode = 2;
		level.freeBuildModeUnlocked.Set(1);

		Assert.True(PlayerProfile.Serialize(profile));
		Assert.True(File.Exists(Path.Combine(_folder, PlayerProfile.PERSISTENT_PROFILE_PATH)));
		Assert.True(PlayerProfile.DoesProfileExist());

		PersistentProfile loaded;
		Assert.True(PlayerProfile.Deserialize(out loaded));
		Assert.Equal(3, loaded.saveGameVersion);
		Assert.Equal(4 * LevelLoader.LEVEL_COUNT, loaded.levelProfiles.Length);
		int credits = 0;
		Assert.True(loaded.ingameCredits.Get(ref credits));
		Assert.Equal(5, credits);
		Assert.Equal("token", loaded.facebookAccessToken);
		Assert.True(loaded.hasPassedOverviewTutorial);
		Assert.False(loaded.wasDoubleTapReminderTutorialDisplayed);

		LevelProfile loadedLevel = loaded.levelProfiles[PlayerProfile.GetGlobalLevelIndex(1, 2)];
		Assert.Equal(1234, loadedLevel.maxScore);
		Assert.Equal(1, loadedLevel.vehiclePassedID);
		Assert.Equal(2, loadedLevel.vehiclePassedID_Max);
		int unlocked = 0;
		Assert.True(loadedLevel.freeBuildModeUnlocked.Get(ref unlocked));
		Assert.Equal(1, unlocked);
		Assert.True(loaded.levelProfiles[0].freeBuildModeUnlocked.Get(ref unlocked));
		Assert.Equal(0, unlocked);
		Assert.Equal(0, loaded.levelProfiles[0].vehiclePassedID_Max);

		PlayerProfile.DeletePersistentProfile();
		Assert.False(PlayerProfile.DoesProfileExist());
		Assert.False(PlayerProfile.Deserialize(out loaded));
	}

	[Fact]
	public void LinkCounterCountsByType()
	{
		var counter = new BridgeLinkCounter();
		foreach (BridgeLinkType type in Enum.GetValues(typeof(BridgeLinkType)))
		{
			Assert.Equal(0, counter[type]);
		}

		counter[BridgeLinkType.Wood]++;
		counter[BridgeLinkType.Wood]++;
		counter[BridgeLinkType.Cable]++;
		Assert.Equal(2, counter[BridgeLinkType.Wood]);
		Assert.Equal(1, counter[BridgeLinkType.Cable]);
		Assert.Equal(0, counter[BridgeLinkType.Steel]);
		Assert.Equal(0, counter[BridgeLinkType.Concrete]);

		counter.SetZero();
		Assert.Equal(0, counter[BridgeLinkType.Wood]);
		Assert.Equal(0, counter[BridgeLinkType.Cable]);
	}
}
