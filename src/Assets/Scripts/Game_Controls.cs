using UnityEngine;

/// <summary>
/// Static input handling: grabbing layer-8 details, camera scroll and zoom through point raycasts
/// on layer 9, the magic swipe trail that strikes objects, and the volume sliders.
/// </summary>
public class Game_Controls : MonoBehaviour {
	private const float ANGRY_BIRD_MIN_RADIUS = 0.15f;
	private const float ANGRY_BIRD_MAX_RADIUS = 4f;
	private const float ANGRY_BIRD_CENTER_MAX_HEIGHT = 0.75f;
	private const float ANGRY_BIRD_SPEED_KOEF = 40f;
	private const float ANGRY_BIRD_CENTER_WIDTH = 1f;

	/// <summary>
	/// The sling is anchored at the world origin. While held, the bird faces the origin (its angle
	/// plus 180 degrees) and is kept within ANGRY_BIRD_MAX_RADIUS. A bird dragged to (3,4), radius
	/// 5, is put back at (2.4,3.2).
	/// </summary>
	private static void Angry_Birds_Physics() {
		if ((CGlobal.Detail_catched) && (CGlobal.Selected_detail.GetComponent<Detail_Update>().Is_angry_bird)) {
			//Выбираем параметры сдвига
			Vector2 shift_from_finger = new Vector2(
				CGlobal.Selected_detail.transform.position.x,
				CGlobal.Selected_detail.transform.position.y
			);
			//Проверяем расстояние сдвига от интересующей нас точки
			float shift_fix_radius = Vector2.Distance(
				shift_from_finger,
				new Vector2(0,0)
			);
			//Определяем угол, под которым находится птица относительно оси
			float angry_bird_angle = Mathf.Atan2(
				CGlobal.Selected_detail.transform.position.y,
				CGlobal.Selected_detail.transform.position.x
			);
			CGlobal.Selected_detail.transform.rotation = Quaternion.Euler(
				0,
				0,
				180 + angry_bird_angle/Mathf.PI*180
			);
			if (shift_fix_radius>ANGRY_BIRD_MAX_RADIUS) {
				shift_from_finger = new Vector2(0,0) + new Vector2(
					Mathf.Cos(angry_bird_angle)*ANGRY_BIRD_MAX_RADIUS,
					Mathf.Sin(angry_bird_angle)*ANGRY_BIRD_MAX_RADIUS
				);
				CGlobal.Selected_detail.transform.position = shift_from_finger;
			}
		}
	}

