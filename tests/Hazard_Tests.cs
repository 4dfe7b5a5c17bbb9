/*
 * Loads the hazards and mechanisms scenes and fakes collisions and trigger entries at chosen
 * relative speeds. It then checks saw spin, wall crash thresholds, buoyancy, acid and lava,
 * crystal losses in the bonus levels and the bird timer. Several hits are checked before any frame
 * runs, so the reaction must happen inside the collision call itself.
 */
using System.Linq;
using UnityEngine;
using static Game;
using Xunit;

// Saws, crashing walls, water, acid and lava, and the angry bird that stays still.
public class Hazard_Tests
{
	/// <summary>
	/// The relative velocity points along x only, so speed is the whole impact speed the hazard
	/// code sees.
	/// </summary>
	static void Hit(string a, string b, float speed) { Physics2D.Send_Collision(Find(a), Find(b), new Vector2(speed, 0)); }

	[Fact]
	public void Saws_spin_push_and_destroy_crystals_and_walls_crash()
	{
		Game.Load_Level_With("hazards");
		float spin = Find("Saw").transform.rotation.eulerAngles.z, back = Find("Back_Saw").transform.rotation.eulerAngles.z;
		Game.Frames(10);
		// Ten frames are expected to span 0.2 seconds, so the saw turns by its speed times 0.2.
		// DeltaAngle keeps a wrap past 360 from spoiling the compare, and the minus sign means the
		// saw turns toward lower angles.
		Assert.Equal(-Saw.NORMAL_SPEED * 0.2f, Mathf.DeltaAngle(spin, Find("Saw").transform.rotation.eulerAngles.z), 1);
		Assert.Equal(-Saw.NORMAL_BACKGROUND_SPEED * 0.2f, Mathf.DeltaAngle(back, Find("Back_Saw").transform.rotation.eulerAngles.z), 1);

		Hit("Saw/Model", "Stone/Model", 5);
		Game.Frames(1);
		Assert.Contains(Host.Printed, p => p.StartsWith("sound hit_stone"));
		Assert.True(Find("Stone").rigidbody2D.velocity.magnitude > 0);
		Hit("Saw/Model", "Crystal/Model", 5);
		Game.Frames(1);
		Assert.False(Find("Crystal").activeSelf);
		// A crystal lost to the saw lowers the count of treasures that can still be won, and it is
		// removed without its own hit sound.
		Assert.Equal(2, CGlobal.Treasure_win_max_alive);
		Assert.DoesNotContain(Host.Printed, p => p.StartsWith("sound hit_crystal"));

		Hit("Stone_Wall/Model", "Boulder/Model", 5);
		Game.Frames(1);
		Assert.True(Find("Stone_Wall").GetComponent<Wall_Crash>().destroyed);
		Assert.True(Host.Roots.Count(r => r.name.StartsWith("Stone_Part_") && r.activeSelf) >= 6);
		Assert.Contains(Host.Printed, p => p.StartsWith("sound destroy_wood_wall"));
		Game.Frames(15);
		Assert.False(Find("Stone_Wall").activeSelf);
	}

