/*
 * Spawns short-lived sprite effects and animates each one until it removes itself. Create_Effects
 * loads a prefab from Resources under the requested type name, places each copy at the given
 * position on a depth layer from CLayers, and gives most types a random spin and a tint. Start
 * then reads the instance's own Type field, which Create_Effects does not set, and picks a
 * lifetime, size range, spin, velocity and flags. Update counts Life down with
 * CGlobal.Time_Const(), destroys the object at zero, and otherwise moves, rotates, fades and
 * scales it.
 */
using UnityEngine;

public class Effect : MonoBehaviour {

  /// <summary>
  /// Life counts down from Max_life, and the ratio Life / Max_life drives both the fade and the
  /// scale.
  /// </summary>
  private float Max_life, Life;
  public const float TREASURE_EXPLODE_LIFE = 0.25f;
  public const float TREASURE_EXPLODE_MIN_SIZE = 0.15f;
  public const float TREASURE_EXPLODE_MAX_SIZE = 1.5f;

  public const float TREASURE_EXPLODE_ROTATE_SPEED = -500f;

  public const float PORTAL_EXPLODE_LIFE = 0.5f;
  public const float PORTAL_EXPLODE_MIN_SIZE = 2f;
  public const float PORTAL_EXPLODE_MAX_SIZE = 7f;

  public const float SPARKS_LIFE = 0.25f;
  public const float SPARKS_SPEED = 5f;
  public const float SPARKS_WIDTH = 0.1f;
  public const float SPARKS_HEIGHT = 0.4f;

  public const float BIG_SPARKS_LIFE = 0.75f;
  public const float BIG_SPARKS_SPEED = 6f;
  public const float BIG_SPARKS_WIDTH = 0.3f;
  public const float BIG_SPARKS_HEIGHT = 1.2f;

  public const float LEVITATION_ROTATE_SPEED = -300f;

  public const float SHARD_LIFE = 1f;
  public const float SHARD_MIN_SIZE = 1f;
  /// <summary>
  /// This is smaller than SHARD_MIN_SIZE, so a shard shrinks from 1 to 0.05 over its life.
  /// </summary>
  public const float SHARD_MAX_SIZE = 0.05f;

  public const string TYPE__TREASURE_EXPLODE = "treasure_explode";
  public const string TYPE__PORTAL_EXPLODE = "portal_explode";
  public const string TYPE__SPARKS = "sparks";
  public const string TYPE__PORTAL_SPARKS = "portal_sparks";
  public const string TYPE__BIG_SPARKS = "big_sparks";
  public const string TYPE__LEVITATION = "levitation";
  public const string TYPE__SHARD = "shard";

  public string Type;

  /// <summary>
  /// Changing_size holds the start (x) and end (y) scale when Change_scale is set; Permanent_size
  /// is the width and height applied every frame otherwise.
  /// </summary>
  private Vector2 Changing_size = new Vector2(1f, 1f), Permanent_size = new Vector2(1f, 1f);

  private float Rotate_speed;
  public Vector3 Move_speed = new Vector3(0f, 0f, 0f);

  private bool Immortal, Change_color, Change_scale, Use_gravity;

  void Start() {

    switch (Type) {
    
      case TYPE__TREASURE_EXPLODE:
        Max_life = TREASURE_EXPLODE_LIFE;
        Changing_size = new Vector2(TREASURE_EXPLODE_MIN_SIZE, TREASURE_EXPLODE_MAX_SIZE);
        Rotate_speed = TREASURE_EXPLODE_ROTATE_SPEED;
        Change_color = true;
        Change_scale = true;
        break;
    
      case TYPE__PORTAL_EXPLODE:
          Max_life = PORTAL_EXPLODE_LIFE;
          Changing_size = new Vector2(PORTAL_EXPLODE_MIN_SIZE, PORTAL_EXPLODE_MAX_SIZE);
          Change_color = true;
          Change_scale = true;
        break;

      case TYPE__SPARKS:
        Max_life = SPARKS_LIFE;
        // The angle is z + 90 degrees in radians, so the spark flies along its local up axis; for
        // z = 0 this gives (0, 1) * 5. Start runs after Create_Effects has set the random
        // rotation, so each spark gets that direction.
        Move_speed = new Vector2(Mathf.Cos((transform.rotation.eulerAngles.z + 90f) / 180f * Mathf.PI), Mathf.Sin((transform.rotation.eulerAngles.z + 90f) / 180f * Mathf.PI)) * SPARKS_SPEED;
        Change_color = true;
        Permanent_size = new Vector2(SPARKS_WIDTH, SPARKS_HEIGHT);
        break;

      case TYPE__PORTAL_SPARKS:
          Max_life = BIG_SPARKS_LIFE;
          Move_speed = new Vector2(Mathf.Cos((transform.rotation.eulerAngles.z + 90f) / 180f * Mathf.PI), Mathf.Sin((transform.rotation.eulerAngles.z + 90f) / 180f * Mathf.PI)) * BIG_SPARKS_SPEED;
          Change_color = true;
          Permanent_size = new Vector2(BIG_SPARKS_WIDTH, BIG_SPARKS_HEIGHT);
        break;

      case TYPE__BIG_SPARKS:
          Max_life = BIG_SPARKS_LIFE;
          Move_speed = new Vector2(Mathf.Cos((transform.rotation.eulerAngles.z + 90f) / 180f * Mathf.PI), Mathf.Sin((transform.rotation.eulerAngles.z + 90f) / 180f * Mathf.PI)) * BIG_SPARKS_SPEED;
          Change_color = true;
          Permanent_size = new Vector2(BIG_SPARKS_WIDTH, BIG_SPARKS_HEIGHT);
        break;

      // Max_life stays 0 here, but Immortal skips the countdown, and with no fade or scale flags
      // nothing divides by it.
      case TYPE__LEVITATION:
          Immortal = true;
          Rotate_speed = LEVITATION_ROTATE_SPEED;
        break;

      case TYPE__SHARD:
          Max_life = SHARD_LIFE;
          Changing_size = new Vector2(SHARD_MIN_SIZE, SHARD_MAX_SIZE);
          Change_scale = true;
          Use_gravity = true;
        break;

    }

    // Any Type outside the switch leaves Max_life at 0, so the object is destroyed on its first
    // Update.
    Life = Max_life;

  }

