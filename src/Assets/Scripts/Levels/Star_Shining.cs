/*
 * Makes a star flash briefly at random intervals. Wait counts down while the game is not paused.
 * During its last 0.6 seconds the star is shown and spins; at zero it hides and draws a new wait
 * of 6 to 20 with a random starting angle.
 */
using UnityEngine;

public class Star_Shining : MonoBehaviour {

	private const float MIN_WAIT=6f;
	private const float MAX_WAIT=20f;

	private const float MIN_SIZE=0.3f;
	private const float MAX_SIZE=0.6f;

	private const float SHINING_TIME=0.6f;
	private const float ROTATE_SPEED=300;

	public float Wait;
	public float Rotation;
	public float Size;

	void Start () {
		Stop_Shining();
		Set_Wait(true);
	}

	void Update () {
		if(!CGlobal.Game_paused)
		{
			Wait-=CGlobal.Time_Const();

			if(Wait<=SHINING_TIME)
			{
				if(Wait>0)
				{
					if(!transform.renderer.enabled)
					{
						transform.renderer.enabled=true;
					}

					Rotation+=ROTATE_SPEED*Time.deltaTime;
					if(Rotation>=360)
					{
						Rotation-=360;
					}
					transform.localRotation=Quaternion.Euler(new Vector3(0,0,Rotation));
				}
				else
				{
					Stop_Shining();
				}
			}
		}
	}

	private void Stop_Shining()
	{
		transform.renderer.enabled=false;
		Set_Wait(false);
		Wait=Random.Range(MIN_WAIT,MAX_WAIT);
		Rotation=Random.Range(0f,360f);
	}

	private void Set_Wait(bool begin)
	{
		if(begin)
		{
			// The first wait may be anywhere from 0, so stars start out of step with each other.
			Wait=Random.Range(0,MAX_WAIT);
		}
		else
		{
			Wait=Random.Range(MIN_WAIT,MAX_WAIT);
		}
	}
}
