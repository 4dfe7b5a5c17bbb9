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
				transform.FindChild("Model").renderer.material.mainTextureOffset=new Vector2(Add_x+transform.position.x+transform.localScale.x/2*1-transform.localScale.x*1,Add_y+transform.position.y+transform.localScale.y/2*1-transform.localScale.y*1);
			}
			else
			{
				transform.FindChild("Model").renderer.material.mainTextureOffset=new Vector2(Add_x+transform.position.x+transform.root.position.x+transform.localScale.x/2*1-transform.localScale.x*1,Add_y+transform.position.y+transform.root.position.y+transform.localScale.y/2*1-transform.localScale.y*1);
			}
		}
		if(transform.root.gameObject.tag!="fog_of_war")
		{
			transform.FindChild("Model").renderer.material.mainTextureScale=new Vector2(transform.localScale.x*1,transform.localScale.y*1);
		}
		else
		{
			transform.FindChild("Model").renderer.material.mainTextureScale=new Vector2(transform.localScale.x*transform.root.localScale.x,transform.localScale.y*transform.root.localScale.y);
		}
	}
}
