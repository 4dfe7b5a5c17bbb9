/*
 * Turns pointer hits on GUI buttons into highlights, sounds and scene changes, and drags the world
 * and bonus level strips on the start menu. Select_GUI_Button looks at the object under the
 * pointer and records its type in CGlobal.Pressed_Button, plays a select sound on PC, and tints
 * the button through Set_Button_Pressed. Press_GUI_Button plays a click or locked sound and runs
 * the button's action only if Pressed_Button still holds that type or tap is false. It clears
 * Pressed_Button at the end every time. Menu_Scrolling can empty Pressed_Button partway through a
 * drag to cancel the press, and otherwise eases the strip to a whole index.
 * GUI_Buttons_Color_Restore puts every tint back to its normal colour.
 */
using UnityEngine;

public class GUI_Controls : MonoBehaviour {
	/// <summary>
	/// Each button kind has a normal colour and a brighter pressed colour.
	/// GUI_Buttons_Color_Restore sets the first and Select_GUI_Button sets the second.
	/// </summary>
	public static 	    Color			BUTTON_CONTINUE_COLOR	            = new Color(0f,   0.5f, 0f);
	public static 	    Color			BUTTON_CONTINUE_COLOR_PRESSED       = new Color(0f,   0.75f,0f);
	
	public static 	    Color			BUTTON_NEXT_COLOR	                = new Color(0f,   0.5f, 0f);
	public static 	    Color			BUTTON_NEXT_COLOR_PRESSED		    = new Color(0f,   0.75f,0f);

	public static 	    Color			BUTTON_RESTART_COLOR	            = new Color(0f,   0.25f,0.5f);
	public static 	    Color			BUTTON_RESTART_COLOR_PRESSED		= new Color(0f,   0.4f, 0.75f);
	
	public static 	    Color			BUTTON_QUIT_COLOR		            = new Color(0.5f, 0f,   0f);
	public static 	    Color			BUTTON_QUIT_COLOR_PRESSED		    = new Color(0.75f,0f,   0f);
	
	public static 	    Color			BUTTON_BACK_COLOR		            = new Color(0.5f, 0.5f, 0.5f);
	public static 	    Color			BUTTON_BACK_COLOR_PRESSED		    = new Color(0.75f,0.75f,0.75f);

	public static 	    Color			BUTTON_WIN_COLOR		            = new Color(0.75f,0.75f,0f);
	public static 	    Color			BUTTON_WIN_COLOR_PRESSED		    = new Color(1f,   1f,   0f);
	
	public static 	    Color			BUTTON_START_GAME_COLOR	            = new Color(0f,   0.5f, 0f);
	public static 	    Color			BUTTON_START_GAME_COLOR_PRESSED     = new Color(0f,   0.75f,0f);
	
	public static 	    Color			BUTTON_WORLD_COLOR		            = new Color(0.5f, 0.5f, 0.5f);
	public static 	    Color			BUTTON_WORLD_COLOR_PRESSED		    = new Color(0.6f, 0.6f, 0.6f);

	public static 	    Color			BUTTON_BONUS_LEVEL_COLOR	        = new Color(0.5f, 0.5f, 0.5f);
	public static 	    Color			BUTTON_BONUS_LEVEL_COLOR_PRESSED	    = new Color(0.6f, 0.6f, 0.6f);
	
	public static 	    Color			BUTTON_LEVEL_COLOR	                = new Color(0.5f, 0.5f, 0.5f);
	public static 	    Color			BUTTON_LEVEL_COLOR_PRESSED		    = new Color(0.6f, 0.6f, 0.6f);
	
	public static 	    Color			BUTTON_CHANGE_LOCALE_START_COLOR		= new Color(0.5f, 0.5f, 0.5f);
	public static 	    Color			BUTTON_CHANGE_LOCALE_START_COLOR_PRESSED= new Color(0.75f,0.75f,0.75f);
	
	public static 	    Color			BUTTON_RESET_PROGRESS_COLOR		        = new Color(0.5f, 0.5f, 0.5f);
	public static 	    Color			BUTTON_RESET_PROGRESS_COLOR_PRESSED	    = new Color(0.75f,0.75f,0.75f);
	
