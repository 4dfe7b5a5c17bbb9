/*
 * Holds the game's shared state as static fields and drives each scene's life cycle from one
 * MonoBehaviour placed in every scene. Awake runs on every scene load. On the first load of the
 * process it also creates the music object and loads or resets saved progress, and in the editor
 * it may schedule a reload. On every load it resets the per-level statics and instantiates the GUI
 * prefabs for either a level or the start menu, leaving most of them hidden. Update and
 * FixedUpdate then hand each frame to On_Update and to the Game_Controls routines, which read and
 * write the same statics. The menu and loading methods toggle those instantiated objects or
 * compute a scene index, so Awake's setup must have run before any of them is called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Static members keep their values across scene loads, while instance fields come from each
/// scene's own copy of the component. For that reason Awake copies the Inspector values
/// (Set_treasure_win_min, Set_treasure_win_max, Type_of_level_setter, World_num) into statics and
/// resets the per-level statics on every load.
/// </summary>
public class CGlobal : MonoBehaviour 
{	
	/// <summary>
	/// Passed to Application.targetFrameRate in Awake.
	/// </summary>
	private const int MAX_FPS = 100;

	#region Debug -- Prefabs to some objects
	//Prefab to debug text (or null if not using in-game debug text)
	public static GameObject Debug_Text;
	#endregion

	#region Debug -- platform and program launched first time
	/// <summary>
	/// Pc_Build reads this flag only inside the Windows or macOS editor; standalone and web players
	/// count as PC whatever it holds.
	/// </summary>
	public static bool PC_BUILD = true;
	//Debug mode on (enable debug features)
	public static bool DEBUG_BUILD = true;
	//Reset save file data
	public static bool DEBUG_RESET_SAVE = false;
	//Unlock all levels in game
	public static bool DEBUG_UNLOCK_ALL = false;
	//Hide all secret walls
	public static bool DEBUG_HIDE_SECRET_WALLS = false;
	//Mute sound in game
	public static bool DEBUG_MUTE_SOUND = false;
	//Program was launched for first time or not
	public static bool Program_launched = false;
	#endregion

	#region Number of worlds and levels
	/// <summary>
	/// Sizes GUI_Levels and GUI_World_Titles and bounds the loops that unlock, list and total
	/// levels. Numbered worlds are 1 to 3, and world 0 is used for bonus levels.
	/// </summary>
	public const int NUMBER_OF_WORLDS = 3;
	/// <summary>
	/// Also the stride between worlds in Load_Level's scene index: world w, level l loads scene 3 +
	/// 16 * (w - 1) + l.
	/// </summary>
	public const int NUMBER_OF_LEVELS_IN_WORLD = 16;
	/// <summary>
	/// Length of GUI_Bonus_Levels and the exclusive upper bound for the index kept by
	/// Save_Current_Bonus_Level, which clamps it to 0..2.
	/// </summary>
	public const int NUMBER_OF_BONUS_LEVELS = 3;
	public static string BONUS_LEVEL_PREFIX = "bonus_level_";
	//Treasures required to unlock every bonus level
	public static int[] BONUS_LEVEL_TREASURES_REQUIRED = new int[]{100, 850, 1700};
	#endregion

	#region Calculate screen dpi to resize GUI
	public const float SCREEN_DEFAULT_DPI = 160.0f;
	/// <summary>
	/// Replaced in Awake by Screen.dpi. Values of 1 or less, including the 0 Unity reports when it
	/// cannot determine the DPI, fall back to the 160 default.
	/// </summary>
	public static float Screen_dpi = SCREEN_DEFAULT_DPI;
	public const float INCH_TO_CENTIMETERS = 2.54f;
	#endregion
	#region Some Finger Parameters
	//Finger radius
	public const float FINGER_RADIUS = 0.5f;
	public const float ZOOM_DISTANCE_BETWEEN_FINGER = 1.0f;
	#endregion

	/// <summary>
	/// Playback position of this object's AudioSource. On_Update records it every frame while an
	/// asynchronous scene load is pending, and the next scene's Awake writes it back to the
	/// AudioSource.
	/// </summary>
	public static float Music_stop_time = 0.0f;

	// Volumes of full sound and music sliders.
	public const float DEFAULT_SOUND_VOLUME = 1.0f;
	public const float DEFAULT_MUSIC_VOLUME = 1.0f;

	#region Cursor textures
	/// <summary>
	/// Loaded from Resources in Awake and drawn by OnGUI at the mouse position, because Awake hides
	/// the system cursor.
	/// </summary>
	public static Texture2D Cursor_normal;
	public static Texture2D Cursor_attack;
	public static Texture2D Cursor_scroll;
	#endregion

	#region Some Scrolling Parameters
	//Scroll parameters
	public const float SHIFT_PIVOT_SPEED_KOEF = 0.2f;
	/// <summary>
	/// Instance of the Levitation effect prefab, created inactive by Awake in level scenes only; it
	/// stays null in menu scenes.
	/// </summary>
	public static GameObject Shift_pivot = null;
	public const float SHIFT_PIVOT_RADIUS_KOEF = 0.25f;
	public static float Shift_pivot_radius = 0.0f;
	#endregion

	#region Some Zooming Parameters
	//Zooming flags. 0 = no, 1 = waiting, 2 = yes.
	public const int ZOOMING_NO = 0;
	public const int ZOOMING_READY = 1;
	public const int ZOOMING_YES = 2;
	/// <summary>
	/// Holds one of the three ZOOMING_ constants. It is reset to ZOOMING_NO on level load and
	/// whenever Pause_Game stops the game, and OnGUI draws the scroll cursor only while it equals
	/// ZOOMING_YES.
	/// </summary>
	public static int Zooming_now = ZOOMING_NO;
	public static int Zooming_touch_1 = 0; //Scrolling finger 
	public static int Zooming_touch_2 = 0; //Zooming finger
	public static float Zooming_distance = 0.0f; //Distance between screen center and position of finger on screen
	public static float Zoom_on_start = Camera_Zoom.BEGIN_ZOOM;
	//New positions of fingers /last positions matter only with 2 fingers/
	public static Vector2 Zooming_touch_1_pos = new Vector2(0.0f, 0.0f);
	public static Vector2 Zooming_touch_1_last_pos = new Vector2(0.0f, 0.0f);
	public static Vector2 Zooming_touch_2_pos = new Vector2(0.0f, 0.0f);
	//Normal distance for zoom (smaller distance means lock on scrolling, on the other hand, bigger means zoom)
	public const float ZOOMING_DETECT_ZOOM = 0.6f;
	//Multiplier for movement of screen /for caluclation of zooming_distance/
	public const float ZOOMING_DISTANCE_FOR_ZOOM = 0.5f;
	//Maximum zooming distance, which will lock on scrolling
	public const float ZOOMING_LOCK_ON_SCROLLING_MAX = 0.375f;
	public static float Zooming_lock_on_scrolling = ZOOMING_LOCK_ON_SCROLLING_MAX;
	//true = pc version doesn't recognize second finger movement releasing
	public const float ZOOMING_PERMANENT_ZOOM_UNLOCK = 2.0f;
	public static bool Zooming_permament_zoom_unlock = false;
	#endregion
	#region Scroll Map Camera
	//New positions of fingers to scroll map
	public static Vector3 Scrolling_camera_pos = new Vector3(0.0f, 0.0f, 0.0f);
	public static Vector3 Scrolling_camera_last_pos = new Vector3(0.0f, 0.0f, 0.0f);
	public static bool Scrolling_now = false;
	#endregion
	#region Scrolling Variables in Select Level Menu
	//Current scroll of worlds
	public static float World_select_scroll = 1;
	/// <summary>
	/// The select-menu scroll values are floats. A page is taken by truncating with an int cast, so
	/// 2.7 becomes world 2, before Save_Current_World or Save_Current_Bonus_Level clamps it.
	/// </summary>
	public static float World_select_start_scroll = 1;
	public static float Bonus_level_select_scroll = 0.0f;
	public static float Bonus_level_select_start_scroll = 0.0f;
	//Speed of autoscroll after release finger
	public const float WORLD_SELECT_AUTOSCROLL_SPEED = 4.5f;
	//Speed of autoscroll after release finger
	public const float WORLD_SELECT_SCROLL_ALLOWED = 0.05f;
	#endregion

	#region Some Game Parameters
	//Speed of game processes
	public static float Game_speed = 1;
	//Game paused
	public static bool Game_paused = false;
	#endregion
	#region Level Complete -- Fading & Music matching
	/// <summary>
	/// Doubles as a state flag. LEVEL_COMPLETE_FADE_NONE (-999) means no fade is running; a
	/// positive value is the game time left in the fade, counted down from LEVEL_COMPLETE_FADE_MAX
	/// by Fading_Level. Initialising from a constant declared further down is valid, because
	/// constants do not depend on declaration order.
	/// </summary>
	public static float Level_Complete_Fade = LEVEL_COMPLETE_FADE_NONE;
	public const float LEVEL_COMPLETE_FADE_NONE = -999f;
	public const float LEVEL_COMPLETE_FADE_MAX = 2f;
	#endregion

	#region GAME Catched Detail Parameters
	//Global instance of catched detail
	public static GameObject Selected_detail = null;
	//Last position of selected detail
	public static Vector3 Selected_detail_last_position;
	//Mass of selected detail
	public static float Mass_of_selected_detail = 1;
	//Detail catched
	public static bool Detail_catched = false;
	//Catched finger id
	public static int Catched_finger_id = 0;
	#endregion

	#region Some Pivot Parameters
	//Angle of selected detail when detail is catched
	public static float Selected_detail_start_angle = 0;
	//Angle in which pivot was clicked 
	public static float Selected_detail_pivot_angle = 0.0f;
	//Radius in which pivot was clicked 
	public static float Selected_detail_pivot_radius = 0.0f;
	//Raycasthit of moving pivot
	public static RaycastHit2D Selected_detail_raycasthit_move = new RaycastHit2D();
	//Raycasthit of rotating pivot
	public static RaycastHit2D Selected_detail_raycasthit_rotate = new RaycastHit2D();
	//Its forbidden to rotate detail when clicking too far from pivot
	public static bool Selected_detail_rotate = false;
	#endregion

	#region Game Controls
	//Click is available for all objects
	public static bool Mouse_left_pressed = false;
	public static bool Mouse_right_pressed = false;
	public static bool Mouse_wheel_pressed = false;
	#endregion

	#region Universal Pivot -- used when environment catches detail
	//Check if universal pivot is catched
	public static bool Universal_pivot_catched = false;
	//Finger id, which catched universal pivot
	public static int Universal_pivot_finger_id = 0;
	//Start position of universal pivot when it was catched
	public static Vector2 Universal_pivot_start_position = new Vector2(0.0f, 0.0f);
	#endregion

	#region Rotation Pivot
	//Pivot in which detail will be bounded when zooming
	public static float Rotation_pivot_angle_shift = 0;
	//Detail rotation pivot catched
	public static bool Rotation_pivot_catched = false;
	//Rotation pivot finger id
	public static int Rotation_pivot_finger_id = 0;
	//Pivot detail angle when catched
	public static float Rotation_pivot_start_angle = 0;
	#endregion

	#region Zoom Pivot
	//Detail zoom pivot catched
	public static bool Zoom_pivot_catched = false;
	//Rotation pivot finger id
	public static int Zoom_pivot_finger_id = 0;
	//Selected detail start zoom distace
	public static float Zoom_pivot_start_distance_from_finger = 1.0f;
	//Selected detail actual zoom distace
	public static float Zoom_pivot_distance_from_finger = 1.0f;
	#endregion
	#region PC universal pivot interval parameters
	//Center of screen radius, where pivot is averaging around both present objects
	public const float ROTATION_PIVOT_INTERVAL = 0.3f;
	public const float ZOOM_PIVOT_INTERVAL = 0.3f;
	public const float UNIVERSAL_PIVOT_NEUTRAL_RADIUS = 0.25f;
	#endregion
	#region Amortize massive rotating
	const float AMORTIZATION_MIN_ANGLE = 0.00872f; //Amortization minimum angle
	const float AMORTIZATION_MAX_ANGLE = Mathf.PI/2.0f; //Amortization maximum angle
	#endregion
	#region Some Detail Acceleration Parameters
	//Smoothed detail motion and rotation acceleration constant
	public const float SPEED_OF_DETAIL = 10f;
	public const float ROTATE_MAX_SPEED_OF_KINEMATIC_DETAIL = 600f;
	public const float ROTATE_SPEED_OF_KINEMATIC_DETAIL = 50f;
	public const float MAX_SPEED_OF_CATCHED_DETAIL = 200f;
	public const float MAX_SPEED_OF_ALL_CATCHED_DETAILS = 70f;
	//When detail is catched mass is decreasing to make it controllable
	public const float MASS_DECREASE_DETAIL = 0.5f;
	public const float MASS_DECREASE_KINEMATIC_DETAIL = 0.0075f;
	public const float FORCE_KOEF_KINEMATIC_DETAIL = 2.0f;
	public const float DETAIL_ROTATION_ACCELERATION = 100f;
	public const float PC_DETAIL_ROTATION_ACCELERATION = 25f;
	#endregion
	#region Gravity
	public const float STANDART_GRAVITY = -20.0f;
	public const float TREASURE_NINJA_GRAVITY = -5.0f;
	#endregion
	#region PC to Mobile Universal Pivot Parameters
	public const float UNIVERSAL_TO_ROTATION_PIVOT_KOEF = 2.0f;
	#endregion
	#region Some Two Finger Gesture Parameters
	public const float TWO_FINGER_GESTURE_INTERVAL = 0.25f;
	/// <summary>
	/// On_Update counts this down and clamps it at zero, so it never goes negative.
	/// </summary>
	public static float Two_finger_gesture_time_left = 0.0f;
	#endregion

	#region Parameters of Changing between GUIs
	public const float CHANGE_GUI_MAX = 0.5f;
	/// <summary>
	/// Starts at CHANGE_GUI_MAX and is reset to it on every menu page switch. On_Update counts it
	/// down to zero, so a positive value marks the short period right after a change.
	/// </summary>
	public static float Change_GUI = CHANGE_GUI_MAX;
	#endregion

	#region Score Colors
	/// <summary>
	/// Score colours are static fields rather than constants, so Change_Score, Change_Max_Treasures
	/// and Pause_Game use whatever value they hold when called.
	/// </summary>
	public static Color COLOR__TEXT_PROFIT = new Color(0, 1, 0);
	public static Color COLOR__TEXT_LOSS = new Color(1, 0, 0);
	public static Color COLOR__TEXT_LOST_MAXIMUM_TREASURES = new Color(1, 0, 0);
	public static Color COLOR__TEXT_TREASURES_COLLECTED = new Color(0, 1, 0);
	public static Color COLOR__TEXT_TREASURES_COLLECTED_PERFECT = new Color(0, 1, 0);
	#endregion
	public static Rect Map_Size = new Rect(-1000, -1000, 2000, 2000);

	public static string Pressed_Runner = string.Empty;
	public static string Pressed_Button  = string.Empty;

	#region Magic Swipes -- Effects
	//Distance between warrior and mouse after which magic swipe sound starts to play
	public const float MAGIC_SWIPE_END_LENGTH = 0.25f;
	//Minum volume of magic swipe loop sound
	public const float MAGIC_SWIPE_SOUND_MIN_VOLUME = 0.0f;
	//Sound volume changing depending on magic swipe length koefficient
	public const float MAGIC_SWIPE_SOUND_VOLUME_KOEF = 7.50f;
	//Minum volume of magic swipe loop sound
	public const float MAGIC_LEVITATION_SOUND_MIN_VOLUME = 0.1f;
	//Sound volume changing depending on magic swipe length koefficient
	public const float MAGIC_LEVITATION_SOUND_VOLUME_KOEF = 0.02f;
	#endregion
	#region Magic Swipes Power and Damage
	//Magic swipes power koefficient in mana for detail
	public const float MAGIC_SWIPE_POWER_FORCE_KOEF_DETAIL = 20000.0f;
	//Magic swipes power koefficient in mana for monsters
	public const float MAGIC_SWIPE_POWER_FORCE_KOEF_MONSTER = 5000.0f;
	//Magic swipes power koefficient in mana for monsters
	public const float MAGIC_SWIPE_POWER_DAMAGE_KOEF = 10.0f;
	//Magic swipes power maximum power koefficient in mana.
	public const float MAGIC_SWIPE_MAX_POWER = 0.1f;
	//How many times does it iterate into center while calculating raycast hits.
	public const int MAGIC_SWIPE_HIT_ITERATIONS = 12;
	//Magic swipe width.
	public const float MAGIC_SWIPE_WIDTH = 0.3f;
	// Maximum number of magic swipe parts.
	public const int MAGIC_SWIPE_MAX_NUM = 5;
	//Number of magix swipes created in scene.
	public static int Magic_swipe_num = 0;
	//Array of magic swipe objects. 
	public static GameObject[] Magic_swipe = new GameObject[MAGIC_SWIPE_MAX_NUM - 1];
	//Array of magic swipe points.
	public static Vector2[] Magic_swipe_position = new Vector2[MAGIC_SWIPE_MAX_NUM];
	//Magic swipe is being created now.
	public static bool Magic_swipe_now = false;
	//Magic swipe start position leaved its edge.
	public static bool Magic_swipe_start_position_leave = false;
	//Magic swipe effect objects.
	public static GameObject Magic_swipe_sound;
	/// <summary>
	/// Both loop-sound objects are created inactive by Awake for each level scene. On_Update moves
	/// Levitation_sound to the caught detail and sets its volume.
	/// </summary>
	public static GameObject Levitation_sound;
	public static GameObject Magic_swipe_end;
	#endregion
	#region Nice Level Complete Start Position
	public static Vector2 Magic_swipe_start_position = Vector2.zero;
	#endregion

	public static GameObject Portal;

	#region GUI Arrays
	//Array, which stores worlds
	public static GameObject[] GUI_Worlds = new GameObject[4]; //Sandbox + NUMBER_OF_WORLDS;
	//Array, which stores levels
	public static GameObject[,] GUI_Levels = new GameObject[NUMBER_OF_WORLDS,NUMBER_OF_LEVELS_IN_WORLD];
	//World titles
	public static GameObject[] GUI_World_Titles = new GameObject[NUMBER_OF_WORLDS];
	//GUI Bonus Levels
	public static GameObject[] GUI_Bonus_Levels = new GameObject[NUMBER_OF_BONUS_LEVELS];
	#endregion
	#region Level
	/// <summary>
	/// Bonus record captured at the end of Awake, before play starts. Pause_Game compares the run
	/// against this value, which is the record as it stood before Save_Level_Score runs.
	/// </summary>
	public static int Last_bonus_points_record = 0;
	public static int Bonus_points_collected = 0;
	//Collected Treasure
	public static int Treasures_collected = 0;
	/// <summary>
	/// Instance fields set per scene in the Inspector. Awake copies them into the static
	/// Treasure_win_min and Treasure_win_max, so other code can read them without a reference to
	/// this component.
	/// </summary>
	public int Set_treasure_win_min = 1;
	public static int Treasure_win_min = 1;
	public int Set_treasure_win_max = 2;
	public static int Treasure_win_max = 2;
	/// <summary>
	/// Reset to Treasure_win_max in level Awake. Change_Max_Treasures shows it after the slash and
	/// uses the lost colour whenever it is below Treasure_win_max.
	/// </summary>
	public static int Treasure_win_max_alive = 2;
	// Current menu type.
	public static int Menu_type = MENU_TYPE__START_GAME;
	// Current world number.
	public int World_num = 1; 
	// Current level number.
	public static int Current_level = 1;

	public static bool Main_menu = false; //true - menu, false - game

	/// <summary>
	/// Awake copies this into Type_of_level. The code acts on the values "level" and "start_menu";
	/// any other string skips both setup branches.
	/// </summary>
	public string Type_of_level_setter = "level";
	public static string Type_of_level = "level";
	/// <summary>
	/// Non-null from Start_Loading_Level until the next scene's Awake clears it. On_Update treats
	/// it as the signal to record the music position.
	/// </summary>
	public static AsyncOperation Loading_Scene = null;

	public static RaycastHit2D raycast2d;

	public static bool Just_cathed = false;
	public static bool Level_complete = false;
	#endregion

	#region
	/// <summary>
	/// Taken from the main camera in Awake, so each scene needs a Camera.main that carries a
	/// GUILayer.
	/// </summary>
	public static UnityEngine.GUILayer Touch_GUI_Buttons;
	#endregion

	#region GUI Parameters
	//GUI texts and buttons
	public static GameObject GUI_Text_Continue;
	public static GameObject GUI_Text_Quit;
	public static GameObject GUI_Text_Restart;
	public static GameObject GUI_Text_Pause_Title;
	public static GameObject GUI_Text_Treasures_Collected;
	public static GameObject GUI_Text_Treasures_Need;
	public static GameObject GUI_Text_Next;
	public static GameObject GUI_Text_Level_Complete;
	public static GameObject GUI_Text_Collected;
	public static GameObject GUI_Text_Collected_Num;
	public static GameObject GUI_Text_Record;
	public static GameObject GUI_Text_Record_Num;
	public static GameObject GUI_Text_Profit;
	public static GameObject GUI_Text_Profit_Num;
	public static GameObject GUI_Text_Start_Game;
	public static GameObject GUI_Text_Treasury;
	public static GameObject GUI_Text_Back;
	public static GameObject GUI_Text_Loading;
	public static GameObject GUI_Text_Change_Locale_Start;
	public static GameObject GUI_Text_Debug_Version;
	public static GameObject GUI_Text_Reset_Progress;
	public static GameObject GUI_Text_Select_World;
	public static GameObject GUI_Text_Select_Bonus_Level;
	public static GameObject GUI_Button_Pause;
	public static GameObject GUI_Button_Continue;
	public static GameObject GUI_Button_Restart;
	public static GameObject GUI_Button_Quit;
	public static GameObject GUI_Button_Win;
	public static GameObject GUI_Button_Next;
	public static GameObject GUI_Button_Start_Game;
	public static GameObject GUI_Button_Back;
	public static GameObject GUI_Button_Change_Locale_Start;
	public static GameObject GUI_Button_Reset_Progress;
	public static GameObject GUI_Button_Sound;
	public static GameObject GUI_Button_Music;
	public static GameObject GUI_Menu_Background;
	public static GameObject GUI_Treasures_Collected;
	public static GameObject GUI_Game_Name;
	public static GameObject GUI_Loading_Screen;
	public static GameObject Game_Object_Fading_Level;
	public static GameObject Game_Object_Music;
	#endregion
	#region Types of Menu
	public const int MENU_TYPE__START_GAME = 0;
	public const int MENU_TYPE__SELECT_WORLD = 1;
	public const int MENU_TYPE__SELECT_LEVEL = 2;
	public const int MENU_TYPE__SELECT_BONUS_LEVEL = 3;
	#endregion

	#region Choose Cursor
	// Cursor type names.
	public const int CURSOR_TYPE__NORMAL = 0;
	public const int CURSOR_TYPE__ATTACK = 1;

	// Parameters of cursor positions and type.
	public static int Cursor_type = CURSOR_TYPE__NORMAL;
	#endregion

	/// <summary>
	/// Sum of all saved level progress, recomputed by Calculate_Treasury on each start-menu load.
	/// It is compared with BONUS_LEVEL_TREASURES_REQUIRED to decide which bonus entries are marked
	/// as needing more treasures.
	/// </summary>
	public static int Treasury = 0;

	#region Scene names and switchers.
	/// <summary>
	/// Selectors passed to Change_Music.
	/// </summary>
	private const int TYPE_OF_SCENE__MENU = 0;
	private const int TYPE_OF_SCENE__LEVEL = 1;
	#endregion
	
	#region Triggers
	/// <summary>
	/// Recreated in every Awake, so objects from a previous scene are not carried over.
	/// </summary>
	public static List<GameObject> Triggered_objects = new List<GameObject>();
	#endregion

	// Getting away from program.
	public static bool Running_in_background = false;

	// Restart level scene when it was launched directly in editor.
	public static bool Debug_restart = false;

	public static AudioSource Sound_Source;

	// When program is running in background.
	void OnApplicationFocus(bool focusStatus)
	{
		// Save game state to know if it is running in background and not to pause it and other objects before fixed update definetly stops.
		Running_in_background = !focusStatus; 

		// Losing focus in a level scene outside the Windows editor opens the pause menu through
		// Pause_Game, which also saves progress. Regaining focus only clears Running_in_background
		// and leaves resuming to the player. The non-short-circuit & evaluates every operand but
		// gives the same result as && here.
		if((Application.platform != RuntimePlatform.WindowsEditor) & (Type_of_level == "level") & (Running_in_background == true) & (Game_paused == false))
		{
			Pause_Game(true, false);
		}
	}

	/// <summary>
	/// The per-frame work lives in On_Update, so Awake can run the same routine once before the
	/// first frame.
	/// </summary>
	void Update()
	{
		On_Update();
	}
	
	void Start() 
	{
		// Awake sets this flag only when a numbered level scene is opened directly in the Windows
		// editor. Reloading through Start_Loading_Level makes Awake run again with
		// Program_launched already true, so the flag is not set a second time and no second music
		// object is created.
		if(Debug_restart == true)
		{
			Debug_restart = false;

			Start_Loading_Level(Application.loadedLevel, true);
		}
	}
	
	/// <summary>
	/// Draws the software cursor on PC builds. The scroll cursor is centred on the pointer (a
	/// 48-pixel texture offset by 24) and is drawn in addition to the normal or attack cursor, not
	/// instead of it. Those two use a 3-pixel offset, which puts the pointer near their top-left
	/// corner.
	/// </summary>
	void OnGUI()
	{
		if(Pc_Build() == true)
		{
			if(Zooming_now == ZOOMING_YES)
			{
				Vector2 mousePos = Event.current.mousePosition;
				GUI.DrawTexture(new Rect(mousePos.x - 24.0f, Event.current.mousePosition.y - 24.0f, 48.0f, 48.0f), Cursor_scroll);
			}
			if(Cursor_type == CURSOR_TYPE__NORMAL)
			{
				Vector2 mousePos = Event.current.mousePosition;
				GUI.DrawTexture(new Rect(mousePos.x - 3.0f, Event.current.mousePosition.y - 3.0f, 48.0f, 48.0f), Cursor_normal);
			}
			else if(Cursor_type == CURSOR_TYPE__ATTACK)
			{
				Vector2 mousePos = Event.current.mousePosition;
				GUI.DrawTexture(new Rect(mousePos.x - 3.0f, Event.current.mousePosition.y - 3.0f, 48.0f, 48.0f), Cursor_attack);
			}
		}
	}
	
	/// <summary>
	/// Runs on every scene load, and the order matters. Statics are reset and the music position
	/// restored before the first-launch block, which may load or reset saved progress, and the
	/// level and menu branches below then use that progress. It ends by calling On_Update once, so
	/// the first frame already has volume and control state applied.
	/// </summary>
	void Awake () 
	{
		// Clear loading scene. Not to load after full scene is already booted.
		Loading_Scene = null;
		
		// Restore time in music after clearing awake function.
		GetComponent<AudioSource>().time = Music_stop_time;

		// Always run in background.
		Application.runInBackground = true;

		// Setting FPS to be changed with MAX_FPS constant.
		Application.targetFrameRate = MAX_FPS;

		// Getting Screen DPI to calculate proportion later.
		Screen_dpi = Screen.dpi;
		// Unity reports 0 when it cannot determine the DPI; anything at or below 1 is treated as
		// unknown.
		if(Screen_dpi <= 1)
		{
			Screen_dpi = CGlobal.SCREEN_DEFAULT_DPI;
		}

		// Audio source of this object.
		Sound_Source = GetComponent<AudioSource>();


		// Reset level complete fading.
		Level_Complete_Fade = LEVEL_COMPLETE_FADE_NONE;

		// Settting type of level from variable in editor, which is set separately for every level.
		Type_of_level = Type_of_level_setter;

		// Menu scenes start paused and levels start unpaused; any other level type keeps the
		// previous Game_paused value.
		if(Type_of_level == "start_menu")
		{
			Game_paused = true;
		}
		else if(Type_of_level == "level")
		{  Game_paused = false;  }

		// Magic swipe is a visible effect of mouse energy flow. Visible only in PC version.
		Magic_swipe_now = false;

		// Program_launched is static, so this block runs only for the first scene of the process,
		// and later scene loads skip it.
		if(Program_launched == false)
		{
			// Created once here and not destroyed in this class. Change_Music depends on it
			// existing before either setup branch below calls it.
			Game_Object_Music = (GameObject)Instantiate(Resources.Load("Objects/Music"));

			// For a level opened directly in the editor, the scene name is split on underscores to
			// recover the world and level. "2_7" gives world 2, level 7. "bonus_level_3" gives
			// world 0 and level index 2, because bonus levels are stored 0-based. The scene named
			// TEST is excluded.
			if(Application.platform == RuntimePlatform.WindowsEditor && Type_of_level == "level" && Application.loadedLevelName != "TEST")
			{
				string[] world_and_level = Application.loadedLevelName.Split('_');

				if(world_and_level[0] != "bonus")
				{
					Save.Current_world = System.Convert.ToInt32(world_and_level[0]);
					Current_level = System.Convert.ToInt32(world_and_level[1]);
				}
				else
				{
					Save.Current_world = 0;
					Current_level = System.Convert.ToInt32(world_and_level[2]) - 1;
				}

				// Start will reload this scene through the normal loading path.
				Debug_restart = true;
			}


			Set_Max_Screen_Resolution();

			bool save_loading_error = false;

			// Saved data is read only when the first-game marker exists, differs from
			// Save.FIRST_GAME and no debug reset is requested. Read_from_Disk returns true on
			// failure, and a true result from Check_Save_Version is also treated as a failure.
			if(PlayerPrefs.HasKey(Save.PLAYER_PREFS__FIRST_GAME) == true && PlayerPrefs.GetInt(Save.PLAYER_PREFS__FIRST_GAME) != Save.FIRST_GAME && DEBUG_RESET_SAVE == false)
			{
				save_loading_error = Save.Read_from_Disk();

				if(save_loading_error == true)
				{
					Debug.Log("Error on loading saved prefs. Reseting to default...");
				}
				else if(Save.Check_Save_Version() == true)
				{
					save_loading_error = true;
					Debug.Log("Save version is not compatible. Reseting to default...");
				}
			}

			// This is the exact complement of the read condition, plus any read or version
			// failure. Progress therefore ends up either loaded successfully or reset to defaults,
			// never both and never neither.
			if(PlayerPrefs.HasKey(Save.PLAYER_PREFS__FIRST_GAME) == false || PlayerPrefs.GetInt(Save.PLAYER_PREFS__FIRST_GAME) == Save.FIRST_GAME || DEBUG_RESET_SAVE == true || save_loading_error == true)
			{
				Save.Set_Default_Progress();
			}

			// The debug unlock overwrites the loaded or default progress and writes it to disk, so
			// the unlock remains in the saved data.
			if(DEBUG_UNLOCK_ALL == true)
			{
				for(int world_cnt = 0; world_cnt < NUMBER_OF_WORLDS; world_cnt ++)
				{
					Save.World_locked[world_cnt] = Save.WORLD_UNLOCKED;
					for(int level_cnt = 0; level_cnt < NUMBER_OF_LEVELS_IN_WORLD; level_cnt ++)
					{
						Save.Level_icon[world_cnt, level_cnt] = Save.ICON_UNLOCKED;
					}
				}
				Save.Write_on_Disk();
			}

			// Program already launched to avoid creating a lot of music objects after every reloading.
			Program_launched = true;
		}


		// Allow autorotation between landscape orientations only.
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.orientation = ScreenOrientation.AutoRotation;

		Triggered_objects = new List<GameObject>();

		// Set up required number of all collected treasures.
		Treasure_win_min = Set_treasure_win_min;

		Treasure_win_max = Set_treasure_win_max;

		// Counters restart at zero on every scene load, including a restart of the same level.
		Treasures_collected = 0;
		Bonus_points_collected = 0;

		Touch_GUI_Buttons = Camera.main.GetComponent<GUILayer>();

		// Reset catched detail to make it fall.
		Detail_catched = false;

		// The loading overlay objects are created in every scene type, because Start_Loading_Level
		// shows them whichever menu or level triggers a load.
		GUI_Text_Loading = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Loading"));
		GUI_Loading_Screen = (GameObject)Instantiate(Resources.Load("Objects/GUI/Menu/Loading_Screen"));

		GUI_Text_Loading.SetActive(false);
		GUI_Loading_Screen.SetActive(false);

		// Uploading cursor textures.
		Cursor_normal = Resources.Load("Textures/cursor_normal") as Texture2D;
		Cursor_attack = Resources.Load("Textures/cursor_attack") as Texture2D;
		Cursor_scroll = Resources.Load("Textures/cursor_scroll") as Texture2D;

		// Turn on/off cursor in PC version.
		Screen.showCursor = false;

		// Turning on normal cursor in start.
		Cursor_type = CURSOR_TYPE__NORMAL;

		// Game controls common for everyone
		Mouse_left_pressed = false;
		Mouse_right_pressed = false;
		Mouse_wheel_pressed = false;
		
		if(DEBUG_MUTE_SOUND == true && Pc_Build() == true)
		{
			if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
			{
				AudioListener.volume = 0.0f;
			}
		}

		Level_complete = false;

		// Level branch: every GUI and effect object for the level is instantiated once per scene
		// load, then most are hidden until Pause_Game or the controls show them.
		if(Type_of_level == "level")
		{
			Change_Music(TYPE_OF_SCENE__LEVEL);


			Main_menu = false;

			// Reset catched detail to make it fall.
			Detail_catched = false;

			// Define current world and level and load it.
			if(DEBUG_BUILD == true)
			{
				// In debug builds the Inspector's World_num replaces the world taken from saved
				// data or from the editor scene name. It must come before the gravity and GUI
				// choices below, which depend on Save.Current_world.
				Save.Current_world = World_num;
			}
		
			// Any numbered world uses STANDART_GRAVITY. World 0 uses the weaker
			// TREASURE_NINJA_GRAVITY only for bonus index 0 and standard gravity for the other
			// bonus levels.
			if(Save.Current_world != 0)
			{
				UnityEngine.Physics2D.gravity = new Vector2(0, STANDART_GRAVITY);
			}
			else if(Current_level == 0)
			{
				UnityEngine.Physics2D.gravity = new Vector2(0, TREASURE_NINJA_GRAVITY);
			}
			else
			{
				UnityEngine.Physics2D.gravity = new Vector2(0, STANDART_GRAVITY);
			}

			if(Pc_Build() == true)
			{
				Zooming_now = ZOOMING_NO;
				Scrolling_now = false;
			}

			Shift_pivot = (GameObject)Instantiate(Resources.Load("Objects/Effects/Levitation"));
			GUI_Button_Pause = (GameObject)Instantiate(Resources.Load("Objects/GUI/Buttons/Button_Pause"));
			GUI_Button_Continue = (GameObject)Instantiate(Resources.Load("Objects/GUI/Buttons/Button_Continue"));
			GUI_Button_Quit = (GameObject)Instantiate(Resources.Load("Objects/GUI/Buttons/Button_Quit"));
			GUI_Button_Restart = (GameObject)Instantiate(Resources.Load("Objects/GUI/Buttons/Button_Restart"));
			GUI_Menu_Background = (GameObject)Instantiate(Resources.Load("Objects/GUI/Menu/Menu_Background"));
			GUI_Text_Continue = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Continue"));
			GUI_Text_Quit = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Quit"));
			GUI_Text_Restart = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Restart"));
			GUI_Text_Pause_Title = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Pause_Title"));
			GUI_Text_Treasures_Collected = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Treasures_Collected"));
			GUI_Text_Treasures_Need = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Treasures_Need"));
			// Bonus levels show a points counter instead of the treasure counter, anchor the score
			// text at its upper left and hide the "/ max" text. This matches the points-and-record
			// format that Change_Score writes for world 0.
			if(Save.Current_world != 0)
			{
				GUI_Treasures_Collected = (GameObject)Instantiate(Resources.Load("Objects/GUI/Interface/Treasures_Collected"));
			}
			else
			{
				GUI_Text_Treasures_Collected.guiText.anchor = TextAnchor.UpperLeft;
				GUI_Treasures_Collected = (GameObject)Instantiate(Resources.Load("Objects/GUI/Interface/Bonus_Points_Collected"));
				GUI_Text_Treasures_Need.SetActive(false);
			}

			GUI_Button_Win = (GameObject)Instantiate(Resources.Load("Objects/GUI/Buttons/Button_Win"));
			GUI_Text_Level_Complete = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Level_Complete"));
			GUI_Text_Collected = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Collected"));
			GUI_Text_Collected_Num = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Collected_Num"));
			GUI_Text_Record = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Record"));
			GUI_Text_Record_Num = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Record_Num"));
			GUI_Text_Profit = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Profit"));
			GUI_Text_Profit_Num = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Profit_Num"));
			GUI_Button_Next = (GameObject)Instantiate(Resources.Load("Objects/GUI/Buttons/Button_Next"));
			GUI_Text_Next = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Next"));
			GUI_Button_Sound = (GameObject)Instantiate(Resources.Load("Objects/GUI/Buttons/Button_Sound"));
			GUI_Button_Music = (GameObject)Instantiate(Resources.Load("Objects/GUI/Buttons/Button_Music"));

			// Creates four swipe objects, one fewer than MAGIC_SWIPE_MAX_NUM and the full length
			// of Magic_swipe, while Magic_swipe_position holds MAGIC_SWIPE_MAX_NUM points.
			for(int cnt = 0; cnt < MAGIC_SWIPE_MAX_NUM - 1; cnt ++)
			{
				Magic_swipe[cnt] = (GameObject)Instantiate(Resources.Load("Objects/Effects/Magic_Swipe"));
				Magic_swipe[cnt].SetActive(false);
			}
			Magic_swipe_end = (GameObject)Instantiate(Resources.Load("Objects/Effects/Magic_Swipe_End"));
			
			Magic_swipe_sound = (GameObject)Instantiate(Resources.Load("Objects/Sound_Effects/sound_swipe_loop"));
			Levitation_sound = (GameObject)Instantiate(Resources.Load("Objects/Sound_Effects/sound_levitation_loop"));

			// After this block the only level objects still visible are the pause button and the
			// score displays.
			Magic_swipe_end.SetActive(false);
			Shift_pivot.SetActive(false);
			GUI_Button_Continue.SetActive(false);
			GUI_Button_Quit.SetActive(false);
			GUI_Button_Restart.SetActive(false);
			GUI_Menu_Background.SetActive(false);
			GUI_Text_Continue.SetActive(false);
			GUI_Text_Quit.SetActive(false);
			GUI_Text_Restart.SetActive(false);
			GUI_Text_Pause_Title.SetActive(false);

			GUI_Button_Win.SetActive(false);
			GUI_Text_Level_Complete.SetActive(false);
			GUI_Text_Collected.SetActive(false);
			GUI_Text_Collected_Num.SetActive(false);
			GUI_Text_Record.SetActive(false);
			GUI_Text_Record_Num.SetActive(false);
			GUI_Text_Profit.SetActive(false);
			GUI_Text_Profit_Num.SetActive(false);
			GUI_Button_Next.SetActive(false);
			GUI_Text_Next.SetActive(false);

			GUI_Button_Sound.SetActive(false);
			GUI_Button_Music.SetActive(false);

			Magic_swipe_sound.SetActive(false);
			Levitation_sound.SetActive(false);

			// Reset max treasures pickable when level resets.
			Treasure_win_max_alive = Treasure_win_max;
			// Both calls pass false, so the texts are filled in but keep their prefab colours. For
			// bonus levels Change_Score reads that level's record, so Current_level must already
			// be set.
			Change_Max_Treasures(false);

			Change_Score(false);

			Zooming_now = ZOOMING_NO;
			
			Game_Controls.Magic_Swipe_Reset();
		}
		else if(Type_of_level == "start_menu")
		{
			Change_Music(TYPE_OF_SCENE__MENU);

			// Calculate total number of treasures collected.
			Calculate_Treasury();
			
			Main_menu = true;
			
			GUI_Button_Back = (GameObject)Instantiate(Resources.Load("Objects/GUI/Buttons/Button_Back"));
			GUI_Text_Back = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Back"));
			GUI_Text_Select_World = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Select_World"));
			GUI_Text_Select_Bonus_Level = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Select_Bonus_Level"));
			GUI_Text_Treasury = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Treasury"));
			// Calculate_Treasury has to run first, because its result is written into this text
			// straight after the text is created.
			GUI_Text_Treasury.guiText.text = System.Convert.ToString(Treasury);
			GUI_Treasures_Collected = (GameObject)Instantiate(Resources.Load("Objects/GUI/Interface/Treasures_Collected"));
			GUI_Button_Start_Game = (GameObject)Instantiate(Resources.Load("Objects/GUI/Buttons/Button_Start_Game"));
			GUI_Text_Start_Game = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Start_Game"));
			GUI_Button_Reset_Progress = (GameObject)Instantiate(Resources.Load("Objects/GUI/Buttons/Button_Reset_Progress"));
			GUI_Text_Reset_Progress = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Reset_Progress"));
			GUI_Game_Name = (GameObject)Instantiate(Resources.Load("Objects/GUI/Menu/Game_Name"));
			// World buttons are stored at index 0 for the sandbox entry and at 1 to
			// NUMBER_OF_WORLDS for the numbered worlds. That is why GUI_Worlds has four slots and
			// its loops run to NUMBER_OF_WORLDS + 1.
			GUI_Worlds[0] = (GameObject)Instantiate(Resources.Load("Objects/GUI/Worlds/Button_World_Sandbox"));
			GUI_Button_Change_Locale_Start = (GameObject)Instantiate(Resources.Load("Objects/GUI/Buttons/Button_Change_Locale_Start"));
			GUI_Text_Change_Locale_Start = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Change_Locale_Start"));
			GUI_Text_Debug_Version = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Debug_Version"));
			for(int cnt = 1; cnt <= NUMBER_OF_WORLDS; cnt ++)
			{
				GUI_Worlds[cnt] = (GameObject)Instantiate(Resources.Load("Objects/GUI/Worlds/Button_World_" + cnt));
			}
			// Each world gets 16 copies of one level-button prefab. Each copy's overlay children
			// receive the 0-based index through Subtype_int, while the number text shows it
			// 1-based, so index 4 displays "5".
			for(int world_cnt = 0; world_cnt < NUMBER_OF_WORLDS; world_cnt ++)
			{
				GUI_World_Titles[world_cnt] = (GameObject)Instantiate(Resources.Load("Objects/GUI/Texts/Text_Title_World_" + (world_cnt + 1)));
				for(int level_cnt = 0; level_cnt < NUMBER_OF_LEVELS_IN_WORLD; level_cnt ++)
				{	GUI_Levels[world_cnt, level_cnt] = (GameObject)Instantiate(Resources.Load("Objects/GUI/Levels/Button_World_" + (world_cnt + 1) + "_Level"));  
					(GUI_Levels[world_cnt, level_cnt].transform.FindChild("Completed").GetComponent<GUI_Size>()).Subtype_int = level_cnt;
					(GUI_Levels[world_cnt, level_cnt].transform.FindChild("Perfect").GetComponent<GUI_Size>()).Subtype_int = level_cnt;
					(GUI_Levels[world_cnt, level_cnt].transform.FindChild("Locked").GetComponent<GUI_Size>()).Subtype_int = level_cnt;
					(GUI_Levels[world_cnt, level_cnt].transform.FindChild("Unlocked").GetComponent<GUI_Size>()).Subtype_int = level_cnt;
					(GUI_Levels[world_cnt, level_cnt].transform.FindChild("Number_of_Level").guiText).text = System.Convert.ToString(level_cnt + 1);
				}
			}
			// Bonus buttons are loaded from prefabs numbered from 1 but stored from index 0.
			for(int cnt = 1; cnt <= NUMBER_OF_BONUS_LEVELS; cnt ++)
			{
				GUI_Bonus_Levels[cnt - 1] = (GameObject)Instantiate(Resources.Load("Objects/GUI/Bonus_Levels/Button_Bonus_Level_" + cnt));
			}

			Change_GUI = CHANGE_GUI_MAX;
			// Resize GUI objects.
			for(int world_cnt = 0; world_cnt < NUMBER_OF_WORLDS + 1; world_cnt ++)
			{
				(GUI_Worlds[world_cnt].transform.FindChild("Name").GetComponent<GUI_Size>()).GUI_Resize();
			}

			for(int level_cnt = 0; level_cnt < NUMBER_OF_BONUS_LEVELS; level_cnt ++)
			{
				(GUI_Bonus_Levels[level_cnt].transform.FindChild("Name").GetComponent<GUI_Size>()).GUI_Resize();
			}


			GUI_Button_Back.SetActive(false);
			GUI_Text_Back.SetActive(false);
			GUI_Text_Select_World.SetActive(false);
			GUI_Text_Select_Bonus_Level.SetActive(false);
			GUI_Text_Treasury.SetActive(false);
			GUI_Treasures_Collected.SetActive(false);
			GUI_Button_Start_Game.SetActive(false);
			GUI_Text_Start_Game.SetActive(false);
			GUI_Button_Reset_Progress.SetActive(false);
			GUI_Text_Reset_Progress.SetActive(false);
			GUI_Button_Change_Locale_Start.SetActive(false);
			GUI_Text_Change_Locale_Start.SetActive(false);
			GUI_Text_Debug_Version.SetActive(false);
			for(int cnt = 0; cnt < NUMBER_OF_WORLDS + 1; cnt ++)
			{
				GUI_Worlds[cnt].SetActive(false);
			}
			
			for(int world_cnt = 0; world_cnt < NUMBER_OF_WORLDS; world_cnt ++)
			{
				GUI_World_Titles[world_cnt].SetActive(false);
				for(int level_cnt = 0; level_cnt < NUMBER_OF_LEVELS_IN_WORLD; level_cnt ++)
				{
					GUI_Levels[world_cnt, level_cnt].SetActive(false);
				}
				
			}

			for(int cnt = 0; cnt < NUMBER_OF_BONUS_LEVELS; cnt ++)
			{
				GUI_Bonus_Levels[cnt].SetActive(false);
			}

			// Menu_type is static, so it keeps the page chosen before the scene load.
			// Load_Scene_Main_Menu sets it so that a return from a level reopens the matching page
			// here.
			if(Menu_type == MENU_TYPE__START_GAME)
			{
				// Activate game name.
				GUI_Game_Name.SetActive(true);

				GUI_Button_Start_Game.SetActive(true);
				GUI_Text_Start_Game.SetActive(true);
				GUI_Button_Reset_Progress.SetActive(true);
				GUI_Text_Reset_Progress.SetActive(true);
				GUI_Button_Change_Locale_Start.SetActive(true);
				GUI_Text_Change_Locale_Start.SetActive(true);
				
				if(DEBUG_BUILD == true)
				{
					GUI_Text_Debug_Version.SetActive(true);
				}
			}
			else if(Menu_type == MENU_TYPE__SELECT_WORLD)
			{
				// Activate world selection.
				GUI_Game_Name.SetActive(true);				
				
				GUI_Button_Back.SetActive(true);
				GUI_Text_Back.SetActive(true);
				GUI_Text_Select_World.SetActive(true);
				for(int cnt = 0; cnt < NUMBER_OF_WORLDS + 1; cnt ++)
				{
					GUI_Worlds[cnt].SetActive(true);
				}
				GUI_Text_Treasury.SetActive(true);
				GUI_Treasures_Collected.SetActive(true);
			}
			else if(Menu_type == MENU_TYPE__SELECT_LEVEL)
			{
				// Activate level selection.
				GUI_Button_Back.SetActive(true);
				GUI_Text_Back.SetActive(true);
				GUI_Text_Treasury.SetActive(true);
				GUI_Treasures_Collected.SetActive(true);

				// The level page is rebuilt through Load_Select_Level, which also stores the
				// world, applies the level icons and switches to the bonus page for world 0.
				Load_Select_Level(Save.Current_world);
			}
			else if(Menu_type == MENU_TYPE__SELECT_BONUS_LEVEL)
			{
				// Activate game name.
				GUI_Game_Name.SetActive(true);

				GUI_Button_Back.SetActive(true);
				GUI_Text_Back.SetActive(true);
				GUI_Text_Select_Bonus_Level.SetActive(true);
				for(int cnt = 0; cnt <NUMBER_OF_BONUS_LEVELS; cnt ++)
				{
					GUI_Bonus_Levels[cnt].SetActive(true);
				}
				GUI_Text_Treasury.SetActive(true);
				GUI_Treasures_Collected.SetActive(true);
			}
		}

		// Save last bonus level record to show profit in level complete window.
		if(Save.Current_world == 0)
		{
			// When the world is 0, Current_level is a 0-based bonus index and indexes
			// Bonus_level_record directly. This also runs for the start menu whenever the saved
			// world is 0.
			Last_bonus_points_record = Save.Bonus_level_record[Current_level];
		}
		

		On_Update();
	}

	/// <summary>
	/// Per-frame work shared by Update and the end of Awake.
	/// </summary>
	void On_Update()
	{
		// Master and sound volumes multiply, so 0.8 and 0.5 give 0.4.
		AudioListener.volume = Save.Master_sound_volume * Save.Sound_volume;
		
		// Loading_Scene is non-null only while an asynchronous load is pending, so the last
		// position captured is the one the next scene's Awake restores.
		if(Loading_Scene != null)
		{
			Music_stop_time = GetComponent<AudioSource>().time;
		}

		// Fading level when level complete.
		Fading_Level();

		// These timers count down by frame time and clamp at zero, so a positive value means time
		// remaining and zero means expired.
		if(Change_GUI > 0)
		{
			Change_GUI -= Time.deltaTime;
			if(Change_GUI < 0)
			{
				Change_GUI = 0;
			}
		}

		if(Two_finger_gesture_time_left > 0)
		{
			Two_finger_gesture_time_left -= Time.deltaTime;
			if(Two_finger_gesture_time_left < 0)
			{
				Two_finger_gesture_time_left = 0;
			}
		}

		if(Sound_Effect.Energy_charge_sound_cooldown > 0)
		{
			Sound_Effect.Energy_charge_sound_cooldown -= Time.deltaTime;
			if(Sound_Effect.Energy_charge_sound_cooldown < 0)
			{
				Sound_Effect.Energy_charge_sound_cooldown = 0;
			}
		}

		if(Sound_Effect.Energy_discharge_sound_cooldown > 0)
		{
			Sound_Effect.Energy_discharge_sound_cooldown -= Time.deltaTime;
			if(Sound_Effect.Energy_discharge_sound_cooldown < 0)
			{
				Sound_Effect.Energy_discharge_sound_cooldown = 0;
			}
		}

		// Levitation volume rises with the caught detail's speed as 0.1 + speed * 0.02, capped at
		// 1. Speed 20 gives 0.5, and any speed of 45 or more gives 1. Selected_detail must be set
		// whenever Detail_catched is true.
		if(Detail_catched == true)
		{
			float levitation_volume = CGlobal.MAGIC_LEVITATION_SOUND_MIN_VOLUME + Selected_detail.rigidbody2D.velocity.magnitude * CGlobal.MAGIC_LEVITATION_SOUND_VOLUME_KOEF;
			if(levitation_volume > 1)
			{
				levitation_volume = 1;
			}
			Levitation_sound.GetComponent<AudioSource>().volume = levitation_volume;
			Levitation_sound.transform.position = Selected_detail.transform.position;
		}

		GUI_Controls.GUI_Buttons_Color_Restore();

		// The controls do not run while the application is unfocused, but the timers, volume and
		// button colours above still update.
		if(Running_in_background == false)
		{
			// Scroll worlds in select level menu.
			GUI_Controls.Menu_Scrolling();

			Game_Controls.Game_Controls_Mobile();

			Game_Controls.Game_Controls_PC();

			Game_Controls.Game_Controls_Common();
			
			Game_Controls.Set_Levitation_Position();
		}
	}

	// PC Build parameters to debug in editor.
	public static bool Pc_Build()
	{
		// Returns true in the Windows or macOS editor only when PC_BUILD is set, and true on the
		// listed desktop, web, Flash, NaCl and Metro players. Every other platform gets false.
		bool pc_build = false;

		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{
			if(PC_BUILD == true)
			{
				pc_build = true;
			}
		}
		else if(Application.platform == RuntimePlatform.WindowsPlayer ||
			Application.platform == RuntimePlatform.LinuxPlayer ||
			Application.platform == RuntimePlatform.OSXPlayer ||
			Application.platform == RuntimePlatform.FlashPlayer ||
			Application.platform == RuntimePlatform.MetroPlayerX64 ||
			Application.platform == RuntimePlatform.MetroPlayerX86 ||
			Application.platform == RuntimePlatform.MetroPlayerARM ||
			Application.platform == RuntimePlatform.NaCl ||
			Application.platform == RuntimePlatform.OSXDashboardPlayer ||
			Application.platform == RuntimePlatform.OSXWebPlayer ||
			Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			pc_build = true;
		}

		return pc_build;

	}

	/// <summary>
	/// Physics-rate control work is kept separate from the per-frame On_Update.
	/// </summary>
	void FixedUpdate()
	{
		Game_Controls.Fixed_Game_Controls();
	}

	// Make number between, switching min and max if necessary.
	public static void Check_Float_Range(ref float number, float min, float max)
	{
		// The bounds are swapped when given in reverse, so the clamp works either way. With min 3
		// and max 1, a number of 5 becomes 3 and a number of 0 becomes 1.
		if(min > max)
		{
			float temp = min;
			min = max;
			max = temp;
		}

		if(number < min)
		{
			number = min;
		}
		if(number > max)
		{
			number = max;
		}
	}

	/// <summary>
	/// Rewrites the score text from the current counters. Numbered worlds show the treasure count;
	/// world 0 shows bonus points followed by the stored record, for example "35   (50)". The
	/// colour changes only when change_color is true, and GUI_Change_Score is called after the text
	/// is set.
	/// </summary>
	public static void Change_Score(bool change_color)
	{
		if(Save.Current_world != 0)
		{
			if(change_color == true)
			{
				GUI_Text_Treasures_Collected.guiText.color = COLOR__TEXT_TREASURES_COLLECTED;
			}

			GUI_Text_Treasures_Collected.guiText.text = Treasures_collected.ToString();
			GUI_Text_Treasures_Collected.GetComponent<GUI_Size>().GUI_Change_Score();
		}
		else
		{
			if(change_color == true)
			{
				GUI_Text_Treasures_Collected.guiText.color = COLOR__TEXT_TREASURES_COLLECTED;
			}
		
			GUI_Text_Treasures_Collected.guiText.text = Bonus_points_collected.ToString() + "   (" + Save.Bonus_level_record[Current_level] + ")";
			GUI_Text_Treasures_Collected.GetComponent<GUI_Size>().GUI_Change_Score();
		}
	}


	/// <summary>
	/// Shows "/ " followed by Treasure_win_max_alive, for example "/ 3". With change_color true,
	/// the text takes the lost colour when fewer than Treasure_win_max treasures remain obtainable,
	/// and the perfect colour otherwise.
	/// </summary>
	public static void Change_Max_Treasures(bool change_color)
	{
		if(change_color == true )
		{
			if(Treasure_win_max_alive < Treasure_win_max)
			{
				GUI_Text_Treasures_Need.guiText.color = COLOR__TEXT_LOST_MAXIMUM_TREASURES;
			}
			else
			{
				GUI_Text_Treasures_Need.guiText.color = COLOR__TEXT_TREASURES_COLLECTED_PERFECT;
			}
		}

		GUI_Text_Treasures_Need.guiText.text = "/ " + Treasure_win_max_alive.ToString();
		GUI_Text_Treasures_Need.GetComponent<GUI_Size>().GUI_Change_Score_Max();
	}

	// Pausing or continuing game.
	public static void Pause_Game(bool stop_game, bool win)
	{
		// Handles three cases. stop_game false resumes play, hiding the pause menu and setting
		// timeScale back to 1. stop_game true with win false opens the pause menu. stop_game true
		// with win true shows the level-complete panel and saves the score. Progress is written to
		// disk first on every non-win call, including resume.
		if(win == false)
		{
			Save.Write_on_Disk();
		}

		// Calculated, if need to show menu in pause mode or just win.
		if(stop_game == true)
		{
			// Stop game time.
			Game_paused = true;

			// Any caught detail is released before time stops.
			Game_Controls.Catched_Stop();

			Zooming_now = ZOOMING_NO;

			// ON/OFF GUI buttons.
			GUI_Button_Pause.SetActive(false);
			GUI_Button_Quit.SetActive(true);
			GUI_Button_Restart.SetActive(true);
			GUI_Menu_Background.SetActive(true);
			GUI_Text_Quit.SetActive(true);
			GUI_Text_Restart.SetActive(true);

			GUI_Button_Win.SetActive(false);

			// With timeScale at 0, Time.deltaTime is 0, so Time_Const and the On_Update timers
			// stop advancing, and Unity stops calling FixedUpdate.
			Time.timeScale = 0;

			if(win == false)
			{
				// ON/OFF GUI buttons.
				GUI_Button_Continue.SetActive(true);
				GUI_Text_Continue.SetActive(true);
				GUI_Text_Pause_Title.SetActive(true);
				GUI_Button_Sound.SetActive(true);
				GUI_Button_Music.SetActive(true);
			}
			else
			{
				Level_complete = true;
				
				GUI_Text_Level_Complete.SetActive(true);

				// Numbered worlds compare against Save.Level_progress, indexed with the 1-based
				// world and level numbers minus one. World 0 uses the bonus record captured in
				// Awake.
				if(Save.Current_world != 0)
				{
					GUI_Button_Next.SetActive(true);
					GUI_Text_Next.SetActive(true);

					GUI_Text_Collected.SetActive(true);
					GUI_Text_Collected_Num.SetActive(true);
					GUI_Text_Record.SetActive(true);
					GUI_Text_Record_Num.SetActive(true);
					GUI_Text_Profit.SetActive(true);
					GUI_Text_Profit_Num.SetActive(true);

					GUI_Text_Collected_Num.guiText.text = Treasures_collected + " / " + Treasure_win_max;
					GUI_Text_Record_Num.guiText.text = System.Convert.ToString(Save.Level_progress[Save.Current_world - 1, Current_level - 1]);

					// The profit text turns green only on a new best and is never shown negative
					// here. Collecting 12 against a record of 9 shows "+3" in green; collecting 7
					// against 9 shows "+0".
					if(Treasures_collected > Save.Level_progress[Save.Current_world - 1, Current_level - 1])
					{
						GUI_Text_Profit_Num.guiText.color = COLOR__TEXT_PROFIT;
					}

					int profit = Treasures_collected - Save.Level_progress[Save.Current_world - 1, Current_level - 1];

					Debug.Log(Treasures_collected);
					if(profit < 0)
					{
						profit = 0;
					}

					GUI_Text_Profit_Num.guiText.text = "+" + profit;

					// Collecting at least Treasure_win_max swaps the heading to the perfect-win
					// text.
					if(Treasures_collected >= Treasure_win_max)
					{
						GUI_Text_Level_Complete.GetComponent<Localization>().Localize_Text("#win_perfect");
					}
				}
				else
				{
					GUI_Text_Collected.SetActive(true);
					GUI_Text_Collected_Num.SetActive(true);
					GUI_Text_Record.SetActive(true);
					GUI_Text_Record_Num.SetActive(true);
					GUI_Text_Profit.SetActive(true);
					GUI_Text_Profit_Num.SetActive(true);

					GUI_Text_Collected_Num.guiText.text = Convert.ToString(Bonus_points_collected);
					GUI_Text_Record_Num.guiText.text = Convert.ToString(Last_bonus_points_record);

					GUI_Text_Level_Complete.GetComponent<Localization>().Localize_Text("#bonus_level_complete");
					GUI_Text_Collected.GetComponent<Localization>().Localize_Text("#win_collected_bonus_points");
					GUI_Text_Profit.GetComponent<Localization>().Localize_Text("#win_profit_bonus_points");

					// Bonus profit can be negative. 40 points against a record of 55 shows "-15"
					// in the loss colour, 60 against 55 shows "+5" in the profit colour, and an
					// equal score shows "+0" in the prefab colour.
					if(Bonus_points_collected > Last_bonus_points_record)
					{
						GUI_Text_Profit_Num.guiText.color = COLOR__TEXT_PROFIT;
					}
					else if(Bonus_points_collected < Last_bonus_points_record)
					{
						GUI_Text_Profit_Num.guiText.color = COLOR__TEXT_LOSS;
					}

					int profit = Bonus_points_collected - Last_bonus_points_record;

					if(profit < 0)
					{
						GUI_Text_Profit_Num.guiText.text = Convert.ToString(profit);
					}
					else
					{
						GUI_Text_Profit_Num.guiText.text = "+" + profit;
					}
				}

				// Runs after the record texts are filled, so they show the record as it stood
				// before this run.
				Save.Save_Level_Score();
			}

			if(Pc_Build() == true)
			{
				Zooming_now = ZOOMING_NO;
				Scrolling_now = false;
			}
		}
		else
		{
			// Start game time.
			Game_paused = false;

			// ON/OFF GUI buttons.
			GUI_Button_Pause.SetActive(true);
			GUI_Button_Continue.SetActive(false);
			GUI_Button_Quit.SetActive(false);
			GUI_Button_Restart.SetActive(false);
			GUI_Menu_Background.SetActive(false);
			GUI_Text_Continue.SetActive(false);
			GUI_Text_Quit.SetActive(false);
			GUI_Text_Restart.SetActive(false);
			GUI_Text_Pause_Title.SetActive(false);

			// ON/OFF GUI buttons.
			GUI_Button_Next.SetActive(false);
			GUI_Text_Next.SetActive(false);

			GUI_Button_Sound.SetActive(false);
			GUI_Button_Music.SetActive(false);

			Time.timeScale = 1;
		}
	}

	// Open world select menu.
	public static void Load_Select_World()
	{
		// Switches from the start menu or the bonus page to the world page. The bonus scroll is
		// stored first, so the bonus page reopens where it was. Lock overlays are hidden only for
		// unlocked worlds, and worlds 2 and up get the coming-soon overlay. The sandbox entry
		// shows the treasure requirement while Treasury is below the first bonus threshold.
		Change_GUI = CHANGE_GUI_MAX;

		Menu_type = MENU_TYPE__SELECT_WORLD;

		GUI_Button_Start_Game.SetActive(false);
		GUI_Text_Start_Game.SetActive(false);
		GUI_Button_Reset_Progress.SetActive(false);
		GUI_Text_Reset_Progress.SetActive(false);
		GUI_Button_Change_Locale_Start.SetActive(false);
		GUI_Text_Change_Locale_Start.SetActive(false);

		GUI_Text_Select_Bonus_Level.SetActive(false);

		Save_Current_Bonus_Level((int)Bonus_level_select_scroll);

		foreach(GameObject level in GUI_Bonus_Levels)
		{
			level.SetActive(false);
		}

		for(int world_cnt = 0; world_cnt < NUMBER_OF_WORLDS; world_cnt ++)
		{
			GUI_World_Titles[world_cnt].SetActive(false);
			for(int level_cnt = 0; level_cnt < NUMBER_OF_LEVELS_IN_WORLD; level_cnt ++)
			{
				GUI_Levels[world_cnt, level_cnt].SetActive(false); 
			}
		}

		if(DEBUG_BUILD == true)
		{
			GUI_Text_Debug_Version.SetActive(false);
		}

		// Active worlds and button back.
		GUI_Game_Name.SetActive(true);	
		GUI_Button_Back.SetActive(true);
		GUI_Text_Back.SetActive(true);
		GUI_Text_Select_World.SetActive(true);
		for(int cnt = 0; cnt < NUMBER_OF_WORLDS + 1; cnt ++)
		{
			GUI_Worlds[cnt].SetActive(true);

			if(cnt > 0)
			{
				if(Save.World_locked[cnt - 1] == Save.WORLD_UNLOCKED)
				{
					GUI_Worlds[cnt].transform.FindChild("World_Locked").gameObject.SetActive(false);
				}
				
				if(cnt > 1)
				{
					GUI_Worlds[cnt].transform.FindChild("World_Coming_Soon").gameObject.SetActive(true);
					GUI_Worlds[cnt].transform.FindChild("Text_Coming_Soon").gameObject.SetActive(true);
				}
			}
			else
			{
				if(Treasury < BONUS_LEVEL_TREASURES_REQUIRED[0])
				{
					GUI_Worlds[cnt].transform.FindChild("Treasures_Required").gameObject.SetActive(true);
					GUI_Worlds[cnt].transform.FindChild("Text_Treasures_Required").gameObject.SetActive(true);
				}
			}
		}

		GUI_Treasures_Collected.SetActive(true);
		GUI_Text_Treasury.SetActive(true);
	}

	// Save current open world to show proper pages in next steps.
	static void Save_Current_World(int num)
	{
		// Clamps the number to 0..NUMBER_OF_WORLDS, where 0 is the bonus entry, so -1 becomes 0
		// and 5 becomes 3. The result is stored in the save data, which is written to disk at
		// once, and as the scroll position. Every world button and its name and lock children are
		// then resized to match the new page.
		int world = num;

		if(world < 0)
		{
			world = 0;
		}
		else if(world > NUMBER_OF_WORLDS)
		{
			world = NUMBER_OF_WORLDS;
		}

		Save.Current_world = world;
		World_select_scroll = world;
		Save.Write_on_Disk();

		// Force resize when menu windows has been changed.
		Change_GUI = CHANGE_GUI_MAX;
		for(int world_cnt = 0; world_cnt < NUMBER_OF_WORLDS + 1; world_cnt ++)
		{
			GUI_Worlds[world_cnt].GetComponent<GUI_Size>().GUI_Resize();
			(GUI_Worlds[world_cnt].transform.FindChild("Name").GetComponent<GUI_Size>()).GUI_Resize();
			// Not every world button has a World_Locked child, so the lookup is checked for null
			// before resizing.
			if(GUI_Worlds[world_cnt].transform.FindChild("World_Locked") != null)
			{
				(GUI_Worlds[world_cnt].transform.FindChild("World_Locked").GetComponent<GUI_Size>()).GUI_Resize();
			}
		}
	}

	
	// Save current open bonus level to show proper pages in next steps.
	static void Save_Current_Bonus_Level(int num)
	{
		// Same clamp, store and resize sequence as Save_Current_World, for bonus indices
		// 0..NUMBER_OF_BONUS_LEVELS - 1, so 7 becomes 2.
		int bonus_level = num;
		
		if(bonus_level < 0)
		{
			bonus_level = 0;
		}
		else if(bonus_level > NUMBER_OF_BONUS_LEVELS - 1)
		{
			bonus_level = NUMBER_OF_BONUS_LEVELS - 1;
		}

		Save.Current_bonus_level = bonus_level;
		Bonus_level_select_scroll = bonus_level;
		Save.Write_on_Disk();
		
		// Force resize when menu windows has been changed.
		Change_GUI = CHANGE_GUI_MAX;
		for(int levels_cnt = 0; levels_cnt < NUMBER_OF_BONUS_LEVELS; levels_cnt ++)
		{
			GUI_Bonus_Levels[levels_cnt].GetComponent<GUI_Size>().GUI_Resize();
			(GUI_Bonus_Levels[levels_cnt].transform.FindChild("Name").GetComponent<GUI_Size>()).GUI_Resize();
			if(GUI_Bonus_Levels[levels_cnt].transform.FindChild("Treasures_Required") != null)
			{
				(GUI_Bonus_Levels[levels_cnt].transform.FindChild("Treasures_Required").GetComponent<GUI_Size>()).GUI_Resize();
			}
		}
	}

	// Select and load level.
	public static void Load_Select_Level(int world_type)
	{
		// World 0 opens the bonus page and numbered worlds open their level page. Either way the
		// world is stored first and every world button is hidden.
		Save_Current_World(world_type);

		GUI_Text_Select_World.SetActive(false);

		foreach(GameObject world in GUI_Worlds)
		{
			world.SetActive(false);
		}

		// Bonus world opens bonus level select menu, other worlds open level select menu.
		if(world_type == 0)
		{
			Load_Select_Bonus_Level();
		}
		else
		{
			GUI_Game_Name.SetActive(false);

			Menu_type = MENU_TYPE__SELECT_LEVEL;

			// Titles are indexed from 0, so world 1 uses GUI_World_Titles[0].
			GUI_World_Titles[world_type - 1].SetActive(true);

			// Set icont for every button.
			Set_Level_Button_Icon(world_type);
		}
	}

	// Open Bonus Level select menu.
	public static void Load_Select_Bonus_Level()
	{
		// Only turns objects on. Each bonus entry shows its treasure-required overlay while
		// Treasury is below that entry's threshold, so a Treasury of 900 leaves only the third
		// entry (1700) marked.
		Change_GUI = CHANGE_GUI_MAX;

		Menu_type = MENU_TYPE__SELECT_BONUS_LEVEL;

		GUI_Text_Select_Bonus_Level.SetActive(true);

		for(int cnt = 0; cnt < NUMBER_OF_BONUS_LEVELS; cnt ++)
		{
			GUI_Bonus_Levels[cnt].SetActive(true);
			if(Treasury < BONUS_LEVEL_TREASURES_REQUIRED[cnt])
			{
				GUI_Bonus_Levels[cnt].transform.FindChild("Treasures_Required").gameObject.SetActive(true);
				GUI_Bonus_Levels[cnt].transform.FindChild("Text_Treasures_Required").gameObject.SetActive(true);
			}
		}

		GUI_Treasures_Collected.SetActive(true);
		GUI_Text_Treasury.SetActive(true);
	}

	// Get back to main menu
	public static void To_Main_Menu()
	{
		// Stores the world page position before hiding the page, so the next visit returns to the
		// same world, then restores the start page items.
		Menu_type = MENU_TYPE__START_GAME;

		// Save current opened tab to show it next time.
		Save_Current_World((int)World_select_scroll);

		GUI_Button_Back.SetActive(false);
		GUI_Text_Back.SetActive(false);
		GUI_Text_Select_World.SetActive(false);
		foreach(GameObject world in GUI_Worlds)
		{
			world.SetActive(false);
		}
		GUI_Treasures_Collected.SetActive(false);
		GUI_Text_Treasury.SetActive(false);

		GUI_Game_Name.SetActive(true);

		GUI_Button_Start_Game.SetActive(true);
		GUI_Text_Start_Game.SetActive(true);
		GUI_Button_Reset_Progress.SetActive(true);
		GUI_Text_Reset_Progress.SetActive(true);
		GUI_Button_Change_Locale_Start.SetActive(true);
		GUI_Text_Change_Locale_Start.SetActive(true);

		if(DEBUG_BUILD == true)
		{
			GUI_Text_Debug_Version.SetActive(true);
		}
	}

	// Set button textures in levels list.
	public static void Set_Level_Button_Icon(int world_type)
	{
		// Converts the 1-based world to the 0-based row of GUI_Levels and shows all its buttons.
		// Each saved icon state turns on exactly one of the Locked, Unlocked, Completed and
		// Perfect overlays, and the level number is hidden only for locked levels. An icon value
		// outside these four leaves that button's children as they were.
		int world = world_type - 1;
		for(int level = 0; level < NUMBER_OF_LEVELS_IN_WORLD; level ++)
		{
			GUI_Levels[world, level].SetActive(true);
			if(Save.Level_icon[world, level] == Save.ICON_LOCKED)
			{
				GUI_Levels[world, level].transform.FindChild("Completed").gameObject.SetActive(false);
				GUI_Levels[world, level].transform.FindChild("Perfect").gameObject.SetActive(false);
				GUI_Levels[world, level].transform.FindChild("Locked").gameObject.SetActive(true);
				GUI_Levels[world, level].transform.FindChild("Unlocked").gameObject.SetActive(false);
				GUI_Levels[world, level].transform.FindChild("Number_of_Level").gameObject.SetActive(false);
			}
			else if(Save.Level_icon[world, level] == Save.ICON_UNLOCKED)
			{
				GUI_Levels[world, level].transform.FindChild("Completed").gameObject.SetActive(false);
				GUI_Levels[world, level].transform.FindChild("Perfect").gameObject.SetActive(false);
				GUI_Levels[world, level].transform.FindChild("Locked").gameObject.SetActive(false);
				GUI_Levels[world, level].transform.FindChild("Unlocked").gameObject.SetActive(true);
				GUI_Levels[world, level].transform.FindChild("Number_of_Level").gameObject.SetActive(true);
			}
			else if(Save.Level_icon[world, level] == Save.ICON_COMPLETED)
			{
				GUI_Levels[world, level].transform.FindChild("Completed").gameObject.SetActive(true);
				GUI_Levels[world, level].transform.FindChild("Perfect").gameObject.SetActive(false);
				GUI_Levels[world, level].transform.FindChild("Locked").gameObject.SetActive(false);
				GUI_Levels[world, level].transform.FindChild("Unlocked").gameObject.SetActive(false);
				GUI_Levels[world, level].transform.FindChild("Number_of_Level").gameObject.SetActive(true);
			}
			else if(Save.Level_icon[world, level] == Save.ICON_PERFECT)
			{
				GUI_Levels[world, level].transform.FindChild("Completed").gameObject.SetActive(false);
				GUI_Levels[world, level].transform.FindChild("Perfect").gameObject.SetActive(true);
				GUI_Levels[world, level].transform.FindChild("Locked").gameObject.SetActive(false);
				GUI_Levels[world, level].transform.FindChild("Unlocked").gameObject.SetActive(false);
				GUI_Levels[world, level].transform.FindChild("Number_of_Level").gameObject.SetActive(true);
			}
		}
	}


	public static void Load_Level(int number_of_level)
	{
		// Calculate level number to load level with correct serial number.
		Current_level = number_of_level;
		// The scene index is 3 + 16 * (world - 1) + level with both numbers 1-based. World 1,
		// level 1 loads 3 + 0 + 1 = 4, and world 2, level 5 loads 3 + 16 + 5 = 24.
		// Save.Current_world must already hold the world.
		Start_Loading_Level(3 + (NUMBER_OF_LEVELS_IN_WORLD) * (Save.Current_world - 1) + Current_level, true);
	}

	public static void Load_Bonus_Level(int number_of_level)
	{
		// Bonus index 0 loads scene 1 and index 2 loads scene 3. The index is clamped and saved
		// first, but the unclamped number is what gets loaded and kept in Current_level.
		Save_Current_Bonus_Level(number_of_level);

		// Calculate level number to load level with correct serial number.
		Current_level = number_of_level;

		Start_Loading_Level(1 + Current_level, true);
	}

	// Load scene from current level menu.
	public static void Load_Scene_Main_Menu(int menu_type)
	{
		// Menu_type is static, so setting it before loading scene index 0 makes that scene's Awake
		// open the requested page.
		Menu_type = menu_type;

		Start_Loading_Level(0, true);
	}

	public static void Start_Loading_Level(int num_of_level, bool hide_screen)
	{
		// Starts an asynchronous load and keeps the operation in Loading_Scene, which On_Update
		// watches to record the music position. hide_screen shows the loading overlay that Awake
		// created in every scene.
		if(hide_screen == true)
		{
			GUI_Loading_Screen.SetActive(true);
			GUI_Text_Loading.SetActive(true);
		}

		Loading_Scene = Application.LoadLevelAsync(num_of_level);
	}

	// Make ingame processes dependable not from computer speed.
	public static float Time_Const()
	{
		// Frame time scaled by Game_speed; it is zero while timeScale is 0.
		return Game_speed * Time.deltaTime;
	}

	// Debug text combining.
	public static void Debug_Text_Change(string text)
	{
		// Does nothing unless the debug flag is on and a debug text object is assigned. This
		// method replaces the text, while Debug_Text_Add below appends to it.
		if(DEBUG_BUILD == true && Debug_Text != null)
		{
			Debug_Text.guiText.text = text;
		}
	}

	// Debug text combining.
	public static void Debug_Text_Add(string text)
	{
		if(DEBUG_BUILD == true && Debug_Text != null)
		{
			Debug_Text.guiText.text += text;
		}
	}

	// Choose maximum resolution.
	void Set_Max_Screen_Resolution()
	{
		// On PC builds only, switches to fullscreen at the last entry of Screen.resolutions.
		// Nothing happens when the list is empty.
		if(Pc_Build() == true)
		{
			// Set max screen resolution in current device.
			Resolution[] all_resolutions = Screen.resolutions;

			if(all_resolutions.Length > 0)
			{
				Screen.SetResolution(all_resolutions[all_resolutions.Length - 1].width, all_resolutions[all_resolutions.Length- 1].height, true);
			}
		}
	}

	// Calculate total number of treasures collected. If program run first time, calculate it.
	public static void Calculate_Treasury()
	{
		// Sums all NUMBER_OF_WORLDS x NUMBER_OF_LEVELS_IN_WORLD entries of Save.Level_progress, 48
		// in total; bonus records are not included.
		int treasures = 0;

		for(int world_cnt = 0; world_cnt < NUMBER_OF_WORLDS; world_cnt ++)
		{
			for(int level_cnt = 0; level_cnt < NUMBER_OF_LEVELS_IN_WORLD; level_cnt ++)
			{
				treasures += Save.Level_progress[world_cnt, level_cnt];
			}
		}

		Treasury = treasures;
	}

	// Fading level on level complete.
	public static void Fading_Level()
	{
		// Counts the fade down by Time_Const and sets the overlay alpha to (MAX - remaining) /
		// MAX, so with 1.5 of 2 remaining the alpha is 0.25, rising to 1 at the end. When the
		// countdown reaches zero, the state returns to NONE before Pause_Game(true, true) opens
		// the win panel, so the panel opens only once.
		if(Level_Complete_Fade > 0)
		{
			Level_Complete_Fade -= Time_Const();

			if(Level_Complete_Fade <= 0)
			{
				Level_Complete_Fade = LEVEL_COMPLETE_FADE_NONE;
				Pause_Game(true, true);
			}
			else
			{
				Game_Object_Fading_Level.transform.FindChild("Sprite").renderer.material.color = new Color(1, 1, 1, (LEVEL_COMPLETE_FADE_MAX - Level_Complete_Fade) / LEVEL_COMPLETE_FADE_MAX);
			}
		}
	}

	// Start fading level on level complete.
	public static void Start_Fading_Level()
	{
		// Starts only from the idle state, so repeated calls during a fade neither restart it nor
		// create another fading object.
		if(Level_Complete_Fade == LEVEL_COMPLETE_FADE_NONE)
		{
			Game_Controls.Magic_Swipe_Reset();

			Game_Object_Fading_Level = (GameObject)Instantiate(Resources.Load("Objects/Decor/Bonus/Fading"));

			Level_Complete_Fade = LEVEL_COMPLETE_FADE_MAX;
		}
	}

	// Change music depending on scene type.
	public static void Change_Music(int type_of_scene)
	{
		// Reloads and plays the clip only when its name differs from the clip already assigned, so
		// music carries on across scenes that use the same track. Both scene types select the same
		// clip name.
		string music = string.Empty;

		switch(type_of_scene)
		{
		case TYPE_OF_SCENE__MENU:
			music = "music_menu";
			break;
		case TYPE_OF_SCENE__LEVEL:
			music = "music_menu";
			break;
		default:
			break;
		}

		if(Game_Object_Music.GetComponent<AudioSource>().clip.name != music)
		{
			Game_Object_Music.GetComponent<AudioSource>().clip = Resources.Load("Sound/Music/" + music) as AudioClip;
			Game_Object_Music.GetComponent<AudioSource>().Play();
		}
	}
}
