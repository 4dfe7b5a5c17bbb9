/*
 * Saves progress and settings to a prefs file, restarts the game on that file and checks that each
 * value comes back. It also checks which stored versions count as out of date, and that an empty
 * save yields the default progress.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Progress kept between runs.
public class Save_Tests
{
	[Fact]
	public void Progress_written_to_disk_is_read_back_after_a_restart()
	{
		// A GUID in the name gives each run its own prefs file, so values read back can only come
		// from this test's write.
		string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid() + ".json");
		Game.Start_Fresh(prefs);
		Save.Set_Default_Progress();
		Save.Level_progress[0, 2] = 7;
		Save.Level_icon[0, 2] = Save.ICON_PERFECT;
		Save.World_locked[1] = Save.WORLD_UNLOCKED;
		Save.Bonus_level_record[1] = 12;
		Save.Locale = Localization.LOCALE__RUSSIAN;
		Save.Music_volume = 0.25f;
		Save.Current_world = 2;
		Save.Write_on_Disk();

		// Starting fresh on the same path clears memory, so the asserts see only what
		// Read_from_Disk loads.
		Game.Start_Fresh(prefs);
		Save.Read_from_Disk();
		Assert.False(Save.Check_Save_Version());
		Assert.Equal(7, Save.Level_progress[0, 2]);
		Assert.Equal(Save.ICON_PERFECT, Save.Level_icon[0, 2]);
		Assert.Equal(Save.WORLD_UNLOCKED, Save.World_locked[1]);
		Assert.Equal(12, Save.Bonus_level_record[1]);
		Assert.Equal(Localization.LOCALE__RUSSIAN, Save.Locale);
		Assert.Equal(0.25f, Save.Music_volume);
		Assert.Equal(2, Save.Current_world);
		// Reading the save also sets the world select scroll to the saved current world.
		Assert.Equal(2, CGlobal.World_select_scroll);
	}

	[Fact]
	public void A_save_of_another_version_is_out_of_date()
	{
		Game.Start_Fresh();
		Assert.True(Save.Check_Save_Version());
		// A stored version of 0 or of 2 is reported as out of date, like the missing save before
		// it.
		PlayerPrefs.SetInt(Save.PLAYER_PREFS__SAVE_VERSION, 0);
		Assert.True(Save.Check_Save_Version());
		PlayerPrefs.SetInt(Save.PLAYER_PREFS__SAVE_VERSION, 2);
		Assert.True(Save.Check_Save_Version());
	}

	[Fact]
	public void With_nothing_saved_defaults_are_read()
	{
		Game.Start_Fresh();
		Save.Read_from_Disk();
		// In the defaults the first level of world 0 is open and the second is locked, and world 0
		// is open while world 1 is locked.
		Assert.Equal(Save.ICON_UNLOCKED, Save.Level_icon[0, 0]);
		Assert.Equal(Save.ICON_LOCKED, Save.Level_icon[0, 1]);
		Assert.Equal(Save.WORLD_UNLOCKED, Save.World_locked[0]);
		Assert.Equal(Save.WORLD_LOCKED, Save.World_locked[1]);
		Assert.Equal(Save.DEFAULT_SOUND_VOLUME, Save.Sound_volume);
		Assert.Equal(1, Save.Current_world);
	}
}
