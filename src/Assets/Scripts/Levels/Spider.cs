/*
 * Hangs a Model child from a fixed anchor on an elastic thread and draws the thread between them.
 * Start turns Thread_center from an offset into a world point relative to the model's starting
 * position. FixedUpdate pulls the model back when it is beyond Thread_length. Update stretches and
 * rotates the Thread child so that it spans the anchor and the model.
 */
using UnityEngine;

public class Spider : MonoBehaviour {

	private const float STOP_KOEF=0.001f;
	private const float FORCE_KOEF=250.0f;
	private const float THREAD_WIDTH=0.03f;
	
	public Vector3 Thread_center=new Vector3(0,1,0);
	public float Thread_length=1;
	
	void Start () {
		Thread_center+=transform.FindChild("Model").position;
	}
	
	void FixedUpdate () {
		float dist=Vector3.Distance(transform.FindChild("Model").position,Thread_center);
		
		Rigidbody2D rbody=transform.FindChild("Model").GetComponent<Rigidbody2D>();
		if(dist>Thread_length)
		{		
			rbody.AddForce((Thread_center-transform.FindChild("Model").position)*FORCE_KOEF/Thread_length*CGlobal.Time_Const());	
			Vector3 position=transform.FindChild("Model").position;
			// Each step moves 0.1% of the model's offset at entry toward the anchor; length 1 at
			// distance 1.05 takes 48 steps.
			while(dist>Thread_length)
			{
				position+=(Thread_center-transform.FindChild("Model").position)*STOP_KOEF;
				dist=Vector3.Distance(position,Thread_center);
			}
			transform.FindChild("Model").position=position;
		}
	}

	void Update () {
		float dist=Vector3.Distance(transform.FindChild("Model").position,Thread_center);
		
		transform.FindChild("Thread").position=(Thread_center+transform.FindChild("Model").position)/2;
		transform.FindChild("Thread").rotation=Quaternion.Euler(0,0,90+Mathf.Atan2(Thread_center.y-transform.FindChild("Model").position.y,Thread_center.x-transform.FindChild("Model").position.x)*180/Mathf.PI);
		transform.FindChild("Thread").localScale=new Vector3(THREAD_WIDTH,dist,1);
		transform.FindChild("Model").FindChild("Spider").rotation=Quaternion.Euler(0,0,-90+Mathf.Atan2(Thread_center.y-transform.FindChild("Model").position.y,Thread_center.x-transform.FindChild("Model").position.x)*180/Mathf.PI);
	}

}
