/*
 * Carries out what a triggered object does once its activators fire: moving or rotating a door,
 * hiding or fading it, rewriting a hint, releasing a wall or switching a saw. Start sizes
 * Activators_now to one slot per ';'-separated token of Name and registers the object in
 * CGlobal.Triggered_objects, where Activate_Trigger finds it and refreshes its slots to
 * ACTIVATED_MAX. Update counts every slot and Activated down by CGlobal.Time_Const, so
 * All_Activators_Alive reports the object active only while every slot keeps being refreshed.
 * FixedUpdate drives moving and rotating bodies while they are active and freezes them otherwise.
 * Update pins movers to their axis and ratchets them so they keep their progress.
 */
using UnityEngine;

public class On_Trigger : MonoBehaviour
{
    /// <summary>
    /// Grid step of the ratchet in Update; a mover holds its progress in steps of this size.
    /// </summary>
    public const float LOCK_POSITION_STEP = 0.015f;
    /// <summary>
    /// Start multiplies the mass of move-type bodies by this factor.
    /// </summary>
    public const float MASS_OF_DOOR_KOEF = 10;
    /// <summary>
    /// Rotating bodies get mass 4000 / Variable[0], e.g. angular speed 200 gives mass 20.
    /// </summary>
    public const float MASS_OF_DOOR_ROTATE = 4000;
    /// <summary>
    /// Update snaps a rotating door back to its start if it drifts further than this.
    /// </summary>
    public const float DOOR_ROTATE_MAX_DISTANCE = 0.01f;
    /// <summary>
    /// Activators write this value to a slot and to Activated; unless refreshed, a slot reaches
    /// zero after this much CGlobal.Time_Const has been taken off it.
    /// </summary>
    public const float ACTIVATED_MAX = 0.2f;
    /// <summary>
    /// Large value written into Activated and into the slots to keep an activation latched.
    /// </summary>
    public const float ACTIVATED_INFINITY_TIME = 9999999f;
    /// <summary>
    /// Speed at which a move_boxer slides back toward its start while inactive.
    /// </summary>
    public const float BONUS_BOXER_BACK_SPEED = 2;

    /// <summary>
    /// Tokens separated by ';' that are matched against activators' Target lists; slot i of
    /// Activators_now belongs to token i.
    /// </summary>
    public string Name = Activate_Trigger.TARGET_DEFAULT;
    public string Type = Activate_Trigger.TYPE__MOVE;
    /// <summary>
    /// Meaning depends on Type. For movers, index 0 is the velocity along x, or index 1 is the
    /// velocity along y when index 0 is 0. For rotation, index 0 is the angular speed. For fade
    /// types, index 0 is the remaining fade time and index 1 the total.
    /// </summary>
    public float[] Variable = new float[2];
    /// <summary>
    /// Set by the last activator that matched; scales velocity, angular speed and sound volume.
    /// </summary>
    public float Power_of_activation = 1.0f;

    //Calculations
    public float[] Activators_now = new float[1];
    /// <summary>
    /// Countdown set by activators; hint, release and gear types react to it, and Update decrements
    /// it.
    /// </summary>
    public float Activated;

    Vector3 Start_position = new Vector3();
    /// <summary>
    /// Ratchet bounds for movers: index 0 is the furthest step reached, which the body may not fall
    /// back behind, and index 1 is the bound it may not pass while inactive.
    /// </summary>
    float[] Lock_position = new float[2];

    /// <summary>
    /// Set when a door hits a layer-16 object or a wall is released; it ends driving in FixedUpdate
    /// and the activation sound.
    /// </summary>
    bool Used = false;
    /// <summary>
    /// Remember whether the gear was last started or stopped, so each call is made only once until
    /// the other call is made.
    /// </summary>
    bool Used_on = false;
    bool Used_off = false;

    bool Sound_exists = false;

