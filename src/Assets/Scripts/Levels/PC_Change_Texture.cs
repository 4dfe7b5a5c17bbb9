/*
 * Swaps in pc_texture on awake when CGlobal.Pc_Build() returns true.
 */
using UnityEngine;

public class PC_Change_Texture : MonoBehaviour {

	public Texture pc_texture=new Texture();

	void Awake () {
		if(CGlobal.Pc_Build())gameObject.renderer.material.mainTexture=pc_texture;
	}
}
