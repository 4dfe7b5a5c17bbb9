/*
 * Places and sizes legacy GUITexture and GUIText elements in pixels from the current screen size,
 * so menus, buttons, sliders and level grids keep their layout at any resolution. Each instance
 * picks one formula from its GameObject tag plus the inspector strings Type and Subtype. It writes
 * the result into guiTexture.pixelInset, guiText.pixelOffset, or transform.position in viewport
 * units (0..1). GUI_Resize runs in Start and every Update, but only recomputes when the screen
 * size changed or CGlobal.Change_GUI is above zero. Framed buttons then call Border_Resize, which
 * reads the inset just written, so the inset must always be set first.
 */
using UnityEngine;

public class GUI_Size : MonoBehaviour 
{
	
	/// <summary>
	/// Layout constants are fractions of the screen. Most are multiplied by Screen.height so
	/// elements keep their proportion to height. BUTTON_INTERVAL, BUTTON_BACK_WIDTH and
	/// BUTTON_START_GAME_WIDTH are multiplied by Screen.width instead.
	/// </summary>
	public const float BUTTON_SIZE_ROTATE_PIVOT = 0.095f;
	public const float BUTTON_SIZE_ZOOM_PIVOT = 0.095f;
	
	public const float TREASURE_COLLECTED_SIZE = 0.075f;
	public const float TREASURE_COLLECTED_INTERVAL = 0.02f;
	
	/// <summary>
	/// Text offsets in screen heights; the code multiplies them by Screen.height / Screen.width to
	/// turn them into a viewport x. For example 0.1 at 1920x1080 gives 0.05625.
	/// </summary>
	public const float TEXT_TREASURES_COLLECTED_INTERVAL_1 = 0.18f;
	public const float TEXT_TREASURES_COLLECTED_INTERVAL_2 = 0.2f;
	public const float TEXT_BONUS_POINTS_COLLECTED_INTERVAL = 0.11f;
	public const float TEXT_TREASURY_INTERVAL = 0.1f;
	
	public const float BUTTON_PAUSE_SIZE = 0.11f;
	
	public const float BUTTON_INTERVAL = 0.005f;
	public const float BUTTON_MENU_HEIGHT = 0.25f;
	public const float BUTTON_MENU_WIDTH = 0.1f;
	
	public const float BUTTON_WIN_WIDTH = 0.3f;
	public const float BUTTON_WIN_HEIGHT = 0.2f;
	public const float BUTTON_WIN_INTERVAL = 0.025f;
	
	public const float BUTTON_START_GAME_WIDTH = 0.75f;
	public const float BUTTON_START_GAME_HEIGHT = 0.25f;
	public const float BUTTON_START_GAME_INTERVAL = 0.045f;
	
	public const float BUTTON_CHANGE_LOCALE_START_WIDTH = 0.45f;
	public const float BUTTON_CHANGE_LOCALE_START_HEIGHT = 0.085f;
	public const float BUTTON_CHANGE_LOCALE_START_INTERVAL = 0.335f;
	
	public const float BUTTON_SETTINGS_WIDTH = 0.45f;
	public const float BUTTON_SETTINGS_HEIGHT = 0.085f;
	public const float BUTTON_SETTINGS_LINE_INTERVAL = 0.04f;
	public const float BUTTON_SETTINGS_SOUND_INTERVAL = 0.65f;
	public const float BUTTON_SETTINGS_MUSIC_INTERVAL = 0.55f;
	public const float BUTTON_SETTINGS_LINE_HEIGHT = 0.005f;
	public const float BUTTON_SETTINGS_FILLED_HEIGHT = 0.015f;
	public const float BUTTON_SETTINGS_RUNNER_HEIGHT = 0.045f;
	
	public const float TEXT_WIN_INTERVAL = 0.175f;
	public const float TEXT_SCORE_INTERVAL = 0.225f;
	
	public const float LOGO_SIZE = 0.1f;
	public const float LOGO_INTERVAL = 0.01f;
	
	public const float GAME_NAME_WIDTH = 0.525f;
	public const float GAME_NAME_HEIGHT = 0.2625f;
	public const float GAME_NAME_INTERVAL = 0.05f;
	
	public const float BUTTON_BACK_HEIGHT = 0.125f;
	public const float BUTTON_BACK_WIDTH = 0.1666666f;
	public const float BUTTON_BACK_PIC_WIDTH = 0.075f;
	
