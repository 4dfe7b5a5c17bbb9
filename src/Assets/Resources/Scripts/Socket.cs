using UnityEngine;
//
//   Скрипт вешается на потерянные, лесные, каменные деревянные или любые другие "Sockets"
//
public class Socket : MonoBehaviour {
	//
	//   Константы
	//
	private const float SOCKET_SOUND_AWAITS = 1f;				// Таймер, по истечению которого, сокет может возгарать звук
	/// <summary>
	/// A ball is accepted only when this cooldown is 0 or below.
	/// </summary>
	public const float MAX_FILL_COOLDOWN = 0.25f;				// Максимальное время перезарядки до заполнения сокета
	/// <summary>
	/// Balls faster than this pass through without being caught.
	/// </summary>
	public const float MAX_FILL_SPEED = 10f;                    // Максимальная скорость, при которой шарик может попасть в сокет
	//
	//   Переменные
	//
	[HideInInspector]
	public bool 		Filled; 			// Заполнено ли углубление? Для меняющегося и для пустого

	/// <summary>
	/// Counts down by CGlobal.Time_Const() in Update.
	/// </summary>
	[HideInInspector]
	public float 		Fill_cooldown; 		// Передзарядка до заполнения сокета деталью

	[HideInInspector]
	public bool 		Channeling_socket; 	// Активировать постоянно, пока сокет заполнен, или только один раз при попадании шарика
	//
	//
	//
	void Start () {
	}
	//
	//
	//
	void Update(){
		//
		//   Нет нужны обрабатывать таймер заполнения лунки, если он не запущен (0 или отрицательное значение)
		//
		if (Fill_cooldown > 0) {
			//
			//   Уменьшаем
			//
			Fill_cooldown -= CGlobal.Time_Const();
			//
			//   Проверка нуля
			//
			if (Fill_cooldown < 0) {
				// Clamped at zero; zero and negative values both mean the socket is ready.
				Fill_cooldown = 0;
			}
		}
		//
		//   Постоянно активируем триггер, пока лунка заполнена
		//
		if (Channeling_socket && Filled) {
			// A channeling socket triggers every frame while it is filled, not once.
			transform.root.gameObject.GetComponent<Activate_Trigger> ().Trigger_Activation (1f);
		}
	}
	//
	//   Попадание шарика в лунку
	//	
	void OnTriggerEnter2D(Collider2D other){
		//
		//   Принимаем только медленный энергетический шарик, если лунка свободна и перезарядка закончилась
		//
		if(!Filled && Fill_cooldown <= 0 && other.transform.root.rigidbody2D.velocity.magnitude <= MAX_FILL_SPEED && other.transform.root.gameObject.GetComponent<Detail_Update>().Is_energy_stone){
			// Set first, so no other ball can be taken while this one sits in the socket.
			Filled = true;
			//
			if (CGlobal.Detail_catched && other.transform.root.gameObject == CGlobal.Selected_detail) {
				// A ball being dragged is released first, so the drag does not move it out of the
				// socket after it is snapped in.
				Game_Controls.Catched_Stop();
			}
			//
			//   Круто, фиксируем объект в нужном положении
			//			
			other.transform.root.position = transform.root.position;
			//
			//   Ставим ему кинематику
			//
			other.transform.root.rigidbody2D.isKinematic = true;
			// Also switches the ball's look to the lit, shining state.
			other.transform.root.FindChild("Darker").gameObject.SetActive(false);
			other.transform.root.FindChild("Sprite").GetComponent<Energy_Shining>().enabled = true;
			other.transform.root.FindChild("Sprite").transform.localPosition = new Vector3(0,0,36f);
			//
			//   Коллайдеры шарика делаем триггерами
			//
			other.transform.root.FindChild("Model").GetComponent<PolygonCollider2D>().isTrigger = true;
			// With both colliders as triggers, the held ball no longer pushes other bodies.
			other.transform.root.FindChild("Model").GetComponent<CircleCollider2D>().isTrigger = true;
			//
			//  Звук
			//
			if (Time.timeSinceLevelLoad > SOCKET_SOUND_AWAITS) {
				// Balls that arrive within the first second after a level load make no sound.
				Sound_Effect.Create_Sound3D(transform.position,Sound_Effect.TYPE__SOCKET_FILL);
				Sound_Effect.Create_Sound3D(transform.position,Sound_Effect.TYPE__SOCKET_SWITCH);
			}
			//
			//   Присваиваем объект для проверки триггера  
			//
			other.transform.root.gameObject.GetComponent<Detail_Update>().Socket = transform.root.gameObject;
			//
			//   Однократная активация
			//
			if (!Channeling_socket) {
				// A non-channeling socket triggers only here, once per fill.
				transform.root.gameObject.GetComponent<Activate_Trigger>().Trigger_Activation(1f);
			}
		}
	}
}
