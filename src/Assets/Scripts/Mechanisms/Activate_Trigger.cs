/*
 * Turns a level event into an activation signal for On_Trigger objects. Each frame, Update checks
 * the event chosen by Activation and works out a power, usually between 0 and 1. It passes that
 * power to Trigger_Activation, which scans CGlobal.Triggered_objects and refreshes the matching
 * slots of each On_Trigger's Activators_now, its Activated timer and its power. On_Trigger counts
 * those values down every frame, so an activation holds only while Update keeps refreshing it.
 * Trigger_Activation_Public does the same work for code that has a target name but no
 * Activate_Trigger.
 */
using UnityEngine;
using System.Linq;

public class Activate_Trigger : MonoBehaviour {

    /// <summary>
    /// Default name shared by a trigger's Target list and an On_Trigger's Name, so the two match
    /// when neither is set.
    /// </summary>
    public const string TARGET_DEFAULT       = "default_target";
    /// <summary>
    /// Values for Activation; Update compares against them to pick the event it watches.
    /// </summary>
    public const string ACTIVATION__ENERGY_FULL = "energy_full";
    public const string ACTIVATION__ENERGY_CHARGING = "energy_charging";
    public const string ACTIVATION__PRESSURE_PLATE = "pressure_plate";
    public const string ACTIVATION__TIME = "time";
    public const string ACTIVATION__WALL_SMASH = "wall_smash";
	public const string ACTIVATION__CHAIN_HANDLE = "chain_handle";
	public const string ACTIVATION__SOCKET      = "socket";
	public const string ACTIVATION__RED_BUTTON  = "red_button";
    
	/// <summary>
	/// Values for On_Trigger.Type, which On_Trigger compares against to pick what a triggered
	/// object does.
	/// </summary>
	public const string TYPE__ROTATE            = "rotate";
    public const string TYPE__MOVE              = "move";
	public const string TYPE__MOVE_BOXER		= "move_boxer";
    public const string TYPE__HIDE              = "hide";
    public const string TYPE__HIDE_HINT         = "hide_hint";
    public const string TYPE__DESTROY           = "destroy";
    public const string TYPE__FADE_OUT          = "fade_out";
    public const string TYPE__DOOR_RELEASE      = "wall_crash";

    public const string TYPE__CHANGE_HINT__SWIPE_LOCK       = "change_hint__swipe_lock";
    public const string TYPE__CHANGE_HINT__ENTER_PORTAL     = "change_hint__enter_portal";
    public const string TYPE__CHANGE_HINT__LEVEL_RESTART    = "change_hint__restart_level";

    public const string TYPE__GEAR_ON_OFF        = "gear_on_off";
    /// <summary>
    /// Speed at which a pressure plate is pushed back toward its start position every frame.
    /// </summary>
    public const float PRESSURE_PLATE_ACC       = 0.8f;
    /// <summary>
    /// Start scales a plate's mass by its area and by this factor, e.g. mass 1 with scale 2 by 0.5
    /// becomes 1 * 2 * 0.5 * 2 = 2.
    /// </summary>
    public const float PRESSURE_PLATE_MASS      = 2.0f;
    /// <summary>
    /// A plate fires once it has moved more than (1 - 0.9) of its size along its axis; for a plate
    /// of width 2 that is 0.2.
    /// </summary>
    public const float PRESSURE_PLATE_PRESSED_RANGE = 0.9f;

	public string Activation = ACTIVATION__ENERGY_CHARGING;
    /// <summary>
    /// Names this trigger feeds; an On_Trigger slot matches when its ';'-separated token equals any
    /// entry here.
    /// </summary>
    public string[] Target = new string[] { TARGET_DEFAULT };
    /// <summary>
    /// If index 0 is nonzero, the plate moves along x and the sign of index 0 gives the pressed
    /// direction; otherwise index 1 gives the direction along y.
    /// </summary>
    public float[] Pressure_plate_direction = new float[2]; //-1 or 1
    /// <summary>
    /// Rest position recorded in Start; pressure plates are clamped to it and their travel is
    /// measured from it.
    /// </summary>
    Vector3 Start_position = new Vector3();
	                            
