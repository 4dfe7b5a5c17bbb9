/*
 * Scrolls this object's texture against the main camera for a parallax effect. Start records the
 * camera position and applies the offset once, then Update reapplies it only on frames where the
 * camera moved.
 */
using UnityEngine;

public class Background_Shift : MonoBehaviour 
{
    public float Shift_koef = 0.5f;
    private Vector3 last_camera_pos;

    void Start()
    {
        last_camera_pos = Camera.main.transform.position;
        On_Update(false);
    }

    void Update() 
    {
        On_Update(true);
    }

    void On_Update(bool only_on_camera_move)
    {
        if (only_on_camera_move == false)
        {
            Change_shift();
        }
        else
        {
            if (last_camera_pos != Camera.main.transform.position)
                Change_shift();
        }

        last_camera_pos = Camera.main.transform.position;
    }

    void Change_shift() 
    {
        // Offset falls as the camera advances; with Shift_koef 0.5, moving the camera 2 units
        // right lowers the x offset by 1.
        transform.renderer.material.mainTextureOffset = new Vector2(0.5f - transform.position.x - Camera.main.transform.position.x * Shift_koef, 0.5f - transform.position.y - Camera.main.transform.position.y * Shift_koef);
    }
}
