using UnityEngine;
using System.Collections.Generic;
//
//   Скрипт вешается на объект "Portal"
//
public class Portal : MonoBehaviour {
	//
	//   Область, охватывающая замок, таким образом все шарики попадают внутрь замка, но не портала
	//

	public const float PORTAL_LOCK_RADIUS = 0.6f;

	//
	//   Область, охватывающая портал, с таким радусом шарики должны попадать в портал и становиться "collected"
	//

	public const float PORTAL_TELEPORT_RADIUS = 1f;

	/// <summary>
	/// Only above 28 crystals are they shrunk; e.g. 38 crystals each lose 0.06 of their scale.
	/// </summary>
	private const int 	PORTAL_MIN_NUMBER_TO_SCALE = 28; 			// Количество шариков, сверх которого шарики слегка уменьшаем, чтобы не дать им выйти за пределы основания портала
	private const float PORTAL_SCALE_KOEF = 0.006f; 				// Коэффициент уменьшения шариков за каждый шарик сверх 28-го (чтобы не вышли за грани основания портала)
	//
	//   Константы, регулирующие работу анимации замка-раструба
	//
	private const float LOCK_ROTATE_ANIMATION_SPEED = 3f;			// Скорость качения замка в радианах в секунду 
	/// <summary>
	/// The Unlocked lock swings between -10 and +10 degrees.
	/// </summary>
	private const float LOCK_ROTATE_ANIMATION_ANGLE_KOEF = 10f;		// Градус разворота качения замка
	private const float LOCK_RESIZE_ANIMATION_SPEED = 2f;			// Скорость сжимания-растягивания замка в радианах в секунду 
	private const float LOCK_RESIZE_ANIMATION_SIZE_MIN = 1.8f;		// От какого значения будет начинаться анимация сжимания-растягивания
	private const float LOCK_RESIZE_ANIMATION_SIZE_MAX = 2.3f;  	// До какого значения будет расти анимация сжимания-растягивания
	//
	//   Переменные
	//
	private List<GameObject> Crystals = new List<GameObject> ();

	/// <summary>
	/// How many crystals were already switched on, so each call lights only the new ones.
	/// </summary>
	private int  Last_treasures_num;

	/// <summary>
	/// Set once, when collected treasures reach Treasure_win_min; after that Crystal_Add_Crystal
	/// does nothing.
	/// </summary>
	private bool Portal_opened;
	//
	//   Анимация для объекта замка-раструба
	//
	private float lock_rotate_animation; 							// Угол анимации качения замка
	private float lock_resize_animation; 							// Угол анимации сжимания и растягивания
	//
	//   
	//
	void Start () {
		//
		//
		CGlobal.Portal = gameObject;
		//
		//
		for(int i = 0; i < CGlobal.Treasure_win_min;i++){
			GameObject newCrystal = Instantiate(Resources.Load("Objects/Machines/Parts/Portal_Crystal")) as GameObject;
			newCrystal.transform.parent = transform.FindChild("Crystals");
			// Crystals are spaced evenly and clockwise on a circle of radius 1.2, starting at the
			// top; with 4 crystals they sit at top, right, bottom and left.
			float ang =  Mathf.PI/2 - i * Mathf.PI * 2 / CGlobal.Treasure_win_min;
			Vector2 pos = 1.2f * new Vector2(Mathf.Cos(ang),Mathf.Sin(ang));
			newCrystal.transform.localPosition = new Vector3(pos.x,pos.y,newCrystal.transform.localPosition.z);
			if (CGlobal.Treasure_win_min > PORTAL_MIN_NUMBER_TO_SCALE) {
				// Shrinking is based on the prefab's x scale, and the same value is used for x and
				// y.
				float sc = newCrystal.transform.localScale.x - PORTAL_SCALE_KOEF * (CGlobal.Treasure_win_min - PORTAL_MIN_NUMBER_TO_SCALE);
				newCrystal.transform.localScale = new Vector3(sc,sc,1);
			}
			//
			Crystals.Add(newCrystal);
		}
	}

	//
	//
	//
	void Update() {
		//
		//   Анимация открытого портала
		//
		if (Portal_opened && GetComponent<Detail_Update>().Portal_state != Detail_Update.PORTAL_STATE_OPENED) {
			//
			//   Поворачиваем замок
			//
			lock_rotate_animation += LOCK_ROTATE_ANIMATION_SPEED * CGlobal.Time_Const();
			// Wrapping keeps the angle within [0, 2π) so the float does not grow without bound;
			// the sine, and so the swing, is unchanged.
			if (lock_rotate_animation >= 2 * Mathf.PI) { lock_rotate_animation -= 2 * Mathf.PI; }
			//
			//   Сжимаем-растягиваем замок
			//
			lock_resize_animation += LOCK_RESIZE_ANIMATION_SPEED * CGlobal.Time_Const();
			if (lock_resize_animation >= 2 * Mathf.PI) { lock_resize_animation -= 2 * Mathf.PI; }
			//
			//	 Устанавливаем значения
			//
			transform.FindChild("Unlocked").transform.rotation = Quaternion.Euler(0,0,LOCK_ROTATE_ANIMATION_ANGLE_KOEF * Mathf.Sin(lock_rotate_animation));
			// Abs(sin) keeps the scale between 1.8 and 2.3 and repeats every π radians, which is
			// about 1.57 s at 2 rad/s.
			float scl = LOCK_RESIZE_ANIMATION_SIZE_MIN + (LOCK_RESIZE_ANIMATION_SIZE_MAX - LOCK_RESIZE_ANIMATION_SIZE_MIN) * Mathf.Abs(Mathf.Sin(lock_resize_animation)) ;
			transform.FindChild("Unlocked").transform.localScale = new Vector3(scl,scl,0);
		}
	}

	//
	//
	//
	public void Crystal_Add_Crystal(){
		if (!Portal_opened) {
			int treasures_coll = CGlobal.Treasures_collected;
			// Clamped to the number of crystals so Crystals[i] stays in range when more treasures
			// are collected than needed.
			if (treasures_coll > CGlobal.Treasure_win_min) {
				treasures_coll = CGlobal.Treasure_win_min;
			}
			//
			for(int i = Last_treasures_num; i<treasures_coll; i++){
				Crystals [i].transform.FindChild("On").gameObject.SetActive (true);
				Crystals [i].transform.FindChild("Off").gameObject.SetActive (false);
			}
			// The unclamped count is stored; once it passes Treasure_win_min the loop above no
			// longer runs, and by then the portal has opened.
			Last_treasures_num = CGlobal.Treasures_collected;
			//
			if (CGlobal.Treasures_collected >= CGlobal.Treasure_win_min){
				transform.FindChild("Unlocked").gameObject.SetActive (true);
				transform.FindChild("Locked").gameObject.SetActive (false);
				//
				Effect.Create_Effects(transform.position,Effect.TYPE__PORTAL_EXPLODE,new Vector3(0,0.75f,1),1);
				Sound_Effect.Create_Sound3D(transform.position,Sound_Effect.TYPE__PORTAL_TELEPORT);
				//
				Portal_opened = true;
			}
		}
	}
	//
}