    void Start() {
        Start_position = transform.position;

        if (Activation == ACTIVATION__PRESSURE_PLATE)
        {
            this.gameObject.rigidbody2D.mass = this.gameObject.rigidbody2D.mass * transform.localScale.x * transform.localScale.y * PRESSURE_PLATE_MASS;
        }
    }
	
	void Update () {
        if (Activation == ACTIVATION__ENERGY_FULL)
        {
            // Fires at full power only while the charge has reached its maximum.
            if (transform.GetComponent<Detail_Update>().Lighted >= Detail_Update.MAX_LIGHTED)
            {
                Trigger_Activation(1);
            }
        } 
        else if (Activation == ACTIVATION__ENERGY_CHARGING)
        {
            if (transform.GetComponent<Detail_Update>().Lighted > 0)
            {
                // Power is the charge fraction, e.g. Lighted at half of MAX_LIGHTED gives 0.5.
                Trigger_Activation(transform.GetComponent<Detail_Update>().Lighted / Detail_Update.MAX_LIGHTED);
            }
        }
        else if (Activation == ACTIVATION__PRESSURE_PLATE)
        {
            if (Pressure_plate_direction[0] != 0)
            {
                // Pushes the plate back against its pressed direction, so it returns when nothing
                // holds it down.
                transform.rigidbody2D.velocity = new Vector2(-PRESSURE_PLATE_ACC * Mathf.Sign(Pressure_plate_direction[0]), 0);

                // Keeps a horizontal plate on its start row.
                if (transform.position.y != Start_position.y)
                {
                    transform.position = new Vector3(transform.position.x, Start_position.y, transform.position.z);
                }
                if (Pressure_plate_direction[0] > 0)
                {
                    // Stops the plate from moving past its rest point the wrong way.
                    if (transform.position.x < Start_position.x)
                    {
                        transform.position = new Vector3(Start_position.x, transform.position.y, transform.position.z);
                    }
                    if (transform.position.x > Start_position.x + transform.localScale.x * (1 - PRESSURE_PLATE_PRESSED_RANGE))
                    {
                        // Power is travel over width: a plate of width 2 moved 0.3 passes the 0.2
                        // threshold and sends 0.15.
                        Trigger_Activation((transform.position.x - Start_position.x) / transform.localScale.x);
                    }
                }
                else
                {
                    if (transform.position.x > Start_position.x)
                    {
                        transform.position = new Vector3(Start_position.x, transform.position.y, transform.position.z);
                    }
                    if (transform.position.x < Start_position.x - transform.localScale.x * (1 - PRESSURE_PLATE_PRESSED_RANGE))
                    {
                        Trigger_Activation((Start_position.x - transform.position.x) / transform.localScale.x);
                    }
                }
            }
            else
            {
                // The vertical plate follows the same scheme on y, with the roles of x and y
                // swapped.
                transform.rigidbody2D.velocity = new Vector2(0, -PRESSURE_PLATE_ACC * Mathf.Sign(Pressure_plate_direction[1]));

                if (transform.position.x != Start_position.x)
                {
                    transform.position = new Vector3(Start_position.x, transform.position.y, transform.position.z);
                }
                if (Pressure_plate_direction[1] > 0)
                {
                    if (transform.position.y < Start_position.y)
                    {
                        transform.position = new Vector3(transform.position.x, Start_position.y, transform.position.z);
                    }
                    if (transform.position.y > Start_position.y + transform.localScale.y * (1 - PRESSURE_PLATE_PRESSED_RANGE))
                    {
                        Trigger_Activation((transform.position.y - Start_position.y) / transform.localScale.y);
                    }
                }
                else
                {
                    if (transform.position.y > Start_position.y)
                    {
                        transform.position = new Vector3(transform.position.x, Start_position.y, transform.position.z);
                    }
                    if (transform.position.y < Start_position.y - transform.localScale.y * (1 - PRESSURE_PLATE_PRESSED_RANGE))
                    {
                        Trigger_Activation((Start_position.y - transform.position.y) / transform.localScale.y);
                    }
                }
            }
        }
		else if (Activation == ACTIVATION__CHAIN_HANDLE)
		{
			// Distance of the handle from the chain's anchor; the handle fires only once it is
			// pulled more than ACTIVATION_TRIGGER_MIN_RADIUS_ADD past Thread_length.
			float r = Vector3.Distance(transform.position, gameObject.GetComponent<Chain>().Thread_center);
			if (r > gameObject.GetComponent<Chain>().Thread_length + Chain.ACTIVATION_TRIGGER_MIN_RADIUS_ADD)
			{
				// Strength rises linearly over the 0.6 band between the min and max extra radius:
				// length 1 and r 1.6 give (1.6 - 1.3) / 0.6 = 0.5, and it is capped at 1 from r
				// 1.9 on.
				float invoke_strength = (r - (gameObject.GetComponent<Chain>().Thread_length + Chain.ACTIVATION_TRIGGER_MIN_RADIUS_ADD)) / (Chain.ACTIVATION_TRIGGER_MAX_RADIUS_ADD - Chain.ACTIVATION_TRIGGER_MIN_RADIUS_ADD);
				if (invoke_strength > 1)
				{
					invoke_strength = 1;
				}
				Trigger_Activation(invoke_strength);
			}
		}
        else if (Activation == ACTIVATION__TIME)
        {
            // Fires at full power every frame, holding its targets active for as long as this
            // component runs.
            Trigger_Activation(1);
        }
        else if (Activation == ACTIVATION__WALL_SMASH)
        {
            if (gameObject.GetComponent<Wall_Crash>().destroyed)
            {
                Trigger_Activation(1);
            }
        }
        else if (Activation == ACTIVATION__RED_BUTTON)
        {
			// Fires while CGlobal reports that a detail is caught and that this object is the
			// selected detail.
			if (CGlobal.Detail_catched && CGlobal.Selected_detail == this.gameObject)
			{
				Trigger_Activation(1);
			}
        }
	}
    