    void Start()
    {
        // Sized once here from Name; later changes to Name do not resize it.
        Activators_now = new float[Name.Split(new char[] { ';' }).Length];
        for (int i = 0; i < Activators_now.Length; i++)
        {
            Activators_now[i] = 0;
        }

        if (transform.FindChild("Sound") != null)
        {
            Sound_exists = true;
        }
        // Registration makes the object reachable by activators, so it can be activated only after
        // its Start has run.
        CGlobal.Triggered_objects.Add(this.gameObject);

        Lock_position = new float[2];
        Start_position = transform.position;

        if (Type == Activate_Trigger.TYPE__MOVE || Type == Activate_Trigger.TYPE__MOVE_BOXER)
        {
            this.gameObject.rigidbody2D.mass *= MASS_OF_DOOR_KOEF;

            // Both ratchet bounds start at the position on the moving axis.
            if (Variable[0] != 0)
            {
                Lock_position[0] = transform.position.x;
                Lock_position[1] = transform.position.x;
            }
            else
            {
                Lock_position[0] = transform.position.y;
                Lock_position[1] = transform.position.y;
            }
        }
        if (Type == Activate_Trigger.TYPE__ROTATE)
        {
            this.gameObject.rigidbody2D.mass = MASS_OF_DOOR_ROTATE / Variable[0];
        }
        // Hidden and fading objects swap their editor sprite for their model at start.
        if (Type == Activate_Trigger.TYPE__FADE_OUT || Type == Activate_Trigger.TYPE__HIDE)
		{
			if (transform.FindChild("Editor_Sprite") != null)
			{
				transform.FindChild("Editor_Sprite").gameObject.SetActive(false);
			}
			if (transform.FindChild("Model") != null)
			{
				transform.FindChild("Model").gameObject.SetActive(true);
			}
            if (CGlobal.DEBUG_HIDE_SECRET_WALLS)
            {
                this.gameObject.SetActive(false);
            }
		}
        // The fade starts from a fully opaque model.
        if (Type == Activate_Trigger.TYPE__FADE_OUT && transform.FindChild("Model") != null && transform.FindChild("Model").renderer.material != null)
        {
            transform.FindChild("Model").renderer.material.color = new Color(transform.FindChild("Model").renderer.material.color.r, transform.FindChild("Model").renderer.material.color.g, transform.FindChild("Model").renderer.material.color.b, 1);
        }
    }
    void FixedUpdate()
    {
        if (Type == Activate_Trigger.TYPE__MOVE || Type == Activate_Trigger.TYPE__MOVE_BOXER)
        {
            if (Used == false)
            {
                // While inactive, the body is frozen as kinematic so nothing pushes it.
                if (All_Activators_Alive() == false)
                {
					if (transform.rigidbody2D.isKinematic == false)
					{
						transform.rigidbody2D.isKinematic = true;
					}
					if (Type == Activate_Trigger.TYPE__MOVE_BOXER)
					{
						// A boxer slides back toward Start_position while inactive and drags both
						// ratchet bounds along, so the lock in Update does not hold it at its
						// furthest point.
						if (Variable[0] != 0)
						{
                            if ((Variable[0] > 0 && transform.position.x > Start_position.x) || (Variable[0] < 0 && transform.position.x < Start_position.x))
							{
								transform.position -= new Vector3(Mathf.Sign(Variable[0]) * BONUS_BOXER_BACK_SPEED * CGlobal.Time_Const(), 0, 0);
								Lock_position[0] = transform.position.x;
                                Lock_position[1] = transform.position.x;
							}
						}
						else
						{
                            if ((Variable[1] > 0 && transform.position.y > Start_position.y) || (Variable[1] < 0 && transform.position.y < Start_position.y))
							{
								transform.position -= new Vector3(0, Mathf.Sign(Variable[1]) * BONUS_BOXER_BACK_SPEED * CGlobal.Time_Const(), 0);
								Lock_position[0] = transform.position.y;
                                Lock_position[1] = transform.position.y;
							}
						}
					}
                }
                else
                {
                    if (transform.rigidbody2D.isKinematic == true)
                    {
                        transform.rigidbody2D.isKinematic = false;
                    }
                    // While active, the body is released and given a fixed velocity along its
                    // axis, scaled by power: Variable {3, 0} at power 0.5 moves right at 1.5.
                    if (Variable[0] != 0)
                    {
                        transform.rigidbody2D.velocity = new Vector3(Variable[0] * Power_of_activation, 0, 0);
                    }
                    else
                    {
                        transform.rigidbody2D.velocity = new Vector3(0, Variable[1] * Power_of_activation, 0);
                    }
                }
            }
        }
        else if (Type == Activate_Trigger.TYPE__ROTATE)
        {
            if (Used == false)
            {
                if (All_Activators_Alive() == false)
                {
                    if (transform.rigidbody2D.isKinematic == false)
                    {
                        transform.rigidbody2D.isKinematic = true;
                    }
                }
                else
                {
                    if (transform.rigidbody2D.isKinematic == true)
                    {
                        transform.rigidbody2D.isKinematic = false;
                    }
                    // A rotating door spins at Variable[0] scaled by power while active.
                    transform.rigidbody2D.angularVelocity = Variable[0] * Power_of_activation;
                }
            }
        }
    }
    void Update()
    {
        if (Type == Activate_Trigger.TYPE__FADE_OUT || Type == Activate_Trigger.TYPE__HIDE_HINT)
        {
            // Fade and hint-hide types latch on their first activation, so the fade carries on
            // after the activators stop.
            if (Activated > 0)
            {
                Activated = ACTIVATED_INFINITY_TIME;
                for (int i = 0; i < Activators_now.Length; i++)
                {
                    Activators_now[i] = ACTIVATED_INFINITY_TIME;
                }
            }
        }
        if (Type == Activate_Trigger.TYPE__MOVE || Type == Activate_Trigger.TYPE__MOVE_BOXER)
        {
            // Pins the other axis to its start value, so a mover travels along one line only.
            if (Variable[0] != 0)
            {
                if (transform.position.y != Start_position.y)
                {
                    transform.position = new Vector3(transform.position.x, Start_position.y, transform.position.z);
                }
            }
            else
            {
                if (transform.position.x != Start_position.x)
                {
                    transform.position = new Vector3(Start_position.x, transform.position.y, transform.position.z);
                }
            }
            // Moving toward +x, bound 0 advances in whole steps behind the body and the body may
            // not go back past it. Starting at 0 and reaching 0.05, bound 0 stops at 0.045.
            if (Variable[0] > 0)
            {
                while (Lock_position[0] + LOCK_POSITION_STEP <= transform.position.x)
                {
                    Lock_position[0] += LOCK_POSITION_STEP;
                }
                if (transform.position.x < Lock_position[0])
                {
                    transform.position = new Vector3(Lock_position[0], transform.position.y, transform.position.z);
                }

                // While inactive, bound 1 closes down to the body and caps forward motion; in the
                // example it stays at 0.06, so the body is held between 0.045 and 0.06.
                if (All_Activators_Alive() == false)
                {
                    while (Lock_position[1] - LOCK_POSITION_STEP >= transform.position.x)
                    {
                        Lock_position[1] -= LOCK_POSITION_STEP;
                    }
                    if (transform.position.x > Lock_position[1])
                    {
                        transform.position = new Vector3(Lock_position[1], transform.position.y, transform.position.z);
                    }
                }
                else
                {
                    // While active, bound 1 is kept one step ahead of bound 0, so it is in place
                    // when activation stops.
                    Lock_position[1] = Lock_position[0] + LOCK_POSITION_STEP;
                }
            }
            else if (Variable[0] < 0)
            {
                // Mirror of the +x ratchet for motion toward -x; the two branches below repeat the
                // pair on y.
                while (Lock_position[0] - LOCK_POSITION_STEP >= transform.position.x)
                {
                    Lock_position[0] -= LOCK_POSITION_STEP;
                }
                if (transform.position.x > Lock_position[0])
                {
                    transform.position = new Vector3(Lock_position[0], transform.position.y, transform.position.z);
                }

                if (All_Activators_Alive() == false)
                {
                    while (Lock_position[1] + LOCK_POSITION_STEP <= transform.position.x)
                    {
                        Lock_position[1] += LOCK_POSITION_STEP;
                    }
                    if (transform.position.x < Lock_position[1])
                    {
                        transform.position = new Vector3(Lock_position[1], transform.position.y, transform.position.z);
                    }
                }
                else
                {
                    Lock_position[1] = Lock_position[0] - LOCK_POSITION_STEP;
                }
            }
            else if (Variable[1] > 0)
            {
                while (Lock_position[0] + LOCK_POSITION_STEP <= transform.position.y)
                {
                    Lock_position[0] += LOCK_POSITION_STEP;
                }
                if (transform.position.y < Lock_position[0])
                {
                    transform.position = new Vector3(transform.position.x, Lock_position[0], transform.position.z);
                }

                if (All_Activators_Alive() == false)
                {
                    while (Lock_position[1] - LOCK_POSITION_STEP >= transform.position.y)
                    {
                        Lock_position[1] -= LOCK_POSITION_STEP;
                    }
                    if (transform.position.y > Lock_position[1])
                    {
                        transform.position = new Vector3(transform.position.x, Lock_position[1], transform.position.z);
                    }
                }
                else
                {
                    Lock_position[1] = Lock_position[0] + LOCK_POSITION_STEP;
                }
            }
            else if (Variable[1] < 0)
            {
                while (Lock_position[0] - LOCK_POSITION_STEP >= transform.position.y)
                {
                    Lock_position[0] -= LOCK_POSITION_STEP;
                }
                if (transform.position.y > Lock_position[0])
                {
                    transform.position = new Vector3(transform.position.x, Lock_position[0], transform.position.z);
                }

                if (All_Activators_Alive() == false)
                {
                    while (Lock_position[1] + LOCK_POSITION_STEP <= transform.position.y)
                    {
                        Lock_position[1] += LOCK_POSITION_STEP;
                    }
                    if (transform.position.y < Lock_position[1])
                    {
                        transform.position = new Vector3(transform.position.x, Lock_position[1], transform.position.z);
                    }
                }
                else
                {
                    Lock_position[1] = Lock_position[0] - LOCK_POSITION_STEP;
                }
            }
        }
        else if (Type == Activate_Trigger.TYPE__ROTATE)
        {
            // A rotating door may turn but not move; any drift beyond DOOR_ROTATE_MAX_DISTANCE is
            // reset.
            if (Vector3.Distance(transform.position, Start_position) > DOOR_ROTATE_MAX_DISTANCE)
            {
                transform.position = Start_position;
            }
        }
        else if (Type == Activate_Trigger.TYPE__HIDE)
        {
            // Deactivates the object once every slot is alive.
            if (All_Activators_Alive())
            {
                this.gameObject.SetActive(false);
            }
        }
        else if (Type == Activate_Trigger.TYPE__DESTROY)
        {
            if (All_Activators_Alive())
            {
                this.gameObject.SetActive(false);
            }
        }
        else if (Type == Activate_Trigger.TYPE__FADE_OUT || Type == Activate_Trigger.TYPE__HIDE_HINT)
        {
            if (All_Activators_Alive())
            {
                // Variable[0] counts down the remaining fade time and Variable[1] holds the total,
                // so alpha is remaining over total: {2, 2} after 1 time unit gives 0.5, or 0.25 on
                // a TextMesh.
                Variable[0] -= CGlobal.Time_Const();
                if (Variable[0] <= 0)
                {
                    this.gameObject.SetActive(false);
                }
                else if (GetComponent<TextMesh>() != null)
                {
                    GetComponent<TextMesh>().color = new Color(GetComponent<TextMesh>().color.r, GetComponent<TextMesh>().color.g, GetComponent<TextMesh>().color.b, Variable[0] / Variable[1] * 0.5f);
                }
                else if (renderer != null && renderer.material != null)
                {
                    renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, Variable[0] / Variable[1]);
                }
                else if (transform.FindChild("Model") != null && transform.FindChild("Model").renderer.material != null)
                {
                    // Moves the object and its model from layer 14 to 15 once fading begins.
                    if (gameObject.layer == 14)
                    {
                        gameObject.layer = 15;
                        transform.FindChild("Model").gameObject.layer = 15;
                    }
                    transform.FindChild("Model").renderer.material.color = new Color(1, 1, 1, Variable[0] / Variable[1]);
                }
            }
		}
        else if (Type == Activate_Trigger.TYPE__CHANGE_HINT__SWIPE_LOCK)
        {
            // Runs once per activation because Activated is cleared. The hint is relocalized, Name
            // becomes "swipe_lock" so triggers targeting that name drive it next, and Type moves
            // on to the portal hint.
            if (Activated > 0)
            {
                Activated = 0;
                transform.GetComponent<Localization>().Localize_Text("#hint_swipe_lock");
                transform.GetComponent<On_Trigger>().Name = "swipe_lock";
                transform.GetComponent<On_Trigger>().Type = Activate_Trigger.TYPE__CHANGE_HINT__ENTER_PORTAL;
            }
        }
        else if (Type == Activate_Trigger.TYPE__CHANGE_HINT__ENTER_PORTAL)
        {
            if (Activated > 0)
            {
                Activated = 0;
                // An empty Name is skipped by Activate_Trigger, so this hint takes no further
                // activations.
                transform.GetComponent<On_Trigger>().Name = string.Empty;
                transform.GetComponent<Localization>().Localize_Text("#hint_enter_portal");
            }
        }
        else if (Type == Activate_Trigger.TYPE__CHANGE_HINT__LEVEL_RESTART)
        {
            if (Activated > 0)
            {
                Activated = 0;
                transform.GetComponent<On_Trigger>().Name = string.Empty;
                transform.GetComponent<Localization>().Localize_Text("#hint_restart_level");
            }
        }
        else if (Type == Activate_Trigger.TYPE__DOOR_RELEASE)
        {
            // Fires when an activator has just written ACTIVATED_MAX. The wall becomes dynamic
            // once, with its mass scaled by its area, and Activated is latched.
            if (Activated >= ACTIVATED_MAX)
            {
                if (Used == false)
                {
                    Used = true;
                    transform.rigidbody2D.isKinematic = false;
                    transform.rigidbody2D.mass *= transform.localScale.x * transform.localScale.y;
                }

                Activated = ACTIVATED_INFINITY_TIME;
            }
        }
        else if (Type == Activate_Trigger.TYPE__GEAR_ON_OFF)
        {
            // Toggles the saw while activated with every slot alive: a running saw is stopped and
            // a stopped one started, each call made only if the other call was the last one made.
            if (Activated >= ACTIVATED_MAX && All_Activators_Alive())
            {
                if (transform.GetComponent<Saw>().Stopped == false)
                {
                    if (Used_off == false)
                    {
                        Used_off = true;
                        Used_on = false;

                        transform.GetComponent<Saw>().Stop_Spinning();
                    }
                }
                else
                {
                    if (Used_on == false)
                    {
                        Used_on = true;
                        Used_off = false;

                        transform.GetComponent<Saw>().Start_Spinning();
                    }
                }
            }
        }

