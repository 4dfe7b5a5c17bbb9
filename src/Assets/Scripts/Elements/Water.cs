/*
 * Applies buoyancy, drag and liquid effects to rigid bodies inside a 2D trigger volume. Trigger
 * enter and exit callbacks record each non-trigger collider and its root object, and every physics
 * step FixedUpdate walks the recorded roots. For roots on layer 8 that are awake and below the
 * surface, it pushes them up and damps their motion. For materials other than Stone or Crystal, it
 * clamps negative Acid or Lava values on Detail_Update to zero.
 */
using UnityEngine;
using System.Collections.Generic;


public class Water : MonoBehaviour
{
	const float NORMAL_FRICTION = 4f;

	const float FORCE_WATER_FLOAT_LIMIT = 1250f;

	const float FORCE_WATER_KOEF_CRYSTAL = 20f;
	const float FORCE_WATER_KOEF_GLASS = 20f;
	const float FORCE_WATER_KOEF_ICE = 1500f;
	const float FORCE_WATER_KOEF_HEAVY_STEEL = 200f;
	const float FORCE_WATER_KOEF_LIGHT_STEEL = 1000f;
	const float FORCE_WATER_KOEF_MEDIUM_STEEL = 700f;
	const float FORCE_WATER_KOEF_PLASTIC = 900f;
	const float FORCE_WATER_KOEF_RUBBER = 700f;
	const float FORCE_WATER_KOEF_STONE = 20f;
	const float FORCE_WATER_KOEF_WOOD = 4000f;

	public float Friction_of_water = 1f;
	public float Water_force = 1f;
	public bool Acid;
	public bool Lava;

	private List<GameObject> Objects_in_water = new List<GameObject>(); 
	private List<Collider2D> Colliders_in_water = new List<Collider2D>();


	void Start ()
	{
		// Offset and scale follow the volume's world position and size, so the texture tiles once
		// per world unit.
		transform.FindChild ("Model").renderer.material.mainTextureOffset = new Vector2 (transform.position.x + transform.localScale.x/2, transform.position.y + transform.localScale.y/2);
		transform.FindChild ("Model").renderer.material.mainTextureScale = new Vector2 (transform.localScale.x, transform.localScale.y);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		Add_Object(ref other);
	}

	void OnTriggerExit2D(Collider2D other)
	{
		Remove_Object(ref other);
	}

	void Add_Object(ref Collider2D other)
	{
		if (other.transform.collider2D.isTrigger == false) {
			
			// Every collider is stored, including several from one root, so that Remove_Object can
			// tell when the last one leaves.
			Colliders_in_water.Add(other);
			bool already_added = false;
			
			for (int index = 0; index < Objects_in_water.Count; index ++) 
			{
				if (other.transform.root.gameObject == Objects_in_water[index]) 
				{
					already_added = true;
					break;
				}
			}
			
			if (already_added == false) 
			{
				Objects_in_water.Add(other.transform.root.gameObject);
			}
		}
	}

	void Remove_Object(ref Collider2D other)
	{
		if (other.transform.collider2D.isTrigger == false) {
			
			// List.Remove drops only one matching entry.
			Colliders_in_water.Remove(other);
			//An object with several colliders stays in the water while any of them is inside
			Transform root = other.transform.root;
			if (!Colliders_in_water.Exists(c => c != null && c.transform.root == root))
				Objects_in_water.Remove(other.transform.root.gameObject);
			
		}
	}

	void FixedUpdate ()
	{
		Water_Update ();
	}