	/// <summary>
	/// Press_GUI_Button needs this flag on touch builds before a world or bonus level press can
	/// make a sound. Menu_Scrolling clears it once a drag goes past the allowed distance.
	/// </summary>
	public static		bool			Sound__scrolling_worlds_now		= false;
	/// <summary>
	/// Holds the world or bonus level number last hovered, so the select sound plays only when the
	/// pointer moves onto a different one. It is reset to -1 when the pointer leaves the buttons on
	/// PC, and -1 matches no button.
	/// </summary>
	private static		int				Sound__world_num				= -1;
	private static		int				Sound__level_num				= -1;

	/// <summary>
	/// On the start menu only active buttons are reset, and null entries are skipped. In a level
	/// the pause-menu buttons are reset whenever they exist, active or not.
	/// </summary>
	public static void GUI_Buttons_Color_Restore() {
		if(CGlobal.Type_of_level == "start_menu") {
			if(CGlobal.GUI_Button_Back != null && CGlobal.GUI_Button_Back.activeSelf)
				CGlobal.GUI_Button_Back.guiTexture.color = BUTTON_BACK_COLOR;
			if(CGlobal.GUI_Button_Start_Game != null && CGlobal.GUI_Button_Start_Game.activeSelf)
				CGlobal.GUI_Button_Start_Game.guiTexture.color = BUTTON_START_GAME_COLOR;
			
			if(CGlobal.GUI_Button_Change_Locale_Start != null && CGlobal.GUI_Button_Change_Locale_Start.activeSelf)
				CGlobal.GUI_Button_Change_Locale_Start.guiTexture.color = BUTTON_CHANGE_LOCALE_START_COLOR;
			if(CGlobal.GUI_Button_Reset_Progress != null && CGlobal.GUI_Button_Reset_Progress.activeSelf)
				CGlobal.GUI_Button_Reset_Progress.guiTexture.color = BUTTON_RESET_PROGRESS_COLOR;
			
			foreach(GameObject Button_World in CGlobal.GUI_Worlds)
				if(Button_World != null && Button_World.activeSelf)
					Button_World.guiTexture.color = BUTTON_WORLD_COLOR;
			
			foreach(GameObject Button_Bonus_Level in CGlobal.GUI_Bonus_Levels)
				if(Button_Bonus_Level != null && Button_Bonus_Level.activeSelf)
					Button_Bonus_Level.guiTexture.color = BUTTON_BONUS_LEVEL_COLOR;
			
			// A level button is tinted through its children, not itself. Every active child except
			// the "text" subtype takes the colour, so the level number label keeps its own colour.
			// Each child must carry a GUI_Size component.
			foreach(GameObject Button_Level in CGlobal.GUI_Levels)
				if(Button_Level != null && Button_Level.activeSelf) 
					foreach (Transform child in Button_Level.transform)
						if(child.gameObject.activeSelf && child.gameObject.GetComponent<GUI_Size>().Subtype != "text")
							child.guiTexture.color = BUTTON_LEVEL_COLOR;
		}
		else {
			if(CGlobal.GUI_Button_Continue != null)
				CGlobal.GUI_Button_Continue.guiTexture.color = BUTTON_CONTINUE_COLOR;
			if(CGlobal.GUI_Button_Restart != null)
				CGlobal.GUI_Button_Restart.guiTexture.color = BUTTON_RESTART_COLOR;
			if(CGlobal.GUI_Button_Quit != null)
				CGlobal.GUI_Button_Quit.guiTexture.color = BUTTON_QUIT_COLOR;
			if(CGlobal.GUI_Button_Next != null)
				CGlobal.GUI_Button_Next.guiTexture.color = BUTTON_NEXT_COLOR;
			if(CGlobal.GUI_Button_Win != null)
				CGlobal.GUI_Button_Win.guiTexture.color = BUTTON_WIN_COLOR;
		}
	}

