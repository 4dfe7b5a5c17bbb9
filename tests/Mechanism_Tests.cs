/*
 * Loads the mechanisms scene and works its activators by hand: it moves the plate, grabs the
 * button, stone and chain, and sends triggers and collisions. It then checks the On_Trigger
 * targets and the sounds and physics they change.
 */
using System.Linq;
using UnityEngine;
using static Game;
using Xunit;

// Activators drive the On_Trigger objects whose names they target, and each kind acts.
public class Mechanism_Tests
{
	static void Grab(string name) { Game.Grab(Game.Screen_Point(name)); }

	[Fact]
	public void Pressure_plate_moves_and_rotates_its_targets_past_its_threshold_only()
	{
		Game.Load_Level_With("mechanisms");
		GameObject plate = Find("Plate"), door = Find("Door_Move");
		// A 0.02 dip stays under the plate's threshold, and pushing the plate 0.5 up leaves it at
		// y -8, so it does not rise above that height.
		plate.transform.position += new Vector3(0, -0.02f, 0);
		Game.Frames(1);
		Assert.Equal(0, door.GetComponent<On_Trigger>().Activated);
		plate.transform.position += new Vector3(0, 0.5f, 0);
		Game.Frames(1);
		Assert.Equal(-8, plate.transform.position.y);

		// The plate is set to -8.2 on each of ten frames to hold it down, then left alone. The
		// door must then stop, turn kinematic and fall silent without sliding back.
		for (int i = 0; i < 10; i++) { plate.transform.position = new Vector3(-8, -8.2f, 0); Game.Frames(1); }
		Assert.True(door.transform.position.x > -12);
		Assert.True(door.GetComponent<On_Trigger>().Power_of_activation > 0.3f);
		Assert.NotEqual(0, Find("Rotor").transform.rotation.eulerAngles.z);
		Assert.True(Find("Door_Move/Sound").audio.enabled);
		float moved = door.transform.position.x;
		Game.Frames(30);
		Assert.True(door.rigidbody2D.isKinematic);
		Assert.False(Find("Door_Move/Sound").audio.enabled);
		Assert.True(door.transform.position.x >= moved);
	}

	[Fact]
	public void Time_fades_out_its_target_over_its_time()
	{
		Game.Load_Level_With("mechanisms");
		// After 27 frames, 2 of them from the load, alpha equals the fade's Variable[0] and sits
		// near half; by frame 57 the wall is gone.
		Game.Frames(25);
		GameObject wall = Find("Fade_Wall");
		Assert.Equal(wall.GetComponent<On_Trigger>().Variable[0], wall.renderer.material.color.a, 2);
		Assert.True(wall.renderer.material.color.a < 0.6f && wall.renderer.material.color.a > 0.4f);
		Game.Frames(30);
		Assert.False(wall.activeSelf);
	}

	[Fact]
	public void Several_names_need_all_their_activators_and_the_red_button_works_while_held()
	{
		Game.Load_Level_With("mechanisms");
		Game.Frames(2);
		Assert.True(Find("Gate_Both").activeSelf);
		// Gate_Both stays while the red button is up and goes once the button is held, together
		// with Box_Destroy.
		Grab("Red_Button");
		Game.Frames(2);
		Assert.True(Find("Red_Button/Sprite_Pressed").activeSelf);
		Assert.False(Find("Gate_Both").activeSelf);
		Assert.False(Find("Box_Destroy").activeSelf);
		Assert.Contains(Host.Printed, p => p.StartsWith("sound click_red_button"));
		Input.Release(0);
		Game.Frames(1);
		Assert.True(Find("Red_Button/Sprite").activeSelf);
	}

