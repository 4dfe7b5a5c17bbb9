/*
 * Plays a hit sound on collision, with a volume that grows with impact speed. It plays only when
 * the mute timer has expired, the detail is not disappearing, and this body counts as no heavier
 * than the one it struck. A held detail's mass is adjusted before the comparison.
 */
using UnityEngine;
using System;

public class Detail_Collision : MonoBehaviour
{
public float Mute_time=0;
public const float MAX_MUTE_TIME = 0.15f;
private const float SOUND_MIN_VELOCITY = 4;
private const float SOUND_MAX_VELOCITY = 70;
/// <summary>
/// Two-step velocity history. Index 0 holds the velocity from the previous physics step, which is
/// still valid when this step's contact has already changed the speed.
/// </summary>
Vector2[] Last_velocity = new Vector2[]{new Vector2(0,0),new Vector2(0,0)};

public Vector2 Last_Velocity()
{
return Last_velocity[0];
}

void FixedUpdate()
{
Last_velocity[0] = Last_velocity[1];
Last_velocity[1] =transform.root.rigidbody2D.velocity;
if (Mute_time>0) 
{
// Counts the mute down to exactly 0, which is the value the collision check tests for.
Mute_time-=Time.deltaTime;
if (Mute_time<0) Mute_time=0;
}
}


void OnCollisionEnter2D(Collision2D col)
{
if (Mute_time==0f)
{
float relative_velocity = col.relativeVelocity.magnitude;
// Uses the larger of the reported impact speed and the detail's previous-step speed.
if (relative_velocity<Last_velocity[0].magnitude) relative_velocity = Last_velocity[0].magnitude;

float mass = transform.root.rigidbody2D.mass;
float mass2 = 100000000;//гигантская масса чтобы не играть звук
// Only the lighter body of a pair plays, so at equal masses both sides may sound.
if (col.transform.root.rigidbody2D!=null&&!col.transform.root.rigidbody2D.isKinematic) mass2=col.transform.root.rigidbody2D.mass;

//если деталь под управлением игрока считать как тяжёлую или лёгкую, по отношению к другой детали
if (CGlobal.Detail_catched)
{
if (CGlobal.Selected_detail==transform.root.gameObject) 
{
if (CGlobal.Selected_detail.GetComponent<Detail_Update>().Kinematic_object) 
{
// Dividing by 0.0075 multiplies the mass by about 133, so a mass of 1 counts as 133.3.
mass/=0.75f*0.01f;
}
else
{
mass/=CGlobal.MASS_DECREASE_DETAIL;
}
}
else if (CGlobal.Selected_detail==col.transform.root.gameObject)
{
if (CGlobal.Selected_detail.GetComponent<Detail_Update>().Kinematic_object) 
{
mass2/=0.75f*0.01f;
}
else 
{
mass2/=CGlobal.MASS_DECREASE_DETAIL;
}
}
}


//отыгрывать звук столкновения
if ((mass<=mass2)&&relative_velocity>=SOUND_MIN_VELOCITY&&transform.root.GetComponent<Detail_Update>().Disappearing<=0) 
{
// Linear map of speed from 4..70 onto HITSOUND_MIN_VOLUME..1. A speed of 37 lands halfway. Speeds
// above 70 are not capped.
float sound_volume = Sound.HITSOUND_MIN_VOLUME + ((relative_velocity-SOUND_MIN_VELOCITY)/(SOUND_MAX_VELOCITY-SOUND_MIN_VELOCITY)*(1-Sound.HITSOUND_MIN_VOLUME));

// Blocks further hit sounds from this collider for 0.15 s.
Mute_time = MAX_MUTE_TIME;
Sound_Effect.Create_Sound3D(col.contacts[0].point, Get_Material_HitSound(transform.collider2D.sharedMaterial), sound_volume, Sound.Mass_to_Pitch(mass));
}
}
}

	/// <summary>
	/// Maps a physics material name to a hit-sound type. Rubber and unknown names give an empty
	/// string. Angrybird appends a random 1 to 5, since Random.Range(int, int) excludes its
	/// maximum.
	/// </summary>
	public static string Get_Material_HitSound(PhysicsMaterial2D material)
	{
		// No sound if there isn't one
		string result = string.Empty;

		switch (material.name)
		{
			default:
				break;

			case "Crystal": result = Sound_Effect.TYPE__HIT_CRYSTAL; break;
			case "Glass":   result = Sound_Effect.TYPE__HIT_CRYSTAL; break;
			case "Ice":     result = Sound_Effect.TYPE__HIT_CRYSTAL; break;

			case "Medium_Steel": result = Sound_Effect.TYPE__HIT_METAL_MEDIUM; break;
			case "Heavy_Steel":  result = Sound_Effect.TYPE__HIT_METAL_HEAVY; break;
			case "Light_Steel":  result = Sound_Effect.TYPE__HIT_METAL_MEDIUM; break;
			case "Plastic":      result = Sound_Effect.TYPE__HIT_METAL_MEDIUM; break;

			case "Angrybird": result = Sound_Effect.TYPE__HIT_ANGRYBIRD + UnityEngine.Random.Range(1, 6); break;

			case "Rubber": break;
			case "Stone":  result = Sound_Effect.TYPE__HIT_STONE; break;
			case "Wood":   result = Sound_Effect.TYPE__HIT_WOOD; break;
			case "Bone":   result = Sound_Effect.TYPE__HIT_BONE; break;
		}

		return result;
	}
}
