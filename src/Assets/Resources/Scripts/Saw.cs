using UnityEngine;
//
//   Скрипт вешается на объект "Saw", и отвечает за логику пилы. 
//
public class Saw : MonoBehaviour {
	//
	//   Константы
	//
	public const float MAX_MUTE_TIME = 0.15f; 							// Максимальное время ограничения на воспроизведение звуков столкновения 
	/// <summary>
	/// Degrees per unit of CGlobal.Time_Const(), because Transform.Rotate takes degrees.
	/// </summary>
	public const float NORMAL_SPEED = 300; 								// Нормальная скорость вращения пилы
	public const float NORMAL_BACKGROUND_SPEED = 150; 					// Нормальная скорость вращения задних фоновых пил
	//
	//   Переменные
	//
	public bool  Stopped; 												// Выключена ли пила? (плюс за выключение также отвечает компонент Saw_Damage)
	public bool  Background; 											// Является ли пила частью бэкграунда?

	/// <summary>
	/// Only the sign is used, both for spin direction here and for the push direction in
	/// Saw_Damage; the magnitude has no effect.
	/// </summary>
	public float Speed = -1; 											// Значение 1 или -1 отвечает за направление вращения и в дальнейшем при проверке столкновения положение детали относительно этой пилы (справа или слева)
	/// <summary>
	/// Saw_Damage plays a hit sound only at exactly 0 and then resets this to MAX_MUTE_TIME, so hit
	/// sounds are at least 0.15 s apart.
	/// </summary>
	public float Mute_time; 											// Оставшееся время запрещающее создавать звук столкновения 
	//
	//   Если пила изначально выключена, выключаем ее
	void Start () {
		// A saw marked Stopped in the scene switches to its gear look and loses its damage
		// collider at start.
		if (Stopped) { Stop_Spinning(); }
	}
	//
	//
	//
	void Update () {
		if (!Stopped){
			//
			//   Уменьшем Mute_time (мута)
			//
			if (Mute_time > 0) {
				// The mute countdown uses Time.deltaTime, while rotation uses
				// CGlobal.Time_Const(); it also pauses while the saw is stopped.
				Mute_time -= Time.deltaTime;
				//
				if(Mute_time < 0){ Mute_time = 0; }
			}
			//
			//   Крутим пилу
			//
			if(!Background){
				transform.Rotate(0,0,Mathf.Sign(Speed) * NORMAL_SPEED * CGlobal.Time_Const());
			}
			else{
				transform.Rotate(0,0,Mathf.Sign(Speed) * NORMAL_BACKGROUND_SPEED * CGlobal.Time_Const());
			}
		}
	}
	//
	//   Выключаем вращение пилы и ее ослабление
	//
	public void Stop_Spinning(){
		//
		//   Если пила не была частью бэкграунда, то с этим скриптом все равно еще другие связаны, которые не были добавлены на пилы бэкграунда
		//
		if (!Background) {
			//
			//   Выключаем урон
			//
			transform.FindChild ("Model").GetComponent<Saw_Damage> ().enabled = false;
			// Only foreground saws have these Model and Gear_Model children, so background saws
			// skip this part.
			transform.FindChild ("Model").GetComponent<CircleCollider2D> ().enabled = false;
			//
			//   Включаем модель шестерни
			//
			transform.FindChild ("Gear_Model").gameObject.SetActive (true);
		}
		//
		//   Вырубаем
		//
		Stopped = true;
	}
	//
	//   Включаем вращение пилы и ее ослабление
	//
	public void Start_Spinning(){
		//
		//   Если пила не была частью бэкграунда, то с этим скриптом все равно еще другие связаны, которые не были добавлены на пилы бэкграунда
		//
		if (!Background) {
			//
			//   Включаем урон
			//
			transform.FindChild ("Model").GetComponent<Saw_Damage> ().enabled = true;
			transform.FindChild ("Model").GetComponent<CircleCollider2D> ().enabled = true;
			//
			//   Выключаем модель шестерни
			//
			transform.FindChild ("Gear_Model").gameObject.SetActive (false);
		}
		Stopped = false;
	}
}
