using System.Linq;
using UnityEngine;
using static Game;
using Xunit;

// The slingshot bird and the bonus levels.
public class Bonus_Tests
{
	static void Hold_Bird_At(Vector2 screen_point)
	{
		Game.Grab(Game.Screen_Point("Bird"));
		Input.mousePosition = screen_point;
		Game.Frames(30);
	}

	static void Start_Bonus_Level(int level)
	{
		Game.Start_Fresh();
		CGlobal.Current_level = level;
		Game.Load_File("bonus");
	}

	[Fact]
	public void Slingshot_holds_turns_and_launches_the_bird_which_comes_back_to_the_sling()
	{
		Game.Load_Level_With("slingshot");
		GameObject bird = Find("Bird");
		Vector3 rope_rest = Find("Rope_Seat").transform.position;
		Hold_Bird_At(Camera.main.WorldToScreenPoint(new Vector3(-2, -1, 0)));
		Assert.Contains(Host.Printed, p => p.StartsWith("sound catch_angrybird"));
		Assert.True(Vector2.Distance(new Vector2(-2, -1), bird.transform.position) < 0.05f);
		Assert.Equal(180 + Mathf.Atan2(-1, -2) * Mathf.Rad2Deg, bird.transform.rotation.eulerAngles.z, 1);
		Assert.NotEqual(rope_rest, Find("Rope_Seat").transform.position);

		Input.Release(0);
		Game.Frames(1);
		Assert.False(bird.rigidbody2D.isKinematic);
		Assert.Contains(Host.Printed, p => p.StartsWith("sound launch_angrybird"));
		Assert.True(bird.rigidbody2D.velocity.x > 0 && bird.rigidbody2D.velocity.y > 0);
		Assert.Equal(rope_rest, Find("Rope_Seat").transform.position);

		bird.rigidbody2D.velocity = Vector2.zero;
		bird.transform.position = new Vector3(0.5f, 0, 0);
		Game.Frames(1);
		Assert.False(bird.rigidbody2D.isKinematic);
		bird.transform.position = new Vector3(8, 0, 0);
		Game.Frames(1);
		bird.transform.position = new Vector3(0.5f, 0, 0);
		Game.Frames(1);
		Assert.True(bird.rigidbody2D.isKinematic);
		Assert.Equal(Vector3.zero, bird.transform.position);
		Assert.Contains(Host.Printed, p => p.StartsWith("sound portal_teleport"));
	}

	[Fact]
	public void Launch_speed_grows_with_the_stretch_up_to_the_pull_limit()
	{
		Game.Load_Level_With("slingshot");
		GameObject bird = Find("Bird");
		Hold_Bird_At(Camera.main.WorldToScreenPoint(new Vector3(-2, 0, 0)));
		Input.Release(0);
		Game.Frames(1);
		Assert.Equal(20, bird.rigidbody2D.velocity.magnitude, 0);

		Game.Load_Level_With("slingshot");
		bird = Find("Bird");
		Hold_Bird_At(Camera.main.WorldToScreenPoint(new Vector3(-7, 0, 0)));
		Assert.Equal(4, ((Vector2)bird.transform.position).magnitude, 2);
		Input.Release(0);
		Game.Frames(1);
		Assert.Equal(40, bird.rigidbody2D.velocity.magnitude, 0);
	}

	[Fact]
	public void Bumpers_rings_and_treasures_score_and_swiped_skulls_cost_lives_until_the_level_ends()
	{
		Start_Bonus_Level(0);
		Assert.Equal(CGlobal.TREASURE_NINJA_GRAVITY, Physics2D.gravity.y);
		Physics2D.Send_Collision(Find("Bumper"), Find("Ball/Model"), new Vector2(10, 0));
		Game.Frames(1);
		Assert.True(Find("Bumper/Sprite_Lighted").activeSelf);
		Assert.True(Find("Ball").rigidbody2D.velocity.x > 0);
		Physics2D.Send_Trigger(Find("Ring/Hoop"), Find("Ball/Model"), true);
		Game.Frames(1);
		Assert.True(Find("Ring/Front_Lighted").activeSelf);
		Find("Treasure").GetComponent<Treasure_Collect>().Collect_Treasure();
		Assert.Equal(3, CGlobal.Bonus_points_collected);
		Assert.Equal("3   (3)", CGlobal.GUI_Text_Treasures_Collected.guiText.text);
		Game.Frames(20);
		Assert.False(Find("Bumper/Sprite_Lighted").activeSelf);

		for (int i = 1; i <= 3; i++)
		{
			Vector2 skull = Game.Screen_Point("Skull_" + i);
			Game.Swipe(skull + new Vector2(-60, 0), skull, skull + new Vector2(60, 0));
		}
		Assert.Equal(0, Gameplay_Bonus_Level_1.Lives);
		Assert.Contains(Host.Roots, r => r.name.StartsWith("Bone_Part_"));
		Game.Frames(110);
		Assert.True(CGlobal.Level_complete);
		Assert.Equal("Game over!", CGlobal.GUI_Text_Level_Complete.guiText.text);
		Assert.Equal("3", CGlobal.GUI_Text_Collected_Num.guiText.text);
		Assert.Equal("+3", CGlobal.GUI_Text_Profit_Num.guiText.text);
		Assert.Equal(3, PlayerPrefs.GetInt(Save.PLAYER_PREFS__BONUS_LEVEL_RECORD + "__0"));
	}

	[Fact]
	public void Bonus_record_is_kept_only_when_beaten_and_lives_are_full_again_when_the_level_wakes()
	{
		Start_Bonus_Level(0);
		Save.Bonus_level_record[0] = 5;
		CGlobal.Last_bonus_points_record = 5;
		Treasure_Collect.Collect_Bonus_Points(2);
		Assert.Equal(5, Save.Bonus_level_record[0]);
		Assert.Equal("2   (5)", CGlobal.GUI_Text_Treasures_Collected.guiText.text);
		Treasure_Collect.Collect_Bonus_Points(4);
		Assert.Equal(6, Save.Bonus_level_record[0]);

		Find("Skull_1").transform.position = new Vector3(0, -4, 0);
		Game.Frames(2);
		Assert.Null(Find("Skull_1"));

		Gameplay_Bonus_Level_1.Decrase_Live();
		Host.Unload_Scene();
		Game.Load_File("bonus");
		Assert.Equal(Gameplay_Bonus_Level_1.MAX_LIVES, Gameplay_Bonus_Level_1.Lives);
	}
}
