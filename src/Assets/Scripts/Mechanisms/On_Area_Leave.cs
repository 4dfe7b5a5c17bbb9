/*
 * Once an object on layer 17 enters its trigger area, it sets its root On_Trigger's Activated to
 * ACTIVATED_MAX every frame afterwards.
 */
using UnityEngine;

public class On_Area_Leave : MonoBehaviour
{
    bool start_fade = false;

    void Update()
    {
        if (start_fade == true)
        {
            transform.root.GetComponent<On_Trigger>().Activated = On_Trigger.ACTIVATED_MAX;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 17)
        {
            start_fade = true;
        }
    }
}
