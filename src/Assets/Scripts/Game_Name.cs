using UnityEngine;

public class Game_Name : MonoBehaviour
{
	// Game name pictures, one for every locale.
	public static readonly string[] LOCALE_TEXTURES = new string[] { "Textures/GUI/Game_Name_English", "Textures/GUI/Game_Name_Russian" };

	public void Change_Locale()
	{
		guiTexture.texture = Resources.Load(LOCALE_TEXTURES[Save.Locale]) as Texture;
	}
}
