/*
 * Runs a charge chain in the energy scene by sending forcefield trigger events by hand. It then
 * checks potentials, the darkening overlay, sounds and motion while the charger feeds the chain
 * and after it is cut off.
 */
using UnityEngine;
using Xunit;

// A charger lights the details in its field, the charge passes on and fades when cut off.
public class Energy_Tests
{
	static Detail_Update Detail(string name) { return Game.Find(name).GetComponent<Detail_Update>(); }

	static void Field(string owner, string detail, bool enter)
	{
		Physics2D.Send_Trigger(Game.Find(owner + "/Forcefield"), Game.Find(detail + "/Model"), enter);
	}

	[Fact]
	public void Charge_passes_detail_to_detail_lights_receivers_and_fades_when_cut_off()
	{
		Game.Load_Level_With("energy");
		Field("Charger", "Cube_1", true);
		Field("Cube_1", "Cube_2", true);
		// Cube_2's field also covers Cube_1, yet Cube_1 stays at 2: the potentials are expected to
		// rise by one per step from the charger and not to flow back.
		Field("Cube_2", "Cube_1", true);
		Field("Cube_2", "Receiver", true);
		Game.Frames(10);
		Assert.Equal(2, Detail("Cube_1").Charge_potential);
		Assert.Equal(3, Detail("Cube_2").Charge_potential);
		GameObject darker = Game.Find("Cube_1/Energy_Darker");
		Assert.True(darker.activeSelf);
		float lighted = Detail("Cube_1").Lighted;
		// Alpha runs from 0.75 at Lighted 0 down to 0 at Lighted 0.5; Lighted 0.25 gives 0.375,
		// checked to two decimals.
		Assert.Equal(0.75f - lighted / 0.5f * 0.75f, darker.renderer.material.color.a, 2);
		Assert.Contains(Host.Printed, p => p.StartsWith("sound energy_charge"));

		Game.Frames(40);
		Assert.Equal(Detail_Update.MAX_LIGHTED, Detail("Cube_1").Lighted);
		Assert.Equal(Detail_Update.MAX_LIGHTED, Detail("Receiver").Lighted);
		Assert.False(darker.activeSelf);
		Assert.False(Game.Find("Lit_Door").activeSelf);
		Assert.NotEqual(0, Game.Find("Cube_2/Sprite").transform.rotation.eulerAngles.z);
		Assert.True(Game.Find("Cube_1").rigidbody2D.velocity.magnitude > 0);

		// Only the charger's link is cut; the cubes still share fields, yet both must fade.
		Field("Charger", "Cube_1", false);
		Game.Frames(40);
		Assert.Equal(Detail_Update.ZERO_CHARGE_POTENTIAL, Detail("Cube_1").Charge_potential);
		Assert.Equal(Detail_Update.ZERO_CHARGE_POTENTIAL, Detail("Cube_2").Charge_potential);
		Assert.Equal(0, Detail("Cube_2").Lighted);
		Assert.True(Game.Find("Cube_1/Energy_Darker_Constant").activeSelf);
		Assert.Contains(Host.Printed, p => p.StartsWith("sound energy_discharge"));
	}
}
