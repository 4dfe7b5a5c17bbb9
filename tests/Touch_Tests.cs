/*
 * Runs the sample level as on Android and feeds it finger states, checking that taps work the
 * pause menu and music slider. It also checks that one finger drags a part or swipes a treasure, a
 * second finger rotates, and two fingers zoom or scroll the camera.
 */
using UnityEngine;
using Xunit;

// Touch controls on Android in the sample level.
public class Touch_Tests
{
	static void Start_Touch_Level()
	{
		Game.Start_Fresh();
		Application.platform = RuntimePlatform.Android;
		Game.Load(4);
	}

	/// <summary>
	/// Input.Set_Touch alone, used in the zoom test, lets two fingers change in the same frame
	/// before Touch runs it.
	/// </summary>
	static void Touch(int finger, TouchPhase phase, Vector2 at, int frames = 1)
	{
		Input.Set_Touch(finger, phase, at);
		Game.Frames(frames);
	}

	static Vector2 Middle(GameObject button) { Rect r = button.guiTexture.Screen_Rect; return new Vector2(r.x + r.width / 2, r.y + r.height / 2); }

	[Fact]
	public void Tap_pause_drag_rotate_and_swipe_with_fingers()
	{
		Start_Touch_Level();
		Touch(0, TouchPhase.Began, Middle(CGlobal.GUI_Button_Pause));
		Assert.True(CGlobal.Game_paused);
		Touch(0, TouchPhase.Ended, Middle(CGlobal.GUI_Button_Pause), 2);
		Rect line = CGlobal.GUI_Button_Music.transform.FindChild("Line").guiTexture.Screen_Rect;
		Touch(0, TouchPhase.Began, new Vector2(line.x + 2, line.y));
		Touch(0, TouchPhase.Moved, new Vector2(line.xMax, line.y));
		// Dragging from just inside the left end of the slider line to its right end sets music
		// volume to 1, within two decimals.
		Assert.Equal(1, Save.Music_volume, 2);
		Touch(0, TouchPhase.Ended, new Vector2(line.xMax, line.y), 2);
		Touch(0, TouchPhase.Began, Middle(CGlobal.GUI_Button_Continue));
		Touch(0, TouchPhase.Ended, Middle(CGlobal.GUI_Button_Continue), 2);
		Assert.False(CGlobal.Game_paused);

		GameObject stone = Game.Find("Stone");
		Vector2 at = Game.Screen_Point("Stone");
		Touch(0, TouchPhase.Began, at);
		Assert.True(CGlobal.Detail_catched);
		Touch(0, TouchPhase.Moved, at + new Vector2(150, 100), 30);
		// A drag of (150, 100) screen units held for 30 frames must carry the stone right of x =
		// -1 and above y = -3.
		Assert.True(stone.transform.position.x > -1 && stone.transform.position.y > -3);
		Touch(1, TouchPhase.Began, at + new Vector2(300, 0));
		Touch(1, TouchPhase.Moved, at + new Vector2(300, 150), 5);
		// A second finger 300 units right, moved up while the first holds the stone, catches the
		// rotation pivot and spins the stone.
		Assert.True(CGlobal.Rotation_pivot_catched);
		Assert.NotEqual(0, stone.rigidbody2D.angularVelocity);
		Touch(1, TouchPhase.Ended, at + new Vector2(300, 150));
		Touch(0, TouchPhase.Ended, at + new Vector2(150, 100), 2);
		Assert.False(CGlobal.Detail_catched);

		Vector2 t1 = Game.Screen_Point("Treasure_1");
		Touch(0, TouchPhase.Began, t1 + new Vector2(-60, 0));
		Touch(0, TouchPhase.Moved, t1);
		Touch(0, TouchPhase.Moved, t1 + new Vector2(60, 0));
		Touch(0, TouchPhase.Ended, t1 + new Vector2(60, 0), 2);
		// A swipe from 60 units left to 60 units right of the treasure collects it.
		Assert.Equal(1, CGlobal.Treasures_collected);
	}

	[Fact]
	public void Two_fingers_scroll_and_pinch_zoom_and_a_quick_second_finger_turns_a_grab_into_a_scroll()
	{
		Start_Touch_Level();
		Touch(0, TouchPhase.Began, new Vector2(400, 200));
		Touch(1, TouchPhase.Began, new Vector2(600, 200));
		Assert.Equal(CGlobal.ZOOMING_YES, CGlobal.Zooming_now);
		Input.Set_Touch(0, TouchPhase.Moved, new Vector2(300, 200));
		Touch(1, TouchPhase.Moved, new Vector2(700, 200), 3);
		// Spreading the fingers from 200 to 400 apart zooms in, but not below MIN_ZOOM.
		Assert.True(Camera.main.orthographicSize < Camera_Zoom.BEGIN_ZOOM);
		Assert.True(Camera.main.orthographicSize >= Camera_Zoom.MIN_ZOOM);
		Input.Set_Touch(0, TouchPhase.Moved, new Vector2(200, 250));
		Touch(1, TouchPhase.Moved, new Vector2(600, 250), 3);
		// Both fingers then move by the same offset, keeping the 400 gap, and the camera scrolls.
		Assert.NotEqual(0, Camera.main.transform.position.x);
		Input.Set_Touch(0, TouchPhase.Ended, new Vector2(200, 250));
		Touch(1, TouchPhase.Ended, new Vector2(600, 250), 2);

		Start_Touch_Level();
		Vector2 at = Game.Screen_Point("Stone");
		Touch(0, TouchPhase.Began, at);
		Assert.True(CGlobal.Detail_catched);
		Touch(1, TouchPhase.Began, at + new Vector2(300, 0));
		// A second finger one frame after the grab releases the stone and starts zooming.
		Assert.False(CGlobal.Detail_catched);
		Assert.Equal(CGlobal.ZOOMING_YES, CGlobal.Zooming_now);
	}
}