	public const float BUTTON_WORLD_WIDTH = 0.35f;
	public const float BUTTON_WORLD_BORDER_INTERVAL = 0.35f;
	public const float TEXT_WORLD_INTERVAL = -0.006f;
	public const float BUTTON_WORLD_INTERVAL = 0.4f;
	/// <summary>
	/// Multiplied by BUTTON_WORLD_WIDTH and truncated to give the world label's font size modifier:
	/// (int)(0.35 * 768) = 268.
	/// </summary>
	public const float TEXT_WORLD_SIZE = 768f;
	
	public const float BUTTON_RESET_PROGRESS_WIDTH = 0.265f;
	public const float BUTTON_RESET_PROGRESS_HEIGHT = 0.05f;
	public const float BUTTON_RESET_PROGRESS_INTERVAL = 0.9275f;

	/// <summary>
	/// The glow is this many times its parent's inset in each dimension, centred on it.
	/// </summary>
	public const float GUI_UNLOCKED_LEVEL_GLOW_SIZE = 1.7f;
	public const float GUI_UNLOCKED_LEVEL_GLOW_ALFA_MIN = 0.75f;
	public const float GUI_UNLOCKED_LEVEL_GLOW_ALFA_MAX = 0.95f;
	public const float GUI_UNLOCKED_LEVEL_GLOW_ANIMATION_SPEED = 1.5f;

	/// <summary>
	/// The level grid is a square field of 0.7 of the shorter screen side. 75% of its width goes to
	/// four button columns and the rest is split into three gaps.
	/// </summary>
	public const float LEVEL_FIELD_STANDART_WIDTH = 0.7f;
	public const float LEVEL_FIELD_BUTTON_PERCENT = 0.75f;
	public const float LEVEL_FIELD_TEXT_SHIFT_X = -0.001f;
	public const float LEVEL_FIELD_TEXT_SHIFT_Y = -0.006f;
	public const float LEVEL_FIELD_FONT_SIZE = 0.23f;

	
	/// <summary>
	/// Size seen on the previous call, used to detect resolution changes. Both start at 0, so the
	/// first call always recomputes.
	/// </summary>
	private int last_width;
	private int last_height;
	/// <summary>
	/// Type and Subtype choose the layout formula. A combination that matches no branch leaves the
	/// element as it is.
	/// </summary>
	public string Type = string.Empty;
	public string Subtype = string.Empty;
	/// <summary>
	/// Index of this element: its slot in the world or bonus-level carousel, or its cell in the
	/// level grid.
	/// </summary>
	public int Subtype_int;
	/// <summary>
	/// Border strip thickness in pixels. Zero or less makes Border_Resize do nothing.
	/// </summary>
	public int Border_width;
	
	
	private void Start()
	{
		GUI_Resize();
	}
	
	private void Update()
	{
		GUI_Resize();
	}
	
