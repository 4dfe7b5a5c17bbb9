using UnityEngine;

/// <summary>
/// Map bounds come from this object's position and scale, treating the sprite as one unit wide;
/// e.g. centre (0,0) and scale (8,6) give CGlobal.Map_Size (-4,-3,8,6).
/// </summary>
public class Map_Size : MonoBehaviour {
	//
	//   Константы
	//
	private const float SPRITE_CONST = 1f; 											// Учитывает толщину объекта, растягивающего фон, в отношении к временому спрайту
	private const int   BACKGROUND_WIDTH = 3; 										// 1 отвечает за то, что игра происходит посередине бэкграунда(шириной "CGlobal.MAP_BACKGROUND_WIDTH"), + отвечает за то, чтобы на бэкграунд не было границ отображения маппинга Cut Touch Engine
	private const float BACKDROUND_TILING_CONST = 1.25f; 								// Определяет во сколько раз плитка растянется, чтобы соответствовать масштабу
	//
	//
	//
	void Start () {
		string back_name;
		//
		//
		//
		CGlobal.Map_Size = new Rect (transform.position.x - transform.localScale.x/2 * SPRITE_CONST, transform.position.y - transform.localScale.y/2 * SPRITE_CONST, transform.localScale.x * SPRITE_CONST, transform.localScale.y * SPRITE_CONST);
		//
		//   Создаём фон
		//
		back_name = "Objects/Backgrounds/Background_Stone";
		GameObject backgr = Instantiate (Resources.Load (back_name)) as GameObject;
		backgr.transform.position = new Vector3(transform.position.x,transform.position.y,CLayers.LAYER_BACKGROUND);
		// The background copies the map object's scale, so it covers the same area recorded in
		// CGlobal.Map_Size.
		backgr.transform.localScale = transform.localScale;
		// Tiling grows with map size so tiles keep one on-screen size; e.g. scale (8,6) repeats
		// the texture 10 × 7.5 times.
		backgr.renderer.material.mainTextureScale = transform.localScale * BACKDROUND_TILING_CONST;
	}
	//
}
