/*
 * A trigger ring that, on each entry, plays a sound, awards one bonus point and lights
 * Back_Lighted and Front_Lighted, which then fade out together as Activated counts down by
 * CGlobal.Time_Const() each frame.
 */
using UnityEngine;

public class Bonus_Ring : MonoBehaviour
{
    const float MAX_ACTIVATED = 0.35f;
    float Activated;

    void Update()
    {
        Activated -= CGlobal.Time_Const();
        if(Activated <= 0)
        {
            Activated = 0;
            // Lookups use transform.root, so the lighted parts are found under the topmost parent,
            // not under this object.
            transform.root.FindChild("Back_Lighted").gameObject.SetActive(false);
            transform.root.FindChild("Front_Lighted").gameObject.SetActive(false);
        }
        else
        {
            // Both parts share one alpha, Activated / MAX_ACTIVATED, so they stay in step.
            transform.root.FindChild("Back_Lighted").renderer.material.color = new Color(1, 1, 1, Activated / MAX_ACTIVATED);
            transform.root.FindChild("Front_Lighted").renderer.material.color = new Color(1, 1, 1, Activated / MAX_ACTIVATED);
        }
    }

    void OnTriggerEnter2D(Collider2D other) 
    {
        Sound_Effect.Create_Sound3D(transform.position, Sound_Effect.TYPE__ACTIVATE_BONUS_RING, 1, 1);

        Treasure_Collect.Collect_Bonus_Points(1);

        // Re-entering before the fade ends restarts it at full brightness.
        Activated = MAX_ACTIVATED;
        transform.root.FindChild("Back_Lighted").gameObject.SetActive(true);
        transform.root.FindChild("Back_Lighted").renderer.material.color = new Color(1, 1, 1, 1);
        transform.root.FindChild("Front_Lighted").gameObject.SetActive(true);
        transform.root.FindChild("Front_Lighted").renderer.material.color = new Color(1, 1, 1, 1);
    }
}
