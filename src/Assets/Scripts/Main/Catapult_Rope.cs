/*
 * Lays a rope sprite from its start position toward a point beyond the held detail, but only while
 * the caught detail is an angry bird. FixedUpdate follows the detail, and Update otherwise holds
 * the rope at a fixed rest point. When Circle is set, the sprite sits at the end point as a round
 * cap instead of stretching.
 */
using UnityEngine;

public class Catapult_Rope : MonoBehaviour
{
private const float SOUND_MIN_VELOCITY = 3;
private const float SOUND_MAX_VELOCITY = 20;

private Vector3 Thread_center = new Vector3(0,0,0);
const float ROPE_WIDTH = 0.2f;
const float ROPE_SIZE_LOWER = 0.02f;
const float ROPE_EXTRA_LENGHT = 0.55f;
public bool Circle;

void Start()
{
// The anchor is captured once, so later moves of this object do not shift the rope's fixed end.
Thread_center = transform.position;
}


void Rotate_Rope()
{
//choose new pos
float angle;
Vector3 new_position;
float length;
// The angle is measured from the world origin, not from Thread_center. Example: detail at (3,4)
// has direction (0.6,0.8), so the end point is (3.33,4.44).
angle = Mathf.Atan2(CGlobal.Selected_detail.transform.position.y,CGlobal.Selected_detail.transform.position.x);
new_position = CGlobal.Selected_detail.transform.position + new Vector3 (Mathf.Cos(angle) * ROPE_EXTRA_LENGHT, Mathf.Sin(angle) * ROPE_EXTRA_LENGHT,0 );
length =  Vector2.Distance(Thread_center,new_position);
if (!Circle)
{
// Turns the sprite's local up axis along the anchor-to-end line, which is why 90 degrees is
// subtracted.
transform.rotation = Quaternion.Euler(0, 0, -90 + Mathf.Atan2 (Thread_center.y-new_position.y, Thread_center.x-new_position.x)*180/Mathf.PI) ;
transform.position = (Thread_center+new_position) / 2;
transform.position = new Vector3(transform.position.x,transform.position.y,Thread_center.z);//не позволить скипать
// Width thins as the rope lengthens. A length of 5 gives 0.2-0.02*5 = 0.1.
transform.localScale = new Vector3(ROPE_WIDTH-ROPE_SIZE_LOWER*length,length,1);
}
else
{
transform.position = new_position;
transform.position = new Vector3(transform.position.x,transform.position.y,Thread_center.z);//не позволить скипать
transform.localScale = new Vector3(ROPE_WIDTH-ROPE_SIZE_LOWER*length,ROPE_WIDTH-ROPE_SIZE_LOWER*length,1);
}
}

void FixedUpdate() 
{
if (CGlobal.Detail_catched&&CGlobal.Selected_detail.GetComponent<Detail_Update>().Is_angry_bird) Rotate_Rope();
}
void Update()
{
if (!(CGlobal.Detail_catched&&CGlobal.Selected_detail.GetComponent<Detail_Update>().Is_angry_bird))
{
//choose new pos
Vector3 new_position = new Vector3(0 - ROPE_EXTRA_LENGHT, 0,0);
float length = Vector2.Distance(Thread_center,new_position);
if (!Circle)
{
transform.rotation = Quaternion.Euler(0, 0, -90 + Mathf.Atan2 (Thread_center.y-new_position.y, Thread_center.x-new_position.x)*180/Mathf.PI) ;
transform.position = (Thread_center+new_position) / 2;
transform.position = new Vector3(transform.position.x,transform.position.y,Thread_center.z);//не позволить скипать
transform.localScale = new Vector3(ROPE_WIDTH-ROPE_SIZE_LOWER*length,length,1);
}
else
{
transform.position = new_position;
transform.position = new Vector3(transform.position.x,transform.position.y,Thread_center.z);//не позволить скипать
transform.localScale = new Vector3(ROPE_WIDTH-ROPE_SIZE_LOWER*length,ROPE_WIDTH-ROPE_SIZE_LOWER*length,1);
}
}
}
}
