/*
 * Drives the per-frame state of one game piece: energy charge and lighting, acid, lava and
 * disappearing meltdowns, magnet pull, speed limits, and the angry-bird relaunch cycle. Update,
 * while the game is not paused, ages the meltdown timers, recomputes this piece's charge potential
 * from the pieces in Details_in_field, and fades Lighted up or down to match. FixedUpdate then
 * uses Lighted to decide whether this piece pulls its neighbours' magnets, and clamps the
 * rigidbody's velocity. Shared grab state lives in CGlobal.Selected_detail and
 * CGlobal.Detail_catched, and the meltdown and destroy paths release it before the object is
 * deactivated. Destroy_Detail and Damage are the entry points other code calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class Detail_Update: MonoBehaviour{
	/// <summary>
	/// Set only while the bird flies free beyond ANGRY_BIRD_LAUNCH_ZONE. Coming back within
	/// ANGRY_BIRD_RELAUNCH_ZONE counts as a return only while this is set.
	/// </summary>
	private bool Angry_bird_left_zone = false;

	/// <summary>
	/// Runs from 0 to LIGHTED_SHIFT. Any value above 0 turns on magnet pulling in Magnet_All, and
	/// the value sets the darkener overlay's alpha.
	/// </summary>
	public float Lighted = 0;
	public float Length = 1;
	public float Size = 1;

	/// <summary>
	/// Remembers whether the piece was charged on the previous frame, so the discharge sound plays
	/// once when the charge is lost.
	/// </summary>
	public bool Last_frame_ligthed = false;
	/// <summary>
	/// Holds the previous frame's Charge_potential. A new value larger than this one means the
	/// piece has moved farther from any charger, which triggers Reset_Potential.
	/// </summary>
	public int Last_charge_potential = 0;
	/// <summary>
	/// A charger has 1, and every other charged piece has one more than the neighbour it draws
	/// from. ZERO_CHARGE_POTENTIAL means the piece is uncharged.
	/// </summary>
	public int Charge_potential = 0;

	public int Treasure = 0;

	public float Rotation_energy = 0;
	public float Rotation_energy2 = 0;

	public bool Kinematic_object = false;

	public int Portal_state = 0;

	public float Armor = 0;
	public float Damaged_time = 0;

	/// <summary>
	/// A value of -1 means inactive. Any value of 0 or more is the elapsed meltdown time, which
	/// Update advances until it reaches MAX_ACID. Lava and Disappearing follow the same rule.
	/// </summary>
	public float Acid = -1;
	/// <summary>
	/// Per-channel RGB deltas, scaled by COLOR_CHANGE_SPEED_IN_ACID and the frame time, added to
	/// each child's color every frame.
	/// </summary>
	public readonly float[] ACID_COLOR_CHANGE = new float[]{-1.0f, 1.0f, -1.0f};
	public float Lava = -1;
	public readonly float[] LAVA_COLOR_CHANGE = new float[]{1.0f, 0.25f, -1.0f};
	public float Disappearing = -1;


	public string Charge_type = "";


	public float Magnet_force = 1;

	public bool Is_monster = false;
	public bool Is_wall = false;
	public bool Is_energy_stone = false;
	public GameObject Socket = null;

	/// <summary>
	/// Neighbouring pieces. Every entry must carry a Detail_Update component, because the potential
	/// search, Magnet_All and Reset_Potential read it without a check.
	/// </summary>
	public List<GameObject> Details_in_field = new List<GameObject>();

	public float Max_health = 1.0f;
		/// <summary>
		/// Copied from Max_health in Start and lowered by Damage.
		/// </summary>
		private float Health = 1.0f;

	public bool Is_angry_bird = false;
	public bool Is_red_button = false;
		public bool Is_flying_skull = false;
		/// <summary>
		/// Anchor for the stuck check. It moves only when the bird gets farther than
		/// WAITING_MODE_MIN_DISTANCE from it, so a slow drift is measured against a fixed point.
		/// </summary>
		private Vector3 Last_position = new Vector3(0, 0, 0);
		private float Stuck_waiting_mode = 0.0f;

	//Materials Weights:


	private const float MATERIAL_WEIGHT_CRYSTAL = 2;
	private const float MATERIAL_WEIGHT_GLASS = 1;
	private const float MATERIAL_WEIGHT_ICE = 1;
	private const float MATERIAL_WEIGHT_HEAVY_STEEL = 4;
	private const float MATERIAL_WEIGHT_LIGHT_STEEL = 1;
	private const float MATERIAL_WEIGHT_MEDIUM_STEEL = 2;
	private const float MATERIAL_WEIGHT_PLASTIC = 1;
	private const float MATERIAL_WEIGHT_RUBBER = 1;
	private const float MATERIAL_WEIGHT_ANGRYBIRD = 2;
	private const float MATERIAL_WEIGHT_STONE = 8;
	private const float MATERIAL_WEIGHT_WOOD = 1;
	private const float MATERIAL_WEIGHT_BONE = 2;

	private const float MAX_ROTATION_SPEED = 200;
	private const float MAX_SPEED = 100;
	private const float MAX_SPEED_ANGRY_BIRD = 40;

	private const float FORCE_NORMAL_Z_KOEF = 250;

	private const float MAGNET_FORCE_KOEF = 6750;
	private const float MAGNET_GREAT_FORCE_KOEF = 35000;

	public const float LIGHTED_SHIFT = 0.5f;
	public const float MAX_LIGHTED = LIGHTED_SHIFT;
	/// <summary>
	/// 0.5 * 6 / 100 = 0.03.
	/// </summary>
	public const float CHARGING_LIGTHTED_REQUIRED = LIGHTED_SHIFT*6/100;
	public const float SPEED_OF_LIGHTING_UP = 1;
	public const float SPEED_OF_LIGHTING_DOWN = 4;

	public const float MAX_ACID = 4;
	public const float RESIZE_SPEED_IN_ACID = 4;
	public const float COLOR_CHANGE_SPEED_IN_ACID = 3;
	public const float MAX_LAVA = 6;
	public const float RESIZE_SPEED_IN_LAVA = 4;
	public const float COLOR_CHANGE_SPEED_IN_LAVA = 2;
	public const float MAX_DESAPPEARING = 2;
	public const float RESIZE_SPEED_DESAPPEARING = 10;
	public const float MIN_DESTROY_SCALE = 0.05f;

	/// <summary>
	/// A sentinel larger than any reachable hop count, so it also works as the starting value of
	/// the minimum search.
	/// </summary>
	public const int ZERO_CHARGE_POTENTIAL = 1000000000;
	public const int CHARGER_POTENTIAL = 1;
	public const string CHARGE_TYPE_NONE = "";
	public const string CHARGE_TYPE_DETAIL = "detail";
	public const string CHARGE_TYPE_CHARGER = "charger";
	public const string CHARGE_TYPE_RECEIVER = "receiver";
	
	private const float MAX_DARKER_TRANSPARENSY = 0.75f;
	
	/// <summary>
	/// Starting value for the nearest-magnet distance search in Magnet_All.
	/// </summary>
	public const float INFINITY_DISTANCE = 1000000000;
	
	public const int PORTAL_STATE_NOT_PORTAL = 0;
	public const int PORTAL_STATE_CLOSED = 1;
	public const int PORTAL_STATE_OPENED = 2;
	
	public const float ATTACK_DAMAGED_TIME = 0.25f;
	
	private const float ANGRY_BIRD_LAUNCH_ZONE = 5;
	private const float ANGRY_BIRD_RELAUNCH_ZONE = 1;

		private const float STUCK_WAITING_MODE_MAX = 3;
		private const float WAITING_MODE_MIN_DISTANCE = 0.1f;
	
	private const string SHARD_NAME_PREFIX = "Objects/Treasures/Shards/";
	private const string SHARD_NAME_RANDOM = "Crystal_Shard_Blue_";
	private const int RANDOM_SHARD_NUMBER = 3;
	private const int SHARD_MIN_NUMBER_COLLECTED = 3;
	private const int SHARD_MAX_NUMBER_COLLECTED = 5;
	private const int SHARD_MIN_NUMBER_KILLED = 4;
	private const int SHARD_MAX_NUMBER_KILLED = 6;
	private const int ANGRYBIRD_MIN_NUMBER_KILLED = 10;
	private const int ANGRYBIRD_MAX_NUMBER_KILLED = 15;
	private const float SHARD_MIN_SPEED = 2.5f;
	private const float SHARD_MAX_SPEED = 5.0f;
	private const float SHARD_START_RADIUS = 0.025f;
	
	public const int DESTROY_DEATH_TYPE__KILLED = 0;
	public const int DESTROY_DEATH_TYPE__COLLECTED = 1;
	public const int DESTROY_DEATH_TYPE__ANGRYBIRD = 2;

	/// <summary>
	/// Runs once, so the material mass scaling below is applied a single time.
	/// </summary>
	void Start(){
			Health = Max_health;

		if(transform.FindChild("Model") != null){
			foreach(Transform child in transform.FindChild("Model")){
				// Gives every child of "Model" the Model's own physics material, so all of the
				// piece's colliders react alike.
				child.collider2D.sharedMaterial = transform.FindChild("Model").collider2D.sharedMaterial;
			}
		}
		if(!Kinematic_object && gameObject.rigidbody2D != null && transform.FindChild("Model") != null){
			// Scales the mass authored on the rigidbody by the factor for the Model's material;
			// for example, mass 1 with "Stone" becomes 8. Kinematic pieces keep their mass.
			gameObject.rigidbody2D.mass = gameObject.rigidbody2D.mass*Get_Material_Weight(transform.FindChild("Model").collider2D.sharedMaterial);
		}

		// Starting at 0 guarantees a rise on the first frame. A charger computes 1 > 0, so
		// Reset_Potential sets it to ZERO_CHARGE_POTENTIAL, and on the next frame 1 <= ZERO, so it
		// settles at 1.
		Charge_potential = CHARGER_POTENTIAL-1;
		Last_charge_potential = CHARGER_POTENTIAL-1;
		Stuck_waiting_mode = 0.0f;
	}

	void Update(){
		if(!CGlobal.Game_paused){
				if(Is_flying_skull){
					Vector3 New_pos = transform.position;
					// A flying skull that falls below y = -3.5 is destroyed outright, with no
					// shards.
					if(New_pos.y < -3.5f){
						Destroy(gameObject);
					}
				}

				if(Is_angry_bird && !transform.rigidbody2D.isKinematic){
					Vector3 New_pos = transform.position;
					// Each axis is compared against the anchor on its own. Time spent inside that
					// box accumulates, and once it reaches STUCK_WAITING_MODE_MAX,
					// CGlobal.Start_Fading_Level() is called on every frame the bird stays put.
					if(Mathf.Abs(New_pos.x-Last_position.x) <= WAITING_MODE_MIN_DISTANCE &&
					   Mathf.Abs(New_pos.y-Last_position.y) <= WAITING_MODE_MIN_DISTANCE &&
					   Mathf.Abs(transform.position.z-Last_position.z) <= WAITING_MODE_MIN_DISTANCE){
						Stuck_waiting_mode += CGlobal.Time_Const();
						if(Stuck_waiting_mode >= STUCK_WAITING_MODE_MAX){
							CGlobal.Start_Fading_Level();
						}
					}else{
						Last_position = transform.position;
						Stuck_waiting_mode = 0.0f;
					}
				}

			// Counts down toward 0 and is clamped there, so a value of 0 means the piece is not in
			// its damaged window.
			if(Damaged_time > 0){
				Damaged_time -= CGlobal.Time_Const();
				if(Damaged_time < 0){
					Damaged_time = 0;
				}
			}

			//Управление освещением
			if(Charge_type == CHARGE_TYPE_DETAIL || Charge_type == CHARGE_TYPE_RECEIVER){
				// Fully lit (exactly LIGHTED_SHIFT) hides both darkeners. Partly lit shows the
				// fading darkener. Unlit shows only the constant one.
				if(Lighted > 0){
					if(Lighted == LIGHTED_SHIFT){
						if(transform.FindChild("Energy_Darker").gameObject.activeSelf){
							transform.FindChild("Energy_Darker").gameObject.SetActive(false);
							transform.FindChild("Energy_Darker_Constant").gameObject.SetActive(false);
						}
					}else{
						if(!transform.FindChild("Energy_Darker").gameObject.activeSelf){
							transform.FindChild("Energy_Darker").gameObject.SetActive(true);
							transform.FindChild("Energy_Darker_Constant").gameObject.SetActive(false);
						}
						// Alpha falls linearly as the piece lights up; for example, Lighted 0.25
						// gives 0.75 - 0.5 * 0.75 = 0.375.
						transform.FindChild("Energy_Darker").renderer.material.color = new Color(1.0f, 1.0f, 1.0f, MAX_DARKER_TRANSPARENSY-(Lighted/LIGHTED_SHIFT)*MAX_DARKER_TRANSPARENSY);
					}
				}else{
					// The activeSelf check means the constant darkener is switched on only when
					// leaving the fading state.
					if(transform.FindChild("Energy_Darker").gameObject.activeSelf){
						transform.FindChild("Energy_Darker").gameObject.SetActive(false);
						transform.FindChild("Energy_Darker_Constant").gameObject.SetActive(true);
					}
				}
			}

			//Управление Кислотой
			if(Acid >= 0){
				// A melting piece cannot stay held, so the grab is dropped before the piece starts
				// shrinking.
				if(CGlobal.Selected_detail == gameObject){
					CGlobal.Detail_catched = false;
					Game_Controls.Catched_Stop();
				}
				// Once the timer reaches MAX_ACID the piece is deactivated rather than destroyed.
				Acid += CGlobal.Time_Const();
				if(Acid >= MAX_ACID){
					gameObject.SetActive(false);
				}else{
					// The shrink rate grows as the timer runs. At Acid = 2 the scale loses 4 * 2 /
					// 4 = 2 times its size per unit of CGlobal.Time_Const(), multiplied by the
					// frame time.
					Vector3 changed_scale = transform.localScale-RESIZE_SPEED_IN_ACID*Acid/MAX_ACID*transform.localScale*CGlobal.Time_Const();
					// Only the x component is tested. When it falls under the limit, all three
					// axes are set to MIN_DESTROY_SCALE.
					if(changed_scale.x < MIN_DESTROY_SCALE) changed_scale = new Vector3(MIN_DESTROY_SCALE, MIN_DESTROY_SCALE, MIN_DESTROY_SCALE);
					transform.localScale = changed_scale;
					foreach(Transform child in transform){
						if(child.name == "Energy_Darker_Constant"){
							child.gameObject.SetActive(false);
						}else if(child.name == "Energy_Magnet"){
							foreach(Transform magnet_child in child){
								// The shader is switched every frame, and the color is rebuilt
								// from the current one with alpha forced to 1, so the tint keeps
								// building frame after frame.
								magnet_child.renderer.material.shader = Shader.Find("Transparent/Diffuse");
								magnet_child.renderer.material.color = new Color(magnet_child.renderer.material.color.r + ACID_COLOR_CHANGE[0]*COLOR_CHANGE_SPEED_IN_ACID*CGlobal.Time_Const(),
								                                                 magnet_child.renderer.material.color.g + ACID_COLOR_CHANGE[1]*COLOR_CHANGE_SPEED_IN_ACID*CGlobal.Time_Const(),
								                                                 magnet_child.renderer.material.color.b + ACID_COLOR_CHANGE[2]*COLOR_CHANGE_SPEED_IN_ACID*CGlobal.Time_Const(), 1.0f);
							}
						}else{
							if(child.renderer != null){
								child.renderer.material.shader = Shader.Find("Transparent/Diffuse");
								child.renderer.material.color = new Color(child.renderer.material.color.r + ACID_COLOR_CHANGE[0]*COLOR_CHANGE_SPEED_IN_ACID*CGlobal.Time_Const(),
								                                          child.renderer.material.color.g + ACID_COLOR_CHANGE[1]*COLOR_CHANGE_SPEED_IN_ACID*CGlobal.Time_Const(),
								                                          child.renderer.material.color.b + ACID_COLOR_CHANGE[2]*COLOR_CHANGE_SPEED_IN_ACID*CGlobal.Time_Const(), 1.0f);
							}
						}
					}
				}
			}
			
			//Управление Лавой
			if(Lava >= 0){
				// Lava repeats the acid sequence, with a longer limit of MAX_LAVA and its own
				// color deltas.
				if(CGlobal.Selected_detail == gameObject){
					CGlobal.Detail_catched = false;
					Game_Controls.Catched_Stop();
				}
				Lava += CGlobal.Time_Const();
				if(Lava >= MAX_LAVA){
					gameObject.SetActive(false);
				}else{
					// With Lava = 3 the rate factor is 4 * 3 / 6 = 2 per unit of frame time.
					Vector3 changed_scale = transform.localScale-RESIZE_SPEED_IN_ACID*Lava/MAX_LAVA*transform.localScale*CGlobal.Time_Const();
					if(changed_scale.x < MIN_DESTROY_SCALE) changed_scale = new Vector3(MIN_DESTROY_SCALE, MIN_DESTROY_SCALE, MIN_DESTROY_SCALE);
					transform.localScale = changed_scale;
					foreach(Transform child in transform){
						if(child.name == "Energy_Darker_Constant"){
							child.gameObject.SetActive(false);
						}else if(child.name == "Energy_Magnet"){
							foreach(Transform magnet_child in child){
								magnet_child.renderer.material.shader = Shader.Find("Transparent/Diffuse");
								magnet_child.renderer.material.color = new Color(magnet_child.renderer.material.color.r + LAVA_COLOR_CHANGE[0]*COLOR_CHANGE_SPEED_IN_LAVA*CGlobal.Time_Const(),
								                                                 magnet_child.renderer.material.color.g + LAVA_COLOR_CHANGE[1]*COLOR_CHANGE_SPEED_IN_LAVA*CGlobal.Time_Const(),
								                                                 magnet_child.renderer.material.color.b + LAVA_COLOR_CHANGE[2]*COLOR_CHANGE_SPEED_IN_LAVA*CGlobal.Time_Const(), 1.0f);
							}
						}else{
							if(child.renderer != null){
								child.renderer.material.shader = Shader.Find("Transparent/Diffuse");
								child.renderer.material.color = new Color(child.renderer.material.color.r + LAVA_COLOR_CHANGE[0]*COLOR_CHANGE_SPEED_IN_LAVA*CGlobal.Time_Const(),
								                                          child.renderer.material.color.g + LAVA_COLOR_CHANGE[1]*COLOR_CHANGE_SPEED_IN_LAVA*CGlobal.Time_Const(),
								                                          child.renderer.material.color.b + LAVA_COLOR_CHANGE[2]*COLOR_CHANGE_SPEED_IN_LAVA*CGlobal.Time_Const(), 1.0f);
							}
						}
					}
				}
			}
			
			//Управление исчезновением
			if(Disappearing >= 0){
				// Disappearing only shrinks, with no recoloring, and it is the fastest of the
				// three.
				if(CGlobal.Selected_detail == gameObject){
					CGlobal.Detail_catched = false;
					Game_Controls.Catched_Stop();
				}
				Disappearing += CGlobal.Time_Const();
				if(Disappearing >= MAX_DESAPPEARING){
					gameObject.SetActive(false);
				}else{
					// At Disappearing = 1 the rate is 10 * 1 / 2 = 5 times the scale per unit of
					// frame time.
					Vector3 changed_scale = transform.localScale-RESIZE_SPEED_DESAPPEARING*Disappearing/MAX_DESAPPEARING*transform.localScale*CGlobal.Time_Const();
					if(changed_scale.x < MIN_DESTROY_SCALE) changed_scale = new Vector3(MIN_DESTROY_SCALE, MIN_DESTROY_SCALE, MIN_DESTROY_SCALE);
					transform.localScale = changed_scale;
				}
			}

			//Вычисление потенциала
			Last_charge_potential = Charge_potential;

			// Minimum search: a charger is fixed at 1. Any other piece takes the smallest usable
			// neighbour potential plus one, or stays ZERO_CHARGE_POTENTIAL when it has none.
			int new_charge_potential = ZERO_CHARGE_POTENTIAL;

			if(transform.GetComponent<Detail_Update>().Charge_type == CHARGE_TYPE_CHARGER){
				new_charge_potential = CHARGER_POTENTIAL;
			}else if(Details_in_field.Count > 0){
					foreach(GameObject detail in Details_in_field){
						// A neighbour counts only if it is charged and lower than the best found
						// so far. It must also be a charger or already lit past 0.015, so a newly
						// charged neighbour passes charge on only after it starts to glow.
						if(detail.GetComponent<Detail_Update>().Charge_potential != ZERO_CHARGE_POTENTIAL &&
					   detail.GetComponent<Detail_Update>().Charge_potential < new_charge_potential){
							if(detail.GetComponent<Detail_Update>().Lighted > 0.015f ||
							   detail.GetComponent<Detail_Update>().Charge_potential == CHARGER_POTENTIAL){
								new_charge_potential = detail.GetComponent<Detail_Update>().Charge_potential+1;
					}
				}
				}
			}
			// A rise in potential means the path to a charger got longer or broke. The piece and
			// its downhill chain are cleared instead of taking the new value, and the search runs
			// again on the next frame.
			if(new_charge_potential > Last_charge_potential){
				Reset_Potential(gameObject);
			}else{
				Charge_potential = new_charge_potential;
			}
			if(transform.GetComponent<Detail_Update>().Charge_type == CHARGE_TYPE_DETAIL || transform.GetComponent<Detail_Update>().Charge_type == CHARGE_TYPE_RECEIVER){
				if(Charge_potential != ZERO_CHARGE_POTENTIAL){
					Last_frame_ligthed = true;
					// The charge sound plays only on the frame the piece starts from completely
					// dark.
					if(Lighted == 0)Sound_Effect.Create_Sound3D(transform.position, Sound_Effect.TYPE__ENERGY_CHARGE, 1.0f, 1.0f);
					if(Lighted < LIGHTED_SHIFT){
						// Lights up at SPEED_OF_LIGHTING_UP and dims at four times that rate,
						// clamped to the range 0 to LIGHTED_SHIFT.
						Lighted += SPEED_OF_LIGHTING_UP*CGlobal.Time_Const();
						if(Lighted > LIGHTED_SHIFT){
							Lighted = LIGHTED_SHIFT;
						}
					}
				}else{
					// Last_frame_ligthed makes the discharge sound play once per loss of charge.
					if(Last_frame_ligthed == true)Sound_Effect.Create_Sound3D(transform.position, Sound_Effect.TYPE__ENERGY_DISCHARGE, 1.0f, 1.0f);
					Last_frame_ligthed = false;
					if(Lighted > 0){
						Lighted -= SPEED_OF_LIGHTING_DOWN*CGlobal.Time_Const();
						if(Lighted < 0){
							Lighted = 0;
						}
					}
				}
				}
				}
				}

	void FixedUpdate(){
		if(!CGlobal.Game_paused){
			//Магниты
			Magnet_All();
			//Ограничение по вращению и скорости, т.к. самодельная физика нестабильна при высоких скоростях
			if(gameObject.rigidbody2D != null){
				// Rotation is clamped to ±200 and speed to 100, or to 40 for an angry bird.
				Limit_Rotation_Speed();
				Limit_Speed();
			}

			//Остановка вращения взятых деталей, т.к. это возможно
			if(gameObject == CGlobal.Selected_detail && CGlobal.Detail_catched &&
			   gameObject.rigidbody2D.angularVelocity != 0){
				// A held piece is kept from spinning.
				gameObject.rigidbody2D.angularVelocity = 0;
			}

			if(Is_angry_bird){
				if(!gameObject.rigidbody2D.isKinematic){
					// Distance from the world origin in x and y, which is where the bird is parked
					// and relaunched from.
					float distance = Vector2.Distance(transform.position, new Vector2(0, 0));
					if(!CGlobal.Detail_catched || (CGlobal.Detail_catched && CGlobal.Selected_detail != gameObject)){
						// Leaving the launch radius arms the relaunch only while the bird is not
						// held by the player.
						if(distance > ANGRY_BIRD_LAUNCH_ZONE && !Angry_bird_left_zone){
							Angry_bird_left_zone = true;
						}
						// When an armed bird returns within radius 1, it plays the effects, is
						// snapped to the origin, has its velocity cleared and is made kinematic.
						// This stops both this block and the stuck check in Update until something
						// makes it non-kinematic again.
						if(distance <= ANGRY_BIRD_RELAUNCH_ZONE && Angry_bird_left_zone){
							Sound_Effect.Create_Sound3D(new Vector3(0, 0, 0), Sound_Effect.TYPE__SOCKET_FILL,   	1.0f, 1.0f);
							Sound_Effect.Create_Sound3D(new Vector3(0, 0, 0), Sound_Effect.TYPE__PORTAL_TELEPORT,   	1.0f, 1.0f);
							
							Effect.Create_Effects(new Vector3(0, 0, 0), Effect.TYPE__PORTAL_EXPLODE, new Vector3(0f, 0.75f, 1f), 1);
							Effect.Create_Effects(new Vector3(0, 0, 0), Effect.TYPE__PORTAL_SPARKS, new Vector3(0f, 0.64f, 1f), 15);
							
							Angry_bird_left_zone = false;
							gameObject.rigidbody2D.velocity = new Vector2(0, 0);
							gameObject.rigidbody2D.angularVelocity = 0;
							gameObject.rigidbody2D.isKinematic = true;
							gameObject.transform.position = new Vector3(0, 0, 0);
						}
					}
					// Holding the bird inside the launch radius disarms it, so only a free flight
					// out and back triggers the relaunch.
					if(CGlobal.Detail_catched && CGlobal.Selected_detail == gameObject && distance <= ANGRY_BIRD_LAUNCH_ZONE){
							Angry_bird_left_zone = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Only a lit piece that is not a receiver pulls. The force is applied to this body alone, so
	/// each neighbour's own component pulls back on its own turn.
	/// </summary>
	private void Magnet_All(){
		if(Charge_type != CHARGE_TYPE_RECEIVER && Lighted > 0){
			foreach(GameObject detail in Details_in_field){
				// Pulls toward chargers and receivers about five times harder (35000 against
				// 6750).
				float force_koef = MAGNET_FORCE_KOEF;
				if(detail.GetComponent<Detail_Update>().Charge_type == CHARGE_TYPE_CHARGER ||
				   detail.GetComponent<Detail_Update>().Charge_type == CHARGE_TYPE_RECEIVER){
					force_koef = MAGNET_GREAT_FORCE_KOEF;
				}

				GameObject magnet = null;
				GameObject magnet_in_field = null;
				float min_distance = INFINITY_DISTANCE;
				// Checks every pair of magnet children across the two pieces and keeps the closest
				// pair, so the cost grows with the product of their magnet counts.
				foreach(Transform child in transform.FindChild("Energy_Magnet")){
					foreach(Transform child_in_field in detail.transform.FindChild("Energy_Magnet")){
						if(Vector3.Distance(child.position, child_in_field.position) < min_distance){
							magnet = child.gameObject;
							magnet_in_field = child_in_field.gameObject;
							min_distance = Vector3.Distance(child.position, child_in_field.position);
						}
					}
				}
				float x = magnet_in_field.transform.position.x - magnet.transform.position.x;
				float y = magnet_in_field.transform.position.y - magnet.transform.position.y;
				float dist = Vector2.Distance(new Vector2(0,0), new Vector2(x,y));
				if(dist != 0){
					// A unit vector toward the neighbour's magnet, scaled by Magnet_force, the
					// coefficient and the frame time, and applied at this piece's magnet so it
					// also turns the body. Coincident magnets (dist 0) get no force.
					transform.rigidbody2D.AddForceAtPosition(new Vector2(x/dist,y/dist)*Magnet_force*force_koef*CGlobal.Time_Const(), magnet.transform.position);
				}
			}
		}
	}

	/// <summary>
	/// Reports whether any of the three meltdown timers has started.
	/// </summary>
	public bool Is_Being_Destroyed(){
		if(Acid >= 0 || Lava >= 0 || Disappearing >= 0){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Clears the potential of obj and, recursively, of every neighbour whose potential is exactly
	/// one lower. Each step goes strictly downward, so the recursion ends. Each step reads obj's
	/// value before clearing it and writes ZERO_CHARGE_POTENTIAL only after visiting the
	/// neighbours.
	/// </summary>
	private static void Reset_Potential(GameObject obj){
		foreach(GameObject detail in obj.GetComponent<Detail_Update>().Details_in_field){
			if(detail.GetComponent<Detail_Update>().Charge_potential + 1 == obj.GetComponent<Detail_Update>().Charge_potential){
				Reset_Potential(detail);
			}
		}
		obj.GetComponent<Detail_Update>().Charge_potential = ZERO_CHARGE_POTENTIAL;
	}

	
	/// <summary>
	/// Maps a physics material name to a mass factor; any name not listed gives 1.
	/// </summary>
	private float Get_Material_Weight(PhysicsMaterial2D material){
		float weight = 1;
		
		switch(material.name){
			case "Crystal":
			{
				weight = MATERIAL_WEIGHT_CRYSTAL;
				break;
			}
			case "Glass":
			{
				weight = MATERIAL_WEIGHT_GLASS;
				break;
			}
			case "Ice":
			{
				weight = MATERIAL_WEIGHT_ICE;
				break;
			}
			case "Medium_Steel":
			{
				weight = MATERIAL_WEIGHT_MEDIUM_STEEL;
				break;
			}
			case "Heavy_Steel":
			{
				weight = MATERIAL_WEIGHT_HEAVY_STEEL;
				break;
			}
			case "Light_Steel":
			{
				weight = MATERIAL_WEIGHT_LIGHT_STEEL;
				break;
			}
			case "Plastic":
			{
				weight = MATERIAL_WEIGHT_PLASTIC;
				break;
			}
			case "Rubber":
			{
				weight = MATERIAL_WEIGHT_RUBBER;
				break;
			}
			case "Angrybird":
			{
				weight = MATERIAL_WEIGHT_ANGRYBIRD;
				break;
			}
			case "Stone":
			{
				weight = MATERIAL_WEIGHT_STONE;
				break;
			}
			case "Wood":
			{
				weight = MATERIAL_WEIGHT_WOOD;
				break;
			}
			case "Bone":
			{
				weight = MATERIAL_WEIGHT_BONE;
				break;
			}
		}
		return weight;
	}

	/// <summary>
	/// Keeps angularVelocity within ±MAX_ROTATION_SPEED, so a spin of 350 becomes 200.
	/// </summary>
	private void Limit_Rotation_Speed(){
		if(gameObject.rigidbody2D.angularVelocity > MAX_ROTATION_SPEED){
			gameObject.rigidbody2D.angularVelocity = MAX_ROTATION_SPEED;
		}else if(gameObject.rigidbody2D.angularVelocity < -MAX_ROTATION_SPEED){
			gameObject.rigidbody2D.angularVelocity = -MAX_ROTATION_SPEED;
		}
	}
	
	/// <summary>
	/// Keeps the velocity direction and caps its magnitude; for example, an angry bird at 60 is
	/// scaled down to 40.
	/// </summary>
	private void Limit_Speed(){
		if(Is_angry_bird){
			if(gameObject.rigidbody2D.velocity.magnitude > MAX_SPEED_ANGRY_BIRD){
				gameObject.rigidbody2D.velocity = gameObject.rigidbody2D.velocity.normalized * MAX_SPEED_ANGRY_BIRD;
			}
		}else{
			if(gameObject.rigidbody2D.velocity.magnitude > MAX_SPEED){
				gameObject.rigidbody2D.velocity = gameObject.rigidbody2D.velocity.normalized * MAX_SPEED;
			}
		}
	}

		/// <summary>
		/// Only subtracts health and reports whether it has reached 0 or below. It does not destroy
		/// the piece, and once health is spent every further hit returns true.
		/// </summary>
		public bool Damage(float hit_damage){
			bool killed = false;
			Health -= hit_damage;
			if(Health <= 0.0f){
				killed = true;
			}
			return killed;
		}

	/// <summary>
	/// Spawns flying shard effects, plays a sound and deactivates the piece. Flying skulls take a
	/// separate path that returns before any treasure counting.
	/// </summary>
	public void Destroy_Detail(int death_type){
		if(Is_flying_skull){
			Effect.Create_Effects(gameObject.transform.position, Effect.TYPE__BIG_SPARKS, new Vector3(0.75f, 0.75f, 0.75f), 5);
			Effect.Create_Effects(gameObject.transform.position, Effect.TYPE__SPARKS, new Vector3(0.75f, 0.75f, 0.75f), 15);
			
			// Random.Range with int bounds excludes the upper bound, so this gives 5 to 7 bones.
			int shards = Random.Range(5, 8);
			for(int i = 0; i < shards; ++i){
				// Picks one of the parts numbered 1 to 3.
				GameObject bone = Instantiate(Resources.Load("Objects/Bonus/Parts/Bone_Part_" + Random.Range(1, RANDOM_SHARD_NUMBER+1))) as GameObject;
				
				float speed = Random.Range(SHARD_MIN_SPEED, SHARD_MAX_SPEED);
				float degree = Random.Range(0, 2*Mathf.PI);
				Vector2 move_speed = new Vector2(speed*Mathf.Cos(degree), speed*Mathf.Sin(degree));
				bone.GetComponent<Effect>().Move_speed = move_speed;
				
				// Each piece starts a short distance out along its launch direction; at speed 4
				// the offset is 4 * 0.025 = 0.1.
				bone.transform.position = transform.position + new Vector3(move_speed.x, move_speed.y, 0)*SHARD_START_RADIUS;
			}
			Sound_Effect.Create_Sound3D(gameObject.transform.position, Sound_Effect.TYPE__DESTROY_GHOST,   	1.0f, 1.0f);
			gameObject.SetActive(false);
			return;
		}

		// Only a killed treasure lowers CGlobal.Treasure_win_max_alive and calls
		// Change_Max_Treasures. On level 2 it also fires the "destroy_treasure" trigger.
		if(death_type == DESTROY_DEATH_TYPE__KILLED){
			CGlobal.Treasure_win_max_alive--;
			CGlobal.Change_Max_Treasures(true);
			if(CGlobal.Current_level == 2){
				Activate_Trigger.Trigger_Activation_Public("destroy_treasure", 1.0f);
			}
		}
		
		// Collected gives 3 to 5 shards, killed 4 to 6 and angry bird 10 to 15. Any other
		// death_type gives none.
		int shards_count = 0;
		if(death_type == DESTROY_DEATH_TYPE__COLLECTED){
			shards_count = Random.Range(SHARD_MIN_NUMBER_COLLECTED, SHARD_MAX_NUMBER_COLLECTED+1);
		}else if(death_type == DESTROY_DEATH_TYPE__KILLED){
			shards_count = Random.Range(SHARD_MIN_NUMBER_KILLED, SHARD_MAX_NUMBER_KILLED+1);
		}else if(death_type == DESTROY_DEATH_TYPE__ANGRYBIRD){
			shards_count = Random.Range(ANGRYBIRD_MIN_NUMBER_KILLED, ANGRYBIRD_MAX_NUMBER_KILLED+1);
		}
		for(int i = 0; i < shards_count; ++i){
			GameObject shard = Instantiate(Resources.Load(SHARD_NAME_PREFIX + SHARD_NAME_RANDOM + Random.Range(1, RANDOM_SHARD_NUMBER+1))) as GameObject;
			
			float speed = Random.Range(SHARD_MIN_SPEED,SHARD_MAX_SPEED);
			float degree = Random.Range(0,2*Mathf.PI);
			Vector2 move_speed = new Vector2(speed*Mathf.Cos(degree), speed*Mathf.Sin(degree));
			shard.GetComponent<Effect>().Move_speed = move_speed;
			
			shard.transform.position = transform.position + new Vector3(move_speed.x, move_speed.y, 0)*SHARD_START_RADIUS;
		}
		
		Sound_Effect.Create_Sound3D(gameObject.transform.position, Sound_Effect.TYPE__DESTROY_CRYSTAL,   	1.0f, 1.0f);
		
		// Releases the grab if this piece is the one being held, before it is deactivated.
		if(CGlobal.Detail_catched && CGlobal.Selected_detail == gameObject){
			Game_Controls.Catched_Stop();
		}
		gameObject.SetActive(false);
	}
}