	[Fact]
	public void A_wall_crashes_by_its_material_thresholds_or_from_a_moving_stone_or_kinematic_detail()
	{
		Game.Load_Level_With("hazards");
		Game.Frames(1);
		// The stone wall ignores a stone even at 100 and a boulder at 4, while the first test
		// crashed it with a boulder at 5.
		Hit("Stone_Wall/Model", "Stone/Model", 100);
		Assert.False(Find("Stone_Wall").GetComponent<Wall_Crash>().destroyed);
		Hit("Stone_Wall/Model", "Boulder/Model", 4);
		Assert.False(Find("Stone_Wall").GetComponent<Wall_Crash>().destroyed);
		// A kinematic body on layer 17 crashes the wall at speed 1, so the speed threshold does
		// not hold it back.
		Game.Load("[{\"name\": \"Mover\", \"components\": [{\"type\": \"Rigidbody2D\", \"isKinematic\": true}], \"children\": [{\"name\": \"Model\", \"layer\": 17, \"components\": [{\"type\": \"CircleCollider2D\"}]}]}]");
		Hit("Stone_Wall/Model", "Mover/Model", 1);
		Assert.True(Find("Stone_Wall").GetComponent<Wall_Crash>().destroyed);

		Game.Load_Level_With("mechanisms");
		// The mechanisms wall ignores wood at any speed tried, and takes stone at speed 5 but not
		// at 4.
		Hit("Crash_Wall/Model", "Wooden_Box/Model", 100);
		Assert.False(Find("Crash_Wall").GetComponent<Wall_Crash>().destroyed);
		Hit("Crash_Wall/Model", "Stone/Model", 4);
		Assert.False(Find("Crash_Wall").GetComponent<Wall_Crash>().destroyed);
		Hit("Crash_Wall/Model", "Stone/Model", 5);
		Assert.True(Find("Crash_Wall").GetComponent<Wall_Crash>().destroyed);

		Game.Load_Level_With("mechanisms");
		Game.Load("[{\"name\": \"Lift\", \"layer\": 8, \"components\": [{\"type\": \"Rigidbody2D\", \"isKinematic\": true}, {\"type\": \"Detail_Update\", \"Kinematic_object\": true}, {\"type\": \"BoxCollider2D\", \"sharedMaterial\": \"Wood\"}], \"children\": [{\"name\": \"Model\", \"layer\": 8, \"components\": []}]}]");
		// The collision is sent to the Lift root, which holds the collider, rather than to a Model
		// child.
		Hit("Crash_Wall/Model", "Lift", 1);
		Assert.True(Find("Crash_Wall").GetComponent<Wall_Crash>().destroyed);
	}

	[Fact]
	public void Water_force_depends_on_the_material()
	{
		Game.Load_Level_With("hazards");
		// Steel starts sinking with gravity off, so only the water's force decides its course; it
		// must keep sinking while Float rises.
		Game.Load("[{\"name\": \"Steel\", \"layer\": 8, \"position\": [5, -8, 0], \"components\": [{\"type\": \"Rigidbody2D\", \"gravityScale\": 0, \"velocity\": [0, -1]}, {\"type\": \"Detail_Update\"}], \"children\": [{\"name\": \"Model\", \"layer\": 8, \"components\": [{\"type\": \"BoxCollider2D\", \"sharedMaterial\": \"Heavy_Steel\"}]}]}]");
		Physics2D.Send_Trigger(Find("Pool"), Find("Float/Model"), true);
		// Only Float's left corner enters, so the uneven push is expected to turn it.
		Physics2D.Send_Trigger(Find("Pool"), Find("Float/Corners/Left"), true);
		Physics2D.Send_Trigger(Find("Pool"), Find("Steel/Model"), true);
		Game.Frames(2);
		Assert.True(Find("Float").rigidbody2D.velocity.y > 0);
		Assert.True(Find("Steel").rigidbody2D.velocity.y < 0);
		Assert.True(Find("Float").rigidbody2D.angularVelocity != 0);

		Game.Load("[{\"name\": \"Skull\", \"layer\": 8, \"position\": [3, -3, 0], \"components\": [{\"type\": \"Rigidbody2D\", \"gravityScale\": 0}, {\"type\": \"Detail_Update\", \"Is_flying_skull\": true}], \"children\": [{\"name\": \"Model\", \"layer\": 8, \"components\": [{\"type\": \"BoxCollider2D\", \"sharedMaterial\": \"Stone\"}]}]}]");
		Physics2D.Send_Trigger(Find("Pool"), Find("Skull/Model"), true);
		// The flying skull is moved down after it enters the pool, and it is gone two frames later
		// while Float keeps rising.
		Find("Skull").transform.position = new Vector3(3, -8, 0);
		Game.Frames(2);
		Assert.Null(Find("Skull"));
		Assert.True(Find("Float").rigidbody2D.velocity.y > 0);
	}

