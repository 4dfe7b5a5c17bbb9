/*
 * Spins the object about z at a speed scaled by the root's Lighted value, or by MAX_LIGHTED when
 * Regular is set.
 */
using UnityEngine;

public class Energy_Shining : MonoBehaviour {

  public float Rotation;
  public float Rotation_speed = -350f;

  public bool Regular;

  void Update () {

    if (!CGlobal.Game_paused) {

      float Lighted = transform.root.GetComponent<Detail_Update>().Lighted;
  
      if (Regular) {
        Lighted = Detail_Update.MAX_LIGHTED;
      }

      if (Lighted > 0f) {

        Rotation += (Rotation_speed * Time.deltaTime) * Lighted;
        // Each check wraps once, keeping Rotation in [0, 360) for normal frame steps.
        if (Rotation >= 360f) {
          Rotation -= 360f;
        }
        if (Rotation < 0f) {
          Rotation += 360f;
        }

        transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, Rotation));

      }

    }
    
  }
}