	public void GUI_Resize()
	{
		// A positive CGlobal.Change_GUI forces a relayout even when the screen size is unchanged.
		if(last_width != Screen.width || last_height != Screen.height || CGlobal.Change_GUI > 0f)
		{                                                                                                                             
			if(gameObject.tag == "rotation_pivot")
			{
				// Square of 0.095 screen heights (about 102.6 px at 1080 high). The existing x and
				// y of the inset are kept.
				guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x, guiTexture.pixelInset.y, Screen.height * BUTTON_SIZE_ROTATE_PIVOT, Screen.height * BUTTON_SIZE_ROTATE_PIVOT);
			}
			else if(gameObject.tag == "zoom_pivot")
			{
				guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x, guiTexture.pixelInset.y, Screen.height * BUTTON_SIZE_ZOOM_PIVOT, Screen.height * BUTTON_SIZE_ZOOM_PIVOT);
			}
			else if(gameObject.tag == "button")
			{
				if(Type == "pause")
				{
					// The back square sits in the top-right corner. The pic is 0.7 of its size and
					// offset by 0.85 of it, leaving a 0.15 margin on each side so it is centred
					// inside the square.
					if(Subtype == "back")
						guiTexture.pixelInset = new Rect(Screen.width - Screen.height * BUTTON_PAUSE_SIZE, Screen.height - Screen.height * BUTTON_PAUSE_SIZE, Screen.height * BUTTON_PAUSE_SIZE, Screen.height * BUTTON_PAUSE_SIZE);
					else if(Subtype == "pic")
						guiTexture.pixelInset = new Rect(Screen.width - Screen.height * BUTTON_PAUSE_SIZE * 0.85f, Screen.height - Screen.height * BUTTON_PAUSE_SIZE * 0.85f, Screen.height * BUTTON_PAUSE_SIZE * 0.7f, Screen.height * BUTTON_PAUSE_SIZE * 0.7f);
				}
				else if(Type == "continue" || Type == "next")
				{
					// The bottom menu strip is split into thirds of the screen width, each 1.25 *
					// 0.25 = 0.3125 screen heights tall. Continue/next takes the right third, with
					// half of BUTTON_INTERVAL as a gap on its left. Its pic is a 0.1-height square
					// centred in that third at half of BUTTON_MENU_HEIGHT.
					if(Subtype == "back")
					{
						// At 1920 wide: x = 1920 - 640 + 4.8 = 1284.8, width = 640 - 4.8 = 635.2.
						guiTexture.pixelInset = new Rect(Screen.width - Screen.width * 0.333333f + Screen.width * BUTTON_INTERVAL / 2f, 0f, Screen.width * 0.333333f - Screen.width * BUTTON_INTERVAL / 2f, Screen.height * 1.25f * BUTTON_MENU_HEIGHT);
						Border_Resize();
					}
					else if(Subtype == "pic")
						guiTexture.pixelInset = new Rect(Screen.width - Screen.width * 0.333333f / 2f - Screen.height * 0.1f / 2f, Screen.height * BUTTON_MENU_HEIGHT / 2f - Screen.height * 0.1f / 2f, Screen.height * 0.1f, Screen.height * 0.1f);
				}
				else if(Type == "restart")
				{
					if(Subtype == "back")
					{
						// Middle third. It starts half an interval past the first third and loses
						// a full interval of width, leaving a gap on both sides. Its pic centre
						// sits 1.5 thirds from the right edge, which is the screen centre.
						guiTexture.pixelInset = new Rect(Screen.width - Screen.width * 0.666667f + Screen.width * BUTTON_INTERVAL / 2f, 0f, Screen.width * 0.333333f - Screen.width * BUTTON_INTERVAL, Screen.height * 1.25f * BUTTON_MENU_HEIGHT);
						Border_Resize();
					}
					else if(Subtype == "pic")
						guiTexture.pixelInset = new Rect(Screen.width - Screen.width * 0.333333f * 1.5f - Screen.height * 0.1f / 2f, Screen.height * BUTTON_MENU_HEIGHT / 2f - Screen.height * 0.1f / 2f, Screen.height * 0.1f, Screen.height * 0.1f);
				}
				else if(Type == "quit")
				{
					if(Subtype == "back")
					{
						// Left third starting at x = 0, with half an interval trimmed on its
						// right. Its pic is centred at one sixth of the width.
						guiTexture.pixelInset = new Rect(0f, 0f, Screen.width * 0.333333f - Screen.width * BUTTON_INTERVAL / 2f, Screen.height * 1.25f * BUTTON_MENU_HEIGHT);
						Border_Resize();
					}
					else if(Subtype == "pic")
						guiTexture.pixelInset = new Rect(Screen.width * 0.333333f / 2f - Screen.height * 0.1f / 2f, Screen.height * BUTTON_MENU_HEIGHT / 2f - Screen.height * 0.1f / 2f, Screen.height * 0.1f, Screen.height * 0.1f);
				}
				else if(Type == "back")
				{
					if(Subtype == "back")
					{
						// Bottom-left, one sixth of the screen wide and 0.25 * 5 * 0.125 = 0.15625
						// screen heights tall.
						guiTexture.pixelInset = new Rect(0f, 0f, Screen.width * BUTTON_BACK_WIDTH, Screen.height * BUTTON_MENU_HEIGHT * 5f * BUTTON_BACK_HEIGHT);
						Border_Resize();
					}
					else if(Subtype == "pic")
						guiTexture.pixelInset = new Rect(Screen.width * BUTTON_BACK_WIDTH / 2f - Screen.height * BUTTON_BACK_PIC_WIDTH / 2f, Screen.height * BUTTON_BACK_HEIGHT / 2f - Screen.height * BUTTON_BACK_PIC_WIDTH / 2f, Screen.height * BUTTON_BACK_PIC_WIDTH, Screen.height * BUTTON_BACK_PIC_WIDTH);
				}
				else if(Type == "win")
				{
					if(Subtype == "back")
					{
						// Bottom-right with a 0.025-height margin from the right and bottom, 0.3h
						// wide and 0.2h tall. Its pic is a 0.1h square, centred horizontally and
						// with its centre at 40% of the button's height.
						guiTexture.pixelInset = new Rect(Screen.width - Screen.height * (BUTTON_WIN_WIDTH + BUTTON_WIN_INTERVAL), Screen.height * BUTTON_WIN_INTERVAL, Screen.height * BUTTON_WIN_WIDTH, Screen.height * BUTTON_WIN_HEIGHT);
						Border_Resize();
					}
					else if(Subtype == "pic")
						guiTexture.pixelInset = new Rect(Screen.width - Screen.height * (BUTTON_WIN_WIDTH + BUTTON_WIN_INTERVAL) + Screen.height * BUTTON_WIN_WIDTH / 2f - Screen.height * BUTTON_WIN_HEIGHT / 2f * 0.5f, Screen.height * BUTTON_WIN_INTERVAL + Screen.height * BUTTON_WIN_HEIGHT * 0.4f - Screen.height * BUTTON_WIN_HEIGHT/2f * 	0.5f, Screen.height * BUTTON_WIN_HEIGHT * 0.5f, Screen.height * BUTTON_WIN_HEIGHT * 0.5f);
				}
				else if(Type == "start_game")
				{
					if(Subtype == "back")
					{
						// Centred horizontally, 0.75 of the screen width wide and 0.25h tall, with
						// its bottom 0.045h above the screen bottom.
						guiTexture.pixelInset = new Rect(Screen.width / 2f - Screen.width / 2f * BUTTON_START_GAME_WIDTH, Screen.height * (BUTTON_START_GAME_INTERVAL), Screen.width * BUTTON_START_GAME_WIDTH, Screen.height * BUTTON_START_GAME_HEIGHT);
						Border_Resize();
					}
				}
				else if(Type == "reset_progress")
				{
					if(Subtype == "back")
					{
						// Centred, 0.265h wide. Its bottom sits at 0.9275h, so its top is at
						// 0.9775h, near the top of the screen.
						guiTexture.pixelInset = new Rect(Screen.width / 2f - Screen.height / 2f * BUTTON_RESET_PROGRESS_WIDTH, Screen.height * (BUTTON_RESET_PROGRESS_INTERVAL), Screen.height * BUTTON_RESET_PROGRESS_WIDTH, Screen.height * BUTTON_RESET_PROGRESS_HEIGHT);
						Border_Resize();
					}
				}
				else if(Type == "change_locale_start")
				{
					if(Subtype == "back")
					{
						// Centred, 0.45h by 0.085h, with its bottom at 0.335h.
						guiTexture.pixelInset = new Rect(Screen.width / 2f - Screen.height / 2f * BUTTON_CHANGE_LOCALE_START_WIDTH, Screen.height * (BUTTON_CHANGE_LOCALE_START_INTERVAL), Screen.height * BUTTON_CHANGE_LOCALE_START_WIDTH, Screen.height * BUTTON_CHANGE_LOCALE_START_HEIGHT);
						Border_Resize();
					}
				}
				else if(Type == "sound")
				{
					// Volume slider. The front panel is 0.45h by 0.085h with its bottom at 0.65h,
					// and the pic is a square icon at the panel's left end. The track starts 0.04h
					// past the icon and is (0.45 - 0.085 - 0.08)h = 0.285h long, centred
					// vertically in the panel. The filled bar shares the track start, and its
					// length is scaled by Save.Sound_volume / CGlobal.DEFAULT_SOUND_VOLUME. The
					// runner is a 0.045h square centred on the filled bar's end.
					if(Subtype == "front")
					{
						guiTexture.pixelInset = new Rect(Screen.width / 2f - Screen.height / 2f * BUTTON_SETTINGS_WIDTH, Screen.height * (BUTTON_SETTINGS_SOUND_INTERVAL), Screen.height * BUTTON_SETTINGS_WIDTH, Screen.height * BUTTON_SETTINGS_HEIGHT);
						Border_Resize();
					}
					else if(Subtype == "pic")
					{
						guiTexture.pixelInset = new Rect(Screen.width / 2f - Screen.height / 2f * BUTTON_SETTINGS_WIDTH, Screen.height * (BUTTON_SETTINGS_SOUND_INTERVAL), Screen.height * BUTTON_SETTINGS_HEIGHT, Screen.height * BUTTON_SETTINGS_HEIGHT);
						Border_Resize();
					}
					else if(Subtype == "line")
					{
						guiTexture.pixelInset = new Rect(Screen.width / 2f - Screen.height / 2f * BUTTON_SETTINGS_WIDTH + Screen.height * BUTTON_SETTINGS_HEIGHT + Screen.height * BUTTON_SETTINGS_LINE_INTERVAL, Screen.height * (BUTTON_SETTINGS_SOUND_INTERVAL + BUTTON_SETTINGS_HEIGHT / 2f - BUTTON_SETTINGS_LINE_HEIGHT / 2f), Screen.height * (BUTTON_SETTINGS_WIDTH - BUTTON_SETTINGS_HEIGHT) - 2f*Screen.height*BUTTON_SETTINGS_LINE_INTERVAL, Screen.height * BUTTON_SETTINGS_LINE_HEIGHT);
						Border_Resize();
					}
					else if(Subtype == "filled")
					{
						guiTexture.pixelInset = new Rect(Screen.width / 2f - Screen.height / 2f * BUTTON_SETTINGS_WIDTH + Screen.height * BUTTON_SETTINGS_HEIGHT + Screen.height * BUTTON_SETTINGS_LINE_INTERVAL, Screen.height * (BUTTON_SETTINGS_SOUND_INTERVAL + BUTTON_SETTINGS_HEIGHT / 2f - BUTTON_SETTINGS_FILLED_HEIGHT / 2f), (Screen.height * (BUTTON_SETTINGS_WIDTH - BUTTON_SETTINGS_HEIGHT) - 2f*Screen.height*BUTTON_SETTINGS_LINE_INTERVAL) * Save.Sound_volume / CGlobal.DEFAULT_SOUND_VOLUME, Screen.height * BUTTON_SETTINGS_FILLED_HEIGHT);
						Border_Resize();
					}
					else if(Subtype == "runner")
					{
						// The runner's x reduces to track start - 0.0225h + 0.285h * ratio. At h =
						// 1000 and ratio 0.5, its centre lands 142.5 px past the track start.
						guiTexture.pixelInset = new Rect(Screen.width / 2f + Screen.height * (-BUTTON_SETTINGS_WIDTH / 2f + BUTTON_SETTINGS_HEIGHT + BUTTON_SETTINGS_LINE_INTERVAL - BUTTON_SETTINGS_RUNNER_HEIGHT / 2f) + Screen.height * (BUTTON_SETTINGS_WIDTH - BUTTON_SETTINGS_HEIGHT - 2f * BUTTON_SETTINGS_LINE_INTERVAL) * Save.Sound_volume / CGlobal.DEFAULT_SOUND_VOLUME, Screen.height * (BUTTON_SETTINGS_SOUND_INTERVAL + BUTTON_SETTINGS_HEIGHT / 2f - BUTTON_SETTINGS_RUNNER_HEIGHT / 2f), Screen.height * BUTTON_SETTINGS_RUNNER_HEIGHT, Screen.height * BUTTON_SETTINGS_RUNNER_HEIGHT);
						Border_Resize();
					}
				}
				else if(Type == "music")
				{
					// Same slider layout as sound, with its bottom at 0.55h and driven by
					// Save.Music_volume / CGlobal.DEFAULT_MUSIC_VOLUME.
					if(Subtype == "front")
					{
						guiTexture.pixelInset = new Rect(Screen.width / 2f - Screen.height / 2f * BUTTON_SETTINGS_WIDTH, Screen.height * (BUTTON_SETTINGS_MUSIC_INTERVAL), Screen.height * BUTTON_SETTINGS_WIDTH, Screen.height * BUTTON_SETTINGS_HEIGHT);
						Border_Resize();
					}
					else if(Subtype == "pic")
					{
						guiTexture.pixelInset = new Rect(Screen.width / 2f - Screen.height / 2f * BUTTON_SETTINGS_WIDTH, Screen.height * (BUTTON_SETTINGS_MUSIC_INTERVAL), Screen.height * BUTTON_SETTINGS_HEIGHT, Screen.height * BUTTON_SETTINGS_HEIGHT);
						Border_Resize();
					}
					else if(Subtype == "line")
					{
						guiTexture.pixelInset = new Rect(Screen.width / 2f - Screen.height / 2f * BUTTON_SETTINGS_WIDTH + Screen.height * BUTTON_SETTINGS_HEIGHT + Screen.height * BUTTON_SETTINGS_LINE_INTERVAL, Screen.height * (BUTTON_SETTINGS_MUSIC_INTERVAL + BUTTON_SETTINGS_HEIGHT / 2f - BUTTON_SETTINGS_LINE_HEIGHT / 2f), Screen.height * (BUTTON_SETTINGS_WIDTH - BUTTON_SETTINGS_HEIGHT) - 2f*Screen.height*BUTTON_SETTINGS_LINE_INTERVAL, Screen.height * BUTTON_SETTINGS_LINE_HEIGHT);
						Border_Resize();
					}
					else if(Subtype == "filled")
					{
						guiTexture.pixelInset = new Rect(Screen.width / 2f - Screen.height / 2f * BUTTON_SETTINGS_WIDTH + Screen.height * BUTTON_SETTINGS_HEIGHT + Screen.height * BUTTON_SETTINGS_LINE_INTERVAL, Screen.height * (BUTTON_SETTINGS_MUSIC_INTERVAL + BUTTON_SETTINGS_HEIGHT / 2f - BUTTON_SETTINGS_FILLED_HEIGHT / 2f), (Screen.height * (BUTTON_SETTINGS_WIDTH - BUTTON_SETTINGS_HEIGHT) - 2f*Screen.height*BUTTON_SETTINGS_LINE_INTERVAL) * Save.Music_volume / CGlobal.DEFAULT_MUSIC_VOLUME, Screen.height * BUTTON_SETTINGS_FILLED_HEIGHT);
						Border_Resize();
					}
					else if(Subtype == "runner")
					{
						guiTexture.pixelInset = new Rect(Screen.width / 2f + Screen.height * (-BUTTON_SETTINGS_WIDTH / 2f + BUTTON_SETTINGS_HEIGHT + BUTTON_SETTINGS_LINE_INTERVAL - BUTTON_SETTINGS_RUNNER_HEIGHT / 2f) + Screen.height * (BUTTON_SETTINGS_WIDTH - BUTTON_SETTINGS_HEIGHT - 2f * BUTTON_SETTINGS_LINE_INTERVAL) * Save.Music_volume / CGlobal.DEFAULT_MUSIC_VOLUME, Screen.height * (BUTTON_SETTINGS_MUSIC_INTERVAL + BUTTON_SETTINGS_HEIGHT / 2f - BUTTON_SETTINGS_RUNNER_HEIGHT / 2f), Screen.height * BUTTON_SETTINGS_RUNNER_HEIGHT, Screen.height * BUTTON_SETTINGS_RUNNER_HEIGHT);
						Border_Resize();
					}
				}
				else if(Type == "world" || Type == "bonus_level")
				{
					// Horizontal carousel. The offset is (own index - current scroll) * 0.4 screen
					// heights. For example, index 2 with scroll 1.5 shifts the item 0.2h right of
					// centre, so scrolling one step moves every item by 0.4h.
					float scroll = Subtype_int;
					float button_size = BUTTON_WORLD_WIDTH;

					float offset = 0f;

					if(Type == "world")
					{
						offset = scroll - CGlobal.World_select_scroll;
					}
					else if(Type == "bonus_level")
					{
						offset = scroll - CGlobal.Bonus_level_select_scroll;
					}

					offset *= BUTTON_WORLD_INTERVAL;

					// Non-text parts are 0.35h squares centred at 0.35h high. The text part puts
					// its pixelOffset at the same horizontal centre, 0.006h lower. It sets the
					// Localization font modifier before calling its GUI_Resize, so the new size is
					// applied.
					if(Subtype != "text")
					{
						guiTexture.pixelInset = new Rect(Screen.width / 2f - Screen.height * button_size / 2f + offset * Screen.height, Screen.height * BUTTON_WORLD_BORDER_INTERVAL - Screen.height * button_size / 2f, Screen.height * button_size, Screen.height * button_size);
						Border_Resize();
					}
					else
					{
						guiText.pixelOffset = new Vector2(Screen.width / 2f + offset * Screen.height, Screen.height * (BUTTON_WORLD_BORDER_INTERVAL + TEXT_WORLD_INTERVAL));
						gameObject.GetComponent<Localization>().Font_size_additional_modificator = (int)(button_size * TEXT_WORLD_SIZE);
						gameObject.GetComponent<Localization>().GUI_Resize();
					}
				}
				else if(Type == "level" && Subtype != "text")
				{
					// Grid buttons. At 1000 px high in landscape: field 700, button 700 * 0.75 / 4
					// = 131.25, gap 700 * 0.25 / 3 ≈ 58.33, so 4 buttons and 3 gaps fill exactly
					// 700.
					float field_size = 0f;

					if(Screen.width > Screen.height)
						field_size = Screen.height * LEVEL_FIELD_STANDART_WIDTH;
					else
						field_size = Screen.width * LEVEL_FIELD_STANDART_WIDTH;

					float button_size = field_size * LEVEL_FIELD_BUTTON_PERCENT / 4f;
					float button_interval = (field_size * (1-LEVEL_FIELD_BUTTON_PERCENT)) / 3f;

					int button_id = Subtype_int;

					// id % 4 gives the column from the field's left edge, and integer id / 4 gives
					// the row, counting downward from the field's top. Id 5 is column 1, row 1: x
					// = 960 - 350 + 189.58 for a 1920-wide screen.
					guiTexture.pixelInset = new Rect(Screen.width / 2f - field_size / 2f + button_id % 4 * (button_size + button_interval), Screen.height / 2f + field_size / 2f - button_size - button_id / 4 * (button_size + button_interval), button_size, button_size);
				}
			}
			else if(gameObject.tag == "gui")
			{
				if(Type == "menu_background")
				{
					// Covers the whole screen.
					guiTexture.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
				}
				else if(Type == "treasure_collected")
				{
					// On the start menu the icon goes bottom-right, inset by the pivot-button
					// width from the right and 0.02h from the bottom. Elsewhere it goes top-left,
					// 0.02h from the left. It is a 0.075h square in both cases.
					if(CGlobal.Type_of_level == "start_menu")
					{
						guiTexture.pixelInset = new Rect(Screen.width - BUTTON_SIZE_ROTATE_PIVOT * Screen.height, TREASURE_COLLECTED_INTERVAL * Screen.height, TREASURE_COLLECTED_SIZE * Screen.height, TREASURE_COLLECTED_SIZE * Screen.height);
					}
					else
					{
						guiTexture.pixelInset = new Rect(TREASURE_COLLECTED_INTERVAL * Screen.height, Screen.height - BUTTON_SIZE_ROTATE_PIVOT * Screen.height, TREASURE_COLLECTED_SIZE * Screen.height, TREASURE_COLLECTED_SIZE * Screen.height);
					}
				}
				else if(Type == "logo")
				{
					// A 0.1h square centred horizontally, with its top 0.01h below the screen top.
					guiTexture.pixelInset = new Rect(Screen.width / 2f - Screen.height / 2f * LOGO_SIZE, Screen.height - Screen.height * (LOGO_SIZE + LOGO_INTERVAL), Screen.height * LOGO_SIZE, Screen.height * LOGO_SIZE);
				}
				else if(Type == "game_name")
				{
					// Change_Locale on Game_Name runs on every relayout, before the inset is set.
					// The inset is 0.525h by 0.2625h with its top 0.05h below the screen top.
					gameObject.GetComponent<Game_Name>().Change_Locale();
					guiTexture.pixelInset = new Rect(Screen.width / 2f - Screen.height / 2f * GAME_NAME_WIDTH, Screen.height - Screen.height * GAME_NAME_HEIGHT - Screen.height * GAME_NAME_INTERVAL, Screen.height * GAME_NAME_WIDTH, Screen.height * GAME_NAME_HEIGHT);
				}
				else if(Type =="unlocked_level_glow")
				{
					// Reads the parent's inset as it stands when this runs and scales it about its
					// centre. A parent at (200, 300, 100, 100) gives a glow at (165, 265, 170,
					// 170).
					guiTexture.pixelInset = new Rect(transform.parent.guiTexture.pixelInset.x + transform.parent.guiTexture.pixelInset.width / 2f - transform.parent.guiTexture.pixelInset.width * GUI_UNLOCKED_LEVEL_GLOW_SIZE / 2f, transform.parent.guiTexture.pixelInset.y + transform.parent.guiTexture.pixelInset.height / 2f - transform.parent.guiTexture.pixelInset.height * GUI_UNLOCKED_LEVEL_GLOW_SIZE / 2f, transform.parent.guiTexture.pixelInset.width * GUI_UNLOCKED_LEVEL_GLOW_SIZE, transform.parent.guiTexture.pixelInset.height * GUI_UNLOCKED_LEVEL_GLOW_SIZE);
				}
			}
			
