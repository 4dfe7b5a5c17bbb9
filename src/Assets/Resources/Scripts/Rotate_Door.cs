using UnityEngine;
//
//   Скрипт вешается на объекты "Rotate_Door"
//
public class Rotate_Door : MonoBehaviour {
	//
	//   Константы
	//
	public const float MASS_OF_DOOR_KOEF = 300; 						// Коэффициент, на который умножается масса двери с учетом ее размера
	/// <summary>
	/// Only position is held; the door can still rotate, but any drift over 0.01 units snaps it
	/// back to where it started.
	/// </summary>
	public const float DOOR_ROTATE_MAX_DISTANCE = 0.01f; 				// Максимальное расстояние, на которое дверь может сдвинуться по x и y с любой случайной силой

	/// <summary>
	/// Recorded in Start, so the door is pinned to its scene placement.
	/// </summary>
	private Vector3 Start_position = new Vector3(); 					// Изначальная позиция двери
	//
	//   Скрипт добавляет массу двери прямо в зависимости от ее размера. 
	//
	void Start () {
		//
		//   Добавляем массу
		//
		gameObject.rigidbody2D.mass *= transform.localScale.x * transform.localScale.y * MASS_OF_DOOR_KOEF;
		//
		//   Запоминаем позицию
		//
		Start_position = transform.position;

	}
	//
	//   Проверка позиции
	//	 
	void FixedUpdate(){
		// Checked in both the physics step and the frame update, so the door is reset whichever
		// runs next.
		Check_Start_Position ();
	}
	void Update(){
		Check_Start_Position ();
	}

	void Check_Start_Position(){
		if (Vector3.Distance (transform.position, Start_position) > DOOR_ROTATE_MAX_DISTANCE) {
			transform.position = Start_position;
		}
	}
}
