/*
 * Drives the orthographic camera every frame unless the game is paused or the component is Locked.
 * It pans and pinch-zooms from touch data held in CGlobal, and zooms with the mouse wheel on PC
 * builds. It also zooms from a caught pivot and edge-scrolls while a detail is dragged near the
 * screen border. Last, it pushes the view back inside CGlobal.Map_Size. The steps share CGlobal
 * state, such as Zoom_on_start, Zooming_distance and Zooming_lock_on_scrolling, and they run in
 * this order, so the border push always sees the final size and position of the frame.
 */
using UnityEngine;

public class Camera_Zoom : MonoBehaviour
{
public const float BEGIN_ZOOM = 7.5f;
public const float MIN_ZOOM = 1.5f;
public const float MAX_ZOOM = 20;
public const float CAMERA_BORDER_PUSH_STEP = 0.00025f;
public bool Locked;
/// <summary>
/// -1 is the sentinel for "not set in the inspector", and it makes Start use BEGIN_ZOOM.
/// </summary>
public float Start_zoom=-1;
/// <summary>
/// Static, so it is shared by every instance. Edge-scroll translations only run while it is false.
/// It is set false whenever a drag frame finds the detail away from every edge.
/// </summary>
public static bool Scrolling_zone = true;

public const float CATCHED_SCROLL_SPEED = 0.025f;
/// <summary>
/// Fraction of Screen.width used as the edge margin. The vertical checks also use Screen.width, not
/// Screen.height.
/// </summary>
public const float CATCHED_BEGIN_SCROLL = 0.125f;

public const float MOUSE_ZOOM_SPEED = 1;
public const float MOUSE_SCROLL_SPEED = 0.02f;
public const int MOUSE_BEGIN_SCROLL = 150;

void Start()
{
if (Start_zoom==-1)
{
camera.orthographicSize = BEGIN_ZOOM;
// Seeds the base size that the pinch ratio below multiplies.
CGlobal.Zoom_on_start = BEGIN_ZOOM;
}
else
{
camera.orthographicSize = Start_zoom;
CGlobal.Zoom_on_start = Start_zoom;
}
}

void Update()
{
if (!CGlobal.Game_paused&&!Locked)
{
//зум при помощи колесика мыши
bool mouse_zoom = false;
// Only PC builds read the wheel, and any nonzero axis value counts as a zoom request.
if (CGlobal.Pc_Build()) 
{
if (Input.GetAxis("Mouse ScrollWheel")<0||Input.GetAxis("Mouse ScrollWheel")>0) 
{
mouse_zoom = true;
}
}



//масштабирование
bool Zooming = false;
float zoom = 0;
// Current pixel gap between the two zoom touches. It is read even when no pinch is active.
float current_length = Vector2.Distance(CGlobal.Zooming_touch_1_pos,CGlobal.Zooming_touch_2_pos);
// While a pinch is active the camera pans and may zoom. Otherwise Zoom_on_start keeps tracking the
// current size, so the next pinch scales from it.
if (CGlobal.Zooming_now==CGlobal.ZOOMING_YES)
{
//прокрутка во время обоюдного зума
if (CGlobal.Current_level==1) {if ((CGlobal.Scrolling_camera_last_pos.x-CGlobal.Scrolling_camera_pos.x!=0)||(CGlobal.Scrolling_camera_last_pos.y-CGlobal.Scrolling_camera_pos.y!=0)) {Activate_Trigger.Trigger_Activation_Public("move_camera",1);}}
//блокировка добавочной прокрутки когда пальцы находятся на почти одном расстоянии друг от друга
if (CGlobal.Zooming_lock_on_scrolling>0&&Mathf.Abs(current_length-CGlobal.Zooming_distance)<=CGlobal.ZOOMING_DETECT_ZOOM*CGlobal.Screen_dpi/CGlobal.INCH_TO_CENTIMETERS) 
{
// Panning uses up the scroll lock by distance divided by orthographicSize. The same finger travel
// therefore consumes less of the lock when zoomed out. The lock is clamped at 0.
CGlobal.Zooming_lock_on_scrolling -= Vector2.Distance(CGlobal.Scrolling_camera_pos,CGlobal.Scrolling_camera_last_pos)/camera.orthographicSize;
if (CGlobal.Zooming_lock_on_scrolling<0) 
{
CGlobal.Zooming_lock_on_scrolling = 0;
}
}
// Moves the camera by last minus current scroll position. This runs on PC too, where zooming is
// skipped.
camera.transform.Translate(CGlobal.Scrolling_camera_last_pos.x-CGlobal.Scrolling_camera_pos.x,CGlobal.Scrolling_camera_last_pos.y-CGlobal.Scrolling_camera_pos.y,0);

//зум

//на ПК зумить нельзя
if (!CGlobal.Pc_Build())
{
//блокировка прокрутки позволит убрать добавленое смещение и сделать зум
if ((CGlobal.Zooming_lock_on_scrolling>0||CGlobal.Zooming_permament_zoom_unlock))
{
// The finger-distance threshold is scaled by Screen_dpi / INCH_TO_CENTIMETERS into pixels. Below
// it, the current gap becomes the new reference distance Zooming_distance.
if ((current_length>=CGlobal.ZOOM_DISTANCE_BETWEEN_FINGER*CGlobal.Screen_dpi/CGlobal.INCH_TO_CENTIMETERS))
{
Zooming = true;
if (Mathf.Abs(current_length)<0.001f) {current_length=1;}
// Size scales inversely with finger spread. Example: Zoom_on_start 7.5, start gap 200 px and
// current gap 300 px give 7.5*200/300 = 5, which is a closer view.
zoom = CGlobal.Zoom_on_start*(CGlobal.Zooming_distance/current_length);
}
else 
{
//пальцы сошлись - запомнить начальное расстояние
CGlobal.Zooming_distance = current_length;
}
}
}
}
else 
{
//waiting for zooming
CGlobal.Zoom_on_start = camera.orthographicSize;
}



//зум мышью
if (mouse_zoom)
{
// Wheel up lowers the size by MOUSE_ZOOM_SPEED for that frame, for example 7.5 to 6.5. Wheel down
// raises it.
if (Input.GetAxis("Mouse ScrollWheel")>0) 
{
zoom = camera.orthographicSize - MOUSE_ZOOM_SPEED;
Zooming = true;
}
if (Input.GetAxis("Mouse ScrollWheel")<0) 
{
zoom = camera.orthographicSize + MOUSE_ZOOM_SPEED;
Zooming = true;
}
}





//look, zooming!
if (Zooming)
{
//начал зумить - запустить триггер зума
if (CGlobal.Current_level==3)//training
{
// On level 3, the "zoom" trigger fires on PC at once. On touch devices it waits until the
// permanent unlock is reached.
if (CGlobal.Pc_Build()||(!CGlobal.Pc_Build()&&CGlobal.Zooming_permament_zoom_unlock)) Activate_Trigger.Trigger_Activation_Public("zoom",1);
}

//не больше максимального и минимального зума
if (zoom<MIN_ZOOM) 
{
// Clamp to the range 1.5 to 20 before applying.
zoom = MIN_ZOOM;
}
else if (zoom>MAX_ZOOM)
{
zoom = MAX_ZOOM;
}


//если зум был изменён достаточно, отменить лимит
if (!CGlobal.Zooming_permament_zoom_unlock&&Mathf.Abs(zoom-CGlobal.Zoom_on_start)>=CGlobal.ZOOMING_PERMANENT_ZOOM_UNLOCK) CGlobal.Zooming_permament_zoom_unlock=true;
// The unlock check above compares the clamped size with Zoom_on_start. Once it differs by
// ZOOMING_PERMANENT_ZOOM_UNLOCK, later pinches zoom without needing Zooming_lock_on_scrolling.
camera.orthographicSize = zoom;
}



//для зума из расти
if (CGlobal.Zoom_pivot_catched)
{
// A near-zero finger distance is replaced by 1 to keep the ratio below finite.
if (Mathf.Abs(CGlobal.Zoom_pivot_distance_from_finger)<0.001f) 
{
CGlobal.Zoom_pivot_distance_from_finger = 1;
}
// Same inverse ratio as the pinch, built from the pivot's start distance and current distance from
// the finger.
zoom = CGlobal.Zoom_on_start*(CGlobal.Zoom_pivot_start_distance_from_finger/CGlobal.Zoom_pivot_distance_from_finger);

if (zoom<MIN_ZOOM) 
{
zoom = MIN_ZOOM;
}
else if (zoom>MAX_ZOOM)
{
zoom = MAX_ZOOM;
}
camera.orthographicSize = zoom;
}

//прокрутка в сторону когда перетаскивается деталь и она у края
if (CGlobal.Detail_catched)
{
// Stays false only when no edge condition matched this frame.
bool something_scrolled = false;

// Only the finger that holds the detail counts, and the loop stops at its first match.
for (int i=0;i<Input.touches.Length;i++)
{
if (Input.touches[i].fingerId==CGlobal.Catched_finger_id)
{
bool scrolled_x = false;
bool scrolled_y = false;

//x
if (Camera.main.WorldToScreenPoint(CGlobal.Selected_detail.transform.position).x<CATCHED_BEGIN_SCROLL*Screen.width)
{
if (!scrolled_x)
{
// The push grows with the depth into the margin. Example: width 1000, margin 125, detail at x=25
// and size 7.5 give 7.5*100*0.025 = 18.75 * Time_Const to the left.
if (!Scrolling_zone) camera.transform.Translate(camera.orthographicSize * (CATCHED_BEGIN_SCROLL*Screen.width - Camera.main.WorldToScreenPoint(CGlobal.Selected_detail.transform.position).x) * -1 * CATCHED_SCROLL_SPEED * CGlobal.Time_Const(),0,0);
scrolled_x = true;
something_scrolled = true;
}
}
else if (Camera.main.WorldToScreenPoint(CGlobal.Selected_detail.transform.position).x>Screen.width-CATCHED_BEGIN_SCROLL*Screen.width&&!scrolled_x)
{
if (!Scrolling_zone) camera.transform.Translate(camera.orthographicSize * (CATCHED_BEGIN_SCROLL*Screen.width - Screen.width + Camera.main.WorldToScreenPoint(CGlobal.Selected_detail.transform.position).x) * CATCHED_SCROLL_SPEED * CGlobal.Time_Const(),0,0);
scrolled_x = true;
something_scrolled = true;
}

//y
if (Camera.main.WorldToScreenPoint(CGlobal.Selected_detail.transform.position).y<CATCHED_BEGIN_SCROLL*Screen.width)
{
if (!scrolled_y)
{
if (!Scrolling_zone) camera.transform.Translate(0,camera.orthographicSize * (CATCHED_BEGIN_SCROLL*Screen.width - Camera.main.WorldToScreenPoint(CGlobal.Selected_detail.transform.position).y) * -1 * CATCHED_SCROLL_SPEED * CGlobal.Time_Const(),0);
scrolled_y = true;
something_scrolled = true;
}
}
else if (Camera.main.WorldToScreenPoint(CGlobal.Selected_detail.transform.position).y>Screen.height-CATCHED_BEGIN_SCROLL*Screen.width&&!scrolled_y)
{
if (!Scrolling_zone) camera.transform.Translate(0,camera.orthographicSize * (CATCHED_BEGIN_SCROLL*Screen.width - Screen.height + Camera.main.WorldToScreenPoint(CGlobal.Selected_detail.transform.position).y) * CATCHED_SCROLL_SPEED * CGlobal.Time_Const(),0);
scrolled_y = true;
something_scrolled = true;
}

// One matching touch is enough, so the remaining touches are not scanned.
break;
}
}

//also pc
if (CGlobal.Pc_Build())
{
//x
if (Camera.main.WorldToScreenPoint(CGlobal.Selected_detail.transform.position).x<CATCHED_BEGIN_SCROLL*Screen.width)
{
// PC builds repeat the same edge pushes from the detail's screen position alone, with no touch
// lookup.
if (!Scrolling_zone) camera.transform.Translate(camera.orthographicSize * (CATCHED_BEGIN_SCROLL*Screen.width - Camera.main.WorldToScreenPoint(CGlobal.Selected_detail.transform.position).x) * -1 * CATCHED_SCROLL_SPEED * CGlobal.Time_Const(),0,0);
something_scrolled = true;
}
else if (Camera.main.WorldToScreenPoint(CGlobal.Selected_detail.transform.position).x>Screen.width-CATCHED_BEGIN_SCROLL*Screen.width)
{
if (!Scrolling_zone) camera.transform.Translate(camera.orthographicSize * (CATCHED_BEGIN_SCROLL*Screen.width - Screen.width + Camera.main.WorldToScreenPoint(CGlobal.Selected_detail.transform.position).x) * CATCHED_SCROLL_SPEED * CGlobal.Time_Const(),0,0);
something_scrolled = true;
}
//y
if (Camera.main.WorldToScreenPoint(CGlobal.Selected_detail.transform.position).y<CATCHED_BEGIN_SCROLL*Screen.width)
{
if (!Scrolling_zone) camera.transform.Translate(0,camera.orthographicSize * (CATCHED_BEGIN_SCROLL*Screen.width - Camera.main.WorldToScreenPoint(CGlobal.Selected_detail.transform.position).y) * -1 * CATCHED_SCROLL_SPEED * CGlobal.Time_Const(),0);
something_scrolled = true;
}
else if (Camera.main.WorldToScreenPoint(CGlobal.Selected_detail.transform.position).y>Screen.height-CATCHED_BEGIN_SCROLL*Screen.width)
{
if (!Scrolling_zone) camera.transform.Translate(0,camera.orthographicSize * (CATCHED_BEGIN_SCROLL*Screen.width - Screen.height + Camera.main.WorldToScreenPoint(CGlobal.Selected_detail.transform.position).y) * CATCHED_SCROLL_SPEED * CGlobal.Time_Const(),0);
something_scrolled = true;
}
}


//to use following code also after releasing pointer
if (!something_scrolled) Scrolling_zone = false;
}



//не выходить за рамки уровня!
bool left_behind_x = false;
bool top_behind_y = false;
bool right_behind_x = false;
bool bottom_behind_y = false;

// Compares the world position of the screen's bottom-left corner with the map rectangle's left
// edge.
if (camera.ScreenToWorldPoint(new Vector3(0,0,0)).x<CGlobal.Map_Size.x)
{
left_behind_x = true;
}
if (camera.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0)).x>CGlobal.Map_Size.xMax)
{
right_behind_x = true;
}

if (camera.ScreenToWorldPoint(new Vector3(0,0,0)).y<CGlobal.Map_Size.y)
{
bottom_behind_y = true;
}
if (camera.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0)).y>CGlobal.Map_Size.yMax)
{
top_behind_y = true;
}

