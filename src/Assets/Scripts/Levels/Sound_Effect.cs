/*
 * Spawns positioned one-shot sound effects and removes each one when it finishes. Create_Sound3D
 * checks the saved volumes and throttles the energy sounds with shared static cooldowns. It then
 * picks a pitch by type and instantiates the sound_effect prefab with the clip at Sound/Effects/
 * plus the type name. Each spawned copy runs Update, which destroys its object as soon as its
 * AudioSource stops playing.
 */
using UnityEngine;

public class Sound_Effect : MonoBehaviour {

	public const string TYPE__HIT_METAL_MEDIUM="hit_metal_medium";
	public const string TYPE__HIT_METAL_HEAVY="hit_metal_heavy";
	public const string TYPE__HIT_CRYSTAL="hit_crystal";
	public const string TYPE__HIT_STONE="hit_stone";
	public const string TYPE__HIT_WOOD="hit_wood";
	public const string TYPE__HIT_BONE="hit_bone";
	/// <summary>
	/// This is a prefix: the switch in Create_Sound3D matches it followed by 1 to 5, and those
	/// types keep pitch 1.
	/// </summary>
	public const string TYPE__HIT_ANGRYBIRD="hit_angrybird_";
	public const string TYPE__HIT_BUMPER="hit_bumper";

	public const string TYPE__LAUNCH_ANGRYBIRD="launch_angrybird";
	public const string TYPE__CATCH_ANGRYBIRD="catch_angrybird";

	public const string TYPE__ACTIVATE_BONUS_RING="activate_bonus_ring";

	public const string TYPE__SWIPE_HIT_OBJECT="swipe_hit_object";
	public const string TYPE__SWIPE_HIT_MONSTER="swipe_hit_monster";
	public const string TYPE__SWIPE_HIT_WOOD="swipe_hit_wood";

	public const string TYPE__DESTROY_CRYSTAL="destroy_crystal";
	public const string TYPE__DESTROY_GHOST="destroy_ghost";
	public const string TYPE__DESTROY_LOCK="destroy_lock";
	public const string TYPE__DESTROY_WOOD_WALL="destroy_wood_wall";

	public const string TYPE__ENERGY_CHARGE="energy_charge";
	public const string TYPE__ENERGY_DISCHARGE="energy_discharge";

	public const string TYPE__PORTAL_TELEPORT="portal_teleport";

	public const string TYPE__MECH_STOP="mech_stop";

	public const string TYPE__SOCKET_FILL="socket_fill";
	public const string TYPE__SOCKET_UNFILL="socket_unfill";
	public const string TYPE__SOCKET_SWITCH="socket_switch";

	public const string TYPE__CLICK_RED_BUTTON="click_red_button";

	private const float PITCH_RANOMIZE=0.15f;

	/// <summary>
	/// An energy sound plays only while its cooldown is exactly 0, after which Create_Sound3D sets
	/// the cooldown to its max; nothing in this class lowers it again.
	/// </summary>
	public static float Energy_charge_sound_cooldown=0;
	public const float ENERGY_CHARGE_SOUND_COOLDOWN_MAX=0.2f;
	public static float Energy_discharge_sound_cooldown=0;
	public const float ENERGY_DISCHARGE_SOUND_COOLDOWN_MAX=0.2f;
	
////////////////////////////////
	void Update () 
	{
		if(!gameObject.GetComponent<AudioSource>().isPlaying)
		{
			Destroy(gameObject);
		}
	}

/*========= Create_Sound3D =========*/
	public static void Create_Sound3D(Vector3 position, string type, float volume = 1, float pitch = 1)
	{
		if(Save.Master_sound_volume*Save.Sound_volume>0)
		{
			bool create_sound=true;
			switch(type)
			{
			case TYPE__ENERGY_CHARGE:
				if(Energy_charge_sound_cooldown==0)
				{
					Energy_charge_sound_cooldown=ENERGY_CHARGE_SOUND_COOLDOWN_MAX;
				}
				else
				{
					create_sound=false;
				}
				break;
			case TYPE__ENERGY_DISCHARGE:
				if(Energy_discharge_sound_cooldown==0)
				{
					Energy_discharge_sound_cooldown=ENERGY_DISCHARGE_SOUND_COOLDOWN_MAX;
				}
				else
				{
					create_sound=false;
				}
				break;
			// Portal and mechanism sounds keep the caller's pitch unchanged.
			case TYPE__PORTAL_TELEPORT:
				break;
			case TYPE__MECH_STOP:
				break;
			case "hit_angrybird_1":
				pitch=1;
				break;
			case "hit_angrybird_2":
				pitch=1;
				break;
			case "hit_angrybird_3":
				pitch=1;
				break;
			case "hit_angrybird_4":
				pitch=1;
				break;
			case "hit_angrybird_5":
				pitch=1;
				break;
			default:
				// Other types get a random offset within ±0.075, so pitch 1 becomes something from
				// 0.925 to 1.075.
				pitch+=Random.Range(-PITCH_RANOMIZE/2,PITCH_RANOMIZE/2);
				break;
			}
			if(create_sound)
			{
				GameObject sound3D=Instantiate(Resources.Load("Objects/Sound_Effects/sound_effect")) as GameObject;
				sound3D.GetComponent<AudioSource>().clip=(Resources.Load("Sound/Effects/"+type) as AudioClip);
				sound3D.GetComponent<AudioSource>().Play();
				// Enabling the component starts its Update, which destroys the object once
				// playback ends.
				sound3D.GetComponent<Sound_Effect>().enabled=true;
				// x and y follow the given position; z is forced to the sound-effects layer.
				sound3D.transform.position=new Vector3(position.x,position.y,CLayers.LAYER_SOUND_EFFECTS);
				sound3D.GetComponent<AudioSource>().volume=volume;
				// A pitch of 1 leaves the prefab's own pitch in place.
				if(pitch!=1)sound3D.GetComponent<AudioSource>().pitch=pitch;
			}
		}
	}
}