	public static void Game_Controls_Common() {
		Angry_Birds_Physics();
		// Escape after a completed level returns to the level select; otherwise it toggles pause.
		// In menus it steps back one screen, and from the start screen it quits.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Sound.Play_GUI_Sound(Sound.TYPE_OF_SOUND__GUI_BUTTON_CLICK);
			if (CGlobal.Type_of_level=="level") {
				if (CGlobal.Level_complete) {
					CGlobal.Pause_Game(false,false);
					CGlobal.Load_Scene_Main_Menu(CGlobal.MENU_TYPE__SELECT_LEVEL);
				}
				else CGlobal.Pause_Game(!CGlobal.Game_paused,false);
			} else if (CGlobal.Type_of_level=="start_menu") {
				switch (CGlobal.Menu_type) {
					//Стартовая страница
					case CGlobal.MENU_TYPE__SELECT_LEVEL: CGlobal.Load_Select_World(); break;
					//Выбор уровней
					case CGlobal.MENU_TYPE__SELECT_WORLD: CGlobal.To_Main_Menu(); break;
					case CGlobal.MENU_TYPE__SELECT_BONUS_LEVEL: CGlobal.Load_Select_World(); break;
					//Отсюда выходим
					case CGlobal.MENU_TYPE__START_GAME: Application.Quit(); break;
				}
			}
		}
	}

	/// <summary>
	/// Per-frame touch handling. Touches are processed in array order, so grab or zoom state set by
	/// an earlier touch is seen by later touches in the same frame.
	/// </summary>
	public static void Game_Controls_Mobile() {
		//Очищаем переменную вращения детали в начале обработки касаний в текущем кадре
		CGlobal.Selected_detail_rotate = false;
		//То же самое с переменной моментального захвата детали
		CGlobal.Just_cathed = false;
		//Проверяем события касания
		for (int currentTouch=0;currentTouch<Input.touches.Length;currentTouch++) {
			//Из-за того, что GUI был проигнорирован, до этого мы проверили как нажатие кнопки GUI:
			if (Input.touchCount == 1) {
				// GUI buttons and sliders react only with exactly one finger down. A held finger
				// selects and drags sliders; a lifted one presses the button and releases the
				// slider.
				if ((Input.touches[currentTouch].phase != TouchPhase.Ended) && (Input.touches[currentTouch].phase != TouchPhase.Canceled)) {
        			GUI_Controls.Select_GUI_Button(Input.touches[currentTouch].position, Input.touches[currentTouch].phase, true);
					Move_Runner(Input.touches[currentTouch].position, true);
				} else {
        			GUI_Controls.Press_GUI_Button(Input.touches[currentTouch].position, true);
					CGlobal.Pressed_Runner = "";
				}
			}
			//Если выбран режим списка уровней
			if (CGlobal.Type_of_level=="start_menu") {
				if ((CGlobal.Menu_type==CGlobal.MENU_TYPE__SELECT_WORLD) || (CGlobal.Menu_type==CGlobal.MENU_TYPE__SELECT_BONUS_LEVEL)) {
					if (!(CGlobal.Scrolling_now)) {
						if (Input.touches[currentTouch].phase==TouchPhase.Began) {
							CGlobal.Scrolling_now = true;
							GUI_Controls.Sound__scrolling_worlds_now = true;
				    		CGlobal.Zooming_touch_1 = Input.touches[currentTouch].fingerId;
				    		CGlobal.Zooming_touch_1_pos = Input.touches[currentTouch].position;
							CGlobal.Zooming_touch_1_last_pos = CGlobal.Zooming_touch_1_pos;
							if (CGlobal.Menu_type==CGlobal.MENU_TYPE__SELECT_WORLD) {
								CGlobal.World_select_start_scroll = CGlobal.World_select_scroll;
							} else  if (CGlobal.Menu_type==CGlobal.MENU_TYPE__SELECT_BONUS_LEVEL) {
								CGlobal.Bonus_level_select_start_scroll = CGlobal.Bonus_level_select_scroll;
							}
						}
					} else {
						if (CGlobal.Zooming_touch_1==Input.touches[currentTouch].fingerId) {
							if ((Input.touches[currentTouch].phase==TouchPhase.Ended) || (Input.touches[currentTouch].phase==TouchPhase.Canceled)) {
								CGlobal.Scrolling_now = false;
								GUI_Controls.Sound__scrolling_worlds_now = false;
							}
						}
					}
				}
			}
			//Если нажатой кнопки GUI не было, и не нажата пауза, то выполняем следующее:
			if ((!CGlobal.Game_paused) && (CGlobal.Pressed_Button=="")) {
		     	//Если не держим касание в данный момент:
			    if ((Input.touches[currentTouch].phase!=TouchPhase.Ended)
			    	&& (Input.touches[currentTouch].phase!=TouchPhase.Canceled)) {
			    	//Если деталь не кэтчена и не проходят вычисления сдвинутого зума, то дальше:
				    if (!CGlobal.Detail_catched && (CGlobal.Zooming_now==CGlobal.ZOOMING_NO)) {
						bool detail_found = false;
						// A grab can start only on the frame the finger touches down. When the
						// exact point misses a detail, the ring search tries nearby points.
						if (Input.touches[currentTouch].phase==TouchPhase.Began) {
					    	//Проверяем косание при помощи рейкаста
		        			CGlobal.raycast2d = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.touches[currentTouch].position).x,Camera.main.ScreenToWorldPoint(Input.touches[currentTouch].position).y),Vector2.zero,300f,(1<<8)|(1<<14)|(1<<20),-Mathf.Infinity,Mathf.Infinity);
							//Проверки на слои объекта:
		        			if ((CGlobal.raycast2d.collider!=null)
					        	&& (CGlobal.raycast2d.collider.gameObject.layer==8)) {
								detail_found = true;
							}
							//Если не попали, то ищем деталь по кольцам вокруг пальца
							if (!detail_found) {
								// The ring step (0.125) and ring_max_radius are centimetres
								// converted to pixels; with a constant of 2.54 and 320 dpi the
								// step is about 15.7 px. Rings grow outward with 16 points each,
								// counter-clockwise from +x, so the nearest detail wins.
								float ring_step = 0.125f*CGlobal.Screen_dpi/CGlobal.INCH_TO_CENTIMETERS;
								float ring_max_radius = CGlobal.FINGER_RADIUS*CGlobal.Screen_dpi/CGlobal.INCH_TO_CENTIMETERS;
								float ring_points = 16f;
								for (float ring_radius=ring_step;ring_radius<=ring_max_radius;ring_radius+=ring_step) {
									for (int k=0;k<ring_points;k++) {
										float ring_angle = k/ring_points*Mathf.PI*2;
										Vector2 ring_position = Input.touches[currentTouch].position+new Vector2(Mathf.Cos(ring_angle)*ring_radius,Mathf.Sin(ring_angle)*ring_radius);
										CGlobal.raycast2d = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(ring_position).x,Camera.main.ScreenToWorldPoint(ring_position).y),Vector2.zero,300f,(1<<8)|(1<<14)|(1<<20),-Mathf.Infinity,Mathf.Infinity);
										if ((CGlobal.raycast2d.collider!=null)
											&& (CGlobal.raycast2d.collider.gameObject.layer==8)) {
											detail_found = true;
											break;
										}
									}
									if (detail_found) break;
								}
							}
						}
				    	if (detail_found) {
							//Проверяем, есть ли возможность уже схватить деталь
							CGlobal.Just_cathed = Hit_Object(CGlobal.raycast2d,false,0,new Vector2());
							//Записываем ID пальца, который первым схватил деталь
							CGlobal.Catched_finger_id = Input.touches[currentTouch].fingerId;
						}
					}
				    //Если деталь захвачена, то проверяем её перемещение
				    if (CGlobal.Detail_catched) {
						//Выбор координат, которые фиксированы по отношению к захвату:
						//Выбираем параметры сдвига
						Vector2 shift_from_finger = new Vector2(0,0);
						//Учитываем текущий угол поворота детали
						float angle = CGlobal.Selected_detail_pivot_angle+Mathf.Deg2Rad*(CGlobal.Selected_detail.transform.rotation.eulerAngles.z-CGlobal.Selected_detail_start_angle);
						shift_from_finger -= new Vector2(
							Mathf.Cos(angle)*CGlobal.Selected_detail_pivot_radius,
							Mathf.Sin(angle)*CGlobal.Selected_detail_pivot_radius
						);
						//Вычисляем расстояние сдвига
						float click_size = (CGlobal.SHIFT_PIVOT_RADIUS_KOEF*Camera.main.orthographicSize);
						// The levitation offset keeps the detail beside the finger rather than
						// under it. Its direction is Save.Shift_pivot_angle and its length is
						// Shift_pivot_radius × SHIFT_PIVOT_RADIUS_KOEF × orthographicSize, so it
						// keeps the same on-screen size at any zoom.
						Vector2 shift_from_finger_levitation = new Vector2(
							Mathf.Cos(Save.Shift_pivot_angle)*CGlobal.Shift_pivot_radius*click_size,
							Mathf.Sin(Save.Shift_pivot_angle)*CGlobal.Shift_pivot_radius*click_size
						);
			    		//Если это захватившее палец, то тащим за захватываемый для перемещения объект
						if (Input.touches[currentTouch].fingerId==CGlobal.Catched_finger_id) {
							//Движение тащим объект соответственно захватываемому пальцем узлу:
							CGlobal.Selected_detail_raycasthit_move = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.touches[currentTouch].position).x,Camera.main.ScreenToWorldPoint(Input.touches[currentTouch].position).y),Vector2.zero,300f,(1<<9),-Mathf.Infinity,Mathf.Infinity);
						} else {
							Vector2 pivot = new Vector2();
							//Проверяем, что жест пальцев не подразумевает другие действия с экраном
							if (!(CGlobal.Universal_pivot_catched)) {
								// Hit_Object sets Two_finger_gesture_time_left on each grab. A
								// second finger arriving once it is 0 becomes a candidate rotation
								// pivot. One arriving earlier drops the grab and turns both
								// fingers into a zoom, with the grabbing finger as
								// Zooming_touch_1.
								if (CGlobal.Two_finger_gesture_time_left==0) {
									CGlobal.Universal_pivot_catched = true;
									CGlobal.Universal_pivot_finger_id = Input.touches[currentTouch].fingerId;
									CGlobal.Universal_pivot_start_position = Input.touches[currentTouch].position;
								} else {
					    			CGlobal.Zooming_touch_1 = CGlobal.Catched_finger_id;
									Catched_Stop();
									CGlobal.Zooming_now = CGlobal.ZOOMING_YES;
									CGlobal.Zooming_lock_on_scrolling = CGlobal.ZOOMING_LOCK_ON_SCROLLING_MAX;
									CGlobal.Zooming_permament_zoom_unlock = false;
									CGlobal.Scrolling_now = false;
									Magic_Swipe_Reset();
				    				//Запускаем сдвинутый зум:
					    			CGlobal.Zooming_touch_2 = Input.touches[currentTouch].fingerId;
									int zooming_touch_1_index = 0;
									for (int j=0;j<Input.touches.Length;j++) {
										if (Input.touches[j].fingerId==CGlobal.Zooming_touch_1) {
											zooming_touch_1_index = j;
											break;
										}
									}
									CGlobal.Zooming_distance = Vector2.Distance(Input.touches[currentTouch].position,Input.touches[zooming_touch_1_index].position);
									//Заранее запоминаем сдвиг:
									CGlobal.raycast2d = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.touches[zooming_touch_1_index].position).x,Camera.main.ScreenToWorldPoint(Input.touches[zooming_touch_1_index].position).y),Vector2.zero,300f,(1<<9),-Mathf.Infinity,Mathf.Infinity);
									Scrolling_Start(CGlobal.raycast2d);
								}
							}
							//Если это уникальный центр поворота, пододвинутый от основного захваченного пальцем, то учитываем его перемещение
							if (CGlobal.Universal_pivot_catched) {
								//Если детализация поворота не включена, то нужно проверить, может, она включится у нас
								if (!(CGlobal.Rotation_pivot_catched)
									&& !(CGlobal.Zoom_pivot_catched)
									&& (Input.touches[currentTouch].fingerId==CGlobal.Universal_pivot_finger_id)) {
									//2,5 миллиметра
									float max_distance_between_pivots = (0.25f/CGlobal.INCH_TO_CENTIMETERS)*CGlobal.Screen_dpi;
									// The pivot finger must travel more than 0.25 cm from where it
									// landed before rotation starts, so a resting second finger
									// does not twist the detail.
									if (Vector2.Distance(Input.touches[currentTouch].position,CGlobal.Universal_pivot_start_position)>max_distance_between_pivots) {
										//Записываем координаты сдвинутого захвата
										pivot = new Vector2(0,0);
										CGlobal.raycast2d = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(CGlobal.Universal_pivot_start_position).x,Camera.main.ScreenToWorldPoint(CGlobal.Universal_pivot_start_position).y),Vector2.zero,300f,(1<<9),-Mathf.Infinity,Mathf.Infinity);
										if (CGlobal.raycast2d.collider!=null) {
											pivot = CGlobal.raycast2d.point;
										}
										//Определяем, как захват отодвинут от первоначальной оси
										Vector2 shift_from_finger_pivot = new Vector2(0,0);
										CGlobal.raycast2d = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.touches[currentTouch].position).x,Camera.main.ScreenToWorldPoint(Input.touches[currentTouch].position).y),Vector2.zero,300f,(1<<9),-Mathf.Infinity,Mathf.Infinity);
										if (CGlobal.raycast2d.collider!=null) {
											shift_from_finger_pivot = CGlobal.raycast2d.point;
										}
										//Включаем детализированный поворот:
										CGlobal.Rotation_pivot_finger_id = Input.touches[currentTouch].fingerId;
										// Rotation_pivot_angle_shift and
										// Rotation_pivot_start_angle freeze the detail angle and
										// the pivot-to-grab direction at this moment.
										// Fixed_Game_Controls then turns the detail by however
										// much that direction changes.
										CGlobal.Rotation_pivot_catched = true;
										//сдвиг
										CGlobal.Rotation_pivot_angle_shift = CGlobal.Selected_detail.transform.rotation.eulerAngles.z;
										//и разницу с исходным значением угла
										CGlobal.Rotation_pivot_start_angle = Mathf.Rad2Deg*Mathf.Atan2(
											CGlobal.Selected_detail.transform.position.y + shift_from_finger_levitation.y + shift_from_finger.y-shift_from_finger_pivot.y,
											CGlobal.Selected_detail.transform.position.x + shift_from_finger_levitation.x + shift_from_finger.x-shift_from_finger_pivot.x
										);
									}
								}
								//Если детализация поворота или зума включена, то нужно выполнить сам поворот и зум
								if ((CGlobal.Rotation_pivot_catched) || (CGlobal.Zoom_pivot_catched)) {
									//Конкретно поворот: производим вращение на ощутимый объект при смещении в сантиметрах
									if (CGlobal.Rotation_pivot_catched && (Input.touches[currentTouch].fingerId==CGlobal.Rotation_pivot_finger_id)) {
										//Просто записываем, в какую сторону повернут второй захват
										CGlobal.Selected_detail_raycasthit_rotate = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.touches[currentTouch].position).x,Camera.main.ScreenToWorldPoint(Input.touches[currentTouch].position).y),Vector2.zero,300f,(1<<9),-Mathf.Infinity,Mathf.Infinity);
										//Вмешиваемся в вычисления в FixedUpdate:
										CGlobal.Selected_detail_rotate = true;
									}
									//Также и зум: вычисляем расстояние от точки захвата до пальца
									if (CGlobal.Zoom_pivot_catched && (Input.touches[currentTouch].fingerId==CGlobal.Zoom_pivot_finger_id)) {
										//Получаем позицию текущего постоянного захвата
										pivot = new Vector2(0,0);
										CGlobal.raycast2d = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.touches[currentTouch].position).x,Camera.main.ScreenToWorldPoint(Input.touches[currentTouch].position).y),Vector2.zero,300f,(1<<9),-Mathf.Infinity,Mathf.Infinity);
										if (CGlobal.raycast2d.collider!=null) {
											pivot = CGlobal.raycast2d.point;
										}
										//Пролезаем в пальцы, получая их от индексов
										for (int i=0;i<Input.touches.Length;i++) {
											if (Input.touches[i].fingerId==CGlobal.Catched_finger_id) {
												//Записываем позицию пальца, сравнивая с ней
												Vector3 point_position = new Vector3();
												//Получаем позицию точки захвата
												CGlobal.raycast2d = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.touches[i].position).x,Camera.main.ScreenToWorldPoint(Input.touches[i].position).y),Vector2.zero,300f,(1<<9),-Mathf.Infinity,Mathf.Infinity);
												if (CGlobal.raycast2d.collider!=null) {
													point_position = CGlobal.raycast2d.point;
												}
												//Вычисляем дистанцию до захваченной точки
												CGlobal.Zoom_pivot_distance_from_finger = Vector2.Distance(new Vector2(pivot.x,pivot.y),new Vector2(point_position.x,point_position.y));
											}
										}
									}
								}
							}
						}
						// Just_cathed is cleared at the top of every call, so this runs only on
						// the frame the grab began. Later frames move the detail from
						// Fixed_Game_Controls.
						if (CGlobal.Just_cathed) {
							Move_Selected_Detail(CGlobal.Selected_detail_raycasthit_move,shift_from_finger_levitation);
						}
					} else {
						//Если зумируем или нет, то запускаем зум
				    	if (CGlobal.Zooming_now==CGlobal.ZOOMING_NO) {
							// Zoom states: a first touch on empty space moves NO to READY and
							// starts a swipe. A second finger moves READY to YES, cancels the
							// swipe and anchors camera scrolling under the first finger. In YES
							// that first finger scrolls the camera.
							if (Input.touches[currentTouch].phase==TouchPhase.Began) {
					    		//Начинаем проверку зума:
				    			CGlobal.Zooming_now = CGlobal.ZOOMING_READY;
								CGlobal.Scrolling_now = true;
								//Запоминаем ID первого нажавшегося пальца:
				    			CGlobal.Zooming_touch_1 = Input.touches[currentTouch].fingerId;
								Magic_Swipe_Start();
							}
			    		} else if (CGlobal.Zooming_now==CGlobal.ZOOMING_READY) {
			    			//Если есть ещё палец, то прекращаем проверку одиночного зумения
			    			//Если это палец, не совпадающий с первым нажавшим:
			    			if ((CGlobal.Zooming_touch_1!=Input.touches[currentTouch].fingerId) && (Input.touches[currentTouch].phase==TouchPhase.Began)) {
			    				//Не зумируем, а сдвигаемся вокруг захваченной нажатием точки:
				    			CGlobal.Zooming_now = CGlobal.ZOOMING_YES;
				    			//Устанавливаем отставание игры от захвата точки при сдвиге
				    			CGlobal.Zooming_lock_on_scrolling = CGlobal.ZOOMING_LOCK_ON_SCROLLING_MAX;
				    			CGlobal.Zooming_permament_zoom_unlock = false;
								CGlobal.Scrolling_now = false;
								Magic_Swipe_Reset();
				    			//Запускаем сдвинутый зум:
				    			CGlobal.Zooming_touch_2 = Input.touches[currentTouch].fingerId;
								// If the first zoom finger is not found, index 0 is used.
								int zooming_touch_1_index = 0;
								for (int i=0;i<Input.touches.Length;i++) {
									if (Input.touches[i].fingerId==CGlobal.Zooming_touch_1) {
										zooming_touch_1_index = i;
										break;
									}
								}
								CGlobal.Zooming_distance = Vector2.Distance(Input.touches[currentTouch].position,Input.touches[zooming_touch_1_index].position);
								//Заранее запоминаем сдвиг:
								CGlobal.raycast2d = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.touches[zooming_touch_1_index].position).x,Camera.main.ScreenToWorldPoint(Input.touches[zooming_touch_1_index].position).y),Vector2.zero,300f,(1<<9),-Mathf.Infinity,Mathf.Infinity);
								Scrolling_Start(CGlobal.raycast2d);
			    			}
			    		} else if (CGlobal.Zooming_now==CGlobal.ZOOMING_YES) {
			    			if (CGlobal.Zooming_touch_1==Input.touches[currentTouch].fingerId) {
								CGlobal.raycast2d = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.touches[currentTouch].position).x,Camera.main.ScreenToWorldPoint(Input.touches[currentTouch].position).y),Vector2.zero,300f,(1<<9),-Mathf.Infinity,Mathf.Infinity);
								Scroll_Camera(CGlobal.raycast2d);
			    			}
			    		}
			    	}
			    //Если палец не нажат, то действуем так:
			    } else {
			    	//Если это был зумирующийся палец, то прекращаем зум
			    	if ((CGlobal.Zooming_touch_1==Input.touches[currentTouch].fingerId) || (CGlobal.Zooming_touch_2==Input.touches[currentTouch].fingerId)) {
			    		// Lifting one of two zoom fingers drops back to READY, and if the first
			    		// finger lifted, the second takes its place. Lifting the last finger while
			    		// in READY ends the gesture and releases the swipe.
			    		if (CGlobal.Zooming_now==CGlobal.ZOOMING_YES) {
							CGlobal.Zooming_now = CGlobal.ZOOMING_READY;
							if (CGlobal.Zooming_touch_1==Input.touches[currentTouch].fingerId) {
								CGlobal.Zooming_touch_1 = CGlobal.Zooming_touch_2;
							}
			    		} else if (CGlobal.Zooming_now==CGlobal.ZOOMING_READY) {
							CGlobal.Zooming_now = CGlobal.ZOOMING_NO;
							Magic_Swipe_Release();
			    		}
			    	}
			    	//Отпускаем детальный захват при отпускании пальца в любом случае
			    	if (Input.touches[currentTouch].fingerId==CGlobal.Catched_finger_id) {
			    		Catched_Stop();
			    	}
			    	//Отпускаем детализированный поворот при отпускании второго пальца
					if (CGlobal.Rotation_pivot_catched) {
						if (Input.touches[currentTouch].fingerId==CGlobal.Rotation_pivot_finger_id) {
							CGlobal.Universal_pivot_catched = false;
							CGlobal.Rotation_pivot_catched = false;
						}
					}
					if (CGlobal.Zoom_pivot_catched) {
						if (Input.touches[currentTouch].fingerId==CGlobal.Zoom_pivot_finger_id) {
							CGlobal.Universal_pivot_catched = false;
			    			CGlobal.Zoom_pivot_catched = false;
			    		}
			    	}
			    }
			}
		}
		//Достаём через индексы координаты дополнительных пальцев
		if (CGlobal.Zooming_now==CGlobal.ZOOMING_YES) {
			// Both zoom finger positions are refreshed after all touches have been processed.
			for (int i=0;i<Input.touches.Length;i++) {
				//Если мы захватили первый палец
				if (Input.touches[i].fingerId==CGlobal.Zooming_touch_1) {
					CGlobal.Zooming_touch_1_pos = Input.touches[i].position;
				//если второй
				} else if (Input.touches[i].fingerId==CGlobal.Zooming_touch_2) {
					CGlobal.Zooming_touch_2_pos = Input.touches[i].position;
				}
		    }
		}
		//Обновляем магический свайп
		if (!(CGlobal.Pc_Build())) {
			Magic_Swipe_Move();
		}
	}

	/// <summary>
	/// Select_GUI_Button gets default(TouchPhase), which is Began, so hover highlighting runs every
	/// frame. Press_GUI_Button runs on mouse down, so button actions fire on press, not on release.
	/// </summary>
	public static void Game_Controls_PC() {
		if (CGlobal.Pc_Build()) {
			//Если деталь не кэтчена, то нажимать будем на кнопку
			GUI_Controls.Select_GUI_Button(Input.mousePosition,default(TouchPhase),false);
			//Выбираем планету на уровне выбора планет
			if ((CGlobal.Menu_type==CGlobal.MENU_TYPE__SELECT_WORLD) || (CGlobal.Menu_type==CGlobal.MENU_TYPE__SELECT_BONUS_LEVEL)) {
				// A and D move one entry, and the clamps below keep both lists in range.
				if (Input.GetKeyDown(KeyCode.A)) {
					if (CGlobal.Menu_type==CGlobal.MENU_TYPE__SELECT_WORLD) {
						CGlobal.World_select_scroll--;
					} else if (CGlobal.Menu_type==CGlobal.MENU_TYPE__SELECT_BONUS_LEVEL) {
						CGlobal.Bonus_level_select_scroll--;
					}
					CGlobal.Change_GUI = CGlobal.CHANGE_GUI_MAX;
				} else if (Input.GetKeyDown(KeyCode.D)) {
					if (CGlobal.Menu_type==CGlobal.MENU_TYPE__SELECT_WORLD) {
						CGlobal.World_select_scroll++;
					} else if (CGlobal.Menu_type==CGlobal.MENU_TYPE__SELECT_BONUS_LEVEL) {
						CGlobal.Bonus_level_select_scroll++;
					}
					CGlobal.Change_GUI = CGlobal.CHANGE_GUI_MAX;
				}
				CGlobal.Check_Float_Range(ref CGlobal.World_select_scroll,0,CGlobal.NUMBER_OF_WORLDS);
				CGlobal.Check_Float_Range(ref CGlobal.Bonus_level_select_scroll,0,CGlobal.NUMBER_OF_BONUS_LEVELS-1);
			}
			//Нажатие ЛКМ
			if (Input.GetMouseButtonDown(0)) {
				CGlobal.Mouse_left_pressed = true;
     			GUI_Controls.Press_GUI_Button(Input.mousePosition,false);
				// Cursor_type stays 1 while any mouse button is held and returns to 0 only when
				// all three are released.
				CGlobal.Cursor_type = 1;
				//Если выбран режим списка уровней
				if (CGlobal.Type_of_level=="start_menu") {
					if ((CGlobal.Menu_type==CGlobal.MENU_TYPE__SELECT_WORLD) || (CGlobal.Menu_type==CGlobal.MENU_TYPE__SELECT_BONUS_LEVEL)) {
						CGlobal.Scrolling_now = true;
						GUI_Controls.Sound__scrolling_worlds_now = true;
			    		CGlobal.Zooming_touch_1_pos = Input.mousePosition;
						CGlobal.Zooming_touch_1_last_pos = CGlobal.Zooming_touch_1_pos;
						if (CGlobal.Menu_type==CGlobal.MENU_TYPE__SELECT_WORLD) {
							CGlobal.World_select_start_scroll = CGlobal.World_select_scroll;
						} else  if (CGlobal.Menu_type==CGlobal.MENU_TYPE__SELECT_BONUS_LEVEL) {
							CGlobal.Bonus_level_select_start_scroll = CGlobal.Bonus_level_select_scroll;
						}
					}
				}
			}
			if (Input.GetMouseButtonUp(0)) {
				CGlobal.Mouse_left_pressed = false;
     			CGlobal.Pressed_Runner = "";
				if ((!CGlobal.Mouse_right_pressed) && (!CGlobal.Mouse_wheel_pressed)) {
					CGlobal.Cursor_type = 0;
				}
				//Если выбран режим списка уровней
				if (CGlobal.Type_of_level=="start_menu") {
					if ((CGlobal.Menu_type==CGlobal.MENU_TYPE__SELECT_WORLD) || (CGlobal.Menu_type==CGlobal.MENU_TYPE__SELECT_BONUS_LEVEL)) {
						CGlobal.Scrolling_now = false;
						GUI_Controls.Sound__scrolling_worlds_now = false;
					}
				}
			}
			//Нажатие ПКМ
			if (Input.GetMouseButtonDown(1)) {
				CGlobal.Mouse_right_pressed = true;
				CGlobal.Cursor_type = 1;
			}
			if (Input.GetMouseButtonUp(1)) {
				CGlobal.Mouse_right_pressed = false;
				if ((!CGlobal.Mouse_left_pressed) && (!CGlobal.Mouse_wheel_pressed)) {
					CGlobal.Cursor_type = 0;
				}
			}
			//Нажатие колёсика
			if (Input.GetMouseButtonDown(2)) {
				CGlobal.Mouse_wheel_pressed = true;
				CGlobal.Cursor_type = 1;
			}
			if (Input.GetMouseButtonUp(2)) {
				CGlobal.Mouse_wheel_pressed = false;
				if ((!CGlobal.Mouse_left_pressed) && (!CGlobal.Mouse_right_pressed)) {
					CGlobal.Cursor_type = 0;
				}
			}
			if (CGlobal.Mouse_left_pressed) {
				Move_Runner(Input.mousePosition,false);
			}
	    }
		//Если игра не на паузе и не главное меню
	    if (!CGlobal.Main_menu && !CGlobal.Game_paused) {
	    	//Управление мышью
	    	if (CGlobal.Pc_Build()) {
				if (CGlobal.DEBUG_BUILD) {
					if (Input.GetKeyDown(KeyCode.L)) {
						Localization.Change_Locale();
						CGlobal.Pause_Game(false,false);
						CGlobal.Start_Loading_Level(Application.loadedLevel,true);
					}
				}
				if (Input.GetKeyDown(KeyCode.R)) {
					CGlobal.Pause_Game(false,false);
					CGlobal.Start_Loading_Level(Application.loadedLevel,true);
				}
				if (Input.GetMouseButtonDown(0)) {
					Mouse_Start_Left_Press();
				}
		    	if (Input.GetMouseButtonUp(0)) {
		    		Mouse_Start_Left_Release();
		    	}
		    	// The right button drops any left-button grab and swipe, then anchors camera
		    	// scrolling under the cursor unless the middle button is already held. The middle
		    	// button mirrors this.
		    	if (Input.GetMouseButtonDown(1)) {
		    		//Если палец был нажат до нажатия ПКМ:
		    		Mouse_Start_Left_Release();
		    		Magic_Swipe_Reset();
		    		//Если нажатие произошло
		    		if (!(CGlobal.Mouse_wheel_pressed) && !(CGlobal.Detail_catched)) {
				    	//Проверяем косание при помощи рейкаста
	        			CGlobal.raycast2d = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,Camera.main.ScreenToWorldPoint(Input.mousePosition).y),Vector2.zero,300f,(1<<9),-Mathf.Infinity,Mathf.Infinity);
						Scrolling_Start(CGlobal.raycast2d);
		    			CGlobal.Zooming_now = CGlobal.ZOOMING_YES;
						CGlobal.Scrolling_now = true;
					}
				}
		    	// Scrolling ends only when neither the right nor the middle button is held. A left
		    	// button still down then grabs or starts a swipe again.
		    	if (Input.GetMouseButtonUp(1) && !(CGlobal.Mouse_wheel_pressed)) {
		    		CGlobal.Zooming_now = CGlobal.ZOOMING_NO;
					CGlobal.Scrolling_now = false;
					//Если левая кнопка была нажата, она восстанавливается после правой
					if (CGlobal.Mouse_left_pressed) {
						Mouse_Start_Left_Press();
					}
				}
		    	if (Input.GetMouseButtonDown(2)) {
		    		//Если палец был нажат до нажатия колёсика:
		    		Mouse_Start_Left_Release();
		    		Magic_Swipe_Reset();
		    		//Если нажатие произошло
		    		if (!(CGlobal.Mouse_right_pressed) && !(CGlobal.Detail_catched)) {
				    	//Проверяем косание при помощи рейкаста
	        			CGlobal.raycast2d = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,Camera.main.ScreenToWorldPoint(Input.mousePosition).y),Vector2.zero,300f,(1<<9),-Mathf.Infinity,Mathf.Infinity);
						Scrolling_Start(CGlobal.raycast2d);
		    			CGlobal.Zooming_now = CGlobal.ZOOMING_YES;
						CGlobal.Scrolling_now = true;
					}
				}
		    	if (Input.GetMouseButtonUp(2) && !(CGlobal.Mouse_right_pressed)) {
		    		CGlobal.Zooming_now = CGlobal.ZOOMING_NO;
					CGlobal.Scrolling_now = false;
					//Если левая кнопка была нажата, она восстанавливается после колёсика
					if (CGlobal.Mouse_left_pressed) {
						Mouse_Start_Left_Press();
					}
				}
				//Если колёсико или ПКМ нажаты, то нажимаем
				if (CGlobal.Mouse_right_pressed || CGlobal.Mouse_wheel_pressed) {
	    			CGlobal.raycast2d = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,Camera.main.ScreenToWorldPoint(Input.mousePosition).y),Vector2.zero,300f,(1<<9),-Mathf.Infinity,Mathf.Infinity);
		    		Scroll_Camera(CGlobal.raycast2d);
				}
				//Если деталь была захвачена, то двигаем её мышью
				if (CGlobal.Mouse_left_pressed && CGlobal.Detail_catched) {
					//Работают только pivot_radius и pivot_angle, pivots не сработают
      				CGlobal.Selected_detail_raycasthit_move = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,Camera.main.ScreenToWorldPoint(Input.mousePosition).y),Vector2.zero,300f,(1<<9),-Mathf.Infinity,Mathf.Infinity);
					if (CGlobal.Just_cathed) {
						Move_Selected_Detail(CGlobal.Selected_detail_raycasthit_move,new Vector2(0,0));
					}
				}
				//Вращаем захваченный объект клавишами:
				if ((Input.GetAxis("Horizontal")!=0) && CGlobal.Detail_catched && !(CGlobal.Selected_detail.GetComponent<Detail_Update>().Kinematic_object)) {
					//Засчитываем тригер уровня
					if (CGlobal.Current_level==3) {
	                	Activate_Trigger.Trigger_Activation_Public("rotate",1);
	                }
					// Torque scales with Length and mass. A positive horizontal axis gives
					// negative torque, which turns the detail clockwise.
					CGlobal.Selected_detail.rigidbody2D.AddTorque(2500*CGlobal.Selected_detail.GetComponent<Detail_Update>().Length*CGlobal.Selected_detail.rigidbody2D.mass*CGlobal.Time_Const()*-Input.GetAxis("Horizontal"));
				}
				Magic_Swipe_Move();
			}
		}
	}

	private static void Mouse_Start_Left_Press() {
  		// A left press does nothing while the camera is being scrolled. It grabs a layer-8 detail
  		// under the cursor, or otherwise starts a swipe.
  		if (CGlobal.Zooming_now==CGlobal.ZOOMING_NO) {
			RaycastHit2D raycast = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,Camera.main.ScreenToWorldPoint(Input.mousePosition).y),Vector2.zero,300f,(1<<8)|(1<<14)|(1<<20),-Mathf.Infinity,Mathf.Infinity);
			if ((raycast.collider!=null)
				&& (raycast.collider.gameObject.layer==8)) {
				CGlobal.Just_cathed = Hit_Object(raycast,false,0,new Vector2());
			}
			if (!(CGlobal.Just_cathed)) {
				Magic_Swipe_Start();
			}
		}
	}

	private static void Mouse_Start_Left_Release() {
		Magic_Swipe_Release();
		Catched_Stop();
	}

	/// <summary>
	/// Magic_swipe holds MAGIC_SWIPE_MAX_NUM-1 segment objects for MAGIC_SWIPE_MAX_NUM positions.
	/// </summary>
	public static void Magic_Swipe_Reset() {
		Magic_Swipe_Release();
		CGlobal.Magic_swipe_num = 0;
		for (int j=0;j<CGlobal.MAGIC_SWIPE_MAX_NUM-1;j++) {
    		CGlobal.Magic_swipe[j].SetActive(false);
    	}
    	CGlobal.Magic_swipe_end.SetActive(false);
	}

	private static void Magic_Swipe_Release() {
		CGlobal.Magic_swipe_now = false;
		CGlobal.Magic_swipe_sound.SetActive(false);
	}

	/// <summary>
	/// All positions start at the press point and all segments at zero scale, so the trail has no
	/// length until the pointer moves.
	/// </summary>
	private static void Magic_Swipe_Start() {
		//Запускаем магический свайп при нажатии:
		if (CGlobal.Level_Complete_Fade==CGlobal.LEVEL_COMPLETE_FADE_NONE && !CGlobal.Game_paused) {
            if ((CGlobal.Pc_Build() && (CGlobal.Zooming_now==CGlobal.ZOOMING_NO)) || !CGlobal.Pc_Build()) {
		    	CGlobal.Magic_swipe_now = true;
		    	CGlobal.Magic_swipe_num = CGlobal.MAGIC_SWIPE_MAX_NUM;
				CGlobal.Magic_swipe_start_position_leave = false;
				CGlobal.Magic_swipe_sound.SetActive(true);
				CGlobal.Magic_swipe_start_position = Get_Magic_Swipe_Coords();
				CGlobal.Magic_swipe_position[0] = CGlobal.Magic_swipe_start_position;
		    	for (int j=0;j<CGlobal.Magic_swipe_num;j++) {
		    		if (j!=0) CGlobal.Magic_swipe_position[j] = CGlobal.Magic_swipe_start_position;
		    		if (j<CGlobal.Magic_swipe_num-1) {
		    			CGlobal.Magic_swipe[j].transform.localScale = new Vector3(0,0,0);
		    			CGlobal.Magic_swipe[j].SetActive(true);
		    			CGlobal.Magic_swipe_end.SetActive(true);
		    		}
		    	}
			}
		}
	}

	/// <summary>
	/// On touch, returns the position of Zooming_touch_1, or the zero vector if that finger is not
	/// down.
	/// </summary>
	private static Vector3 Get_Magic_Swipe_Coords() {
		Vector3 coords = new Vector3();
		if (!CGlobal.Pc_Build()) {
			for (int i=0;i<Input.touches.Length;i++) {
				if (Input.touches[i].fingerId==CGlobal.Zooming_touch_1) {
					coords = Input.touches[i].position;
				}
			}
		} else {
			coords = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
		}
		return coords;
	}

	private static void Magic_Swipe_Move() {
		if (CGlobal.Magic_swipe_now) {
	    	//Выставляем ноты свайпа, начиная с последней:
            if ((CGlobal.Pc_Build() && (CGlobal.Zooming_now==CGlobal.ZOOMING_NO)) || !CGlobal.Pc_Build()) {
		    	// Positions shift one place per call with the newest at index 0, so the trail
		    	// spans the last MAGIC_SWIPE_MAX_NUM samples.
		    	for (int j=CGlobal.Magic_swipe_num-1;j>0;j--) {
		    		CGlobal.Magic_swipe_position[j] = CGlobal.Magic_swipe_position[j-1];
		    	}
		    	CGlobal.Magic_swipe_position[0] = Get_Magic_Swipe_Coords();
				if (!CGlobal.Magic_swipe_start_position_leave) {
					Vector2 point_delta = CGlobal.Magic_swipe_position[0]-CGlobal.Magic_swipe_start_position;
					// Hit tests start only after the pointer leaves the press point, so a press
					// without movement never strikes.
					if (point_delta.magnitude>0.001f) {
						CGlobal.Magic_swipe_start_position_leave = true;
					}
				}
			}
			//Вычисляем громкость эффекта от свайпа
			float vol = CGlobal.MAGIC_SWIPE_SOUND_MIN_VOLUME;
			// Volume is MAGIC_SWIPE_SOUND_MIN_VOLUME plus the last frame's movement in screen
			// heights times MAGIC_SWIPE_SOUND_VOLUME_KOEF, capped at 1. With a koef of 2, 100 px
			// on a 1000 px screen adds 0.2.
			vol += (CGlobal.Magic_swipe_position[0]-CGlobal.Magic_swipe_position[1]).magnitude/Screen.height*CGlobal.MAGIC_SWIPE_SOUND_VOLUME_KOEF;
			if (vol>1) vol = 1;
			if (CGlobal.Magic_swipe_sound.GetComponent<AudioSource>()!=null) {
				CGlobal.Magic_swipe_sound.GetComponent<AudioSource>().volume = vol;
			}
			//Обновляем позицию эффекта, чтобы он двигался с точкой нажатия:
			CGlobal.Magic_swipe_sound.transform.position = CGlobal.Magic_swipe[0].transform.position;
	    } else if (CGlobal.Magic_swipe_num>0) {
    		//Сокращаем свайп, если он был прерван
    		CGlobal.Magic_swipe_num--;
    		// After release the trail shrinks by one sample per call. Only the last four segments
    		// and the end triangle are switched off here.
    		if (CGlobal.Magic_swipe_num<4) {
    			CGlobal.Magic_swipe[CGlobal.Magic_swipe_num].SetActive(false);
    			if (CGlobal.Magic_swipe_num==3) {
    				CGlobal.Magic_swipe_end.SetActive(false);
	        	}
        	}
		}
		if (CGlobal.Magic_swipe_start_position_leave) {
	    	//Проверяем свайп на наличие на его пути объектов, располатающихся между нотами
	    	for (int j=0;j<CGlobal.Magic_swipe_num-1;j++) {
	    		//Определяем длину ноты в 0-1:
	    		float dist = Vector2.Distance(CGlobal.Magic_swipe_position[j],CGlobal.Magic_swipe_position[j+1])/Screen.height;
	    		//Определяем направление, чтобы можно было двигать объекты
	    		Vector2 deviation = (CGlobal.Magic_swipe_position[j]-CGlobal.Magic_swipe_position[j+1]).normalized;
	    		//Проверяем всю длину ноты в данном цикле
	    		for (int k=0;k<CGlobal.MAGIC_SWIPE_HIT_ITERATIONS;k++) {
	    			// Each segment is sampled at MAGIC_SWIPE_HIT_ITERATIONS points starting at the
	    			// newer end. The older end is excluded, since the next segment starts there.
	    			// Power is the segment length in screen heights, so 250 px on a 1000 px screen
	    			// gives 0.25. The direction points from the older sample to the newer one.
	    			Vector3 add = new Vector3(CGlobal.Magic_swipe_position[j+1].x-CGlobal.Magic_swipe_position[j].x,CGlobal.Magic_swipe_position[j+1].y-CGlobal.Magic_swipe_position[j].y,0);
	    			Vector3 pos = new Vector3(CGlobal.Magic_swipe_position[j].x,CGlobal.Magic_swipe_position[j].y);
	    			pos += add*k/CGlobal.MAGIC_SWIPE_HIT_ITERATIONS;
					//Выполняем рейкаст в нужном направлении
					RaycastHit2D raycast = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(pos).x,Camera.main.ScreenToWorldPoint(pos).y),Vector2.zero,300f,(1<<8)|(1<<14)|(1<<20),-Mathf.Infinity,Mathf.Infinity);
					if (raycast.collider!=null) {
						//Если действительно попали на деталь, то производим по ней удар
		        		if ((raycast.collider.gameObject.layer==8) || (raycast.collider.gameObject.layer==20)) {
							// The same detail can be sampled several times in one frame. Only a
							// sample taken while its Damaged_time is 0 deals a swipe hit.
							CGlobal.Just_cathed = Hit_Object(raycast,true,dist,deviation);
						}
					}
	    		}
	    	}
		}
		//Отображаем волны магического свайпа
		for (int j=0;j<CGlobal.Magic_swipe_num-1;j++) {
			Vector3 touch_pos1 = Camera.main.ScreenToWorldPoint(new Vector3(CGlobal.Magic_swipe_position[j].x,CGlobal.Magic_swipe_position[j].y,0));
			Vector3 touch_pos2 = Camera.main.ScreenToWorldPoint(new Vector3(CGlobal.Magic_swipe_position[j+1].x,CGlobal.Magic_swipe_position[j+1].y,0));
			Vector3 touch_middle = (touch_pos1+touch_pos2)/2;
			float distance = Vector3.Distance(touch_pos1,touch_pos2);
			// Segments taper from 0.06 × (count-1) at the newest end down to 0.06 at the oldest.
			// On touch they stay hidden until the finger leaves the press point.
			float size = 0.06f*(CGlobal.Magic_swipe_num-1-j);
			if ((!(CGlobal.Pc_Build()) && !(CGlobal.Magic_swipe_start_position_leave))) {
				size = 0;
			}
			CGlobal.Magic_swipe[j].transform.localScale = new Vector3(1,1,1);
			CGlobal.Magic_swipe[j].transform.FindChild("Swipe").position = new Vector3(touch_middle.x,touch_middle.y,CLayers.LAYER_SPELLS);
			// The sprite's length runs along its local y axis, hence the extra 90 degrees and the
			// length in the y scale.
			CGlobal.Magic_swipe[j].transform.FindChild("Swipe").rotation = Quaternion.Euler(0,0,90+Mathf.Atan2(touch_pos1.y-touch_pos2.y,touch_pos1.x-touch_pos2.x)*180/Mathf.PI);
    		CGlobal.Magic_swipe[j].transform.FindChild("Swipe").localScale = new Vector3(size,distance,1);
			CGlobal.Magic_swipe[j].transform.FindChild("Circle").position = new Vector3(touch_pos1.x,touch_pos1.y,CLayers.LAYER_SPELLS);
			CGlobal.Magic_swipe[j].transform.FindChild("Circle").localScale = new Vector3(size,size,1);
			//Отображаем место захвата свайпом в виде треугольника:
			if (j==0) {
				// The triangle sits ahead of the newest point by half of MAGIC_SWIPE_END_LENGTH
				// segment lengths and points the way the swipe moves.
				CGlobal.Magic_swipe_end.transform.FindChild("Triangle").position = new Vector3(touch_pos1.x+(touch_pos1.x-touch_pos2.x)*CGlobal.MAGIC_SWIPE_END_LENGTH/2,touch_pos1.y+(touch_pos1.y-touch_pos2.y)*CGlobal.MAGIC_SWIPE_END_LENGTH/2,CLayers.LAYER_SPELLS);
				CGlobal.Magic_swipe_end.transform.FindChild("Triangle").rotation = Quaternion.Euler(0,0,90+Mathf.Atan2(touch_pos1.y-touch_pos2.y,touch_pos1.x-touch_pos2.x)*180/Mathf.PI);
	    		CGlobal.Magic_swipe_end.transform.FindChild("Triangle").localScale = new Vector3(size,distance*CGlobal.MAGIC_SWIPE_END_LENGTH,1);
			}
		}
	}

	/// <summary>
	/// The scroll anchor is stored relative to the camera, and a miss leaves the previous value.
	/// Scroll_Camera keeps the previous point in Scrolling_camera_last_pos, so the pair gives this
	/// frame's drag.
	/// </summary>
	public static void Scrolling_Start(RaycastHit2D ray) {
		//если была докосновенность в рейкасте
		if (ray.collider!=null) {
			//Выводим точку захвата в переменную для дальнейших вычислений
			CGlobal.Scrolling_camera_pos = ray.point-new Vector2(Camera.main.transform.position.x,Camera.main.transform.position.y);
			CGlobal.Scrolling_camera_last_pos = CGlobal.Scrolling_camera_pos;
		}
	}

	public static void Scroll_Camera(RaycastHit2D ray) {
		//если была докосновенность в рейкасте
		if (ray.collider!=null) {
			//Выводим точку захвата в переменную для дальнейших вычислений
			CGlobal.Scrolling_camera_last_pos = CGlobal.Scrolling_camera_pos;
			CGlobal.Scrolling_camera_pos = ray.point-new Vector2(Camera.main.transform.position.x,Camera.main.transform.position.y);
		}
	}

	/// <summary>
	/// The grabbed point is the detail centre plus shift, minus the pivot offset rotated by how far
	/// the detail has turned since the grab. The velocity or force moves that point onto the
	/// raycast point.
	/// </summary>
	public static void Move_Selected_Detail(RaycastHit2D raycast, Vector2 shift_from_finger) {
		//Выбираем параметры сдвига
		Vector2 shift_from_finger_object = new Vector2(
			CGlobal.Selected_detail.transform.position.x+shift_from_finger.x,
			CGlobal.Selected_detail.transform.position.y+shift_from_finger.y
		);
		//Учитываем текущий угол поворота детали
		float angle = CGlobal.Selected_detail_pivot_angle+Mathf.Deg2Rad*(CGlobal.Selected_detail.transform.rotation.eulerAngles.z-CGlobal.Selected_detail_start_angle);
		//Учитываем его тоже
		shift_from_finger_object -= new Vector2(
			Mathf.Cos(angle)*CGlobal.Selected_detail_pivot_radius,
			Mathf.Sin(angle)*CGlobal.Selected_detail_pivot_radius
		);
	    //Выбираем оригинальные элементы перемещения
		if (!CGlobal.Selected_detail.GetComponent<Detail_Update>().Kinematic_object) {
	    	// The velocity pulls the grabbed point toward the finger point. Each loop pass cuts it
	    	// by 10% until it is at or below MAX_SPEED_OF_CATCHED_DETAIL / mass and
	    	// MAX_SPEED_OF_ALL_CATCHED_DETAILS. The mass is the reduced grab mass, and heavier
	    	// details get a lower cap. A speed of 30 against a cap of 20 takes four passes and
	    	// ends near 19.7.
	    	Vector2 velocity = (raycast.point-shift_from_finger_object)*CGlobal.SPEED_OF_DETAIL;
			//Если скорость больше некоторой, то сбрасываем её до неё
			while (velocity.magnitude>CGlobal.MAX_SPEED_OF_CATCHED_DETAIL/CGlobal.Selected_detail.rigidbody2D.mass) velocity -= velocity*0.1f;
			while (velocity.magnitude>CGlobal.MAX_SPEED_OF_ALL_CATCHED_DETAILS) velocity -= velocity*0.1f;
			CGlobal.Selected_detail.rigidbody2D.velocity = velocity;
		} else {
			//Если деталь кинематическая, то не перемещаем, а добавляем ей ускорение
			Vector2 force = (raycast.point-shift_from_finger_object)*CGlobal.ROTATE_SPEED_OF_KINEMATIC_DETAIL;
			//Если скорость больше некоторой, то сбрасываем её до неё
			if (force.magnitude>CGlobal.ROTATE_MAX_SPEED_OF_KINEMATIC_DETAIL) {
				// An oversized force keeps its direction and is cut to
				// ROTATE_MAX_SPEED_OF_KINEMATIC_DETAIL. It is applied at the grabbed point, so an
				// off-centre grab also turns the detail.
				force = (raycast.point-shift_from_finger_object).normalized*CGlobal.ROTATE_MAX_SPEED_OF_KINEMATIC_DETAIL;
			}
			CGlobal.Selected_detail.rigidbody2D.AddForceAtPosition(force*CGlobal.FORCE_KOEF_KINEMATIC_DETAIL,shift_from_finger_object);
		}
		//Выбираем особые элементы перемещения для соблюдения физики
		if (!CGlobal.Selected_detail.GetComponent<Detail_Update>().Kinematic_object) {
			// The levitation offset grows with the distance the detail travels, times
			// SHIFT_PIVOT_SPEED_KOEF, up to Save.Shift_pivot_max_radius. Hit_Object resets it to 0
			// on each grab.
			if (CGlobal.Shift_pivot_radius<Save.Shift_pivot_max_radius) {
				CGlobal.Shift_pivot_radius += Vector3.Distance(CGlobal.Selected_detail_last_position,CGlobal.Selected_detail.transform.position)*CGlobal.SHIFT_PIVOT_SPEED_KOEF;
				if (CGlobal.Shift_pivot_radius>Save.Shift_pivot_max_radius) CGlobal.Shift_pivot_radius = Save.Shift_pivot_max_radius;
			}
			CGlobal.Selected_detail_last_position = CGlobal.Selected_detail.transform.position;
		}
	}

	/// <summary>
	/// Releases any grab and every pivot mode. It also runs when nothing is held, because finger
	/// lifts and mouse releases call it without checking.
	/// </summary>
	public static void Catched_Stop() {
		if (CGlobal.Selected_detail!=null) {
			if (CGlobal.Selected_detail.GetComponent<Detail_Update>().Is_angry_bird) {
				if (CGlobal.Detail_catched) {
					//Запускаем физику полёта птицы
					Vector2 shift_from_finger_object = new Vector2(
						CGlobal.Selected_detail.transform.position.x,
						CGlobal.Selected_detail.transform.position.y
					);
					//Проверяем расстояние сдвига от интересующей нас точки
					float shift_fix_radius = Vector2.Distance(
						shift_from_finger_object,
						new Vector2(0,0)
					);
					//Определяем угол, под которым находится птица относительно оси
					float angry_bird_angle = Mathf.Atan2(
						CGlobal.Selected_detail.transform.position.y,
						CGlobal.Selected_detail.transform.position.x
					);
					if (shift_fix_radius>ANGRY_BIRD_MAX_RADIUS) {
						shift_fix_radius = ANGRY_BIRD_MAX_RADIUS;
						//Ограничиваем длину сдвига до головы птицы
						shift_from_finger_object = new Vector2(0,0) + new Vector2(
							Mathf.Cos(angry_bird_angle)*ANGRY_BIRD_MAX_RADIUS,
							Mathf.Sin(angry_bird_angle)*ANGRY_BIRD_MAX_RADIUS
						);
						CGlobal.Selected_detail.transform.position = shift_from_finger_object;
					}
					// Leaving kinematic mode launches the bird, and Hit_Object no longer lets it
					// be grabbed.
					CGlobal.Selected_detail.rigidbody2D.isKinematic = false;
					// Launch speed points back toward the origin and scales with the pull. It is
					// ANGRY_BIRD_SPEED_KOEF at the full radius of 4, so a pull of 2 gives 20.
					CGlobal.Selected_detail.rigidbody2D.velocity = new Vector2(
						-Mathf.Cos(angry_bird_angle)*ANGRY_BIRD_SPEED_KOEF*shift_fix_radius/ANGRY_BIRD_MAX_RADIUS,
						-Mathf.Sin(angry_bird_angle)*ANGRY_BIRD_SPEED_KOEF*shift_fix_radius/ANGRY_BIRD_MAX_RADIUS
					);
					//Проигрываем звук запуска птицы:
					Sound_Effect.Create_Sound3D(new Vector3(0,0,0),Sound_Effect.TYPE__LAUNCH_ANGRYBIRD,3,1);
				}
			} else if (CGlobal.Selected_detail.GetComponent<Detail_Update>().Is_red_button) {
				CGlobal.Selected_detail.transform.FindChild("Sprite").gameObject.SetActive(true);
				CGlobal.Selected_detail.transform.FindChild("Sprite_Pressed").gameObject.SetActive(false);
			}
		}
		CGlobal.Levitation_sound.SetActive(false);
		CGlobal.Detail_catched = false;
		//Останавливаем вращение объекта, если он выбранный
		if (CGlobal.Selected_detail!=null) {
			// Gravity is set to 1 whatever it was before the grab, and the mass saved in
			// Hit_Object is restored.
			CGlobal.Selected_detail.rigidbody2D.gravityScale = 1;
			CGlobal.Selected_detail.rigidbody2D.mass = CGlobal.Mass_of_selected_detail;
		}
		//Останавливаем фиксированный захват вне зависимости от детали
		CGlobal.Universal_pivot_catched = false;
		//Останавливаем его на случай, если палец захватил несколько объектов по очереди
		CGlobal.Rotation_pivot_catched = false;
		//То же для масштабирования
		CGlobal.Zoom_pivot_catched = false;
		CGlobal.Shift_pivot.SetActive(false);
	}

	/// <summary>
	/// Returns true when the point opened or entered a portal or grabbed a detail. Taps pass power
	/// 0, so a closed portal opens from a tap only if its Armor is 0 or less. Swipes pass the
	/// segment length in screen heights, capped at MAGIC_SWIPE_MAX_POWER.
	/// </summary>
	public static bool Hit_Object(RaycastHit2D raycast, bool swipe, float power, Vector2 direction) {
		//Ограничиваем максимальное воздействие для невыполнимых условий
		if (power>CGlobal.MAGIC_SWIPE_MAX_POWER) power = CGlobal.MAGIC_SWIPE_MAX_POWER;
		//Результат: портал открыт или объект захвачен
		bool open_portal_effect = false;
		bool hit_wood = false;
		bool hit_sound = false;
		// gm is the root object, and Detail_Update is read from the root, not from the hit
		// collider. Nothing happens while a GUI button is pressed or while the detail is being
		// destroyed.
		GameObject gm = raycast.transform.root.gameObject;
		//Проверяем коллайдер, который подлежит удару
		if (CGlobal.Pressed_Button == "" && !gm.GetComponent<Detail_Update>().Is_Being_Destroyed()) {
			//Проверяем, есть ли ворота
			if (gm.GetComponent<Detail_Update>().Portal_state != Detail_Update.PORTAL_STATE_NOT_PORTAL) {
				//Если портал закрыт
				if (gm.GetComponent<Detail_Update>().Portal_state == Detail_Update.PORTAL_STATE_CLOSED) {
					//Действие при условии наличия достаточного количества кристаллов,
					//силы удара, а так же малой дистанции от центра портала
					if (Vector2.Distance(raycast.point,new Vector2(gm.transform.position.x,gm.transform.position.y))<=Portal.PORTAL_LOCK_RADIUS && power>=gm.GetComponent<Detail_Update>().Armor && CGlobal.Treasures_collected>=CGlobal.Treasure_win_min) {
						open_portal_effect = true;
                        gm.GetComponent<Detail_Update>().Portal_state = Detail_Update.PORTAL_STATE_OPENED;
                        gm.transform.FindChild("Energy").gameObject.SetActive(true);
						gm.transform.FindChild("Energy2").gameObject.SetActive(true);
						gm.transform.FindChild("Unlocked").gameObject.SetActive(false);
						gm.transform.FindChild("Back").gameObject.SetActive(false);
						Effect.Create_Effects(gm.transform.position,Effect.TYPE__PORTAL_SPARKS,new Vector3(0,0.64f,1),15);
						hit_sound = true;
						//Проигрываем звук открытия портала
						Sound_Effect.Create_Sound3D(new Vector2(raycast.point.x,raycast.point.y),Sound_Effect.TYPE__DESTROY_LOCK,1,1);
						//Засчитываем индикатор уровня
						if (CGlobal.Current_level==1) {
                			Activate_Trigger.Trigger_Activation_Public("swipe_lock",1);
                		}
                	}
                }
                //Если ворота открыты, то открытие уровня:
                else if (gm.GetComponent<Detail_Update>().Portal_state == Detail_Update.PORTAL_STATE_OPENED) {
                	//Уровень открывается только нажатием, не свайпом
                	if (!swipe) {
                		if (Vector2.Distance(raycast.point,new Vector2(gm.transform.position.x,gm.transform.position.y))<=Portal.PORTAL_TELEPORT_RADIUS) {
	                    	open_portal_effect = true;
							//Проигрываем звук телепортации
							Sound_Effect.Create_Sound3D(new Vector2(raycast.point.x,raycast.point.y),Sound_Effect.TYPE__PORTAL_TELEPORT,1,1);
		                    //Переходим на следующий уровень
							CGlobal.Pause_Game(true,true);
	                	}
					}
		        }
			//Если ворот нет, то действуем по другому принципу:
			} else {
				bool collect_treasure = false;
				//Если свайп - действуем по особому условию:
				if (!swipe) {
					//Хватаем объект, кроме стен и казни:
					if (gm.GetComponent<Detail_Update>().Treasure>0) {
						// A tap collects a treasure instead of grabbing it. Otherwise birds,
						// flying skulls, monsters and walls cannot be grabbed, except a bird whose
						// body is still kinematic; launching clears that flag.
						collect_treasure = true;
					} else if (!(gm.GetComponent<Detail_Update>().Is_angry_bird || gm.GetComponent<Detail_Update>().Is_flying_skull || gm.GetComponent<Detail_Update>().Is_monster || gm.GetComponent<Detail_Update>().Is_wall) || (gm.GetComponent<Detail_Update>().Is_angry_bird && gm.rigidbody2D.isKinematic)) {
						//Кнопку только нажимаем, но не схватываем:
						if (gm.GetComponent<Detail_Update>().Is_red_button) {
							gm.transform.FindChild("Sprite_Pressed").gameObject.SetActive(true);
							gm.transform.FindChild("Sprite").gameObject.SetActive(false);
						}
						if (gm.GetComponent<Detail_Update>().Is_angry_bird) {
							Sound_Effect.Create_Sound3D(new Vector3(0,0,0),Sound_Effect.TYPE__CATCH_ANGRYBIRD,3,1);
						}
						//Вынимаем энергетические камни из розеток
						if ((gm.GetComponent<Detail_Update>().Is_energy_stone) && (gm.rigidbody2D.isKinematic)) {
							// Pulling an energy stone from its socket makes it dynamic and solid
							// again and empties the socket with a cooldown. The socket's trigger
							// fires only for a non-channeling socket.
							gm.rigidbody2D.isKinematic = false;
							gm.GetComponent<Detail_Update>().Socket.transform.FindChild("Model").GetComponent<Socket>().Filled = false;
							gm.GetComponent<Detail_Update>().Socket.transform.FindChild("Model").GetComponent<Socket>().Fill_cooldown = Socket.MAX_FILL_COOLDOWN;
							gm.transform.FindChild("Darker").gameObject.SetActive(true);
							gm.transform.FindChild("Sprite").GetComponent<Energy_Shining>().enabled = false;
							gm.transform.FindChild("Sprite").transform.localPosition = new Vector3(0,0,0);
							gm.transform.FindChild("Model").GetComponent<PolygonCollider2D>().isTrigger = false;
							gm.transform.FindChild("Model").GetComponent<CircleCollider2D>().isTrigger = false;									
							//Проигрываем эффект отключения розетки только в том случае, если она была подключена к тригеру!
							if (!(gm.GetComponent<Detail_Update>().Socket.transform.FindChild("Model").GetComponent<Socket>().Channeling_socket)) gm.GetComponent<Detail_Update>().Socket.GetComponent<Activate_Trigger>().Trigger_Activation(1);
							Sound_Effect.Create_Sound3D(gm.transform.position,Sound_Effect.TYPE__SOCKET_UNFILL,1,1);
							Sound_Effect.Create_Sound3D(gm.transform.position,Sound_Effect.TYPE__SOCKET_SWITCH,1,1);
							if (CGlobal.Current_level==7) {
								Activate_Trigger.Trigger_Activation_Public("socket_remove",1);
							}
						}
						//После всех извращений - захватываем объект
						open_portal_effect = true;
		    			// Starts the window during which a second finger turns into a zoom instead
		    			// of a rotation pivot.
		    			CGlobal.Two_finger_gesture_time_left = CGlobal.TWO_FINGER_GESTURE_INTERVAL;
						CGlobal.Selected_detail = raycast.transform.root.gameObject;
						CGlobal.Selected_detail.rigidbody2D.gravityScale = 0;
						if ((CGlobal.Current_level==6) && (CGlobal.Selected_detail.GetComponent<Detail_Update>().Kinematic_object)) {
							Activate_Trigger.Trigger_Activation_Public("rotate_kinematic",1);
						}
						// The real mass is saved before scaling, and Catched_Stop restores it.
						// Gravity is off while the detail is held.
						CGlobal.Mass_of_selected_detail = CGlobal.Selected_detail.rigidbody2D.mass;
						if (!CGlobal.Selected_detail.GetComponent<Detail_Update>().Kinematic_object) {
							CGlobal.Selected_detail.rigidbody2D.mass *= CGlobal.MASS_DECREASE_DETAIL;
						} else {
							CGlobal.Selected_detail.rigidbody2D.mass *= CGlobal.MASS_DECREASE_KINEMATIC_DETAIL;
						}
						CGlobal.Detail_catched = true;
						//Устанавливаем зону, в которой зум будет ощущаться постоянным внутри неё
						Camera_Zoom.Scrolling_zone = true;
						//Выставляем shift_pivot
						CGlobal.Shift_pivot_radius = 0;
						//Запоминаем последнюю позицию
						CGlobal.Selected_detail_last_position = CGlobal.Selected_detail.transform.position;
						//Запоминаем угол крепления от объекта до точки нажатия
						CGlobal.Selected_detail_pivot_angle = Mathf.Atan2(
							CGlobal.Selected_detail.transform.position.y-raycast.point.y,
							CGlobal.Selected_detail.transform.position.x-raycast.point.x
						);
		    			// The pivot angle and radius describe the grabbed point relative to the
		    			// centre. Centre minus radius × (cos, sin) of the angle gives the hit
		    			// point back, and later frames add the rotation since the grab. A centre
		    			// at (2,0) hit at (1,0) gives angle 0 and radius 1.
		    			CGlobal.Selected_detail_pivot_radius = Vector2.Distance(new Vector2(CGlobal.Selected_detail.transform.position.x,CGlobal.Selected_detail.transform.position.y),new Vector2(raycast.point.x,raycast.point.y));
						CGlobal.Selected_detail_start_angle = CGlobal.Selected_detail.transform.rotation.eulerAngles.z;
						//Убираем pivot, если объект - птица:
						if (CGlobal.Selected_detail.GetComponent<Detail_Update>().Is_angry_bird) {
							// Birds are held at their centre.
							CGlobal.Selected_detail_pivot_radius = 0;
						}
						//Если объект не птица и не красная кнопка, добавляем звук левитации и анимацию левитации
						if (!(CGlobal.Selected_detail.GetComponent<Detail_Update>().Is_angry_bird) && !(CGlobal.Selected_detail.GetComponent<Detail_Update>().Is_red_button)) {
							CGlobal.Levitation_sound.SetActive(true);
							CGlobal.Shift_pivot.SetActive(true);
						} else if (CGlobal.Selected_detail.GetComponent<Detail_Update>().Is_red_button) {
							Sound_Effect.Create_Sound3D(CGlobal.Selected_detail.transform.position,Sound_Effect.TYPE__CLICK_RED_BUTTON,1,1);
						}
					}
				//Удар объекта свайпом
				} else if (gm.GetComponent<Detail_Update>().Damaged_time == 0 && power>=gm.GetComponent<Detail_Update>().Armor) {
					//Длительность эффекта от попадания по объекту
					gm.GetComponent<Detail_Update>().Damaged_time = Detail_Update.ATTACK_DAMAGED_TIME;
					// A swipe hit needs power of at least Armor and a Damaged_time of 0, and it
					// sets Damaged_time first, so further samples are ignored while it is
					// non-zero.
					if (gm.GetComponent<Detail_Update>().Treasure>0) {
						collect_treasure = true;
					} else if (gm.GetComponent<Detail_Update>().Is_monster) {
						//Наносим урон и уничтожаем монстра:
						if (gm.GetComponent<Detail_Update>().Damage(power*CGlobal.MAGIC_SWIPE_POWER_DAMAGE_KOEF)) {
							// A true result from Damage destroys the monster; otherwise the
							// monster is pushed along the swipe direction.
							gm.GetComponent<Monster>().Destroy();
							//Проигрываем звук уничтожения монстра
							Sound_Effect.Create_Sound3D(new Vector2(raycast.point.x,raycast.point.y),Sound_Effect.TYPE__DESTROY_GHOST,1,1);
						//Иначе отталкиваем монстра ударом:
						} else {
							gm.rigidbody2D.AddForceAtPosition(direction*power*CGlobal.MAGIC_SWIPE_POWER_FORCE_KOEF_MONSTER,new Vector2(raycast.point.x,raycast.point.y));
						}
						//Создаём эффект частиц у удара
						Effect.Create_Effects(new Vector2(raycast.point.x,raycast.point.y),Effect.TYPE__SPARKS,new Vector3(0.75f,0.75f,0.75f),5);
						Sound_Effect.Create_Sound3D(new Vector2(raycast.point.x,raycast.point.y),Sound_Effect.TYPE__SWIPE_HIT_MONSTER,power/CGlobal.MAGIC_SWIPE_MAX_POWER,1);
					//Если это летающий череп, то отнимаем жизнь и уничтожаем его:
					} else if (gm.GetComponent<Detail_Update>().Is_flying_skull) {
						Gameplay_Bonus_Level_1.Decrase_Live();
						gm.GetComponent<Detail_Update>().Destroy_Detail(Detail_Update.DESTROY_DEATH_TYPE__KILLED);
					//Если честный, характерный объект, то отмечаем удар по нему:
					} else if (!(gm.GetComponent<Detail_Update>().Is_wall || gm.GetComponent<Detail_Update>().Is_angry_bird || gm.GetComponent<Detail_Update>().Is_red_button)) {
						hit_sound = true;
						hit_wood = true;
					}
				}
				//Действие со сбором сокровища:
				if (collect_treasure) {
					gm.GetComponent<Treasure_Collect>().Collect_Treasure();
					gm.GetComponent<Detail_Update>().Destroy_Detail(Detail_Update.DESTROY_DEATH_TYPE__COLLECTED);
					hit_sound = true;
				}
			}
		}
		//Проигрываем звук удара объектом, если зафиксировали удар:
		if ((gm.transform.FindChild("Model").collider2D.sharedMaterial).name=="Wood") {
			// Sparks and hit sound depend on the Model material. The volume scales with power, so
			// a full-power swipe plays at 1.
			if (hit_wood) Effect.Create_Effects(new Vector2(raycast.point.x,raycast.point.y),Effect.TYPE__SPARKS,new Vector3(0.48f,0.375f,0.225f),3);
			if (hit_sound) Sound_Effect.Create_Sound3D(new Vector2(raycast.point.x,raycast.point.y),Sound_Effect.TYPE__SWIPE_HIT_WOOD,power/CGlobal.MAGIC_SWIPE_MAX_POWER,1);
		} else {
			if (hit_wood) Effect.Create_Effects(new Vector2(raycast.point.x,raycast.point.y),Effect.TYPE__SPARKS,new Vector3(0.15f,0.85f,1),3);
			if (hit_sound) Sound_Effect.Create_Sound3D(new Vector2(raycast.point.x,raycast.point.y),Sound_Effect.TYPE__SWIPE_HIT_OBJECT,power/CGlobal.MAGIC_SWIPE_MAX_POWER,1);
		}
		return open_portal_effect;
	}

	/// <summary>
	/// Physics side of the grab, run each fixed step with the raycast hits stored by the input
	/// handlers.
	/// </summary>
	public static void Fixed_Game_Controls() {
		//Выполняем fixed-вычисления
		if (CGlobal.Detail_catched) {
	    	//Выполняем сдвиг объекта с физикой в FixedUpdate:
			//Выбор координат, которые фиксированы по отношению к захвату:
			//Выбираем параметры сдвига
			Vector2 shift_from_finger = new Vector2(0,0);
			//Учитываем текущий угол поворота детали
			float angle = CGlobal.Selected_detail_pivot_angle+Mathf.Deg2Rad*(CGlobal.Selected_detail.transform.rotation.eulerAngles.z-CGlobal.Selected_detail_start_angle);
			//Учитываем его тоже
			shift_from_finger -= new Vector2(
				Mathf.Cos(angle)*CGlobal.Selected_detail_pivot_radius,
				Mathf.Sin(angle)*CGlobal.Selected_detail_pivot_radius
			);
			//Х и Y смешения для сдвига захвата
			float click_size = (CGlobal.SHIFT_PIVOT_RADIUS_KOEF*Camera.main.orthographicSize);
			Vector2 shift_from_finger_levitation = new Vector2(
				Mathf.Cos(Save.Shift_pivot_angle)*CGlobal.Shift_pivot_radius*click_size,
				Mathf.Sin(Save.Shift_pivot_angle)*CGlobal.Shift_pivot_radius*click_size
			);
			// On PC the levitation offset is off, so the detail follows the cursor directly.
			if (CGlobal.Pc_Build()) {
				shift_from_finger_levitation = new Vector2(0,0);
			}
			//Перемещение
    		if (CGlobal.Selected_detail_raycasthit_move.collider!=null) {
				Vector2 shift_from_finger_object = new Vector2(
					CGlobal.Selected_detail.transform.position.x+shift_from_finger.x,
					CGlobal.Selected_detail.transform.position.y+shift_from_finger.y
				);
				//Если под точкой захвата препятствие, то отпускаем деталь:
				RaycastHit2D raycast = Physics2D.Raycast(new Vector2(shift_from_finger_object.x,shift_from_finger_object.y),Vector2.zero,300f,(1<<14));
				// A layer-14 collider under the grabbed point releases the detail; birds are
				// exempt.
				if ((raycast.collider!=null) && !(CGlobal.Selected_detail.GetComponent<Detail_Update>().Is_angry_bird)) {
					Catched_Stop();
				} else {
    				Move_Selected_Detail(CGlobal.Selected_detail_raycasthit_move,shift_from_finger_levitation);
				}
	    	}
                
			//Поворот
			if (CGlobal.Selected_detail_rotate) {
				//Засчитываем тригер уровня
				if (CGlobal.Current_level==3) {
                	Activate_Trigger.Trigger_Activation_Public("rotate",1);
                }
				Vector2 pivot = new Vector2();
				if (CGlobal.Selected_detail_raycasthit_rotate.collider!=null) {
					pivot = CGlobal.Selected_detail_raycasthit_rotate.point;
				}
				float angle_resize = Mathf.Atan2(
					CGlobal.Selected_detail.transform.position.y+shift_from_finger_levitation.y+shift_from_finger.y-pivot.y,
					CGlobal.Selected_detail.transform.position.x+shift_from_finger_levitation.x+shift_from_finger.x-pivot.x
				)*180/Mathf.PI;
				//Сдвигаем угол на то, каким он был в момент захвата
				angle_resize += CGlobal.Rotation_pivot_angle_shift;
				// DeltaAngle gives the shortest signed gap in degrees, -180 to 180, so the torque
				// never turns the long way round.
				CGlobal.Selected_detail.rigidbody2D.AddTorque(CGlobal.DETAIL_ROTATION_ACCELERATION*CGlobal.Selected_detail.GetComponent<Detail_Update>().Length*CGlobal.Selected_detail.rigidbody2D.mass*CGlobal.Time_Const()*Mathf.DeltaAngle(CGlobal.Selected_detail.transform.rotation.eulerAngles.z,angle_resize-CGlobal.Rotation_pivot_start_angle));
			}
		}
	}

	/// <summary>
	/// Places the Shift_pivot marker at the grabbed point on the detail. The levitation offset is
	/// added and then subtracted, so it cancels out.
	/// </summary>
	public static void Set_Levitation_Position() {
		if (CGlobal.Detail_catched) {
			//Выбор координат, которые фиксированы по отношению к захвату:
			//Х и Y смешения для сдвига захвата
			float click_size = (CGlobal.SHIFT_PIVOT_RADIUS_KOEF*Camera.main.orthographicSize);
			Vector2 shift_from_finger_levitation = new Vector2(
				Mathf.Cos(Save.Shift_pivot_angle)*CGlobal.Shift_pivot_radius*click_size,
				Mathf.Sin(Save.Shift_pivot_angle)*CGlobal.Shift_pivot_radius*click_size
			);
			if (CGlobal.Pc_Build()) {
				shift_from_finger_levitation = new Vector2(0,0);
			}
			Vector2 shift_from_finger_object = new Vector2(
				CGlobal.Selected_detail.transform.position.x+shift_from_finger_levitation.x,
				CGlobal.Selected_detail.transform.position.y+shift_from_finger_levitation.y
			);
			//Выбираем реальный сдвиг, учитывая смещение захвата, установленного пальцем
			float angle = CGlobal.Selected_detail_pivot_angle+Mathf.Deg2Rad*(CGlobal.Selected_detail.transform.rotation.eulerAngles.z-CGlobal.Selected_detail_start_angle);
			shift_from_finger_object -= new Vector2(
				Mathf.Cos(angle)*CGlobal.Selected_detail_pivot_radius,
				Mathf.Sin(angle)*CGlobal.Selected_detail_pivot_radius
			);
			shift_from_finger_object -= shift_from_finger_levitation;
			CGlobal.Shift_pivot.transform.position = new Vector3(shift_from_finger_object.x,shift_from_finger_object.y,0);
		}
	}

	/// <summary>
	/// Maps the pointer x onto the volume bar, clamped to 0..1; the bar is 0.285 screen heights
	/// wide. With its left edge at 400 on a 1000 px tall screen, the right edge is at 685 and x
	/// 542.5 gives 0.5.
	/// </summary>
	private static void Move_Runner(Vector2 click_position, bool tap) {
		//Если зажат ползунок громкости, то двигаем его
		float left,right;
		float relative;
		if (CGlobal.Pressed_Runner != "") {
			switch (CGlobal.Pressed_Runner) {
				case "sound":
					//Определяем длину бара
					left = Screen.width*0.5f-Screen.height*0.5f*GUI_Size.BUTTON_SETTINGS_WIDTH+Screen.height*GUI_Size.BUTTON_SETTINGS_HEIGHT+Screen.height*GUI_Size.BUTTON_SETTINGS_LINE_INTERVAL;
					right = left+Screen.height*0.2850f;
					if (click_position.x<left) {
						relative = 0f;
					} else if (click_position.x>right) {
						relative = 1f;
					} else {
						relative = (click_position.x-left)/(right-left);
					}
					Save.Sound_volume = relative;
					break;
				case "music":
					//Определяем длину бара
					left = Screen.width*0.5f-Screen.height*0.5f*GUI_Size.BUTTON_SETTINGS_WIDTH+Screen.height*GUI_Size.BUTTON_SETTINGS_HEIGHT+Screen.height*GUI_Size.BUTTON_SETTINGS_LINE_INTERVAL;
					right = left+Screen.height*0.2850f;
					if (click_position.x<left) {
						relative = 0f;
					} else if (click_position.x>right) {
						relative = 1f;
					} else {
						relative = (click_position.x-left)/(right-left);
					}
					Save.Music_volume = relative;
					break;
			}
			CGlobal.Change_GUI = CGlobal.CHANGE_GUI_MAX;
		}
	}
}