// The view is pushed only when exactly one side overshoots. If both sides are out, the view is
// wider than the map and is left as is.
if (left_behind_x&&!right_behind_x)
{
while(camera.ScreenToWorldPoint(new Vector3(0,0,0)).x<CGlobal.Map_Size.x&&camera.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0)).x<CGlobal.Map_Size.xMax)
{
camera.transform.Translate(camera.orthographicSize*CAMERA_BORDER_PUSH_STEP,0,0);
}
}
else if (!left_behind_x)
{
// Mirror case: the view is pushed left until the right edge fits or the left edge reaches the map.
if (right_behind_x)
{
while(camera.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0)).x>CGlobal.Map_Size.xMax&&camera.ScreenToWorldPoint(new Vector3(0,0,0)).x>CGlobal.Map_Size.x)
{
camera.transform.Translate(-camera.orthographicSize*CAMERA_BORDER_PUSH_STEP,0,0);
}
}
}

// Vertical pass, with the same one-side-only rule as the horizontal pass.
if (bottom_behind_y&&!top_behind_y)
{
while(camera.ScreenToWorldPoint(new Vector3(0,0,0)).y<CGlobal.Map_Size.y&&camera.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0)).y<CGlobal.Map_Size.yMax)
{
camera.transform.Translate(0,camera.orthographicSize*CAMERA_BORDER_PUSH_STEP,0);
}
}
else if (!bottom_behind_y)
{
if (top_behind_y)
{
// Pushes the view down until the top fits or the bottom edge reaches Map_Size.y.
while(camera.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0)).y>CGlobal.Map_Size.yMax&&camera.ScreenToWorldPoint(new Vector3(0,0,0)).y>CGlobal.Map_Size.y)
{
camera.transform.Translate(0,-camera.orthographicSize*CAMERA_BORDER_PUSH_STEP,0);
}
}
}
}
}
}
