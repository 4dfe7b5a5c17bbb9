/*
 * A bumper that, when anything collides with it, plays a sound, awards one bonus point, pushes the
 * other body away from its centre and lights a sprite whose alpha fades as Activated drops by
 * CGlobal.Time_Const() each frame.
 */
using UnityEngine;

public class Bonus_Bumper : MonoBehaviour
{
    const float MAX_ACTIVATED = 0.35f;
    const float PINBALL_POWER = 5000.0f;
    float Activated;

    void Update()
    {
        Activated -= CGlobal.Time_Const();
        if(Activated <= 0)
        {
            Activated = 0;
            transform.FindChild("Sprite_Lighted").gameObject.SetActive(false);
        }
        else
        {
            // Alpha is the fraction of glow left, e.g. Activated 0.175 gives alpha 0.5.
            transform.FindChild("Sprite_Lighted").renderer.material.color = new Color(1, 1, 1, Activated / MAX_ACTIVATED);
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        Sound_Effect.Create_Sound3D(transform.position, Sound_Effect.TYPE__HIT_BUMPER, 1, 1);

        Treasure_Collect.Collect_Bonus_Points(1);

        // Each hit restarts the glow at full strength, even while it is still fading.
        Activated = MAX_ACTIVATED;
        transform.FindChild("Sprite_Lighted").gameObject.SetActive(true);
        transform.FindChild("Sprite_Lighted").renderer.material.color = new Color(1, 1, 1, 1);

        //Bounce off the other object with some force relative to the position
        coll.gameObject.rigidbody2D.AddForce((coll.transform.position - transform.position).normalized * PINBALL_POWER);
    }
}
