using UnityEngine;
using System.Collections.Generic;
//
//   Скрипт вешается на объект Manager_Object -> "Wall_Crash"
//
public class Wall_Crash : MonoBehaviour {
	//
	//
	//
	private const string CRASH_TYPE__STONE = "stone"; 							// Стена из камня
	private const string CRASH_TYPE__WOOD = "wood"; 							// Стена из дерева
	//
	//   Константы для создания её разрушения
	//
	private const string STONE_NAME_PREFIX = "Objects/Details/Boulders/Stone_Part_";  				// Имя префиксса для спрайта камня
	/// <summary>
	/// Integer Random.Range excludes the upper bound, so the +1 picks sprites 1 to 4.
	/// </summary>
	private const int RANDOM_STONE_NUMBER = 4;  													// Количество однозначных спрайтов с разным расположением и цветом
	private const string WOOD_NAME_PREFIX = "Objects/Details/Wood/Wood_Part_"; 						// Имя префиксса для спрайта сломанного дерева
	private const int RANDOM_WOOD_NUMBER = 4;  														// Количество однозначных спрайтов с разным расположением и цветом
	public const float WALL_CRASH_SWIPE_POWER_KOEF = 1000f; 										// Коэффициент на который умножается сила, действующая на кусочки стены
	//
	//   Переменные
	//
	[HideInInspector]
	public bool destroyed = false; 																		// Определяет уничтожено ли препятствия (для добавления взрыва в Cut_Engine)

	/// <summary>
	/// Seconds the wall takes to fade after it is destroyed.
	/// </summary>
	public float Destroy_time = 0.25f; 																	// И есть после этого времени объект исчезает
	private float Max_destroy_time;

	private List<GameObject> Pieces = new List<GameObject>(); 											// Кусочки в которые разбивается объект при сломе
	//
	//   Делаем "структурную" стену
	//
	public string Crash_type = CRASH_TYPE__STONE; 										// По умолчанию камень
	//
	//   Старт
	//
	void Start () {
		// The starting fade time is kept so alpha can be worked out as a fraction of it.
		Max_destroy_time = Destroy_time;
		Vector3 endLocalScale = transform.localScale;
		//
		if (Mathf.Abs (Mathf.Cos(transform.rotation.eulerAngles.z/180*Mathf.PI)) < 0.2f) {
			// When the wall is turned near 90° or 270° (|cos| < 0.2, about 78°–102°), width and
			// height are swapped so the pieces fill its real footprint.
			endLocalScale = new Vector3 (transform.localScale.y, transform.localScale.x, transform.localScale.z);
		}
		//
		//   Индивидуально для каждого типа "Structure_Wall"
		//
		switch (Crash_type) {
			//
			//   Каменная
			//
			case CRASH_TYPE__STONE:
				// One cell per whole unit, plus 1 or 2 pieces per cell; e.g. scale 3.7 × 2 gives 3
				// × 2 cells. Fractional size is dropped.
				for (int k = 0; k < Mathf.FloorToInt(endLocalScale.x); k++) {
					for (int p = 0; p < Mathf.FloorToInt(endLocalScale.y); p++) {
						for(int j = 0; j< Random.Range(1,3);j++){
							GameObject newPiece = Instantiate(Resources.Load(STONE_NAME_PREFIX + Random.Range(1,RANDOM_STONE_NUMBER+1))) as GameObject;
							// Pieces are laid out from the wall's bottom-left corner at cell
							// centres. Rotation is only handled by the swap above.
							newPiece.transform.position = transform.position - endLocalScale/2 + new Vector3(0.5f+k,0.5f+p,0);
							Pieces.Add(newPiece);
							//
							newPiece.SetActive(false);
						}
					}
				}
				break;
			//
			//   Деревянная
			//
			case CRASH_TYPE__WOOD:
				// Wood uses half-unit cells; a 3 × 2 wall gives 6 × 4 cells, placed 0.5 apart
				// starting 0.5 from the corner.
				for (int k = 0; k < Mathf.FloorToInt(endLocalScale.x*2); k++) {
					for (int p = 0; p < Mathf.FloorToInt(endLocalScale.y*2); p++) {
						for(int j = 0; j< Random.Range(1,3);j++){
							GameObject newPiece = Instantiate(Resources.Load(WOOD_NAME_PREFIX + Random.Range(1,RANDOM_WOOD_NUMBER+1))) as GameObject;
							newPiece.transform.position = transform.position - endLocalScale/2 + new Vector3(0.5f+k * 0.5f,0.5f + p * 0.5f,0);
							Pieces.Add(newPiece);
							//
							newPiece.SetActive(false);
						}
					}
				}
				break;
		}
	}
	//
	//   Таймер исчезновения стены
	//
	void Update () {
		if (destroyed) {
			Destroy_time -= CGlobal.Time_Const();
			//
			if(Destroy_time <= 0){
				// When the timer runs out the wall object is turned off, and its Update stops with
				// it.
				gameObject.SetActive(false);
			}
			else{
				// While fading, the wall and its Model move to layer 15, the collider is off, and
				// alpha falls with the timer; e.g. 0.125 of 0.25 left gives half opacity.
				gameObject.layer = 15;
				transform.FindChild("Model").gameObject.layer = 15;
				transform.FindChild("Model").collider2D.enabled = false;
				transform.FindChild ("Model").renderer.material.color = new Color(1,1,1,Destroy_time/Max_destroy_time);
			}
		}
	}
	//
	//   Для скрипта-вызывателя этой функции
	//
	public void Destroy_Wall(Vector2 velocity){
		// Pieces were made and hidden in Start; here they are shown and thrown.
		destroyed = true;
		//
		transform.FindChild ("Border").gameObject.SetActive (false);
		// Border must exist, but Damaged is optional.
		if(transform.FindChild("Damaged") != null){ transform.FindChild("Damaged").gameObject.SetActive(false); }
		//
		for (int i = 0; i < Pieces.Count; i++){
			//
			Pieces[i].SetActive(true);
			//
			float mag = Random.Range(1,3f);
			// Each piece gets a random direction and a speed from 1 to 3.
			float ang = Random.Range(0,2 * Mathf.PI);
			//
			Pieces[i].GetComponent<Effect>().Move_speed = new Vector2(mag*Mathf.Cos(ang),mag*Mathf.Sin(ang));
			//
			//   Добавляем импульс от столкновения с engine'ом
			//
			switch(Crash_type){
				case CRASH_TYPE__STONE:
					// Pieces are pushed against the hit's relative velocity: stone takes a quarter
					// of it and wood a twentieth.
					Pieces[i].GetComponent<Effect>().Move_speed -= (Vector3)velocity * 0.25f;
					break;
				case CRASH_TYPE__WOOD:
					Pieces[i].GetComponent<Effect>().Move_speed -= (Vector3)velocity * 0.05f;
					break;
			}
			//
		}
		//
		//   Добавляем звук разрушения
		//			
		switch (Crash_type){
			case CRASH_TYPE__STONE:
				Sound_Effect.Create_Sound3D(transform.position,Sound_Effect.TYPE__DESTROY_WOOD_WALL);
				break;
			case CRASH_TYPE__WOOD:
				Sound_Effect.Create_Sound3D(transform.position,Sound_Effect.TYPE__DESTROY_WOOD_WALL);
				break;
		}
	}
}