	/// <summary>
	/// Runs only on the world and bonus level select screens. While a drag is active the strip
	/// follows the pointer. Otherwise it eases toward the nearest whole index.
	/// </summary>
	public static void Menu_Scrolling() {
		if(CGlobal.Type_of_level == "start_menu") {
			if(CGlobal.Menu_type == CGlobal.MENU_TYPE__SELECT_WORLD || CGlobal.Menu_type == CGlobal.MENU_TYPE__SELECT_BONUS_LEVEL) {
			 if(CGlobal.Scrolling_now) {
					if(CGlobal.Pc_Build()) {
						// The scroll is recomputed only when the mouse has moved since the last
						// frame, which also limits Change_GUI redraw requests to frames that had
						// movement.
						if(new Vector2(Input.mousePosition.x,Input.mousePosition.y) != CGlobal.Zooming_touch_1_last_pos) {
							if(CGlobal.Menu_type == CGlobal.MENU_TYPE__SELECT_WORLD) {
								// The horizontal drag is turned into button steps by dividing by
								// screen height and by the button interval. For example, with a
								// 200 px drag right, an 800 px high screen and an interval of
								// 0.25, the result is 200/800/0.25 = 1, so the scroll falls by one
								// from where the drag began.
								CGlobal.World_select_scroll 	= CGlobal.World_select_start_scroll - (Input.mousePosition.x - CGlobal.Zooming_touch_1_pos.x)/Screen.height/GUI_Size.BUTTON_WORLD_INTERVAL;
								// The world range goes up to NUMBER_OF_WORLDS, while the bonus
								// range below stops at NUMBER_OF_BONUS_LEVELS-1. World index 0 is
								// the extra entry that is unlocked by treasure.
								CGlobal.Check_Float_Range(ref CGlobal.World_select_scroll,	0,	CGlobal.NUMBER_OF_WORLDS);
							}
							else
							if(CGlobal.Menu_type == CGlobal.MENU_TYPE__SELECT_BONUS_LEVEL) {
								CGlobal.Bonus_level_select_scroll 	= CGlobal.Bonus_level_select_start_scroll - (Input.mousePosition.x - CGlobal.Zooming_touch_1_pos.x)/Screen.height/GUI_Size.BUTTON_WORLD_INTERVAL;
								CGlobal.Check_Float_Range(ref CGlobal.Bonus_level_select_scroll,	0,	CGlobal.NUMBER_OF_BONUS_LEVELS-1);
							}
							
							// Once the drag spans WORLD_SELECT_SCROLL_ALLOWED steps or more, the
							// pending press is dropped. Releasing the pointer then leaves
							// Pressed_Button empty, so Press_GUI_Button does not open the world or
							// bonus level under it.
							if(Mathf.Abs((Input.mousePosition.x - CGlobal.Zooming_touch_1_pos.x)/Screen.height/GUI_Size.BUTTON_WORLD_INTERVAL)>=CGlobal.WORLD_SELECT_SCROLL_ALLOWED) {
								CGlobal.Pressed_Button		= string.Empty;
								Sound__scrolling_worlds_now	= false;
							}
							
							CGlobal.Change_GUI				= CGlobal.CHANGE_GUI_MAX;
						}
						// Stored every frame, even when the position did not change, so the next
						// frame compares against the latest position.
						CGlobal.Zooming_touch_1_last_pos 	= new Vector2(Input.mousePosition.x,Input.mousePosition.y);
					}
					else
					if(CGlobal.Pressed_Button != "back")
						for(int i=0;i<Input.touches.Length;i++)
							if(Input.touches[i].fingerId == CGlobal.Zooming_touch_1) {
								if(Input.touches[i].position != CGlobal.Zooming_touch_1_last_pos) {
									if(CGlobal.Menu_type == CGlobal.MENU_TYPE__SELECT_WORLD) {
										CGlobal.World_select_scroll 	= CGlobal.World_select_start_scroll - (Input.touches[i].position.x - CGlobal.Zooming_touch_1_pos.x)/Screen.height/GUI_Size.BUTTON_WORLD_INTERVAL;
										CGlobal.Check_Float_Range(ref CGlobal.World_select_scroll,	0,	CGlobal.NUMBER_OF_WORLDS);
									}
									else
									if(CGlobal.Menu_type == CGlobal.MENU_TYPE__SELECT_BONUS_LEVEL) {
										CGlobal.Bonus_level_select_scroll 	= CGlobal.Bonus_level_select_start_scroll - (Input.touches[i].position.x - CGlobal.Zooming_touch_1_pos.x)/Screen.height/GUI_Size.BUTTON_WORLD_INTERVAL;
										CGlobal.Check_Float_Range(ref CGlobal.Bonus_level_select_scroll,	0,	CGlobal.NUMBER_OF_BONUS_LEVELS-1);
									}
									
									if(Mathf.Abs((Input.touches[i].position.x - CGlobal.Zooming_touch_1_pos.x)/Screen.height/GUI_Size.BUTTON_WORLD_INTERVAL)>=CGlobal.WORLD_SELECT_SCROLL_ALLOWED) {
										CGlobal.Pressed_Button		= string.Empty;
										Sound__scrolling_worlds_now	= false;
									}
									
									CGlobal.Change_GUI				= CGlobal.CHANGE_GUI_MAX;
								}
								CGlobal.Zooming_touch_1_last_pos 	= Input.touches[i].position;
								break;
							}
				}
				else {
					// Snapping: the fractional part of the scroll decides the direction. At 0.5 or
					// above it moves up, and above 0 but below 0.5 it moves down. When it is
					// exactly 0 nothing happens, and no redraw is requested.
					if(CGlobal.Menu_type == CGlobal.MENU_TYPE__SELECT_WORLD) {
						// Adding 10 keeps the divisor Mathf.Floor(...) above zero. For a scroll
						// near 0, x % Floor(x) would otherwise divide by zero. For x of 10 or
						// more, x % Floor(x) equals the fractional part. For example, 12.3 % 12 =
						// 0.3.
						if((CGlobal.World_select_scroll+10)%Mathf.Floor(CGlobal.World_select_scroll+10) >= 0.5f) {
							CGlobal.World_select_scroll		        += CGlobal.WORLD_SELECT_AUTOSCROLL_SPEED * CGlobal.Time_Const();
							// Crossing the next integer makes the fraction wrap below 0.5, and the
							// value is then snapped down to that integer. For example, 2.7 rises
							// to 3.02, the fraction 0.02 is below 0.5, and the scroll becomes 3.
							if((CGlobal.World_select_scroll+10)%Mathf.Floor(CGlobal.World_select_scroll+10) < 0.5f)
								CGlobal.World_select_scroll 		= Mathf.Floor(CGlobal.World_select_scroll);
							
							CGlobal.Check_Float_Range(ref CGlobal.World_select_scroll,	0,	CGlobal.NUMBER_OF_WORLDS);
							
							CGlobal.Change_GUI						= CGlobal.CHANGE_GUI_MAX;
						}
						else
						if((CGlobal.World_select_scroll+10)%Mathf.Floor(CGlobal.World_select_scroll+10) > 0) {
							CGlobal.World_select_scroll		        -= CGlobal.WORLD_SELECT_AUTOSCROLL_SPEED * CGlobal.Time_Const();
							// Crossing the lower integer makes the fraction wrap to 0.5 or above,
							// and the value is snapped up. For example, 2.2 falls to 1.98, the
							// fraction 0.98 is at least 0.5, and the scroll becomes 2.
							if((CGlobal.World_select_scroll+10)%Mathf.Floor(CGlobal.World_select_scroll+10) >= 0.5f)
								CGlobal.World_select_scroll 		= Mathf.Ceil(CGlobal.World_select_scroll);
							
							CGlobal.Check_Float_Range(ref CGlobal.World_select_scroll,	0,	CGlobal.NUMBER_OF_WORLDS);
							
							CGlobal.Change_GUI						= CGlobal.CHANGE_GUI_MAX;
						}
					}
					else
					if(CGlobal.Menu_type == CGlobal.MENU_TYPE__SELECT_BONUS_LEVEL) {
						if((CGlobal.Bonus_level_select_scroll+10)%Mathf.Floor(CGlobal.Bonus_level_select_scroll+10) >= 0.5f) {
							CGlobal.Bonus_level_select_scroll	    += CGlobal.WORLD_SELECT_AUTOSCROLL_SPEED * CGlobal.Time_Const();
							if((CGlobal.Bonus_level_select_scroll+10)%Mathf.Floor(CGlobal.Bonus_level_select_scroll+10) < 0.5f)
								CGlobal.Bonus_level_select_scroll 	= Mathf.Floor(CGlobal.Bonus_level_select_scroll);
							
							CGlobal.Check_Float_Range(ref CGlobal.Bonus_level_select_scroll,	0,	CGlobal.NUMBER_OF_BONUS_LEVELS-1);
							
							CGlobal.Change_GUI						= CGlobal.CHANGE_GUI_MAX;
						}
						else
						if((CGlobal.Bonus_level_select_scroll+10)%Mathf.Floor(CGlobal.Bonus_level_select_scroll+10) > 0) {
							CGlobal.Bonus_level_select_scroll	    -= CGlobal.WORLD_SELECT_AUTOSCROLL_SPEED * CGlobal.Time_Const();
							if((CGlobal.Bonus_level_select_scroll+10)%Mathf.Floor(CGlobal.Bonus_level_select_scroll+10) >= 0.5f)
								CGlobal.Bonus_level_select_scroll 	= Mathf.Ceil(CGlobal.Bonus_level_select_scroll);
							
							CGlobal.Check_Float_Range(ref CGlobal.Bonus_level_select_scroll,	0,	CGlobal.NUMBER_OF_BONUS_LEVELS-1);
							
							CGlobal.Change_GUI						= CGlobal.CHANGE_GUI_MAX;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// The press is matched by type string and not by object. For level buttons the type is read
	/// from the "Number_of_Level" child, so moving between two level buttons still counts as the
	/// same button.
	/// </summary>
	private static void Set_Button_Pressed(TouchPhase touch_phase, GameObject button, Color color) {
		// On a touch's first frame this only records which type was pressed. A touch build tints
		// the button on later frames, once the finger is still over the same type.
		if(touch_phase == TouchPhase.Began) {
			if(button.transform.FindChild("Number_of_Level") != null)
				CGlobal.Pressed_Button	= button.transform.FindChild("Number_of_Level").GetComponent<GUI_Size>().Type;
			else
				CGlobal.Pressed_Button	= button.GetComponent<GUI_Size>().Type;
		}

		if(touch_phase != TouchPhase.Began || CGlobal.Pc_Build()) {
			bool same_button = false;
			if(button.transform.FindChild("Number_of_Level") != null) {
				if(CGlobal.Pressed_Button == button.transform.FindChild("Number_of_Level").GetComponent<GUI_Size>().Type)
					same_button = true;
 			}
			else
			if(CGlobal.Pressed_Button == button.GetComponent<GUI_Size>().Type)
				same_button = true;
			
			// PC builds tint whatever is under the mouse, which gives a hover effect.
			if(same_button || CGlobal.Pc_Build()) {
				// Level buttons tint their non-text children, as GUI_Buttons_Color_Restore does,
				// so restoring and pressing affect the same parts.
				if(CGlobal.Pressed_Button != "level")
					button.guiTexture.color = color;
				else
					foreach (Transform child in button.transform)
						if(child.gameObject.activeSelf && child.gameObject.GetComponent<GUI_Size>().Subtype != "text")
							child.guiTexture.color = color;
			}
		}
	}

	/// <summary>
	/// The hit test is repeated on each use instead of being stored. Every read assumes the hit
	/// object still has a GUI_Size component.
	/// </summary>
	public static void Select_GUI_Button(Vector2 click_position, TouchPhase touch_phase, bool tap) {
		if(CGlobal.Touch_GUI_Buttons.HitTest(click_position) != null) {
			if(CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.tag == "button") {
				string Type	= CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.GetComponent<GUI_Size>().Type;

				bool New	= false;
				
				// New decides whether the select sound plays. The sound plays only when the
				// pointer enters a different, unlocked target. Sound and music buttons never make
				// it.
				if(CGlobal.Pressed_Button != Type && Type != "pause") {
					if(Type == "level") {
						// The level number comes from the displayed label text of the root's
						// "Number_of_Level" child. Convert.ToInt32 throws if that text is not a
						// number. Save arrays are 0-based, so level 1 maps to column 0.
						Sound__level_num = System.Convert.ToInt32(CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.root.FindChild("Number_of_Level").guiText.text);
						if(Save.Level_icon[Save.Current_world-1,Sound__level_num-1] != Save.ICON_LOCKED)
							New = true;
					}
					else
					if(Type == "world") {
						// Subtype_int 0 is the world entry unlocked by treasure. Any other value n
						// is checked against World_locked[n-1].
						Sound__world_num = CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.GetComponent<GUI_Size>().Subtype_int;
						if(CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.GetComponent<GUI_Size>().Subtype_int != 0) {
							if(Save.World_locked[Sound__world_num-1] != Save.WORLD_LOCKED)
								New = true;
						}
						else
						if(CGlobal.Treasury >= CGlobal.BONUS_LEVEL_TREASURES_REQUIRED[0])
							New = true;
					}
					else
					if(Type == "bonus_level") {
						Sound__world_num = CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.GetComponent<GUI_Size>().Subtype_int;
						if(CGlobal.Treasury >= CGlobal.BONUS_LEVEL_TREASURES_REQUIRED[CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.GetComponent<GUI_Size>().Subtype_int])
							New = true;
					}
					else
						if(Type != "sound" && Type != "music")
							New = true;
				}
				else
				if(Type == "pause") {
					if(!CGlobal.Pc_Build())
						if(touch_phase == TouchPhase.Began)
							Sound.Play_GUI_Sound(Sound.TYPE_OF_SOUND__GUI_BUTTON_CLICK);
				}
				else
				if(Type == "level") {
					// Level and world buttons share one type each. The recorded number is
					// therefore compared, so sliding onto a neighbouring button of the same kind
					// counts as new.
					if(Sound__level_num != System.Convert.ToInt32(CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.root.FindChild("Number_of_Level").guiText.text)) {
						Sound__level_num = System.Convert.ToInt32(CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.root.FindChild("Number_of_Level").guiText.text);
						New = true;
					}
				}
				else
				if(Type == "world" || Type == "bonus_level") {
					if(Sound__world_num != CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.GetComponent<GUI_Size>().Subtype_int) {
						Sound__world_num = CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.GetComponent<GUI_Size>().Subtype_int;
						New = true;
					}
				}

				// The select (hover) sound is for PC only. Touch builds hear only the click
				// sounds.
				if(New && CGlobal.Pc_Build())
					Sound.Play_GUI_Sound(Sound.TYPE_OF_SOUND__GUI_SELECT_BUTTON);

				// Touch builds pause here as soon as the finger lands. Press_GUI_Button pauses
				// only when tap is false.
				if(Type == "pause") {
					if(!CGlobal.Pc_Build()) {
						if(touch_phase == TouchPhase.Began)
							CGlobal.Pause_Game(true,false);
					}
				}
				else
				if(Type == "level") {
					// Locked levels are never tinted, so a locked button shows no pressed state.
					if(Save.Level_icon[Save.Current_world-1,System.Convert.ToInt32(CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.root.FindChild("Number_of_Level").guiText.text) - 1] != Save.ICON_LOCKED)
						Set_Button_Pressed(touch_phase,CGlobal.GUI_Levels[Save.Current_world-1,System.Convert.ToInt32(CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.root.FindChild("Number_of_Level").guiText.text)-1], BUTTON_LEVEL_COLOR_PRESSED);
				}
				else
				if(Type == "win")
					Set_Button_Pressed(touch_phase,CGlobal.GUI_Button_Win,BUTTON_WIN_COLOR_PRESSED);
				else
				if(Type == "continue")
					Set_Button_Pressed(touch_phase,CGlobal.GUI_Button_Continue,BUTTON_CONTINUE_COLOR_PRESSED);
				else
				if(Type == "next")
					Set_Button_Pressed(touch_phase,CGlobal.GUI_Button_Next,BUTTON_NEXT_COLOR_PRESSED);
				else
				if(Type == "restart")
					Set_Button_Pressed(touch_phase,CGlobal.GUI_Button_Restart,BUTTON_RESTART_COLOR_PRESSED);
				else
				if(Type == "quit")
					Set_Button_Pressed(touch_phase,CGlobal.GUI_Button_Quit,BUTTON_QUIT_COLOR_PRESSED);
				else
				if(Type == "start_game")
					Set_Button_Pressed(touch_phase,CGlobal.GUI_Button_Start_Game,BUTTON_START_GAME_COLOR_PRESSED);
				else
				if(Type == "back")
					Set_Button_Pressed(touch_phase,CGlobal.GUI_Button_Back,BUTTON_BACK_COLOR_PRESSED);
				else
				if(Type == "change_locale_start")
					Set_Button_Pressed(touch_phase,CGlobal.GUI_Button_Change_Locale_Start,BUTTON_CHANGE_LOCALE_START_COLOR_PRESSED);
				else
				if(Type == "reset_progress")
					Set_Button_Pressed(touch_phase,CGlobal.GUI_Button_Reset_Progress,BUTTON_RESET_PROGRESS_COLOR_PRESSED);
				else
				if(Type == "world") {
					// Locked entries are not tinted. A world entry passes if its save flag is
					// unlocked, and entry 0 and bonus levels pass if Treasury reaches the required
					// amount.
					if(CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.GetComponent<GUI_Size>().Subtype_int == 0) {
						if(CGlobal.Treasury >= CGlobal.BONUS_LEVEL_TREASURES_REQUIRED[0])
							Set_Button_Pressed(touch_phase,CGlobal.GUI_Worlds[0],BUTTON_WORLD_COLOR_PRESSED);
					}
					else
					if(Save.World_locked[CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.GetComponent<GUI_Size>().Subtype_int-1] != Save.WORLD_LOCKED)
						Set_Button_Pressed(touch_phase,CGlobal.GUI_Worlds[CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.GetComponent<GUI_Size>().Subtype_int],BUTTON_BONUS_LEVEL_COLOR_PRESSED);
				}
				else
				if(Type == "bonus_level" && CGlobal.Treasury >= CGlobal.BONUS_LEVEL_TREASURES_REQUIRED[CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.GetComponent<GUI_Size>().Subtype_int]) 
					Set_Button_Pressed(touch_phase,CGlobal.GUI_Bonus_Levels[CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.GetComponent<GUI_Size>().Subtype_int],BUTTON_WORLD_COLOR_PRESSED);

				// The first tapped type of the press is kept in Pressed_Runner. Later types are
				// ignored until something else empties it.
				if(tap && CGlobal.Pressed_Runner == string.Empty)
					CGlobal.Pressed_Runner = Type;
			}
			
			else
			if(CGlobal.Pc_Build() && CGlobal.Pressed_Button != string.Empty) {
				CGlobal.Pressed_Button			= string.Empty;
				Sound__world_num				= -1;
				Sound__level_num				= -1;
			}
		}
		else
		if(CGlobal.Pc_Build() && CGlobal.Pressed_Button != string.Empty) {
			CGlobal.Pressed_Button				= string.Empty;
			Sound__world_num					= -1;
			Sound__level_num					= -1;
		}
	}

	/// <summary>
	/// The sound depends on whether the target is available. The action runs only when the type
	/// matches the press recorded by Select_GUI_Button, or when tap is false.
	/// </summary>
	public static void Press_GUI_Button(Vector2 click_position, bool tap) {
		if(CGlobal.Touch_GUI_Buttons.HitTest(click_position) != null) {
			if(CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.tag == "button") {
				string Type	= CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.GetComponent<GUI_Size>().Type;
				
				bool allowed	= false;
				bool locked	= false;

				// A locked level plays the locked sound. Any type not named here always plays the
				// click sound.
				if(Type == "level") {
					if(Save.Level_icon[Save.Current_world-1,System.Convert.ToInt32(CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.root.FindChild("Number_of_Level").guiText.text) - 1] != Save.ICON_LOCKED)
						allowed = true;
					else
						locked = true;
				}
				else
				if(Type == "world") {
					// On touch builds, world and bonus level buttons make no sound unless
					// Sound__scrolling_worlds_now is set. A drag that clears it therefore releases
					// silently.
					if(CGlobal.Pc_Build() || (Sound__scrolling_worlds_now && !CGlobal.Pc_Build())) {
						if(CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.GetComponent<GUI_Size>().Subtype_int != 0) {
							if(Save.World_locked[CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.GetComponent<GUI_Size>().Subtype_int-1] != Save.WORLD_LOCKED)
								allowed = true;
							else
								locked = true;
						}
						else
						if(CGlobal.Treasury >= CGlobal.BONUS_LEVEL_TREASURES_REQUIRED[0])
							allowed = true;
						else
							locked = true;
					}
				}
				else
				if(Type == "bonus_level") {
					if(CGlobal.Pc_Build() || (Sound__scrolling_worlds_now && !CGlobal.Pc_Build())) {
						if(CGlobal.Treasury >= CGlobal.BONUS_LEVEL_TREASURES_REQUIRED[CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.GetComponent<GUI_Size>().Subtype_int])
							allowed = true;
						else
							locked = true;
					}
				}
				else
					allowed = true;

				if(allowed)
					Sound.Play_GUI_Sound(Sound.TYPE_OF_SOUND__GUI_BUTTON_CLICK);
				else
				if(locked)
					Sound.Play_GUI_Sound(Sound.TYPE_OF_SOUND__GUI_BUTTON_LOCKED);

				// When tap is true, a release over a different type than the one pressed, or after
				// a drag has cleared Pressed_Button, does nothing.
				if((Type == CGlobal.Pressed_Button || !tap)) {
					if(!tap && Type == "pause")
						CGlobal.Pause_Game(true,false);
					
					if(Type == "continue")
						CGlobal.Pause_Game(false,false);
					else
					if(Type == "next") {
						// Each pause-menu action unpauses first, then leaves.
						CGlobal.Pause_Game(false,false);

						// After the world's last level, play returns to the level select menu
						// instead of loading a level past the end. For example, with 10 levels in
						// a world, finishing level 10 opens the menu.
						if(CGlobal.Current_level < CGlobal.NUMBER_OF_LEVELS_IN_WORLD)
							CGlobal.Load_Level(CGlobal.Current_level + 1);
						else
							CGlobal.Load_Scene_Main_Menu(CGlobal.MENU_TYPE__SELECT_LEVEL);
					}
					else
					if(Type == "restart") {
						CGlobal.Pause_Game(false,false);
						// Restart reloads the scene that is loaded now, passing true. Reset
						// progress below passes false.
						CGlobal.Start_Loading_Level(Application.loadedLevel,true);
					}

					else
					if(Type == "quit") {
						CGlobal.Pause_Game(false,false);
						CGlobal.Load_Scene_Main_Menu(CGlobal.MENU_TYPE__SELECT_LEVEL);
					}
					else
					if(Type == "start_game")
						CGlobal.Load_Select_World();
					else
					if(Type == "reset_progress") {
						// Progress is reset and written to disk before the scene reloads, so the
						// reload starts from the default progress.
						Save.Set_Default_Progress();
						Save.Write_on_Disk();

						CGlobal.Start_Loading_Level(Application.loadedLevel,false);
					}
					else
					if(Type == "change_locale_start")
						Localization.Change_Locale();
					else
					if(Type == "back") {
						// Back goes up one screen: world select goes to the main menu, and level
						// or bonus level select goes to world select. Other menu types ignore it.
						if(CGlobal.Menu_type == CGlobal.MENU_TYPE__SELECT_WORLD)
							CGlobal.To_Main_Menu();
						else
						if(CGlobal.Menu_type == CGlobal.MENU_TYPE__SELECT_LEVEL)
							CGlobal.Load_Select_World();
						else
						if(CGlobal.Menu_type == CGlobal.MENU_TYPE__SELECT_BONUS_LEVEL)
							CGlobal.Load_Select_World();
					}
					else
					if(Type == "world") {
						// The unlock checks are repeated here, so a locked entry that reaches this
						// point still cannot load.
						if(CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.GetComponent<GUI_Size>().Subtype_int == 0) {
							if(CGlobal.Treasury >= CGlobal.BONUS_LEVEL_TREASURES_REQUIRED[0])
								CGlobal.Load_Select_Level(CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.GetComponent<GUI_Size>().Subtype_int);
						}
						else
						if(Save.World_locked[CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.GetComponent<GUI_Size>().Subtype_int-1] != Save.WORLD_LOCKED)
							CGlobal.Load_Select_Level(CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.GetComponent<GUI_Size>().Subtype_int);
					}
					else
					if(Type == "bonus_level") {
						if(CGlobal.Treasury >= CGlobal.BONUS_LEVEL_TREASURES_REQUIRED[CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.GetComponent<GUI_Size>().Subtype_int])
							CGlobal.Load_Bonus_Level(CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.GetComponent<GUI_Size>().Subtype_int);
					}
					else
					if(Type == "level") {
						// Load_Level gets the 1-based number from the label, while the lock check
						// uses number-1.
						if(Save.Level_icon[Save.Current_world-1,System.Convert.ToInt32(CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.root.FindChild("Number_of_Level").guiText.text) - 1] != Save.ICON_LOCKED)
							CGlobal.Load_Level(System.Convert.ToInt32(CGlobal.Touch_GUI_Buttons.HitTest(click_position).transform.root.FindChild("Number_of_Level").guiText.text));
					}
				}

				// When tap is false, the type is always stored in Pressed_Runner, whether or not
				// an action ran.
				if(!tap)
					CGlobal.Pressed_Runner = Type;
			}
		}
		
		// The press always ends here, hit or miss, so the next press starts with no recorded
		// button.
		if(CGlobal.Pressed_Button != string.Empty)
			CGlobal.Pressed_Button = string.Empty;
	}
}
