/*
 * Loads the sample level from a fresh start and drives it with mouse positions, button presses,
 * keys and axis values, each followed by frames. It then reads the shared CGlobal and Save state
 * and the GUI objects they hold. Several checks depend on earlier steps in the same test, such as
 * treasures taken before the portal swipe.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Grab and drag, the magic swipe and the portal, pause and the camera in the sample level, world 1 level 1.
public class Level_Tests
{
	static void Start_Level()
	{
		Game.Start_Fresh();
		Game.Load(4);
	}

	static Vector2 Offset(Vector2 p, float dx, float dy) { return new Vector2(p.x + dx, p.y + dy); }

	/// <summary>
	/// The swipe starts 60 pixels left of the first treasure and crosses it. It bends 10 pixels up
	/// on the way to the second treasure and ends 60 pixels past it.
	/// </summary>
	static void Collect_Two_Treasures()
	{
		Vector2 t1 = Game.Screen_Point("Treasure_1"), t2 = Game.Screen_Point("Treasure_2");
		Game.Swipe(Offset(t1, -60, 0), t1, Offset(t1, 60, 10), t2, Offset(t2, 60, 0));
	}

	/// <summary>
	/// A straight horizontal cut through the portal, 2 * length pixels long. Length 60 opens an
	/// unlocked portal, while length 1 is too weak.
	/// </summary>
	static void Swipe_Lock(float length)
	{
		Vector2 portal = Game.Screen_Point("Portal");
		Game.Swipe(Offset(portal, -length, 0), portal, Offset(portal, length, 0));
	}

	[Fact]
	public void Grab_drag_rotate_and_drop_a_detail()
	{
		Start_Level();
		GameObject stone = Game.Find("Stone");
		Vector2 at = Game.Screen_Point("Stone");
		Game.Grab(at);
		Assert.True(CGlobal.Detail_catched);
		Assert.Same(stone, CGlobal.Selected_detail);
		Assert.True(CGlobal.Shift_pivot.activeSelf && CGlobal.Levitation_sound.activeSelf);
		Assert.Contains(Host.Printed, p => p.StartsWith("sound levitation_loop"));

		// With the mouse held 100 pixels right and 80 up for 30 frames, the stone must be drawn
		// past x -1 and y -3.5.
		Input.mousePosition = Offset(at, 100, 80);
		Game.Frames(30);
		Assert.True(stone.transform.position.x > -1 && stone.transform.position.y > -3.5f);

		Input.Set_Axis("Horizontal", 1);
		Game.Frames(5);
		Input.Set_Axis("Horizontal", 0);
		// A positive Horizontal axis spins the held detail clockwise, that is, with negative
		// angular velocity.
		Assert.True(stone.rigidbody2D.angularVelocity < 0);

		Input.Release(0);
		Game.Frames(1);
		Assert.False(CGlobal.Detail_catched);
		Assert.Equal(1, stone.rigidbody2D.gravityScale);
		Assert.False(CGlobal.Levitation_sound.activeSelf);
	}

	[Fact]
	public void A_kinematic_detail_is_pushed_by_a_force_and_a_detail_over_an_obstacle_is_let_go()
	{
		Start_Level();
		GameObject box = Game.Find("Wooden_Box");
		box.GetComponent<Detail_Update>().Kinematic_object = true;
		Vector2 at = Game.Screen_Point("Wooden_Box");
		// Grabbed 10 pixels above its centre and pulled right, the kinematic box is expected both
		// to move right and to turn clockwise.
		Game.Grab(Offset(at, 0, 10));
		Input.mousePosition = Offset(at, 80, 10);
		Game.Frames(2);
		Assert.True(box.rigidbody2D.velocity.x > 0 && box.rigidbody2D.angularVelocity < 0);
		Input.Release(0);
		Game.Frames(1);

		// A 3 by 3 box collider on layer 14 sits in the stone's path; dragging the stone into it
		// must release the grab.
		Game.Load("[{\"name\": \"Obstacle\", \"layer\": 14, \"position\": [-2, 1, 5], \"components\": [{\"type\": \"BoxCollider2D\", \"size\": [3, 3]}]}]");
		at = Game.Screen_Point("Stone");
		Game.Grab(at);
		Assert.True(CGlobal.Detail_catched);
		Input.mousePosition = Game.Screen_Point("Obstacle");
		Game.Frames(30);
		Assert.False(CGlobal.Detail_catched);
	}

	[Fact]
	public void Swipe_collects_treasures_opens_the_portal_and_a_click_on_it_completes_the_level()
	{
		Start_Level();
		Collect_Two_Treasures();
		Assert.Equal(2, CGlobal.Treasures_collected);
		Assert.Equal("2", CGlobal.GUI_Text_Treasures_Collected.guiText.text);
		Assert.False(Game.Find("Treasure_1").activeSelf);
		GameObject crystals = Game.Find("Portal/Crystals");
		// Two treasures are enough to light every portal crystal and unlock the portal, though the
		// level holds three, as the 2 / 3 result shows.
		Assert.True(crystals.transform.Cast<Transform>().All(c => c.FindChild("On").gameObject.activeSelf));
		Assert.True(Game.Find("Portal/Unlocked").activeSelf);
		Assert.Contains(Host.Printed, p => p.StartsWith("sound destroy_crystal"));

		Swipe_Lock(60);
		Assert.Equal(Detail_Update.PORTAL_STATE_OPENED, Game.Find("Portal").GetComponent<Detail_Update>().Portal_state);
		Assert.True(Game.Find("Portal/Energy").activeSelf);

		Game.Click(Game.Screen_Point("Portal"));
		Assert.True(CGlobal.Level_complete);
		Assert.Equal("Level complete!", CGlobal.GUI_Text_Level_Complete.guiText.text);
		Assert.Equal("2 / 3", CGlobal.GUI_Text_Collected_Num.guiText.text);
		Assert.Equal("+2", CGlobal.GUI_Text_Profit_Num.guiText.text);
		// Progress keys end in __world_level, counted from zero, so this level saves under __0_0
		// and unlocks icon [0, 1].
		Assert.Equal(2, PlayerPrefs.GetInt(Save.PLAYER_PREFS__LEVEL_PROGRESS + "__0_0"));
		Assert.Equal(Save.ICON_UNLOCKED, Save.Level_icon[0, 1]);

		Game.Click(CGlobal.GUI_Button_Quit);
		Game.Frames(2);
		Assert.Equal(CGlobal.MENU_TYPE__SELECT_LEVEL, CGlobal.Menu_type);
		Assert.True(CGlobal.GUI_Levels[0, 0].transform.FindChild("Completed").gameObject.activeSelf);
		Assert.True(CGlobal.GUI_Levels[0, 1].transform.FindChild("Unlocked").gameObject.activeSelf);
	}

	[Fact]
	public void Portal_stays_shut_with_too_few_treasures_or_too_weak_a_swipe()
	{
		Start_Level();
		// Without treasures even a full swipe leaves the portal closed, and with them a 2-pixel
		// swipe still does.
		Swipe_Lock(60);
		Assert.Equal(Detail_Update.PORTAL_STATE_CLOSED, Game.Find("Portal").GetComponent<Detail_Update>().Portal_state);
		Collect_Two_Treasures();
		Swipe_Lock(1);
		Assert.Equal(Detail_Update.PORTAL_STATE_CLOSED, Game.Find("Portal").GetComponent<Detail_Update>().Portal_state);
		Game.Click(Game.Screen_Point("Portal"));
		Assert.False(CGlobal.Level_complete);
	}

	[Fact]
	public void Perfect_level_unlocks_the_next_and_a_lower_score_is_not_saved()
	{
		Start_Level();
		CGlobal.Treasures_collected = 3;
		CGlobal.Pause_Game(true, true);
		Assert.Equal(Save.ICON_PERFECT, Save.Level_icon[0, 0]);
		Assert.Equal("PERFECT!", CGlobal.GUI_Text_Level_Complete.guiText.text);
		Assert.Equal(Save.ICON_UNLOCKED, Save.Level_icon[0, 1]);
		Game.Frames(2);
		Game.Click(CGlobal.GUI_Button_Next);
		// Scene 5 has no file in the test scene folder, so the host only reports it, but
		// Current_level has already moved to 2.
		Assert.Contains(Host.Printed, p => p.StartsWith("scene 5 is missing"));
		Assert.Equal(2, CGlobal.Current_level);

		CGlobal.Current_level = 1;
		CGlobal.Treasures_collected = 2;
		// A score of 2 for level 1 is below its saved 3, so both the progress and the perfect icon
		// stay.
		Save.Save_Level_Score();
		Assert.Equal(3, Save.Level_progress[0, 0]);
		Assert.Equal(Save.ICON_PERFECT, Save.Level_icon[0, 0]);

		// Level numbers start at one, so level 16 maps to icon [0, 15].
		CGlobal.Current_level = 16;
		Save.Save_Level_Score();
		Assert.Equal(Save.ICON_COMPLETED, Save.Level_icon[0, 15]);
	}

	[Fact]
	public void Pause_continue_restart_quit_and_the_volume_sliders()
	{
		Start_Level();
		Input.Press_Key(KeyCode.Escape);
		Game.Frames(2);
		Assert.True(CGlobal.Game_paused);
		Assert.Equal(0, Time.timeScale);
		Assert.True(CGlobal.GUI_Button_Continue.activeSelf && CGlobal.GUI_Button_Sound.activeSelf && CGlobal.GUI_Button_Music.activeSelf);
		Assert.False(CGlobal.GUI_Button_Next.activeSelf);

		Rect line = CGlobal.GUI_Button_Sound.transform.FindChild("Line").guiTexture.Screen_Rect;
		// Clicking one pixel into the sound line sets the volume near 0. Clicking the middle of
		// the music line sets about 0.5, and the music source follows.
		Game.Click(new Vector2(line.x + 1, line.y));
		Assert.Equal(0, Save.Sound_volume, 2);
		Assert.Equal(0, AudioListener.volume, 2);
		line = CGlobal.GUI_Button_Music.transform.FindChild("Line").guiTexture.Screen_Rect;
		Game.Click(new Vector2(line.x + line.width / 2, line.y));
		Assert.Equal(0.5f, Save.Music_volume, 1);
		Assert.Equal(Save.Music_volume, CGlobal.Game_Object_Music.audio.volume);

		Game.Click(CGlobal.GUI_Button_Continue);
		Assert.False(CGlobal.Game_paused);
		Assert.Equal(1, Time.timeScale);

		Game.Click(CGlobal.GUI_Button_Pause);
		Assert.True(CGlobal.Game_paused);
		Game.Click(CGlobal.GUI_Button_Restart);
		Assert.False(CGlobal.Game_paused);
		Assert.True(Game.Find("Treasure_1").activeSelf);

		// The R key restarts as well, so the treasure hidden by hand comes back.
		Game.Find("Treasure_1").SetActive(false);
		Input.Press_Key(KeyCode.R);
		Game.Frames(2);
		Assert.True(Game.Find("Treasure_1").activeSelf);

		Host.Send_Everywhere("OnApplicationFocus", false);
		Assert.True(CGlobal.Game_paused);
		Host.Send_Everywhere("OnApplicationFocus", true);
		Game.Frames(1);
		Game.Click(CGlobal.GUI_Button_Quit);
		Game.Frames(2);
		Assert.Equal("start_menu", CGlobal.Type_of_level);
		Assert.Equal(CGlobal.MENU_TYPE__SELECT_LEVEL, CGlobal.Menu_type);
	}

	[Fact]
	public void Camera_zooms_within_its_limits_scrolls_and_stays_inside_the_map()
	{
		Start_Level();
		Camera camera = Camera.main;
		// Ten frames of scrolling up reach and hold the minimum, and thirty frames of scrolling
		// down reach the maximum. Fifteen frames back up from the maximum stop at 5.
		Input.Set_Axis("Mouse ScrollWheel", 1);
		Game.Frames(10);
		Assert.Equal(Camera_Zoom.MIN_ZOOM, camera.orthographicSize);
		Input.Set_Axis("Mouse ScrollWheel", -1);
		Game.Frames(30);
		Assert.Equal(Camera_Zoom.MAX_ZOOM, camera.orthographicSize);
		Input.Set_Axis("Mouse ScrollWheel", 1);
		Game.Frames(15);
		Input.Set_Axis("Mouse ScrollWheel", 0);
		Assert.Equal(5, camera.orthographicSize);

		Vector2 offset = Game.Find("Background").renderer.material.mainTextureOffset;
		Input.mousePosition = new Vector3(600, 400, 0);
		// A right-button drag from (600, 400) to (500, 350) moves the camera to positive x and y
		// and shifts the background texture with it.
		Input.Press(1);
		Game.Frames(1);
		Input.mousePosition = new Vector3(500, 350, 0);
		Game.Frames(2);
		Input.Release(1);
		Game.Frames(1);
		Assert.True(camera.transform.position.x > 0 && camera.transform.position.y > 0);
		Assert.NotEqual(offset, Game.Find("Background").renderer.material.mainTextureOffset);

		// Two middle-button drags of 1000 pixels to the left push the camera far right. It must
		// stop with the screen's right edge within 0.1 inside the map and at most 0.01 beyond it.
		for (int drag = 0; drag < 2; drag++)
		{
			Input.mousePosition = new Vector3(1000, 400, 0);
			Input.Press(2);
			Game.Frames(1);
			for (int x = 900; x >= 0; x -= 100) { Input.mousePosition = new Vector3(x, 400, 0); Game.Frames(1); }
			Input.Release(2);
			Game.Frames(1);
		}
		Vector3 right_top = camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
		Assert.True(right_top.x <= CGlobal.Map_Size.xMax + 0.01f);
		Assert.True(right_top.x > CGlobal.Map_Size.xMax - 0.1f);
	}

	[Fact]
	public void Dragging_a_detail_to_the_screen_edge_scrolls_the_camera()
	{
		Start_Level();
		Vector2 at = Game.Screen_Point("Stone");
		Game.Grab(at);
		Input.mousePosition = new Vector3(at.x, 300, 0);
		Game.Frames(20);
		// The stone is first brought to mid height. Then the mouse at x 5 holds it by the left
		// edge until the camera scrolls left.
		Input.mousePosition = new Vector3(5, 300, 0);
		Game.Frames(40);
		Assert.True(Camera.main.transform.position.x < 0);
	}
}
