using UnityEngine;
//
//   Скрипт вешается на модельку объекта "Saw", на его модели урона, на объект без текстуры, но с коллайдерами. 
//
public class Saw_Damage : MonoBehaviour {
	//
	//   Константы
	//
	private const float FORCE_KOEF = 3f; 					    // На сколько умножится сила, действующая на деталь
	/// <summary>
	/// Bodies lighter than this get no push, no sound and are not destroyed.
	/// </summary>
	private const float MIN_MASS = 0.25f; 						// Минимальная масса детали, при которой возможно взаимодействие
	/// <summary>
	/// Volume is this value divided by the detail's mass; e.g. mass 0.5 gives 0.05, and MIN_MASS
	/// limits it to at most 0.1.
	/// </summary>
	private const float COLLISION_SOUND_VOLUME_KOEF = 0.025f; 	// Коэффициент громкости звука столкновения
	//
	//   Отвечает за столкновение деталей
	//
	void OnCollisionEnter2D(Collision2D col){
		//
		//   Ограничивает для деталей с малой массой
		//
		if (col.rigidbody.mass >= MIN_MASS) {
			//
			//   Для расчета угла рассчитываем с какой стороны находится деталь (слева, справа, сверху, снизу) и на него уже добавляем поворот
			//
			float ang;
			// The push points from the saw's centre to the detail's centre, turned 45° by the
			// saw's spin sign, with force 300 × 3 = 900; e.g. a detail directly to the right of a
			// saw with negative Speed is pushed right and down.
			Vector3 con_pos = col.collider.transform.root.position;
			//
			ang = Mathf.Atan2(con_pos.y - transform.root.position.y, col.collider.transform.root.position.x - transform.root.position.x);
			//
			ang += Mathf.Sign (transform.root.gameObject.GetComponent<Saw> ().Speed) * Mathf.PI / 4;
			//
			//   Создаем силу
			//			
			col.rigidbody.AddForceAtPosition (new Vector2(Mathf.Cos(ang),Mathf.Sin(ang)) * Saw.NORMAL_SPEED * FORCE_KOEF, col.contacts[0].point);
			//
			//   Звук
			//
			if (transform.root.GetComponent<Saw> ().Mute_time == 0) {
				//
				//   Создаем звук в месте "контакта" пилы и детали, используем звук материала детали, громкость обратно порпорциональна массе детали, тон зависит от массы детали
				//
				Sound_Effect.Create_Sound3D(col.contacts[0].point,Detail_Collision.Get_Material_HitSound(col.collider.transform.collider2D.sharedMaterial),COLLISION_SOUND_VOLUME_KOEF / col.collider.transform.root.rigidbody2D.mass, Sound.Mass_to_Pitch(col.collider.transform.root.rigidbody2D.mass));
				//
				//   Устанавливаем мут для пилы
				//
				transform.root.GetComponent<Saw> ().Mute_time = Saw.MAX_MUTE_TIME;
			}
			//
			//   Столкновение кристалла с пилой: уничтожаем деталь, в первом мире это стоит жизни или перезапускает уровень
			//
			if (col.collider.transform.root.gameObject.layer == 8) { // ЕСЛИ это кристалл
				// Only Crystal and Angrybird materials on layer 8 are destroyed; other details are
				// only pushed.
				if (col.collider.sharedMaterial.name == "Crystal" || col.collider.sharedMaterial.name == "Angrybird") {
					if (col.collider.sharedMaterial.name == "Crystal") {
						col.collider.transform.root.gameObject.GetComponent<Detail_Update> ().Destroy_Detail (Detail_Update.DESTROY_DEATH_TYPE__KILLED);
					} else if (col.collider.sharedMaterial.name == "Angrybird") {
						col.collider.transform.root.gameObject.GetComponent<Detail_Update> ().Destroy_Detail (Detail_Update.DESTROY_DEATH_TYPE__ANGRYBIRD);
					}
					//
					//   Game over
					//
					if (Save.Current_world == 0) {
						// Only world 0 has a penalty here: level 0 loses a life and level 1
						// restarts through a fade. Other levels only destroy the detail.
						if(CGlobal.Current_level == 0){
							Gameplay_Bonus_Level_1.Decrase_Live();
						}
						else if (CGlobal.Current_level == 1) {
							CGlobal.Start_Fading_Level();
						}
					}
				}
			}
		}
	}
}