	[Fact]
	public void Acid_and_lava_shrink_recolour_and_end_a_detail_and_let_it_go()
	{
		Game.Load_Level_With("hazards");
		// Keeps the angry bird's stillness timer, which ends the level after about three seconds,
		// out of this long run.
		Find("Bird").SetActive(false);
		Vector2 plank = Game.Screen_Point("Plank");
		Game.Grab(plank);
		Assert.True(CGlobal.Detail_catched);
		Input.mousePosition = plank + new Vector2(0, -20);
		Physics2D.Send_Trigger(Find("Acid_Pool"), Find("Plank/Model"), true);
		Physics2D.Send_Trigger(Find("Lava_Pool"), Find("Float/Model"), true);
		Physics2D.Send_Trigger(Find("Lava_Pool"), Find("Boulder/Model"), true);
		Game.Frames(2);
		Assert.False(CGlobal.Detail_catched);
		Assert.True(Find("Plank").GetComponent<Detail_Update>().Acid > 0);
		Assert.True(Find("Float").GetComponent<Detail_Update>().Lava > 0);
		// The boulder's Lava is expected at -1, not at a positive amount like Float's.
		Assert.Equal(-1, Find("Boulder").GetComponent<Detail_Update>().Lava);
		Game.Frames(60);
		Assert.True(Find("Plank").transform.localScale.x < 0.5f);
		Color acid = Find("Plank/Sprite").renderer.material.color, lava = Find("Float/Sprite").renderer.material.color;
		Assert.True(acid.g > acid.r);
		Assert.True(lava.r > lava.b);
		// After 212 frames the plank in acid is gone while Float in lava remains; Float goes
		// within 100 more frames.
		Game.Frames(150);
		Assert.False(Find("Plank").activeSelf);
		Assert.True(Find("Float").activeSelf);
		Game.Frames(100);
		Assert.False(Find("Float").activeSelf);
	}

	[Fact]
	public void Crystals_lost_to_a_saw_cost_a_life_in_bonus_level_1_and_end_bonus_level_2()
	{
		Game.Load_Level_With("hazards");
		Save.Current_world = 0;
		CGlobal.Current_level = 0;
		// With world 0, level 0 is bonus level 1, where a lost crystal costs one of its two lives.
		// Level 1 is bonus level 2, where a lost crystal starts the full level-complete fade.
		Gameplay_Bonus_Level_1.Lives = 2;
		Hit("Saw/Model", "Crystal/Model", 5);
		Assert.Equal(1, Gameplay_Bonus_Level_1.Lives);

		Game.Load_Level_With("hazards");
		Save.Current_world = 0;
		CGlobal.Current_level = 1;
		Hit("Saw/Model", "Crystal/Model", 5);
		Assert.Equal(CGlobal.LEVEL_COMPLETE_FADE_MAX, CGlobal.Level_Complete_Fade);
	}

	[Fact]
	public void An_angry_bird_that_stays_still_for_3_seconds_ends_the_level()
	{
		Game.Load_Level_With("hazards");
		// The load runs 2 frames, so the fade must not have begun by frame 142 and must have begun
		// by 162. Three seconds at 0.02 seconds per frame is 150 frames, which falls between the
		// two.
		Game.Frames(140);
		Assert.Equal(CGlobal.LEVEL_COMPLETE_FADE_NONE, CGlobal.Level_Complete_Fade);
		Game.Frames(20);
		Assert.NotEqual(CGlobal.LEVEL_COMPLETE_FADE_NONE, CGlobal.Level_Complete_Fade);
		Game.Frames(110);
		Assert.True(CGlobal.Level_complete);
		Assert.True(CGlobal.GUI_Text_Level_Complete.activeSelf);
	}
}
