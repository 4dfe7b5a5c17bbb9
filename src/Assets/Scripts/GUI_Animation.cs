/*
 * Animates glow textures tagged "gui" with Type "unlocked_level_glow": each frame the alpha pulses
 * between 0.75 and 0.95, and the texture is resized to 1.7 times its parent's pixel rectangle,
 * centred on it.
 */
using UnityEngine;

public class GUI_Animation : MonoBehaviour {

  public const float GUI_UNLOCKED_LEVEL_GLOW_SIZE = 1.7f;
  public const float GUI_UNLOCKED_LEVEL_GLOW_ALFA_MIN = 0.75f;
  public const float GUI_UNLOCKED_LEVEL_GLOW_ALFA_MAX = 0.95f;
  public const float GUI_UNLOCKED_LEVEL_GLOW_ANIMATION_SPEED = 1.5f;
  private float Animation;

  public string Type = string.Empty, Subtype = string.Empty;
  
  void Start() {
    // Running the resize in Start too keeps the glow correctly placed before the first Update.
    GUI_Resize();
  }

  // Update is called once per frame
  void Update() {
    GUI_Resize();
  }

  private void GUI_Resize() {

    if (gameObject.tag == "gui") {
      if (Type == "unlocked_level_glow") {
        Animation += GUI_UNLOCKED_LEVEL_GLOW_ANIMATION_SPEED * CGlobal.Time_Const();
        // Wrapping the phase at 2π keeps it bounded; at speed 1.5 one pulse lasts about 4.19 time
        // units.
        if (Animation >= Mathf.PI * 2f) {
          Animation -= Mathf.PI * 2f;
        }
        // (cos + 1) / 2 runs from 0 to 1, so alpha is 0.95 at phase 0 and 0.75 at phase π.
        float Alfa = GUI_UNLOCKED_LEVEL_GLOW_ALFA_MIN + (GUI_UNLOCKED_LEVEL_GLOW_ALFA_MAX - GUI_UNLOCKED_LEVEL_GLOW_ALFA_MIN) * (Mathf.Cos(Animation) + 1f) / 2f;
        gameObject.guiTexture.color = new Color(gameObject.guiTexture.color.r, gameObject.guiTexture.color.g, gameObject.guiTexture.color.b, Alfa);
        // For a parent inset with x 100 and width 40, the glow gets width 68 and x = 100 + 20 - 34
        // = 86, and the same rule applies to height and y.
        guiTexture.pixelInset = new Rect(transform.parent.guiTexture.pixelInset.x + (transform.parent.guiTexture.pixelInset.width / 2f) - (transform.parent.guiTexture.pixelInset.width * GUI_UNLOCKED_LEVEL_GLOW_SIZE / 2f), transform.parent.guiTexture.pixelInset.y + (transform.parent.guiTexture.pixelInset.height / 2f) - (transform.parent.guiTexture.pixelInset.height * GUI_UNLOCKED_LEVEL_GLOW_SIZE / 2f), transform.parent.guiTexture.pixelInset.width * GUI_UNLOCKED_LEVEL_GLOW_SIZE, transform.parent.guiTexture.pixelInset.height * GUI_UNLOCKED_LEVEL_GLOW_SIZE);
      }
    }

  }

}
