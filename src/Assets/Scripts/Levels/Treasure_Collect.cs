/*
 * Handles picking up a treasure and awarding bonus points. In a regular world, where Current_world
 * is not 0, it adds the object's Treasure value to the level count and updates the score state. It
 * also adds a crystal to the portal and fires the portal effects once the maximum is reached; on
 * level 1 it fires the named triggers as well. In the bonus area each pickup adds one point, and a
 * total above the level's stored record replaces that record.
 */
using UnityEngine;

public class Treasure_Collect : MonoBehaviour {

	public void Collect_Treasure()
	{
		Effect.Create_Effects(transform.position,Effect.TYPE__TREASURE_EXPLODE,new Vector3(0,0.5f,1),1);
		if(Save.Current_world!=0)
		{
			CGlobal.Treasures_collected+=gameObject.GetComponent<Detail_Update>().Treasure;

			if(CGlobal.Treasures_collected>=CGlobal.Treasure_win_min)
			{
				CGlobal.Change_Score(true);
			}
			else
			{
				CGlobal.Change_Score(false);
			}

			CGlobal.Portal.GetComponent<Portal>().Crystal_Add_Crystal();
			
			if(CGlobal.Treasures_collected>=CGlobal.Treasure_win_max)
			{

				CGlobal.Change_Max_Treasures(true);

				Effect.Create_Effects(CGlobal.Portal.transform.position,Effect.TYPE__PORTAL_EXPLODE,new Vector3(0,0.75f,1),1);
				Sound_Effect.Create_Sound3D(CGlobal.Portal.transform.position,Sound_Effect.TYPE__PORTAL_TELEPORT,1,1);
			}

			if(CGlobal.Current_level==1)
			{
				Activate_Trigger.Trigger_Activation_Public("collect_treasure",1);
				if(CGlobal.Treasures_collected>=CGlobal.Treasure_win_min)
				{
					Activate_Trigger.Trigger_Activation_Public("collect_to_win",1);
				}
			}
		}
		else
		{
			CGlobal.Bonus_points_collected++;
			// Bonus records are indexed by Current_level as it is, without subtracting one.
			if(CGlobal.Bonus_points_collected>Save.Bonus_level_record[CGlobal.Current_level])
			{
				Save.Bonus_level_record[CGlobal.Current_level]=CGlobal.Bonus_points_collected;
				CGlobal.Change_Score(true);
			}
			else
			{
				CGlobal.Change_Score(false);
			}
		}
	}

	public static void Collect_Bonus_Points(int points)
	{
		if(Save.Current_world==0)
		{
			CGlobal.Bonus_points_collected+=points;
			if(CGlobal.Bonus_points_collected>Save.Bonus_level_record[CGlobal.Current_level])
			{
				Save.Bonus_level_record[CGlobal.Current_level]=CGlobal.Bonus_points_collected;
				CGlobal.Change_Score(true);
			}
			else
			{
				CGlobal.Change_Score(false);
			}
		}
	}
}