			// Runs after the tag branches for any tag. These texts are placed through
			// transform.position in viewport units, and height-based offsets are converted by
			// multiplying by Screen.height / Screen.width.
			if(Subtype == "text")
			{
				if(Type == "text_treasures_collected")
				{
					GUI_Change_Score();
				}
				else if(Type == "text_treasures_need")
				{
					GUI_Change_Score_Max();
				}
				else if(Type == "text_treasury")
				{
					// Right-aligned position: 0.1h from the right edge, which is x = 0.94375 at
					// 1920x1080.
					transform.position = new Vector3(1f - TEXT_TREASURY_INTERVAL * Screen.height / Screen.width, transform.position.y, transform.position.z);
				}
				else if(Type == "win")
				{
					transform.position = new Vector3(1f - TEXT_WIN_INTERVAL * Screen.height / Screen.width, transform.position.y, transform.position.z);
				}
				else if(Type == "score_left")
				{
					// The two score texts sit symmetrically 0.225h to either side of the screen
					// centre.
					transform.position = new Vector3(0.5f - TEXT_SCORE_INTERVAL * Screen.height / Screen.width, transform.position.y, transform.position.z);
				}
				else if(Type == "score_right")
				{
					transform.position = new Vector3(0.5f + TEXT_SCORE_INTERVAL * Screen.height / Screen.width, transform.position.y, transform.position.z);
				}
				else if(Type == "level")
				{
					// Repeats the grid math above so the label lands on its button's centre. The
					// pixel coordinates are divided by the screen size to get viewport units.
					float field_size = 0f;

					if(Screen.width > Screen.height)
						field_size = Screen.height * LEVEL_FIELD_STANDART_WIDTH;
					else
						field_size = Screen.width * LEVEL_FIELD_STANDART_WIDTH;
					
					float button_size = field_size * LEVEL_FIELD_BUTTON_PERCENT / 4f;
					float button_interval = (field_size * (1-LEVEL_FIELD_BUTTON_PERCENT)) / 3f;

					// The cell index comes from the GUI_Size on the root's child named
					// "Completed", not from this object's own Subtype_int.
					int button_id = transform.root.FindChild("Completed").GetComponent<GUI_Size>().Subtype_int;

					transform.position = new Vector3(0.5f - field_size * 0.5f / Screen.width + button_id % 4 * (button_size + button_interval) / Screen.width + button_size * 0.5f / Screen.width + LEVEL_FIELD_TEXT_SHIFT_X * field_size / Screen.width, 0.5f + field_size * 0.5f / Screen.height - button_size * 0.5f / Screen.height - button_id / 4 * (button_size + button_interval) / Screen.height + TEXT_WORLD_INTERVAL * field_size / Screen.height, transform.position.z);
					// The scale follows the field size, so the label text grows and shrinks with
					// the grid.
					transform.localScale = new Vector3(field_size * LEVEL_FIELD_FONT_SIZE / Screen.width, field_size * LEVEL_FIELD_FONT_SIZE / Screen.height, 1);
				}
			}
		}

		// Cached on every call, even without a change. Change_GUI is not reset here, so while it
		// stays positive the layout is recomputed every frame.
		last_width = Screen.width;
		last_height = Screen.height;
	}
	
	/// <summary>
	/// Also callable from outside. When Save.Current_world is 0, x uses 0.11h; otherwise it uses
	/// 0.18h, both converted to viewport units.
	/// </summary>
	public void GUI_Change_Score()
	{
		if(Save.Current_world != 0)
		{
			transform.position = new Vector3(TEXT_TREASURES_COLLECTED_INTERVAL_1 * Screen.height / Screen.width, transform.position.y, transform.position.z);
		}
		else
		{
			transform.position = new Vector3(TEXT_BONUS_POINTS_COLLECTED_INTERVAL * Screen.height / Screen.width, transform.position.y, transform.position.z);
		}
	}
	
	/// <summary>
	/// Places the text 0.2 screen heights from the left, in viewport units.
	/// </summary>
	public void GUI_Change_Score_Max()
	{
		transform.position = new Vector3(TEXT_TREASURES_COLLECTED_INTERVAL_2 * Screen.height / Screen.width, transform.position.y, transform.position.z);
	}
	
	/// <summary>
	/// Fits four strips, found by child name, to this object's current inset. The two side strips
	/// are shortened by two thicknesses so they don't overlap the strips along y and yMax. With
	/// inset (0, 0, 200, 100) and width 4: left (0, 4, 4, 92), right (196, 4, 4, 92), Border_Up (0,
	/// 0, 200, 4), Border_Down (0, 96, 200, 4).
	/// </summary>
	private void Border_Resize()
	{
		if(Border_width > 0)
		{
			transform.FindChild("Border_Left").gameObject.guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x, guiTexture.pixelInset.y + Border_width, Border_width, guiTexture.pixelInset.height - Border_width * 2);
			transform.FindChild("Border_Right").gameObject.guiTexture.pixelInset = new Rect(guiTexture.pixelInset.xMax - Border_width, guiTexture.pixelInset.y + Border_width, Border_width, guiTexture.pixelInset.height - Border_width * 2);
			transform.FindChild("Border_Up").gameObject.guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x, guiTexture.pixelInset.y, guiTexture.pixelInset.width, Border_width);
			transform.FindChild("Border_Down").gameObject.guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x, guiTexture.pixelInset.yMax - Border_width, guiTexture.pixelInset.width, Border_width);
		}
	}
	
	
}
