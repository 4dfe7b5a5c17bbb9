/*
 * Holds the player's progress and settings in static fields and moves them to and from
 * PlayerPrefs. Level data lives in [world, level] arrays indexed from zero, while Current_world
 * and CGlobal.Current_level count from one, so Save_Level_Score subtracts one from each.
 * Read_from_Disk fills every field from stored keys, with defaults for missing ones.
 * Set_Default_Progress resets the fields in memory only, and Write_on_Disk writes them all back
 * and flushes. Check_Save_Version reports whether the stored version key is absent or differs from
 * the current one.
 */
using UnityEngine;

public class Save {
//---------------------

	private const int SAVE_VERSION__CURRENT=				1;
	
	/// <summary>
	/// Per-world, per-level and per-bonus keys append "__" and zero-based indices, so
	/// "level_icon__1_3" belongs to the fourth level of the second world.
	/// </summary>
	public const string PLAYER_PREFS__FIRST_GAME=			"first_game";
	public const string PLAYER_PREFS__LEVEL_PROGRESS=		"level_progress";
	public const string PLAYER_PREFS__LEVEL_ICON=			"level_icon";
	public const string PLAYER_PREFS__WORLD_LOCKED=			"world_locked";
	public const string PLAYER_PREFS__BONUS_LEVEL_RECORD=	"bonus_level_record";
	public const string PLAYER_PREFS__LOCALE=				"locale";
	public const string PLAYER_PREFS__CURRENT_WORLD=		"current_world";
	public const string PLAYER_PREFS__CURRENT_BONUS_LEVEL=	"current_bonus_level";
	public const string PLAYER_PREFS__MASTER_SOUND_VOLUME=	"master_sound_volume";
	public const string PLAYER_PREFS__SOUND_VOLUME=			"sound_volume";
	public const string PLAYER_PREFS__MUSIC_VOLUME=			"music_volume";
	public const string PLAYER_PREFS__SAVE_VERSION=			"save_version";
	
	public const float DEFAULT_MASTER_SOUND_VOLUME=1.0f;
	public const float DEFAULT_SOUND_VOLUME=0.8f;
	public const float DEFAULT_MUSIC_VOLUME=0.5f;
	
	public const int ICON_LOCKED=0;
	public const int ICON_UNLOCKED=1;
	public const int ICON_COMPLETED=2;
	public const int ICON_PERFECT=3;
	
	/// <summary>
	/// World 0 is unlocked by default in both Read_from_Disk and Set_Default_Progress.
	/// </summary>
	public const int WORLD_LOCKED=0;
	public const int WORLD_UNLOCKED=1;

	/// <summary>
	/// Write_on_Disk always stores NOT_FIRST_GAME, so any save marks the game as already played.
	/// </summary>
	public const int NOT_FIRST_GAME=0;
	public const int FIRST_GAME=1;

	public static int Locale=0;
	public static int[,] Level_progress=new int[CGlobal.NUMBER_OF_WORLDS,CGlobal.NUMBER_OF_LEVELS_IN_WORLD];
	public static int[,] Level_icon=new int[CGlobal.NUMBER_OF_WORLDS,CGlobal.NUMBER_OF_LEVELS_IN_WORLD];
	public static int[] World_locked=new int[CGlobal.NUMBER_OF_WORLDS];
	public static int[] Bonus_level_record=new int[CGlobal.NUMBER_OF_BONUS_LEVELS];
	/// <summary>
	/// Counts from one for regular worlds; 0 selects the bonus area, where level scoring is skipped
	/// and Treasure_Collect records into Bonus_level_record instead.
	/// </summary>
	public static int Current_world=1;
	public static int Current_bonus_level=0;
	
	public static float Shift_pivot_max_radius=1.0f;
	/// <summary>
	/// This is 315 degrees converted to radians.
	/// </summary>
	public static float Shift_pivot_angle=315f*Mathf.PI/180;
	
	public static float Master_sound_volume=DEFAULT_MASTER_SOUND_VOLUME;
	public static float Sound_volume=DEFAULT_SOUND_VOLUME;
	public static float Music_volume=DEFAULT_MUSIC_VOLUME;

