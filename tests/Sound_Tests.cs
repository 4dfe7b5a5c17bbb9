/*
 * Drives collisions, 3D effects, GUI clicks and music through a test host whose printed lines
 * record each played sound. It checks which sound a collision picks and when it is muted, how
 * effects set pitch, throttle energy sounds and remove themselves, and how the music and listener
 * volumes follow the saved settings. Heard matches the name followed by a space, so one name never
 * counts a longer name that starts with it.
 */
using System.Linq;
using UnityEngine;
using static Game;
using Xunit;

// Collision sounds, GUI sounds, 3D sounds and the music.
public class Sound_Tests
{
	static int Heard(string sound) { return Host.Printed.Count(p => p.StartsWith("sound " + sound + " ")); }

	/// <summary>
	/// Sends one collision with relative velocity along x, then runs a frame so its sound is
	/// handled before the next assert.
	/// </summary>
	static void Collide(string a, string b, float speed)
	{
		Physics2D.Send_Collision(Find(a), Find(b), new Vector2(speed, 0));
		Game.Frames(1);
	}

	[Fact]
	public void Collisions_sound_by_material_and_speed_for_the_lighter_body_with_a_mute_time()
	{
		Game.Load_Level_With("decor");
		Collide("Crate/Model", "Stone/Model", 3);
		// At speed 3 the hit is too slow to sound.
		Assert.Equal(0, Heard("hit_wood"));
		Collide("Crate/Model", "Stone/Model", 30);
		string line = Host.Printed.Last(p => p.StartsWith("sound hit_wood"));
		// At speed 30 the expected volume is 0.0025 + 26/66 × 0.9975 ≈ 0.395, times the listener
		// volume, compared as text to two decimals.
		Assert.StartsWith("sound hit_wood (volume " + ((0.0025f + 26f / 66f * 0.9975f) * AudioListener.volume).ToString("0.##"), line);
		Collide("Crate/Model", "Stone/Model", 30);
		// A repeat right away is muted, while one after 8 more frames plays.
		Assert.Equal(1, Heard("hit_wood"));
		Game.Frames(8);
		Collide("Crate/Model", "Stone/Model", 30);
		Assert.Equal(2, Heard("hit_wood"));

		Game.Grab(Game.Screen_Point("Crystal_Ball"));
		Game.Frames(9);
		Collide("Crystal_Ball/Model", "Crate/Model", 30);
		Assert.Equal(3, Heard("hit_wood"));
		// Crystal ball against crate yields hit_wood and no crystal sound.
		Assert.Equal(0, Heard("hit_crystal"));
	}

	[Fact]
	public void Each_material_group_has_its_hit_sound()
	{
		string Hit(string material) { return Detail_Collision.Get_Material_HitSound(new PhysicsMaterial2D { name = material }); }
		Assert.True(new[] { "Crystal", "Glass", "Ice" }.All(m => Hit(m) == "hit_crystal"));
		Assert.True(new[] { "Medium_Steel", "Light_Steel", "Plastic" }.All(m => Hit(m) == "hit_metal_medium"));
		Assert.Equal("hit_metal_heavy", Hit("Heavy_Steel"));
		Assert.Matches("^hit_angrybird_[1-5]$", Hit("Angrybird"));
		Assert.Equal("hit_stone", Hit("Stone"));
		Assert.Equal("hit_wood", Hit("Wood"));
		Assert.Equal("hit_bone", Hit("Bone"));
		Assert.Equal(string.Empty, Hit("Rubber"));
	}

	[Fact]
	public void Sound_effects_get_random_pitch_keep_energy_cooldowns_and_go_when_finished()
	{
		Game.Start_Fresh();
		Game.Load(4);
		Sound_Effect.Create_Sound3D(Vector3.zero, "hit_wood", 1, 1);
		Sound_Effect.Create_Sound3D(Vector3.zero, "hit_angrybird_2", 1, 0.5f);
		Sound_Effect.Create_Sound3D(Vector3.zero, "portal_teleport");
		GameObject[] effects = Host.Roots.Where(r => r.name == "sound_effect").ToArray();
		// Only the hit_wood effect gets a changed pitch; the angrybird one with 0.5 and the one
		// with no extra arguments keep pitch 1.
		Assert.NotEqual(1, effects[0].audio.pitch);
		Assert.Equal(1, effects[1].audio.pitch);
		Assert.Equal(1, effects[2].audio.pitch);
		Game.Frames(2);
		Assert.DoesNotContain(Host.Roots, r => r.name == "sound_effect");

		Sound_Effect.Create_Sound3D(Vector3.zero, "energy_charge");
		Sound_Effect.Create_Sound3D(Vector3.zero, "energy_charge");
		Sound_Effect.Create_Sound3D(Vector3.zero, "energy_discharge");
		Game.Frames(5);
		Sound_Effect.Create_Sound3D(Vector3.zero, "energy_charge");
		Game.Frames(6);
		Sound_Effect.Create_Sound3D(Vector3.zero, "energy_charge");
		Game.Frames(1);
		// Of four energy_charge requests, at 0, 0, 5 and 11 frames, only two are heard, while the
		// discharge still plays once.
		Assert.Equal(2, Heard("energy_charge"));
		Assert.Equal(1, Heard("energy_discharge"));
	}

	[Fact]
	public void Music_plays_across_scenes_at_the_music_volume_and_volumes_set_the_listener()
	{
		Game.Start_Fresh();
		Game.Load(0);
		GameObject music = CGlobal.Game_Object_Music;
		Assert.True(music.audio.isPlaying);
		Save.Music_volume = 0.3f;
		Save.Master_sound_volume = 0.5f;
		Save.Sound_volume = 0.5f;
		Game.Frames(1);
		Assert.Equal(0.3f, music.audio.volume);
		// Music takes the music volume as is, but the listener gets master times sound volume: 0.5
		// × 0.5 = 0.25.
		Assert.Equal(0.25f, AudioListener.volume);

		Sound.Play_GUI_Sound(Sound.TYPE_OF_SOUND__GUI_BUTTON_CLICK);
		Assert.Equal(1, Heard("Button_Click"));
		Save.Sound_volume = 0;
		Sound.Play_GUI_Sound(Sound.TYPE_OF_SOUND__GUI_BUTTON_CLICK);
		// With sound volume 0 the second click is not played.
		Assert.Equal(1, Heard("Button_Click"));

		CGlobal.Load_Scene_Main_Menu(0);
		Game.Frames(2);
		Host.Load_Scene(4);
		Game.Frames(2);
		Assert.Same(music, CGlobal.Game_Object_Music);
		Assert.Single(Host.Roots, r => r.name == "Music");
		Assert.True(music.audio.isPlaying);
		// After the main menu and back, the same music object stays the only one, keeps playing,
		// and music_menu was started once.
		Assert.Equal(1, Heard("music_menu"));
	}
}
