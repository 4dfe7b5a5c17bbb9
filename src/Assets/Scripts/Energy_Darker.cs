/*
 * Darkens an overlay whose parent carries a Detail_Update: alpha is 0.75 while the parent is unlit
 * and falls linearly as Lighted rises.
 */
using UnityEngine;

public class Energy_Darker : MonoBehaviour {

  private const float MAX_TRANSPARENSY = 0.75f;

  void Start() {
    transform.renderer.material.color = new Color(1f, 1f, 1f, MAX_TRANSPARENSY);
  }

  void Update () {

    if (!CGlobal.Game_paused) {
      
      float Lighted = transform.parent.GetComponent<Detail_Update>().Lighted;

      if (Lighted > 0f) {
        // Alpha reaches 0 when Lighted equals LIGHTED_SHIFT.
        transform.renderer.material.color = new Color(1f, 1f, 1f, MAX_TRANSPARENSY - (Lighted / Detail_Update.LIGHTED_SHIFT * MAX_TRANSPARENSY));
      } else {
        if (transform.renderer.material.color.a < MAX_TRANSPARENSY) {
          transform.renderer.material.color = new Color(1f, 1f, 1f, MAX_TRANSPARENSY);
        }
      }

    }

  }

}