	void Water_Update()
	{
		//A destroyed object gets no exit callback, so it is dropped here
		Objects_in_water.RemoveAll(obj => obj == null);
		for (int index = 0; index < Objects_in_water.Count; index ++) 
		{
			// Sleeping bodies are skipped entirely, so they get neither buoyancy nor the acid and
			// lava step.
			if (Objects_in_water[index].layer == 8 && Objects_in_water[index].rigidbody2D.IsSleeping() == false) 
			{
				//This part take care about water object surface
				float Level_of_water = gameObject.transform.position.y + gameObject.transform.localScale.y/2 +
					Objects_in_water[index].transform.localScale.y /2 * Objects_in_water[index].transform.GetComponent<Detail_Update>().Size /2;
				
				if (Objects_in_water[index].transform.position.y < Level_of_water) 
				{
					float Force = 0f;
					
					// The object is partly under while it is within its full scaled height below
					// the level. Continuing the example, the threshold is 2.5 − 2 = 0.5, so an
					// object at 1.5 gets a depth of 1.
					if (Objects_in_water[index].transform.position.y > Level_of_water - Objects_in_water[index].transform.localScale.y * 
					    Objects_in_water[index].GetComponent<Detail_Update>().Size) 
					{
						Force = (Level_of_water - Objects_in_water[index].transform.position.y ) * Get_Water_Force(Objects_in_water[index]) * 
							CGlobal.Time_Const();
					}
					else 
					{
						// Fully under, the depth is capped at the full height, here 2, which
						// matches the partial formula at y 0.5.
						Force = Objects_in_water[index].transform.localScale.y * Objects_in_water[index].GetComponent<Detail_Update>().Size * 
							Get_Water_Force(Objects_in_water[index]) * CGlobal.Time_Const();
					}
					
					// Only coefficients above this limit give lift. Below it, the object sinks but
					// still gets drag.
					if (Get_Water_Force(Objects_in_water[index]) > FORCE_WATER_FLOAT_LIMIT) 
					{
						if (Objects_in_water[index].transform.FindChild ("Corners") == null || Objects_in_water[index].transform.FindChild ("Corners").childCount == 0) 
						{
							Objects_in_water[index].rigidbody2D.AddForce (new Vector2 (0f, Force));
						} 
						else 
						{
							// Force is split by the total corner count but applied only at
							// submerged corners. With 2 of 4 under, half the lift acts off-centre
							// and turns the body.
							int number_of_corners = Objects_in_water[index].transform.FindChild ("Corners").childCount;
							
							foreach (Transform Corner in Objects_in_water[index].transform.FindChild ("Corners")) 
							{
								if (Corner.GetComponent<Corner_for_Water>().Under_water > 0) 
								{
									Objects_in_water[index].rigidbody2D.AddForceAtPosition (new Vector2 (0f, Force / number_of_corners), new Vector2 (Corner.position.x, Corner.position.y));
								}
							}
						}
					}
					
					// Each step removes a fixed fraction of speed. Friction_of_water 1 and a time
					// factor of 0.02 remove 8%.
					Objects_in_water[index].rigidbody2D.velocity -= Objects_in_water[index].rigidbody2D.velocity * Friction_of_water*NORMAL_FRICTION 
						* CGlobal.Time_Const();
					Objects_in_water[index].rigidbody2D.angularVelocity -= Objects_in_water [index].rigidbody2D.angularVelocity * Friction_of_water * NORMAL_FRICTION 
						* CGlobal.Time_Const();
				}
				
				
			
				//This part take care of interaction between object and special liquid
				if(Objects_in_water [index].transform.FindChild ("Model").collider2D.sharedMaterial.name != "Stone" && Objects_in_water[index].transform.FindChild ("Model").collider2D.sharedMaterial.name != "Crystal") 
				{
					// Only negative values are raised to zero, and positive values are left as
					// they are.
					if (Acid &&Objects_in_water[index].GetComponent<Detail_Update>().Acid < 0f)
					{Objects_in_water[index].GetComponent<Detail_Update>().Acid = 0f;}
					if (Lava&&Objects_in_water[index].GetComponent<Detail_Update>().Lava < 0f) 
					{Objects_in_water[index].GetComponent<Detail_Update>().Lava = 0f;}
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the material coefficient times Water_force times mass. Wood with mass 0.5 gives
	/// 2000, which floats. Ice with mass 0.5 gives 750, which sinks.
	/// </summary>
	float Get_Water_Force(GameObject obj)
	{
		float force = 0f;
		switch (obj.transform.FindChild ("Model").collider2D.sharedMaterial.name) 
		{
		case "Crystal":
			force = FORCE_WATER_KOEF_CRYSTAL;
			break;
		case "Glass":
			force = FORCE_WATER_KOEF_GLASS;
			break;
		case "Ice":
			force = FORCE_WATER_KOEF_ICE;
			break;
		case "Medium_Steel":
			force = FORCE_WATER_KOEF_MEDIUM_STEEL;
			break;
		case "Heavy_Steel":
			force = FORCE_WATER_KOEF_HEAVY_STEEL;
			break;
		case "Light_Steel":
			force = FORCE_WATER_KOEF_LIGHT_STEEL;
			break;
		case "Plastic":
			force = FORCE_WATER_KOEF_PLASTIC;
			break;
		case "Rubber":
			force = FORCE_WATER_KOEF_MEDIUM_STEEL;
			break;
		case "Stone":
			force = FORCE_WATER_KOEF_CRYSTAL;
			break;
		case "Wood":
			force = FORCE_WATER_KOEF_WOOD;
			break;
		// Unlisted materials give zero, so they never float.
		default:
			break;
		}
		return (force*Water_force*obj.rigidbody2D.mass);
	}


}
