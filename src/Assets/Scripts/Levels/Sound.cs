/*
 * Plays interface sounds and maps a body's mass to a pitch. Play_GUI_Sound loads a clip by type
 * from Resources and plays it once through CGlobal.Sound_Source. It does nothing when the master
 * or sound volume is zero.
 */
using UnityEngine;

public class Sound : MonoBehaviour {

	public const float HITSOUND_MIN_VOLUME=0.0025f;

	public const float HITSOUND_MIN_SPEED=4;
	public const float HITSOUND_MAX_SPEED=70;

	public const int TYPE_OF_SOUND__NONE=0;
	public const int TYPE_OF_SOUND__GUI_BUTTON_CLICK=1;
	public const int TYPE_OF_SOUND__GUI_SELECT_BUTTON=2;
	public const int TYPE_OF_SOUND__GUI_BUTTON_LOCKED=3;

/*========= Play_GUI_Sound =========*/
	public static void Play_GUI_Sound(int type_of_sound)
	{
		if(Save.Master_sound_volume*Save.Sound_volume!=0)
		{
			AudioClip current_audio_clip=new AudioClip();
			switch(type_of_sound)
			{
			case TYPE_OF_SOUND__GUI_BUTTON_CLICK	: current_audio_clip=Resources.Load("Sound/GUI/Button_Click")	as AudioClip; break;
			case TYPE_OF_SOUND__GUI_SELECT_BUTTON	: current_audio_clip=Resources.Load("Sound/GUI/Select_Button")	as AudioClip; break;
			case TYPE_OF_SOUND__GUI_BUTTON_LOCKED	: current_audio_clip=Resources.Load("Sound/GUI/Button_Locked")	as AudioClip; break;
			}
			CGlobal.Sound_Source.PlayOneShot(current_audio_clip,1);
		}
	}

	/// <summary>
	/// Heavier bodies get a lower pitch: mass 1 gives 1, and mass 8 gives about 0.54.
	/// </summary>
	public static float Mass_to_Pitch(float mass)
	{
		return 1/Mathf.Pow(mass,0.3f);
	}
}