        // When Activated runs below zero, it is reset to zero and every slot is cleared at once.
        if (Activated > 0)
        {
            Activated -= CGlobal.Time_Const();
            if (Activated < 0)
            {
                Activated = 0;
                for (int i = 0; i < Activators_now.Length; i++)
                {
                    Activators_now[i] = 0;
                }
            }
        }
        // Each slot loses CGlobal.Time_Const per frame and stops at 0, so an activator must
        // refresh it within ACTIVATED_MAX of time to keep the object active.
        for (int i = 0; i < Activators_now.Length; i++)
        {
            Activators_now[i] -= CGlobal.Time_Const();
            if (Activators_now[i] < 0)
            {
                Activators_now[i] = 0;
            }
        }

        if (Sound_exists)
        {
            // Until the mechanism is used, the sound follows the activation, with volume equal to
            // the power.
            if (Used == false)
            {
                if (All_Activators_Alive())
                {
                    if (transform.FindChild("Sound").GetComponent<AudioSource>().enabled == false)
                    {
                        transform.FindChild("Sound").GetComponent<AudioSource>().enabled = true;
                    }
                    transform.FindChild("Sound").GetComponent<AudioSource>().volume = Power_of_activation;
                }
                else
                {
                    if (transform.FindChild("Sound").GetComponent<AudioSource>().enabled == true)
                    {
                        transform.FindChild("Sound").GetComponent<AudioSource>().enabled = false;
                    }
                }
            }
        }
    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        // A mover or rotating door that hits a layer-16 object stops: Used ends driving in
        // FixedUpdate, the body is frozen and its sound switches off. move_boxer is not included.
        if (Type == Activate_Trigger.TYPE__MOVE || Type == Activate_Trigger.TYPE__ROTATE)
        {
            if (coll.gameObject.layer == 16)
            {
                Used = true;
                transform.rigidbody2D.isKinematic = true;
                if (Sound_exists)
                {
                    if (transform.FindChild("Sound").GetComponent<AudioSource>().enabled == true)
                    {
                        transform.FindChild("Sound").GetComponent<AudioSource>().enabled = false;
                    }
                }
                Sound_Effect.Create_Sound3D(transform.position, Sound_Effect.TYPE__MECH_STOP, 1, 1);
            }
        }
    }
    //--------------------------------
    bool All_Activators_Alive()
    {
        // True only when every slot is above zero; Start gives at least one slot, since Split
        // returns at least one element.
        bool result = true;
        for (int i = 0; i < Activators_now.Length; i++)
        {
            if (Activators_now[i] <= 0)
            {
                result = false;
                break;
            }
        }
        return result;
    }
}