	[Fact]
	public void Socket_takes_a_slow_energy_stone_once_and_lets_it_go_when_grabbed()
	{
		Game.Load_Level_With("mechanisms");
		GameObject stone = Find("Energy_Stone");
		Socket socket = Find("Socket/Model").GetComponent<Socket>();
		// One unit over MAX_FILL_SPEED is too fast for the socket to take the stone. At rest the
		// stone is taken, made kinematic, put at the socket's position and lit, and the socket
		// door goes.
		stone.rigidbody2D.velocity = new Vector2(Socket.MAX_FILL_SPEED + 1, 0);
		Physics2D.Send_Trigger(Find("Socket/Model"), Find("Energy_Stone/Model"), true);
		Assert.False(socket.Filled);

		stone.rigidbody2D.velocity = Vector2.zero;
		Physics2D.Send_Trigger(Find("Socket/Model"), Find("Energy_Stone/Model"), true);
		Game.Frames(2);
		Assert.True(socket.Filled);
		Assert.True(stone.rigidbody2D.isKinematic);
		Assert.Equal(Find("Socket").transform.position, stone.transform.position);
		Assert.True(Find("Energy_Stone/Sprite").GetComponent<Energy_Shining>().enabled);
		Assert.False(Find("Socket_Door").activeSelf);

		Grab("Energy_Stone");
		Assert.False(socket.Filled);
		Assert.False(stone.rigidbody2D.isKinematic);
		Assert.True(CGlobal.Detail_catched);
		Input.Release(0);
		Game.Frames(1);
		// A second entry after release leaves the socket empty, since it takes a stone only once.
		Physics2D.Send_Trigger(Find("Socket/Model"), Find("Energy_Stone/Model"), true);
		Assert.False(socket.Filled);
	}

	[Fact]
	public void Wall_smash_releases_its_door_and_a_pulled_chain_turns_the_gear_off_once()
	{
		Game.Load_Level_With("mechanisms");
		Physics2D.Send_Collision(Find("Crash_Wall/Model"), Find("Stone/Model"), new Vector2(50, 0));
		Game.Frames(2);
		Assert.False(Find("Released_Door").rigidbody2D.isKinematic);

		Saw gear = Find("Gear").GetComponent<Saw>();
		Grab("Chain");
		// Pulling 20 pixels down is not enough. Pulling the mouse to y 5 stops the gear, which
		// stays stopped, shows its gear model and no longer does saw damage.
		Input.mousePosition = Game.Screen_Point("Chain") + new Vector2(0, -20);
		Game.Frames(5);
		Assert.False(gear.Stopped);
		Input.mousePosition = new Vector2(Input.mousePosition.x, 5);
		Game.Frames(5);
		Assert.True(gear.Stopped);
		Assert.True(Find("Chain/Sound").audio.enabled);
		Assert.True(Find("Chain/Sound").audio.volume > 0);
		Game.Frames(10);
		Assert.True(gear.Stopped);
		Assert.True(Find("Gear/Gear_Model").activeSelf);
		Assert.False(Find("Gear/Model").GetComponent<Saw_Damage>().enabled);
	}

	[Fact]
	public void Hints_change_as_the_portal_opens_area_leave_fades_and_a_rotating_door_keeps_its_place()
	{
		Game.Load_Level_With("mechanisms");
		TextMesh hint = Find("Hint").GetComponent<TextMesh>();
		Assert.StartsWith("Collect", hint.text);
		// The hint follows the portal triggers: first the collect message, then the cut, then the
		// click.
		Activate_Trigger.Trigger_Activation_Public("collect_to_win", 1);
		Game.Frames(1);
		Assert.Equal("Now sharply cut lock", hint.text);
		Activate_Trigger.Trigger_Activation_Public("swipe_lock", 1);
		Game.Frames(1);
		Assert.StartsWith("Click on portal", hint.text);

		// Moving_Stone entering the zone makes the whole Area fade out within 30 frames.
		Physics2D.Send_Trigger(Find("Area/Zone"), Find("Moving_Stone"), true);
		Game.Frames(30);
		Assert.False(Find("Area").activeSelf);

		GameObject door = Find("Rotate_Door");
		// A push of 5 to the right must not shift the rotating door from (-14, 3, 0).
		door.rigidbody2D.velocity = new Vector2(5, 0);
		Game.Frames(3);
		Assert.Equal(new Vector3(-14, 3, 0), door.transform.position);
	}
}