	/// <summary>
	/// Compares the whole Name with target, so only single-token names match, and refreshes slot 0
	/// only.
	/// </summary>
	public static void Trigger_Activation_Public(string target, float power)
	{
		foreach (GameObject triggered in CGlobal.Triggered_objects)
		{
			if (triggered.GetComponent<On_Trigger>().Name != string.Empty && triggered.GetComponent<On_Trigger>().Name == target)
			{
				triggered.GetComponent<On_Trigger>().Activators_now[0] = On_Trigger.ACTIVATED_MAX;
                triggered.GetComponent<On_Trigger>().Power_of_activation = power;
                triggered.GetComponent<On_Trigger>().Activated = On_Trigger.ACTIVATED_MAX;
            }
		}
	}
    /// <summary>
    /// For each registered On_Trigger with a nonempty Name, splits the Name on ';' and sets slot i
    /// to ACTIVATED_MAX when token i is in Target. E.g. Name "a;b" with Target {"a"} refreshes only
    /// slot 0, so the object stays inactive until some trigger holding "b" also fires.
    /// Power_of_activation ends up as the power of the last trigger that matched.
    /// </summary>
    public void Trigger_Activation(float power)
    {
        foreach (GameObject triggered in CGlobal.Triggered_objects)
        {
            // An empty Name takes the object out of matching; On_Trigger's hint types clear the
            // Name to stop further activations.
            if (triggered.GetComponent<On_Trigger>().Name != string.Empty)
            {
                string[] target_splitted = triggered.GetComponent<On_Trigger>().Name.Split(new char[] { ';' });
                for (int i = 0; i < target_splitted.Length; i++)
                {
                    if (Target.Contains(target_splitted[i]))
                    {
						triggered.GetComponent<On_Trigger>().Activators_now[i] = On_Trigger.ACTIVATED_MAX;
                        triggered.GetComponent<On_Trigger>().Power_of_activation = power;
                        triggered.GetComponent<On_Trigger>().Activated = On_Trigger.ACTIVATED_MAX;
                    }
                }
            }
        }
    }
}
