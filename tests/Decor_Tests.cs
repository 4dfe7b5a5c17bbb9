using System.Linq;
using UnityEngine;
using static Game;
using Xunit;

// Creatures, effects and decor.
public class Decor_Tests
{
	[Fact]
	public void Creatures_move_decor_shines_and_textures_fit_their_size()
	{
		Game.Start_Fresh();
		Input.mousePosition = new Vector3(900, 600, 0);
		Host.Load_Scene(4);
		Game.Load_File("decor");
		GameObject ghost = Find("Ghost");
		Physics2D.Send_Trigger(ghost, Find("Stone/Model"), true);
		Game.Frames(5);
		Assert.True(ghost.rigidbody2D.velocity.x > 0);
		Assert.True(Find("Stone").rigidbody2D.velocity.x < 0);
		Physics2D.Send_Trigger(ghost, Find("Stone/Model"), false);
		Find("Stone").rigidbody2D.velocity = Vector2.zero;
		Game.Frames(1);
		Assert.Equal(0, Find("Stone").rigidbody2D.velocity.magnitude, 1);
		Vector2 at = Game.Screen_Point("Ghost");
		Game.Swipe(at + new Vector2(-80, 0), at, at + new Vector2(80, 0));
		Assert.False(ghost.activeSelf);
		Assert.Contains(Host.Roots, r => r.name == "big_sparks");
		Assert.Contains(Host.Printed, p => p.StartsWith("sound destroy_ghost"));

		Game.Frames(20);
		Vector3 spider = Find("Spider/Model").transform.position;
		float step = Find("Spider/Model").rigidbody2D.velocity.magnitude * 0.02f;
		Assert.True(Vector3.Distance(spider, new Vector3(-12, 8, 0)) <= 2 + step + 0.01f);
		Assert.Equal(Vector3.Distance(spider, new Vector3(-12, 8, 0)), Find("Spider/Thread").transform.localScale.y, 3);

		var frames_shown = new System.Collections.Generic.HashSet<string>();
		for (int i = 0; i < 90; i++)
		{
			var shown = Find("Shining_Crystal").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();
			Assert.True(shown.Count <= 1);
			frames_shown.UnionWith(shown.Select(t => t.name));
			Game.Frames(1);
		}
		Assert.True(frames_shown.Count >= 3);

		Star_Shining star = Find("Star").GetComponent<Star_Shining>();
		star.Wait = 0.3f;
		Game.Frames(2);
		Assert.True(star.renderer.enabled);
		for (int i = 0; i < 20 && star.renderer.enabled; i++) Game.Frames(1);
		Assert.False(star.renderer.enabled);
		Assert.True(star.Wait >= 6);

		Assert.Equal(new Vector2(4, 2), Find("Wall/Model").renderer.material.mainTextureScale);
		Assert.Equal(new Vector3(1.025f, 1.05f, 1), Find("Wall/Border").transform.localScale);
		Assert.Equal(new Vector2(0.5f, 0.25f), Find("Wall/Damaged").renderer.material.mainTextureScale);
		Assert.Equal(new Vector2(8, 4), Find("Back_Decor/Model").renderer.material.mainTextureScale);
		Assert.Equal(new Vector2(50, 30), Host.Roots.First(r => r.name == "Background_Stone").renderer.material.mainTextureScale);
		Assert.Equal(new Rect(-20, -12, 40, 24).ToString(), CGlobal.Map_Size.ToString());
		Assert.Equal("Torch_PC", Find("Torch").renderer.material.mainTexture.name);

		CGlobal.Debug_Text_Change("fps 50");
		CGlobal.Debug_Text_Add("!");
		Assert.Equal("fps 50!", Find("Debug").guiText.text);
		Assert.Equal(new Vector2(0, 0.5f), CTileset.Get_Tile_Offset(0.6f, new[] { 2, 2 }));
		Assert.Equal(Vector2.zero, CTileset.Get_Tile_Offset(1f, new[] { 2, 2 }));
	}

	[Fact]
	public void Each_effect_lives_its_time_and_goes_but_levitation_stays()
	{
		Game.Start_Fresh();
		Game.Load(4);
		string[] types = { "treasure_explode", "portal_explode", "sparks", "portal_sparks", "big_sparks" };
		foreach (string type in types) Effect.Create_Effects(Vector3.zero, type, new Vector3(1, 0, 0), 1);
		GameObject sparks = Host.Roots.Last(r => r.name == "sparks"), explode = Host.Roots.Last(r => r.name == "treasure_explode");
		Vector3 sparks_start = sparks.transform.position;
		Game.Frames(6);
		Assert.True(explode.transform.localScale.x > Effect.TREASURE_EXPLODE_MIN_SIZE);
		Assert.True(Vector3.Distance(sparks_start, sparks.transform.position) > 0.3f);
		Assert.True(sparks.renderer.material.color.a < 1);
		Assert.Equal(new Vector3(Effect.SPARKS_WIDTH, Effect.SPARKS_HEIGHT, 1), sparks.transform.localScale);
		Game.Frames(8);
		Assert.DoesNotContain(Host.Roots, r => r.name == "sparks" || r.name == "treasure_explode");
		Assert.Contains(Host.Roots, r => r.name == "portal_explode");
		Game.Frames(15);
		Assert.DoesNotContain(Host.Roots, r => r.name == "portal_explode");
		Assert.Contains(Host.Roots, r => r.name == "big_sparks");
		Game.Frames(15);
		Assert.DoesNotContain(Host.Roots, r => types.Contains(r.name));
		Game.Frames(100);
		Assert.Same(CGlobal.Shift_pivot, Host.Roots.First(r => r.name == "Levitation"));

		Find("Treasure_1").GetComponent<Detail_Update>().Destroy_Detail(Detail_Update.DESTROY_DEATH_TYPE__COLLECTED);
		GameObject shard = Host.Roots.First(r => r.name.StartsWith("Crystal_Shard_Blue_"));
		float y = shard.transform.position.y;
		Game.Frames(25);
		Assert.True(shard.transform.localScale.x < 0.6f);
		Assert.True(shard.transform.position.y < y + 2);
		Game.Frames(30);
		Assert.DoesNotContain(Host.Roots, r => r.name.StartsWith("Crystal_Shard_Blue_"));
	}

	[Fact]
	public void Unlocked_level_glow_pulses_in_level_select()
	{
		Game.Start_Fresh();
		Game.Load(0);
		CGlobal.Load_Select_Level(1);
		Game.Frames(3);
		GUITexture glow = CGlobal.GUI_Levels[0, 0].transform.FindChild("Unlocked/Glow").guiTexture;
		float alpha = glow.color.a;
		Game.Frames(10);
		Assert.NotEqual(alpha, glow.color.a);
		Rect button = CGlobal.GUI_Levels[0, 0].transform.FindChild("Unlocked").guiTexture.pixelInset;
		Assert.Equal(button.width * GUI_Animation.GUI_UNLOCKED_LEVEL_GLOW_SIZE, glow.pixelInset.width, 2);
	}
}