  void Update() {

    if (!Immortal) { // Если это не левитация
      Life -= CGlobal.Time_Const();
      if (Life <= 0f) {
        Life = 0f;
        // Destroy takes effect at the end of the frame; clamping Life to 0 makes the block below
        // skip this frame.
        Destroy(gameObject);
      }
    }

    if ((Life > 0f) || (Immortal)) {

      if (Use_gravity) {
        // Only shards fall, with Physics2D gravity added to their velocity each frame.
        Move_speed += new Vector3(Physics2D.gravity.x, Physics2D.gravity.y, 0f) * CGlobal.Time_Const();
      }

      if (Move_speed.magnitude != 0f) {
        transform.position += Move_speed * CGlobal.Time_Const();
      }

      if (Rotate_speed != 0f) {
        transform.Rotate(new Vector3(0f, 0f, Rotate_speed * CGlobal.Time_Const()));
      }

      // Изменение цвета
      if (Change_color) {
        // Keeps the tint from Create_Effects and sets alpha to 1.25 times the remaining life
        // fraction, so it stays at or above 1 until Life drops to 80% of Max_life; with Max_life
        // 0.25 and Life 0.1, alpha is 0.5.
        gameObject.renderer.material.color = new Color(gameObject.renderer.material.color.r, gameObject.renderer.material.color.g, gameObject.renderer.material.color.b, Life / Max_life * 1.25f);
      }

      // Изменение размера
      if (Change_scale) {
        // Scales linearly from Changing_size.x to Changing_size.y by elapsed fraction; a treasure
        // explosion halfway through (Life 0.125 of 0.25) gets 0.15 + 1.35 * 0.5 = 0.825.
        gameObject.transform.localScale = new Vector3(Changing_size.x + (Changing_size.y - Changing_size.x) * (Max_life - Life) / Max_life, Changing_size.x + (Changing_size.y - Changing_size.x) * (Max_life - Life) / Max_life, 1f);
      } else {
        // Types without their own Permanent_size, such as levitation, are held at scale (1, 1).
        transform.localScale = new Vector3(Permanent_size.x, Permanent_size.y, 1f);
      }

    }

  }

  /// <summary>
  /// The type string is also the prefab name under Objects/Effects, and num copies are made, none
  /// if num is 0 or less.
  /// </summary>
  public static void Create_Effects(Vector3 position, string type, Vector3 color, int num) {
    for (int e = 0; e < num; e++) {

      GameObject effect = Instantiate(Resources.Load("Objects/Effects/" + type)) as GameObject;
  
      switch (type) {

        case TYPE__TREASURE_EXPLODE:
          effect.transform.position = new Vector3(position.x, position.y, CLayers.LAYER_EFFECTS);
          // The integer overload of Random.Range gives whole degrees from 0 to 359.
          effect.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, Random.Range(0, 360)));
          effect.transform.renderer.material.color = new Color(color.x, color.y, color.z, 1f);
          break;

        case TYPE__PORTAL_EXPLODE:
            // Portal effects sit on a separate depth layer from the other effects.
            effect.transform.position = new Vector3(position.x, position.y, CLayers.LAYER_EFFECTS_UNDER_DECOR);
            effect.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, Random.Range(0, 360)));
            effect.transform.renderer.material.color = new Color(color.x, color.y, color.z, 1f);
          break;

        case TYPE__PORTAL_SPARKS:
            effect.transform.position = new Vector3(position.x, position.y, CLayers.LAYER_EFFECTS_UNDER_DECOR);
            effect.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, Random.Range(0, 360)));
            effect.transform.renderer.material.color = new Color(color.x, color.y, color.z, 1f);
          break;

        case TYPE__SPARKS:
          effect.transform.position = new Vector3(position.x, position.y, CLayers.LAYER_EFFECTS);
          effect.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, Random.Range(0, 360)));
          effect.transform.renderer.material.color = new Color(color.x, color.y, color.z, 1f);
          break;

        case TYPE__BIG_SPARKS:
          effect.transform.position = new Vector3(position.x, position.y, CLayers.LAYER_EFFECTS);
          effect.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, Random.Range(0, 360)));
          effect.transform.renderer.material.color = new Color(color.x, color.y, color.z, 1f);
          break;

        // Shards get no tint and keep their prefab material colour.
        case TYPE__SHARD:
          effect.transform.position = new Vector3(position.x, position.y, CLayers.LAYER_EFFECTS);
          effect.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, Random.Range(0, 360)));
          break;

        // Other types get only a position, keeping the prefab's rotation and colour.
        default:
          effect.transform.position = new Vector3(position.x, position.y, CLayers.LAYER_EFFECTS);
          break;

      }
    }
  }
}
