/*
 * Sets the border's local scale to 1 + 0.1/root scale on each axis; a root scale of 2 gives 1.05.
 */
using UnityEngine;

public class Wall_Border_Size : MonoBehaviour {

	void Start () {
		transform.localScale=new Vector3(1+1/transform.root.localScale.x*0.1f,1+1/transform.root.localScale.y*0.1f,1);
	}
}