	/*========= Save_Level_Score =========*/
	public static void Save_Level_Score()
	{
		// Only a treasure count better than the stored one updates the level. For example, world
		// 2, level 3 with 5 treasures over a stored 3 writes 5 to Level_progress[1,2].
		if(Save.Current_world!=0 && Save.Level_progress[Save.Current_world-1,CGlobal.Current_level-1]<CGlobal.Treasures_collected)
		{
			Save.Level_progress[Save.Current_world-1,CGlobal.Current_level-1]=CGlobal.Treasures_collected;
			
			// Reaching Treasure_win_max marks the level perfect; any smaller improvement marks it
			// completed.
			if(CGlobal.Treasures_collected>=CGlobal.Treasure_win_max)
			{
				Save.Level_icon[Save.Current_world-1,CGlobal.Current_level-1]=ICON_PERFECT;
			}
			else
			{
				Save.Level_icon[Save.Current_world-1,CGlobal.Current_level-1]=ICON_COMPLETED;
			}
			
			if(CGlobal.Current_level!=CGlobal.NUMBER_OF_LEVELS_IN_WORLD)// последний уровень игры
			{
				// Column Current_level is the next level when counting from zero, so finishing
				// level 3 unlocks Level_icon[world-1,3]. An icon that is already beyond locked is
				// left as it is.
				if(Save.Level_icon[Save.Current_world-1,CGlobal.Current_level]==ICON_LOCKED)
				{
					Save.Level_icon[Save.Current_world-1,CGlobal.Current_level]=ICON_UNLOCKED;
				}
			}
		}
		
		// The write runs even when nothing improved, so settings and all other fields are saved
		// too.
		Save.Write_on_Disk();
	}

	/*========= Write_on_Disk =========*/
	public static void Write_on_Disk()
	{
		// Every call rewrites all keys, not just changed ones; PlayerPrefs.Save at the end flushes
		// them to storage.
		PlayerPrefs.SetInt(Save.PLAYER_PREFS__SAVE_VERSION,Save.SAVE_VERSION__CURRENT);
		
		for(int world=0;world<CGlobal.NUMBER_OF_WORLDS;world++)
		{
			PlayerPrefs.SetInt(Save.PLAYER_PREFS__WORLD_LOCKED+"__"+System.Convert.ToString(world),Save.World_locked[world]);
			
			for(int level=0;level<CGlobal.NUMBER_OF_LEVELS_IN_WORLD;level++)
			{
				PlayerPrefs.SetInt(Save.PLAYER_PREFS__LEVEL_PROGRESS+"__"+System.Convert.ToString(world)+"_"+System.Convert.ToString(level),Save.Level_progress[world,level]);
				PlayerPrefs.SetInt(Save.PLAYER_PREFS__LEVEL_ICON+"__"+System.Convert.ToString(world)+"_"+System.Convert.ToString(level),Save.Level_icon[world,level]);	
			}
		}
		for(int i=0;i<CGlobal.NUMBER_OF_BONUS_LEVELS;i++)
		{
			PlayerPrefs.SetInt(Save.PLAYER_PREFS__BONUS_LEVEL_RECORD+"__"+System.Convert.ToString(i),Save.Bonus_level_record[i]);
		}

		PlayerPrefs.SetInt(Save.PLAYER_PREFS__LOCALE,Save.Locale);

		PlayerPrefs.SetInt(Save.PLAYER_PREFS__CURRENT_WORLD,Save.Current_world);
		PlayerPrefs.SetInt(Save.PLAYER_PREFS__CURRENT_BONUS_LEVEL,Save.Current_bonus_level);

		PlayerPrefs.SetInt(Save.PLAYER_PREFS__FIRST_GAME,NOT_FIRST_GAME);

		PlayerPrefs.SetFloat(Save.PLAYER_PREFS__MASTER_SOUND_VOLUME,Save.Master_sound_volume);
		PlayerPrefs.SetFloat(Save.PLAYER_PREFS__SOUND_VOLUME,Save.Sound_volume);
		PlayerPrefs.SetFloat(Save.PLAYER_PREFS__MUSIC_VOLUME,Save.Music_volume);
		
		PlayerPrefs.Save();
	}

	/*========= Check_Save_Version =========*/
	public static bool Check_Save_Version()
	{
		bool out_of_date=false;
		
		// A missing version key counts as out of date, as does any stored version lower or higher
		// than the current one.
		if(PlayerPrefs.HasKey(Save.PLAYER_PREFS__SAVE_VERSION))
		{
			if(PlayerPrefs.GetInt(Save.PLAYER_PREFS__SAVE_VERSION)<SAVE_VERSION__CURRENT)
			{
				out_of_date=true;
			}
			else if(PlayerPrefs.GetInt(Save.PLAYER_PREFS__SAVE_VERSION)>SAVE_VERSION__CURRENT)
			{
				out_of_date=true;
			}
		}
		else
		{
			out_of_date=true;
		}
		
		return out_of_date;
	}

