/*
 * Holds a body on a rope of length Thread_length around an anchor and keeps it inside that circle
 * in FixedUpdate. Update turns the body to face the anchor and plays a swing sound whose volume
 * follows its speed. Activate_Trigger reads Thread_center, Thread_length and the radius constants
 * to fire chain handles.
 */
using UnityEngine;

public class Chain : MonoBehaviour {

    const float STOP_KOEF = 0.001f;
    const float FORCE_KOEF = 100.0f;
    //-------------------------------
    const float SOUND_MIN_VELOCITY = 3;
    const float SOUND_MAX_VELOCITY = 20;
    //--------------------------------
    public const float ACTIVATION_TRIGGER_MIN_RADIUS_ADD = 0.3f;
    public const float ACTIVATION_TRIGGER_MAX_RADIUS_ADD = 0.9f;
    //---------------------------------
    public Vector3 Thread_center = new Vector3(0,1,0);
    public float Thread_length = 1.0f;

    void Start() {
        Thread_center += transform.position;
    }
    void FixedUpdate() {
        float distance = Vector3.Distance(transform.position, Thread_center);
        if (distance > Thread_length)
        {
            Vector3 position_buffer = transform.position;
            // Steps back toward the anchor by 0.1% of the unchanged offset each time until the
            // body is inside the rope, e.g. 1.1 away on a rope of 1 takes about 91 steps.
            while (distance > Thread_length)
            {
                position_buffer += (Thread_center - transform.position) * STOP_KOEF;
                distance = Vector3.Distance(position_buffer, Thread_center);
            }
            transform.position = position_buffer;
            // Adds velocity toward the anchor in proportion to the current speed.
            transform.rigidbody2D.velocity = transform.rigidbody2D.velocity + transform.rigidbody2D.velocity.magnitude * ((Vector2)(Thread_center - position_buffer).normalized) * Time.deltaTime * 10.0f;
        }
    }
    void Update() {
        // Turns the body so its local up axis points at the anchor.
        transform.rotation = Quaternion.Euler(0, 0, -90 + Mathf.Atan2(Thread_center.y - transform.position.y, Thread_center.x - transform.position.x) * 180 / Mathf.PI);
        
		if (transform.rigidbody2D.velocity.magnitude >= SOUND_MIN_VELOCITY)
        {
            transform.FindChild("Sound").audio.enabled = true;
            // Volume runs from 0 at speed 3 to 1 at speed 20, e.g. speed 11.5 gives 0.5.
            float volume = (transform.rigidbody2D.velocity.magnitude - SOUND_MIN_VELOCITY) / (SOUND_MAX_VELOCITY - SOUND_MIN_VELOCITY);
            if (volume > 1)
            {
                volume = 1;
            }
            transform.FindChild("Sound").audio.volume = volume;
        }
        else
        {
            transform.FindChild("Sound").audio.enabled = false;
        }
    }
}
