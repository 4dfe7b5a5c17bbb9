/*
 * Shows one child "Animation1".."AnimationN" at a time, picked from a phase that cycles through
 * 0..2π and starts at a random value. Children are toggled only when the chosen frame changes.
 */
using UnityEngine;

public class Crystal_Shining : MonoBehaviour
{
float Animation = 0;
public float Speed_of_animation = 1;
public float Frame_time = 0.1f;
public int Frame_number = 4;
int Current_animation_frame = -1;

void Start()
{
	Animation = Random.Range(0,Mathf.PI*2);
	On_Update();
}
void Update()
{
	On_Update();
}
void On_Update()
{
	if (!CGlobal.Game_paused)
	{
	Animation += Speed_of_animation * CGlobal.Time_Const();
	if(Animation>=Mathf.PI*2) Animation-=Mathf.PI*2;
	if (Frame_Changed()) Set_Animation();
	}
}

bool Frame_Changed()
{
bool result = false;
int needed_frame = -1;
// Frame i covers phase [Frame_time*i, Frame_time*(i+1)). With the defaults 0.1 and 4, a phase of
// 0.25 picks frame 2 ("Animation3"). Any phase from 0.4 up gives -1, which hides every child.
for (int i=0;i<Frame_number;i++)
{
if (Animation>=Frame_time*i&&Animation<Frame_time*(i+1)) 
{
needed_frame = i;
break;
}
}
if (Current_animation_frame!=needed_frame)
result = true;
Current_animation_frame = needed_frame;
return result;
}
void Set_Animation()
{
for (int i=0;i<Frame_number;i++)
{
if (Current_animation_frame!=i)
{
transform.FindChild("Animation"+(i+1)).gameObject.SetActive(false);
}
else
{
transform.FindChild("Animation"+(i+1)).gameObject.SetActive(true);
}
}
}
}
