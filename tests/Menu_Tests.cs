/*
 * Starts from a fresh save in the start menu scene and clicks and keys its way through the world
 * and level menus, the language switch and the progress reset. It checks the CGlobal menu state,
 * the Save values and the PlayerPrefs file. Sounds and scene loads are checked through the lines
 * the host prints.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The main menu, the language and the reset of progress, from the start menu scene.
public class Menu_Tests
{
	static void Start_Menu()
	{
		Game.Start_Fresh();
		Game.Load(0);
	}

	static bool Heard(string sound) { return Host.Printed.Any(p => p.StartsWith("sound " + sound)); }

	/// <summary>
	/// Reads the level buttons of world index 0, the row that GUI_Worlds[1] opens.
	/// </summary>
	static GameObject Level_Button(int level, string icon) { return CGlobal.GUI_Levels[0, level].transform.FindChild(icon).gameObject; }

	[Fact]
	public void Main_menu_walks_from_start_page_to_a_level_and_back()
	{
		Start_Menu();
		Assert.Equal("Play", CGlobal.GUI_Text_Start_Game.guiText.text);
		Assert.Equal("Game_Name_English", CGlobal.GUI_Game_Name.guiTexture.texture.name);
		Assert.True(CGlobal.GUI_Text_Reset_Progress.activeSelf && CGlobal.GUI_Text_Change_Locale_Start.activeSelf && CGlobal.GUI_Text_Debug_Version.activeSelf);

		Game.Click(CGlobal.GUI_Button_Start_Game);
		Assert.Equal(CGlobal.MENU_TYPE__SELECT_WORLD, CGlobal.Menu_type);
		Assert.True(CGlobal.GUI_Worlds.All(w => w.activeSelf) && CGlobal.GUI_Button_Back.activeSelf);

		// D scrolls one world right and A scrolls one back, each given 30 frames to finish.
		Input.Press_Key(KeyCode.D);
		Game.Frames(30);
		Assert.Equal(2, CGlobal.World_select_scroll);
		Input.Press_Key(KeyCode.A);
		Game.Frames(30);
		Assert.Equal(1, CGlobal.World_select_scroll);

		Input.mousePosition = new Vector3(700, 20, 0);
		Input.Press(0);
		Game.Frames(1);
		// A drag of 0.4 screen heights, 307.2 pixels at 768, moves the scroll from 1 to 2 within
		// one frame. The A press afterwards brings it back to world 1.
		Input.mousePosition = new Vector3(700 - 0.4f * Screen.height, 20, 0);
		Game.Frames(1);
		Assert.Equal(2, CGlobal.World_select_scroll, 2);
		Input.Release(0);
		Game.Frames(30);
		Input.Press_Key(KeyCode.A);
		Game.Frames(30);

		Game.Click(CGlobal.GUI_Worlds[1]);
		Assert.Equal(CGlobal.MENU_TYPE__SELECT_LEVEL, CGlobal.Menu_type);
		Assert.True(Level_Button(0, "Unlocked").activeSelf);
		Assert.True(Level_Button(1, "Locked").activeSelf);

		Game.Click(CGlobal.GUI_Button_Back);
		Assert.Equal(CGlobal.MENU_TYPE__SELECT_WORLD, CGlobal.Menu_type);
		// Escape steps back from world select to the start page, and from there it asks to quit.
		Input.Press_Key(KeyCode.Escape);
		Game.Frames(1);
		Assert.Equal(CGlobal.MENU_TYPE__START_GAME, CGlobal.Menu_type);
		Assert.True(CGlobal.GUI_Button_Start_Game.activeSelf);
		Input.Press_Key(KeyCode.Escape);
		Game.Frames(1);
		Assert.True(Application.Quit_requested);

		Game.Click(CGlobal.GUI_Button_Start_Game);
		Game.Click(CGlobal.GUI_Worlds[1]);
		Game.Click(Level_Button(0, "Unlocked"));
		// The first level opens scene 4 and sets Current_level to 1, since level numbers start at
		// one.
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal("level", CGlobal.Type_of_level);
		Assert.Equal(1, CGlobal.Current_level);
		Assert.True(Heard("Select_Button") && Heard("Button_Click") && Heard("music_menu"));
	}

	[Fact]
	public void A_locked_level_or_world_plays_the_locked_sound_and_loads_nothing()
	{
		Start_Menu();
		Game.Click(CGlobal.GUI_Button_Start_Game);
		Game.Click(CGlobal.GUI_Worlds[2]);
		Assert.True(Heard("Button_Locked"));
		Assert.Equal(CGlobal.MENU_TYPE__SELECT_WORLD, CGlobal.Menu_type);

		// Clears the printed lines so the checks below see only the level click.
		Host.Printed.Clear();
		Game.Click(CGlobal.GUI_Worlds[1]);
		Game.Click(Level_Button(1, "Locked"));
		Assert.True(Heard("Button_Locked"));
		Assert.DoesNotContain(Host.Printed, p => p.StartsWith("scene"));
		Assert.Equal(CGlobal.MENU_TYPE__SELECT_LEVEL, CGlobal.Menu_type);
	}

	[Fact]
	public void Sandbox_opens_bonus_levels_only_once_the_treasury_reaches_its_requirement()
	{
		Start_Menu();
		Game.Click(CGlobal.GUI_Button_Start_Game);
		// Scrolling left from world 1 reaches GUI_Worlds[0], which stays locked while the treasury
		// is empty.
		Input.Press_Key(KeyCode.A);
		Game.Frames(30);
		Game.Click(CGlobal.GUI_Worlds[0]);
		Assert.True(Heard("Button_Locked"));
		Assert.Equal(CGlobal.MENU_TYPE__SELECT_WORLD, CGlobal.Menu_type);

		// Progress of 60 and 40 adds up to a treasury of 100 once the menu is reloaded from the
		// written save. The first bonus level then shows no requirement, and the second still
		// does.
		Save.Level_progress[0, 0] = 60;
		Save.Level_progress[0, 1] = 40;
		Save.Write_on_Disk();
		CGlobal.Load_Scene_Main_Menu(CGlobal.MENU_TYPE__SELECT_WORLD);
		Game.Frames(3);
		Assert.Equal(100, CGlobal.Treasury);
		Input.Press_Key(KeyCode.A);
		Game.Frames(30);
		Game.Click(CGlobal.GUI_Worlds[0]);
		Assert.Equal(CGlobal.MENU_TYPE__SELECT_BONUS_LEVEL, CGlobal.Menu_type);
		Assert.True(CGlobal.GUI_Bonus_Levels[0].activeSelf);
		Assert.False(CGlobal.GUI_Bonus_Levels[0].transform.FindChild("Treasures_Required").gameObject.activeSelf);
		Assert.True(CGlobal.GUI_Bonus_Levels[1].transform.FindChild("Treasures_Required").gameObject.activeSelf);
	}

	[Fact]
	public void Language_button_switches_saves_and_reloads_the_menu()
	{
		Start_Menu();
		// Each click flips the locale, stores it and reloads the menu, so the texts and the title
		// texture change after two frames.
		Game.Click(CGlobal.GUI_Button_Change_Locale_Start);
		Game.Frames(2);
		Assert.Equal(Localization.LOCALE__RUSSIAN, PlayerPrefs.GetInt(Save.PLAYER_PREFS__LOCALE));
		Assert.Equal("Играть", CGlobal.GUI_Text_Start_Game.guiText.text);
		Assert.Equal("Game_Name_Russian", CGlobal.GUI_Game_Name.guiTexture.texture.name);
		Game.Click(CGlobal.GUI_Button_Change_Locale_Start);
		Game.Frames(2);
		Assert.Equal("Play", CGlobal.GUI_Text_Start_Game.guiText.text);
	}

	[Fact]
	public void First_start_takes_the_language_of_the_system()
	{
		// LANG is put back in the finally block so that the other tests, which run one at a time,
		// see the system value.
		string lang = Environment.GetEnvironmentVariable("LANG");
		try
		{
			Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
			Start_Menu();
			Assert.Equal(Localization.LOCALE__RUSSIAN, Save.Locale);
			Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
			Start_Menu();
			Assert.Equal(Localization.LOCALE__ENGLISH, Save.Locale);
		}
		finally { Environment.SetEnvironmentVariable("LANG", lang); }
	}

	[Fact]
	public void Reset_progress_restores_the_defaults_saves_and_reloads()
	{
		Start_Menu();
		// The changed progress, icon and volume must all return to their defaults and reach the
		// prefs file.
		Save.Level_progress[0, 0] = 5;
		Save.Level_icon[0, 1] = Save.ICON_UNLOCKED;
		Save.Sound_volume = 0.1f;
		Game.Click(CGlobal.GUI_Button_Reset_Progress);
		Game.Frames(2);
		Assert.Equal(0, Save.Level_progress[0, 0]);
		Assert.Equal(Save.ICON_LOCKED, PlayerPrefs.GetInt(Save.PLAYER_PREFS__LEVEL_ICON + "__0_1"));
		Assert.Equal(Save.DEFAULT_SOUND_VOLUME, PlayerPrefs.GetFloat(Save.PLAYER_PREFS__SOUND_VOLUME, 0));
		Assert.True(CGlobal.GUI_Button_Start_Game.activeSelf);
	}

	[Fact]
	public void First_start_reads_a_saved_game_and_resets_a_save_of_another_version()
	{
		Start_Menu();
		Assert.Equal(Save.ICON_LOCKED, Save.Level_icon[0, 1]);
		Assert.False(PlayerPrefs.HasKey(Save.PLAYER_PREFS__FIRST_GAME));

		Save.Level_progress[0, 0] = 9;
		Save.Write_on_Disk();
		// The same prefs file is kept for the next start, which reads progress 9 back and counts
		// it into the treasury. A stored save version of 0 makes the next start reset the
		// progress.
		string prefs = PlayerPrefs.File_path;
		Game.Start_Fresh(prefs);
		Game.Load(0);
		Assert.Equal(9, Save.Level_progress[0, 0]);
		Assert.Equal(9, CGlobal.Treasury);

		PlayerPrefs.SetInt(Save.PLAYER_PREFS__SAVE_VERSION, 0);
		PlayerPrefs.Save();
		Game.Start_Fresh(prefs);
		Game.Load(0);
		Assert.Equal(0, Save.Level_progress[0, 0]);
	}
}
