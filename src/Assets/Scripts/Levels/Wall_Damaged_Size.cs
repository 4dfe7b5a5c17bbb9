/*
 * Tiles the damaged texture once per 8 world units of root size, offset by the wall's lower-left
 * corner divided by 8, so the pattern follows world position.
 */
using UnityEngine;

public class Wall_Damaged_Size : MonoBehaviour
{
	private const float SIZE_KOEF=8;
	
	public bool Offset=true;
	
	/////////////////////////////
	void Start ()
	{
		if(Offset)
		{
			gameObject.renderer.material.mainTextureOffset=new Vector2((transform.position.x+transform.localScale.x/2-transform.localScale.x)/SIZE_KOEF,(transform.position.y+transform.localScale.y/2-transform.localScale.y)/SIZE_KOEF);
		}
		gameObject.renderer.material.mainTextureScale=new Vector2(transform.root.localScale.x/SIZE_KOEF,transform.root.localScale.y/SIZE_KOEF);
	}
}
