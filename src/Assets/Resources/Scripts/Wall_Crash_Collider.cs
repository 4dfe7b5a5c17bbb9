using UnityEngine;
//
//   Скрипт вешается на объект "Wall_Crash" -> "Wall_Crash_Collider", коллаидер позволяющий разбить объект "Wall_Crash"
//
public class Wall_Crash_Collider : MonoBehaviour {
	//
	//   Константы
	//
	private const float INFINITY_DISTANCE = 1000000000;															// Бесконечное расстояние, заменяющее бесконечность	
	private const float IMPULSE_FOR_SOUND = 5f;																	// Удар, после которого начинается проверка будет для проигрываени звука удара
	private const float IMPULSE_FOR_SOUND_MAX_VOLUME = 100f;  													// Удар, после которого ещё возрастать скорость не может
	private const float IMPULSE_FOR_SPARKS = 60f;                  												// Удар, после которого появятся искры от удара по камню

	/// <summary>
	/// Wood breaks at detail mass ≥ 6 and impulse × mass ≥ 40; stone needs 25 and 140.
	/// </summary>
	private const float DESTROY_MASS__WOOD = 6f;																// Минимальная масса для разбивания милого дерева
	private const float DESTROY_IMPULSE__WOOD = 40f;															// Минимальный удар для разбивания милого дерева
	private const float DESTROY_MASS__STONE = 25f; 																// Минимальная масса для разбивания милого камня
	private const float DESTROY_IMPULSE__STONE = 140f;															// Минимальный удар для разбивания милого камня
	//
	//   Функция вызывается при любом столкновении (без триггера столкновения) с обоьъектом "Wall_Crash"
	//
	void OnCollisionEnter2D(Collision2D collision) {
		//
		//   Проверка виде массы детали или детали, удерживаемой контроллером (детали, которая в данный момент перетаскиваема с помощью Cut Touch Engine)
		//
		float detail_mass = collision.collider.transform.root.rigidbody2D.mass;
		//
		if(CGlobal.Detail_catched && collision.collider.transform.root.gameObject == CGlobal.Selected_detail){
			// The dragged detail's mass is divided by CGlobal.MASS_DECREASE_DETAIL, but only for
			// the mass test; the impulse and sound checks use the raw rigidbody mass.
			detail_mass /= CGlobal.MASS_DECREASE_DETAIL;
		}
		//
		//   Получив массу и скорость столкновения рассчитываем возможность разрушения
		//
		float mass_destroy = 0; // Минимальная масса разрушения препятствия
		float impulse_destroy = 0; // Минимальный импульс разрушения препятствия
		//
		//   По типу стены выбираем массу и импульс
		//
		switch (collider2D.sharedMaterial.name) {
			//
			//   Каменная стена
			//
			case "Stone":
				mass_destroy = DESTROY_MASS__STONE;
				impulse_destroy = DESTROY_IMPULSE__STONE;
				break;
			//
			//   Деревянная стена
			//
			case "Wood":
				mass_destroy = DESTROY_MASS__WOOD;
				impulse_destroy = DESTROY_IMPULSE__WOOD;
				break;
		}
		//
		//   Скорость столкновения	
		//		
		float speed = collision.relativeVelocity.magnitude;
		//
		//   Скорость в предыдущий кадр
		//		
		float pre_speed = 0;
		// Details without Detail_Collision on their Model use only the contact's relative speed.
		if (collision.collider.transform.root.FindChild ("Model").GetComponent<Detail_Collision> () != null)					// Если деталь сталкиваем еще первый раз, столкновение будет только одно 
																																// По этой причине прошлая скорость определяется только согласно условию
																																//
		{
			pre_speed = collision.collider.transform.root.FindChild ("Model").GetComponent<Detail_Collision> ().Last_Velocity().magnitude; // Подставляем предыдущую скорость 
		}
		//
		//
		//
		float impulse = 0;
		// The larger of the two speeds counts; e.g. contact speed 4 and last speed 9 give 9.
		if (speed > pre_speed) {
			impulse = speed;
		} else {
			impulse = pre_speed;
		}
		//
		//   MOVING STONE: если входящий объект triggerd и подходит по массе для разбиваня стены, то такая стена разбивается
		//
		if (collision.collider.gameObject.layer == 17 || (collision.collider.gameObject.GetComponent<Detail_Update>() != null && collision.collider.gameObject.GetComponent<Detail_Update>().Kinematic_object)) {
			// Layer 17 or a kinematic Detail_Update breaks the wall whatever its mass or speed.
			transform.root.gameObject.GetComponent<Wall_Crash> ().Destroy_Wall (collision.relativeVelocity);
		}
		//
		//   Если обе массы первышают заданные условия группы материалов
		//
		else if (detail_mass >= mass_destroy && impulse * collision.collider.transform.root.rigidbody2D.mass >= impulse_destroy) {
			// E.g. on stone, mass 30 at speed 5 gives 150 ≥ 140, so the wall breaks; mass 20 never
			// breaks it, however fast it moves.
			transform.root.gameObject.GetComponent<Wall_Crash> ().Destroy_Wall (collision.relativeVelocity);
		}
		//
		//   Создаём звук удара
		//
		if (impulse * collision.collider.transform.root.rigidbody2D.mass >= IMPULSE_FOR_SOUND) {
			// Volume rises linearly from 0 at impulse × mass 5 to 1 at 100 and is capped at 1;
			// e.g. 52.5 gives 0.5.
			switch (collider2D.sharedMaterial.name) {
				//
				//   Стена из камня
				//
				case "Stone":
					//
					//   Отображаем искры
					//
					if (impulse * collision.collider.transform.root.rigidbody2D.mass >= IMPULSE_FOR_SPARKS) {
						// Sparks appear only at impulse × mass 60 or more.
						Effect.Create_Effects (collision.contacts [0].point, Effect.TYPE__SPARKS, new Vector3 (0.35f, 0.35f, 0.35f), 5);
					}
					//
					float kofImpact = (impulse * collision.collider.transform.root.rigidbody2D.mass - IMPULSE_FOR_SOUND)/(IMPULSE_FOR_SOUND_MAX_VOLUME - IMPULSE_FOR_SOUND);
					//
					if (kofImpact > 1){ kofImpact = 1; }
					//
					Sound_Effect.Create_Sound3D(collision.contacts[0].point,Sound_Effect.TYPE__HIT_STONE,kofImpact);
					break;
				//
				//   Стена из дерева
				//
				case "Wood":
					//
					//   Отображаем искры
					//
					if (impulse * collision.collider.transform.root.rigidbody2D.mass >= IMPULSE_FOR_SPARKS) {
						Effect.Create_Effects (collision.contacts [0].point, Effect.TYPE__SPARKS, new Vector3 (0.48f, 0.375f, 0.225f), 5);
					}
					//
					float kofImpact2 = (impulse * collision.collider.transform.root.rigidbody2D.mass - IMPULSE_FOR_SOUND)/(IMPULSE_FOR_SOUND_MAX_VOLUME - IMPULSE_FOR_SOUND);
					//
					if (kofImpact2 > 1){ kofImpact2 = 1; }
					//
					Sound_Effect.Create_Sound3D(collision.contacts[0].point,Sound_Effect.TYPE__HIT_WOOD,kofImpact2);
					break;
			}
		}
	}
}
