/*
 * Tiles a wall's Model texture once per unit of its scale and offsets it by the wall's lower-left
 * corner plus Add_x and Add_y; a wall at x 3 with scale 2 gets an x offset of 2 + Add_x. Under a
 * root tagged fog_of_war, the root's position is added to the offset and the root's scale
 * multiplies the tiling.
 */
using UnityEngine;

public class Wall_Resize : MonoBehaviour
{
	public float Add_x;
	public float Add_y;
	public bool Offset=true;
	
	/////////////////////////////
	void Start ()
	{
		if(Offset)
		{
			if(transform.root.gameObject.tag!="fog_of_war")
			{
				transform.FindChild("Model").renderer.material.mainTextureOffset=new Vector2(Add_x+transform.position.x+transform.localScale.x/2-transform.localScale.x,Add_y+transform.position.y+transform.localScale.y/2-transform.localScale.y);
			}
			else
			{
				transform.FindChild("Model").renderer.material.mainTextureOffset=new Vector2(Add_x+transform.position.x+transform.root.position.x+transform.localScale.x/2-transform.localScale.x,Add_y+transform.position.y+transform.root.position.y+transform.localScale.y/2-transform.localScale.y);
			}
		}
		if(transform.root.gameObject.tag!="fog_of_war")
		{
			transform.FindChild("Model").renderer.material.mainTextureScale=new Vector2(transform.localScale.x,transform.localScale.y);
		}
		else
		{
			transform.FindChild("Model").renderer.material.mainTextureScale=new Vector2(transform.localScale.x*transform.root.localScale.x,transform.localScale.y*transform.root.localScale.y);
		}
	}
}