	/*========= Read_from_Disk =========*/
	public static bool Read_from_Disk()
	{
		bool out_of_date=false;
		
		for(int world=0;world<CGlobal.NUMBER_OF_WORLDS;world++)
		{
			// Defaults apply only when a key is missing: world 0 starts unlocked and every other
			// world starts locked.
			if(world==0)
			{
				Save.World_locked[world]=PlayerPrefs.GetInt(Save.PLAYER_PREFS__WORLD_LOCKED+"__"+System.Convert.ToString(world),WORLD_UNLOCKED);			
			}
			else
			{
				Save.World_locked[world]=PlayerPrefs.GetInt(Save.PLAYER_PREFS__WORLD_LOCKED+"__"+System.Convert.ToString(world),WORLD_LOCKED);
			}
			
			for(int level=0;level<CGlobal.NUMBER_OF_LEVELS_IN_WORLD;level++)
			{
				Save.Level_progress[world,level]=PlayerPrefs.GetInt(Save.PLAYER_PREFS__LEVEL_PROGRESS+"__"+System.Convert.ToString(world)+"_"+System.Convert.ToString(level),0);
				// Only the first level of the first world defaults to unlocked here, whereas
				// Set_Default_Progress unlocks the first level of every world.
				if(world==0 && level==0)
				{
					Save.Level_icon[world,level]=PlayerPrefs.GetInt(Save.PLAYER_PREFS__LEVEL_ICON+"__"+System.Convert.ToString(world)+"_"+System.Convert.ToString(level),ICON_UNLOCKED);	
				}
				else
				{
					Save.Level_icon[world,level]=PlayerPrefs.GetInt(Save.PLAYER_PREFS__LEVEL_ICON+"__"+System.Convert.ToString(world)+"_"+System.Convert.ToString(level),ICON_LOCKED);	
				}
			}
		}
		for(int i=0;i<CGlobal.NUMBER_OF_BONUS_LEVELS;i++)
		{
			Save.Bonus_level_record[i]=PlayerPrefs.GetInt(Save.PLAYER_PREFS__BONUS_LEVEL_RECORD+"__"+System.Convert.ToString(i),0);
		}
		// A missing locale falls back to Localization.Get_Current_Locale().
		Save.Locale=PlayerPrefs.GetInt(Save.PLAYER_PREFS__LOCALE,Localization.Get_Current_Locale());
		
		// The default of 1 comes from the value of WORLD_UNLOCKED. The CGlobal scroll positions
		// are synced to the loaded world and bonus level.
		Save.Current_world=PlayerPrefs.GetInt(Save.PLAYER_PREFS__CURRENT_WORLD,Save.WORLD_UNLOCKED);
		CGlobal.World_select_scroll=Save.Current_world;
		Save.Current_bonus_level=PlayerPrefs.GetInt(Save.PLAYER_PREFS__CURRENT_BONUS_LEVEL,0);
		CGlobal.Bonus_level_select_scroll=Save.Current_bonus_level;

		Save.Master_sound_volume=PlayerPrefs.GetFloat(Save.PLAYER_PREFS__MASTER_SOUND_VOLUME,DEFAULT_MASTER_SOUND_VOLUME);
		Save.Sound_volume=PlayerPrefs.GetFloat(Save.PLAYER_PREFS__SOUND_VOLUME,DEFAULT_SOUND_VOLUME);
		Save.Music_volume=PlayerPrefs.GetFloat(Save.PLAYER_PREFS__MUSIC_VOLUME,DEFAULT_MUSIC_VOLUME);

		return out_of_date;
	}

	/*========= Set_Default_Progress =========*/
	public static void Set_Default_Progress()
	{
		// Resets memory only; nothing reaches PlayerPrefs until Write_on_Disk is called.
		Save.Locale=Localization.Get_Current_Locale();
		
		Save.Current_world=Save.WORLD_UNLOCKED;
		CGlobal.World_select_scroll=Save.Current_world;
		Save.Current_bonus_level=0;
		CGlobal.Bonus_level_select_scroll=Save.Current_bonus_level;
		
		for(int world=0;world<CGlobal.NUMBER_OF_WORLDS;world++)
		{
			if(world==0)
			{
				Save.World_locked[world]=WORLD_UNLOCKED;
			}
			else
			{
				Save.World_locked[world]=WORLD_LOCKED;
			}
			for(int level=0;level<CGlobal.NUMBER_OF_LEVELS_IN_WORLD;level++)
			{
				Save.Level_progress[world,level]=0;
				// Level 0 of every world starts unlocked.
				if(level==0)
				{
					Save.Level_icon[world,level]=ICON_UNLOCKED;
				}
				else
				{
					Save.Level_icon[world,level]=ICON_LOCKED;
				}
			}
		}
		for(int i=0;i<CGlobal.NUMBER_OF_BONUS_LEVELS;i++)
		{
			Save.Bonus_level_record[i]=0;
		}
		Save.Master_sound_volume=DEFAULT_MASTER_SOUND_VOLUME;
		Save.Sound_volume=DEFAULT_SOUND_VOLUME;
		Save.Music_volume=DEFAULT_MUSIC_VOLUME;
	}
}
