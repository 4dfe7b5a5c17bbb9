/*
 * Turns a key string typed into a legacy GUIText or a TextMesh into text for the saved locale, and
 * scales that component's font to fit. Awake stores the component's original text as the key and
 * its font size as the base, then calls Localize_Text. Localize_Text passes the key to Localize,
 * which picks a string and a per-string font coefficient from Save.Locale, and for some keys from
 * CGlobal.Pc_Build(). Localize stores the base size times that coefficient and calls Resize_Text,
 * which also scales GUIText fonts by screen height. Update resizes whenever the screen dimensions
 * change or CGlobal.Change_GUI is positive, and the static helpers pick a locale from the system
 * language or cycle the saved one and reload the level.
 */
using UnityEngine;
using System;

/// <summary>
/// Attach to an object with either a GUIText or a TextMesh. Every method uses the GUIText when the
/// guiText property is non-null and otherwise calls GetComponent&lt;TextMesh&gt;(). On an object
/// with neither, those calls return null and the member access throws.
/// </summary>
public class Localization : MonoBehaviour
{
    // Locales:
    public const int LOCALE__ENGLISH = 0;
    public const int LOCALE__RUSSIAN = 1;  
    /// <summary>
    /// Change_Locale wraps at this count. With 2 locales, Russian (1) plus one gives 2, which
    /// resets to English (0).
    /// </summary>
    public const int MAX_LOCALES = 2;
  
    /// <summary>
    /// Get_Current_Locale returns this when the system language is neither Russian nor English. As
    /// a static int it starts at 0, the value of LOCALE__ENGLISH, until something assigns it.
    /// </summary>
    public static int LOCALE__DEFAULT;
    
    /// <summary>
    /// Resize_Text multiplies only GUIText sizes by this and by Screen.height. For example, a
    /// localized size of 100 on a 1080-pixel-high screen gives 100 * 0.000275 * 1080 = 29.7,
    /// truncated to 29. On a 720-pixel screen it gives 19.8, truncated to 19.
    /// </summary>
    public const float FONT_SIZE_KOEF = 0.000275f;

    /// <summary>
    /// Holds the untranslated key, copied from the component's text in Awake before Localize_Text
    /// overwrites that text. Localize_Text() can then translate again from the key instead of from
    /// a string that is already translated and would match no case.
    /// </summary>
    private string Key = String.Empty;
    /// <summary>
    /// Base size read from the component in Awake; 16 applies only before Awake runs. Scaling never
    /// writes back to it, so every localized size starts from the same base.
    /// </summary>
    private int Font_size = 16;
    /// <summary>
    /// Font_size times the coefficient from the last Localize call, before screen and modifier
    /// scaling. Resize_Text reads it. It is public, but the next Localize call overwrites it.
    /// </summary>
    public float Font_size_after_localization = 16;
    /// <summary>
    /// Extra multiplier that Resize_Text applies to both GUIText and TextMesh sizes. At 0.5, a
    /// TextMesh with a localized size of 12 gets size 6.
    /// </summary>
    public float Font_size_additional_modificator = 1.0f;

    private const string LANGUAGE_STRING = "Language:  ";
    /// <summary>
    /// Screen size recorded at the last GUI_Resize. Both start at 0, so the first GUI_Resize call
    /// on a nonzero screen always resizes.
    /// </summary>
    private int last_width,
                last_height;
    private bool Localized_texts_added = false;


    /// <summary>
    /// The order matters: text and font size must be read before Localize_Text replaces the text.
    /// Otherwise Key would hold the translation, and later calls would find no matching case.
    /// Localize also resizes the font, so the component is already sized when Start runs.
    /// </summary>
    private void Awake()
    {
        // The GUIText, when present, is the source; TextMesh is read only when it is missing.
        if (guiText != null)
        {
            Key = guiText.text;
            Font_size = guiText.fontSize;
        }
        else
        {
            // The TextMesh text becomes the key and its size becomes the base. GetComponent is
            // called once for each value.
            Key = transform.GetComponent<TextMesh>().text;
            Font_size = transform.GetComponent<TextMesh>().fontSize;
        }

        // Localizes right away so the key string is replaced before any frame is drawn.
        Localize_Text();
    }
    
    
    /// <summary>
    /// Awake resized the font but did not record the screen size, so last_width and last_height are
    /// still 0 here. This call resizes again and records the dimensions, so later frames skip the
    /// resize until something changes.
    /// </summary>
    private void Start()
    {
        GUI_Resize();
    }
    
    
    /// <summary>
    /// Polls every frame because nothing here listens for screen-size events.
    /// </summary>
    private void Update()
    {
        if (!Localized_texts_added && gameObject != null)
        {
            Localized_texts_added = true;
        }
        
        // The comparison inside GUI_Resize keeps this cheap: the font is set only when a dimension
        // differs or the global flag is raised.
        GUI_Resize();
    }
    
    
    /// <summary>
    /// Resizes when Screen.width or Screen.height differs from the recorded values, or while
    /// CGlobal.Change_GUI is positive. Nothing here resets that flag, so while it stays positive,
    /// every call resizes.
    /// </summary>
    public void GUI_Resize()
    {        
        // Any one of the three conditions is enough. For example, rotating a 1920x1080 screen to
        // 1080x1920 changes both dimensions and triggers one resize.
        if (last_width != Screen.width ||
            last_height != Screen.height || 
            CGlobal.Change_GUI > 0)
        {            
            Resize_Text();
            
            // The size is recorded after resizing, so the same dimensions do not trigger another
            // resize on the next frame.
            last_width = Screen.width;
            last_height = Screen.height;
        }
    }
    
    /// <summary>
    /// Translates again from the stored Key. After Save.Locale changes, a call here shows the new
    /// language and recomputes the font size. It also replaces any text set through the
    /// one-argument overload.
    /// </summary>
    public void Localize_Text()
    {
        if (guiText != null)
        {
            // Localize runs before the assignment and has already resized the font by the time the
            // text changes.
            guiText.text = Localize(Key);
        }
        else
        {
            transform.GetComponent<TextMesh>().text = Localize(Key);
        }     
    }
    
    
    /// <summary>
    /// Shows the translation of another key without storing it in Key, so a later Localize_Text()
    /// call goes back to the original key. Text that is not a key is shown unchanged, and the font
    /// falls back to Font_size times 1.0.
    /// </summary>
    public void Localize_Text(string text)
    {
        if (guiText != null)
        {
            guiText.text = Localize(text);
        }
        else
        {
            transform.GetComponent<TextMesh>().text = Localize(text);
        }
    }
    
    
    /// <summary>
    /// Returns the text for the key in Save.Locale, or the key itself when neither the key nor the
    /// locale matches a case. It also stores Font_size times the chosen coefficient and resizes
    /// this component's font, even when the caller only wants the string. For example, a TextMesh
    /// with base 16 given #hint_how_to_charge in Russian gets coefficient 0.75 and size 12.
    /// </summary>
    public string Localize(string text)
    {
        // If no case matches, the input is returned unchanged.
        string localized_text = text;
        // Coefficient for unmatched keys or locales. It is still written back below, so an unknown
        // key resets the size to Font_size.
        float localized_font_size_coef = 1.0f;
        
        // Each case sets both a string and a coefficient. Multi-line or longer strings often get a
        // smaller coefficient, and the two locales may differ. For example, #hint_build_tower uses
        // 1.0 in English and 0.75 in Russian.
        switch(text)
        {
            // Hints:            
            case "#hint_swipe_to_collect_treasures":
                // CGlobal.Pc_Build() picks the mouse wording when true and the touch wording
                // otherwise. Both locales in both branches use 0.75.
                if (CGlobal.Pc_Build())
                {
                    switch(Save.Locale)
                    {
                        case LOCALE__ENGLISH:
                        localized_text = "Press left mouse\nbutton and swipe to\ncollect treasures";
                        localized_font_size_coef = 0.75f;
                        break;
                        
                        case LOCALE__RUSSIAN:
                        localized_text = "Зажми левую кнопку\nмыши и проведи, чтобы\nсобрать сокровища";
                        localized_font_size_coef = 0.75f;
                        break;
                    }
                }
                else
                {
                    switch(Save.Locale)
                    {
                        case LOCALE__ENGLISH:
                        localized_text = "Swipe to collect treasures";
                        localized_font_size_coef = 0.75f;
                        break;
                    
                        case LOCALE__RUSSIAN:
                        localized_text = "Проведи пальцем,\nчтобы собрать сокровища";
                        localized_font_size_coef = 0.75f;
                        break;
                    }
                }
                break;
            
            
            // Like most keys, this one ignores the build type and depends only on Save.Locale.
            // Only the Russian text, three lines long, shrinks to 0.75.
            case "#hint_how_to_charge":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Use energy cubes\nto conduct energy";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Используй энергетические\nкубы, чтобы проводить\nэнергию";
                    localized_font_size_coef = 0.75f;
                    break;
                }
                break;
            
            
            // The count of 20 is a literal in both strings, so both locales must be edited
            // together if the shown count changes.
            case "#hint_collect_needed_to_open_portal":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Collect 20 treasures\nto unlock portal";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Собери 20 сокровищ,\nчтобы открыть портал";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            // Both locales use 1.0, even though the Russian text wraps onto two lines.
            case "#hint_swipe_lock":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Now sharply cut lock";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Теперь разрежь замок\nрезким движением";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            // The Russian wording is the same in both branches; only the English text switches
            // between click and tap.
            case "#hint_enter_portal":
                if (CGlobal.Pc_Build())
                {
                    switch(Save.Locale)
                    {
                        case LOCALE__ENGLISH:
                        localized_text = "Click on portal\nto complete level";
                        localized_font_size_coef = 1.0f;
                        break;
                    
                        case LOCALE__RUSSIAN:
                        localized_text = "Нажми на портал,\nчтобы завершить уровень";
                        localized_font_size_coef = 1.0f;
                        break;
                    }
                }
                else
                {
                    switch(Save.Locale)
                    {
                        case LOCALE__ENGLISH:
                        localized_text = "Tap on portal\nto complete level";
                        localized_font_size_coef = 1.0f;
                        break;
                    
                        case LOCALE__RUSSIAN:
                        localized_text = "Нажми на портал,\nчтобы завершить уровень";
                        localized_font_size_coef = 1.0f;
                        break;
                    }
                }
                break;
            
            
            // The PC text names the right or middle mouse button, and the touch text describes a
            // two-finger tap on a wall. All four strings have three lines at 0.75.
            case "#hint_move_camera":
                if (CGlobal.Pc_Build())
                {
                    switch(Save.Locale)
                    {
                        case LOCALE__ENGLISH:
                        localized_text = "Press right or middle\nmouse button to\nstart moving camera";
                        localized_font_size_coef = 0.75f;
                        break;
                    
                        case LOCALE__RUSSIAN:
                        localized_text = "Зажми правую или среднюю\nкнопку мыши, чтобы\nначать движение камеры";
                        localized_font_size_coef = 0.75f;
                        break;
                    }
                }
                else
                {
                    switch(Save.Locale)
                    {
                        case LOCALE__ENGLISH:
                        localized_text = "Tap on wall with two\nfingers to start\nmoving camera";
                        localized_font_size_coef = 0.75f;
                        break;
                    
                        case LOCALE__RUSSIAN:
                        localized_text = "Дотронься до стенки\nдвумя пальцами, чтобы\nначать движение камеры";
                        localized_font_size_coef = 0.75f;
                        break;
                    }
                }
                break;
                
                
            // In both builds, English keeps 1.0 while Russian drops to 0.75.
            case "#hint_zoom":
                if (CGlobal.Pc_Build())
                {
                    switch(Save.Locale)
                    {
                        case LOCALE__ENGLISH:
                        localized_text = "Use mouse wheel to zoom in\nand zoom out camera";
                        localized_font_size_coef = 1.0f;
                        break;
                    
                        case LOCALE__RUSSIAN:
                        localized_text = "Используй колёсико мышки для\nотдаления и приближения камеры";
                        localized_font_size_coef = 0.75f;
                        break;
                    }
                }
                else
                {
                    switch(Save.Locale)
                    {
                        case LOCALE__ENGLISH:
                        localized_text = "Use gestures to zoom in\nand zoom out camera";
                        localized_font_size_coef = 1.0f;
                        break;
                    
                        case LOCALE__RUSSIAN:
                        localized_text = "Используй жесты для отдаления\nи приближения камеры";
                        localized_font_size_coef = 0.75f;
                        break;
                    }
                }
                break;
            
            
            // Another case where only the Russian string is reduced, to 0.75.
            case "#hint_build_tower":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Build towers to conduct\nenergy upward";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Строй башни, чтобы\nпроводить энергию наверх";
                    localized_font_size_coef = 0.75f;
                    break;
                }
                break;
            
            
            // English fits at 1.0 on two lines; the three-line Russian text uses 0.75.
            case "#hint_magnetizm":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Energized objects\nattract each other";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Заряженные энергией\nобъекты притягивают\nдруг друга";
                    localized_font_size_coef = 0.75f;
                    break;
                }
                break;
            
            
            // The PC text names the A and D keys in escaped quotes. Every branch uses 0.85.
            case "#hint_rotate":
                if (CGlobal.Pc_Build())
                {
                    switch(Save.Locale)
                    {
                        case LOCALE__ENGLISH:
                        localized_text = "Rotate grabbed objects\nby holding \"A\" or \"D\" keys";
                        localized_font_size_coef = 0.85f;
                        break;
                    
                        case LOCALE__RUSSIAN:
                        localized_text = "Вращай захваченные объекты,\nзажав клавиши \"A\" или \"D\"";
                        localized_font_size_coef = 0.85f;
                        break;
                    }
                }
                else
                {
                    switch(Save.Locale)
                    {
                        case LOCALE__ENGLISH:
                        localized_text = "Rotate grabbed objects\nusing a second finger";
                        localized_font_size_coef = 0.85f;
                        break;
                    
                        case LOCALE__RUSSIAN:
                        localized_text = "Вращай захваченные объекты,\nиспользуя второй палец";
                        localized_font_size_coef = 0.85f;
                        break;
                    }
                }
                break;
                
            
            // The Russian text has three long lines and is set to 0.75; English stays at 1.0.
            case "#hint_destroy_wall":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "To smash damaged\nstone wall you will\nneed larger stone";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Для разрушения повреждённой\nкаменной стены потребуется\nкамень побольше";
                    localized_font_size_coef = 0.75f;
                    break;
                }
                break;
            
            
            case "#hint_destroy_wood":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Hit wooden wall\nwith heavy stone\nto destroy it";
                    localized_font_size_coef = 0.75f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Ударь деревянную стену\nтяжёлым камнем,\nчтобы разрушить её";
                    localized_font_size_coef = 0.75f;
                    break;
                }
                break;
            
            
            // These are the smallest coefficients in the table: 0.6 for English and 0.5 for the
            // four-line Russian text. With a TextMesh base of 16, they give 9.6, truncated to 9,
            // and 8.
            case "#hint_destroy_wood_swipe":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "You can also\ndestroy wall with a\nfew swipe attacks";
                    localized_font_size_coef = 0.6f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Также можно разрушить\nстену с помощью\nнескольких режущих\nатак";
                    localized_font_size_coef = 0.5f;
                    break;
                }
                break;
            
            
            // The Russian text runs to three lines and uses 0.75; English has two lines at 1.0.
            case "#hint_pressure_plate":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Some doors open\nwith pressure plates";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Некоторые двери\nоткрываются с помощью\nнажимных плит";
                    localized_font_size_coef = 0.75f;
                    break;
                }
                break;
            
            
            case "#hint_hidden_objects":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Sometimes plates\nare hidden";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Иногда плиты\nспрятаны";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
                
                
            case "#hint_wooden_bridge":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Use wooden blocks\nto build a bridge";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Используй деревянные блоки\nдля создания моста";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            case "#hint_rotate_door":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Rotate objects\nby grabbing one of the ends";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Вращай объекты,\nдержа их за один из концов";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            case "#hint_danger_gears":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Don't drop\ntreasures here";
                    localized_font_size_coef = 0.75f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Не роняй\nсюда сокровища";
                    localized_font_size_coef = 0.75f;
                    break;
                }
                break;
            
            
            // In both builds, English uses 0.85 and Russian 0.75. The PC text also mentions the R
            // key and Esc, which the touch text leaves out.
            case "#hint_restart_level":
                if (CGlobal.Pc_Build())
                {
                    switch(Save.Locale)
                    {
                        case LOCALE__ENGLISH:
                        localized_text = "You can restart level\nby pressing \"R\" or\nvia pause menu (Esc)";
                        localized_font_size_coef = 0.85f;
                        break;
                    
                        case LOCALE__RUSSIAN:
                        localized_text = "Ты можешь начать уровень\nзаново, нажав \"R\" или\nчерез меню паузы (Esc)";
                        localized_font_size_coef = 0.75f;
                        break;
                    }
                }
                else
                {
                    switch(Save.Locale)
                    {
                        case LOCALE__ENGLISH:
                        localized_text = "You can restart level\nvia pause menu";
                        localized_font_size_coef = 0.85f;
                        break;
                    
                        case LOCALE__RUSSIAN:
                        localized_text = "Ты можешь начать уровень\nзаново через меню паузы";
                        localized_font_size_coef = 0.75f;
                        break;
                    }
                }
                break;
            
            
            case "#hint_chain":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Try to pull the chain";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Попробуй потянуть цепь";
                    localized_font_size_coef = 0.75f;
                    break;
                }
                break;
            
            
            // The Russian first line is much longer than the English one, hence 0.75 against 1.0.
            case "#hint_socket_remove":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Remove energy gem from socket\nto turn off machine";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Вытащи энергетический камень из гнезда,\nчтобы отключить механизм";
                    localized_font_size_coef = 0.75f;
                    break;
                }
                break;
                        
            
            case "#hint_press_red_button":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Press this big red button!";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Нажми на эту большую красную кнопку!";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            // Menu labels from here on mostly keep 1.0. The exceptions are #menu_next in both
            // locales and #menu_back in Russian.
            case "#reset_progress":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Reset progress";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Сбросить прогресс";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            case "#menu_continue":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Continue";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Продолжить";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            case "#menu_quit":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Quit";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Выход";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            case "#menu_restart":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Restart";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Заново";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            case "#menu_next":
                // English shrinks to 0.9. Russian breaks onto two lines and shrinks to 0.8.
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Next level";
                    localized_font_size_coef = 0.9f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Следующий\nуровень";
                    localized_font_size_coef = 0.8f;
                    break;
                }
                break;
            
            
            case "#menu_back":
                // Only the Russian label is reduced, to 0.9.
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Back";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Назад";
                    localized_font_size_coef = 0.9f;
                    break;
                }
                break;
            
            
            case "#menu_pause":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Pause";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Пауза";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            case "#loading":
                // Both locales show the loading label at full size.
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Loading...";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Загрузка...";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            // Level names:
            case "#world_1":
                // The #world_N keys and #world_N_title keys are separate entries. The Russian
                // #world_2 and #world_2_title differ in wording, and the Russian #world_3 uses
                // 0.65 while #world_3_title uses 1.0.
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Castle";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Замок";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            case "#world_2":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Sewage";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Стоки";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            case "#world_3":
                // 0.65 is the smallest coefficient among the world labels, used for the single
                // Russian word here.
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Dungeon";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Подземелье";
                    localized_font_size_coef = 0.65f;
                    break;
                }
                break;
            
            
            case "#world_1_title":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Castle";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Замок";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            case "#world_2_title":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Sewage";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Канализация";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            case "#world_3_title":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Dungeon";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Подземелье";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            case "#world_sandbox":
                // Both locales split the label onto two lines, at 0.85 in English and 0.75 in
                // Russian.
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Bonus\nlevels";
                    localized_font_size_coef = 0.85f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Бонусные\nуровни";
                    localized_font_size_coef = 0.75f;
                    break;
                }
                break;
            
            
            case "#world_coming_soon":
                // The five leading newlines push the words down five lines inside the text block.
                // At coefficient 0.5, the empty lines are also half as tall.
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "\n\n\n\n\nComing soon...";
                    localized_font_size_coef = 0.5f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "\n\n\n\n\nВ разработке...";
                    localized_font_size_coef = 0.5f;
                    break;
                }
                break;
            
            
            case "#bonus_level_1":
                // Bonus level names end with four newlines, the opposite of the leading padding
                // used by #bonus_level_record and the #level_treasures_required keys. Both locales
                // use 0.6.
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Treasure\nNinja\n\n\n\n";
                    localized_font_size_coef = 0.6f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Сокровищный\nНиндзя\n\n\n\n";
                    localized_font_size_coef = 0.6f;
                    break;
                }
                break;
            
            
            case "#bonus_level_2":
                // Same layout as #bonus_level_1: two name lines, four trailing newlines,
                // coefficient 0.6.
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Angry\nPinball\n\n\n\n";
                    localized_font_size_coef = 0.6f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Злой\nПинбол\n\n\n\n";
                    localized_font_size_coef = 0.6f;
                    break;
                }
                break;
            
            
            case "#bonus_level_3":
                // Same layout again, with identical padding and coefficient in both locales.
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Secret\nLevel\n\n\n\n";
                    localized_font_size_coef = 0.6f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Секретный\nУровень\n\n\n\n";
                    localized_font_size_coef = 0.6f;
                    break;
                }
                break;
            
            
            case "#bonus_level_record":
                // Reads the saved record for the bonus level given by Subtype_int of the GUI_Size
                // component on this object. The object must carry that component, and the index
                // must be valid for Save.Bonus_level_record.
                int record_buffer = Save.Bonus_level_record[gameObject.GetComponent<GUI_Size>().Subtype_int];
                String alignment = String.Empty;
                // Left-pads the number so records of one to three digits line up. Values below 10
                // pass both tests and get five spaces, values from 10 to 99 get two, and values of
                // 100 and up get none. For example, 7 becomes five spaces then 7, 42 becomes two
                // spaces then 42, and 150 stays 150.
                if (record_buffer < 10)
                    alignment += "   ";
                if (record_buffer < 100)
                    alignment += "  ";
                alignment += record_buffer;
                
                // Both locales produce the same padded number, and only the coefficient is set per
                // locale, 0.6 in both. The record is read each time Localize runs, so calling
                // Localize_Text() again shows the current value.
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "\n\n\n\n\n" + alignment;
                    localized_font_size_coef = 0.6f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "\n\n\n\n\n" + alignment;
                    localized_font_size_coef = 0.6f;
                    break;
                }
                break;
            
            
            case "#level_treasures_required_1":
                // Each of the three keys reads one entry of
                // CGlobal.BONUS_LEVEL_TREASURES_REQUIRED, index 0 to 2 for keys 1 to 3. The
                // English label has more spaces after the colon than the Russian one. Both end
                // with the same trailing spaces and a carriage return.
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "\n\n\n\n\nRequired:    " + CGlobal.BONUS_LEVEL_TREASURES_REQUIRED[0] + "       \r";
                    localized_font_size_coef = 0.5f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "\n\n\n\n\nТребуется: " + CGlobal.BONUS_LEVEL_TREASURES_REQUIRED[0] + "       \r";
                    localized_font_size_coef = 0.5f;
                    break;
                }
                break;
            
            
            case "#level_treasures_required_2":
                // Same layout as the first required-count key, reading index 1.
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "\n\n\n\n\nRequired:    " + CGlobal.BONUS_LEVEL_TREASURES_REQUIRED[1] + "       \r";
                    localized_font_size_coef = 0.5f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "\n\n\n\n\nТребуется: " + CGlobal.BONUS_LEVEL_TREASURES_REQUIRED[1] + "       \r";
                    localized_font_size_coef = 0.5f;
                    break;
                }
                break;
            
            
            case "#level_treasures_required_3":
                // Same layout, reading index 2. The array must have at least three entries.
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "\n\n\n\n\nRequired:    " + CGlobal.BONUS_LEVEL_TREASURES_REQUIRED[2] + "       \r";
                    localized_font_size_coef = 0.5f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "\n\n\n\n\nТребуется: " + CGlobal.BONUS_LEVEL_TREASURES_REQUIRED[2] + "       \r";
                    localized_font_size_coef = 0.5f;
                    break;
                }
                break;
                
            
            // Win / Lose titles:
            case "#start_game":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Play";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Играть";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
                
            
            case "#win_level_complete":
                // The Russian title is longer and uses 0.85; English stays at 1.0.
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Level complete!";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Уровень пройден!";
                    localized_font_size_coef = 0.85f;
                    break;
                }
                break;
                
            
            case "#win_perfect":
                // Upper-case title; #button_perfect further down is the mixed-case label with the
                // same meaning.
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "PERFECT!";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "ИДЕАЛЬНО!";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            case "#bonus_level_complete":
                // As with the level-complete title, Russian drops to 0.85.
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Game over!";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Игра окончена!";
                    localized_font_size_coef = 0.85f;
                    break;
                }
                break;
            
            
            case "#win_collected":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Collected:";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Собрано:";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            case "#win_collected_bonus_points":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Points:";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Очков:";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            case "#win_profit":
                // The longer Russian word uses 0.9.
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Treasury:";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Сокровищница:";
                    localized_font_size_coef = 0.9f;
                    break;
                }
                break;
            
            
            case "#win_profit_bonus_points":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Improvement:";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Улучшение:";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            case "#win_record":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Best score:";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Рекорд:";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            case "#select_world":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Select world:";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Выбор мира:";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
                
            
            case "#select_bonus_level":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Select level:";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Выбор уровня:";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            case "#button_perfect":
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Perfect!";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Идеально!";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            case "#change_locale":
                // Both locales keep the English prefix "Language:  " and name the language in its
                // own script, so the label can be read whatever locale is active.
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Language:  English";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Language:  Русский";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
                
                
            case "#debug_version":
                // Multi-line test-build notice, shown at full size in both locales.
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Test version\n\nThe game is in development.\nPlease report bugs\non bugs@studio.example";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Тестовая версия\n\nИгра находится в разработке.\nО различных ошибках и багах\nпишите на bugs@studio.example";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
            
            
            case "#debug_level_not_designed":
                // Five-line notice at coefficient 1.0 in both locales, so its size equals the base
                // size.
                switch(Save.Locale)
                {
                    case LOCALE__ENGLISH:
                    localized_text = "Level is not designed yet :(\nYou can stay here and have fun,\nreturn to the rest of levels\nand complete it on \"Perfect\" or wait\nuntil this level is ready for play ;)";
                    localized_font_size_coef = 1.0f;
                    break;
                
                    case LOCALE__RUSSIAN:
                    localized_text = "Уровень ещё не сделан :(\nТы можешь покидать тут кубики,\nвернуться на предыдущие уровни\nи пройти их на \"Идеально\" или подождать,\nпока этот уровень не появится в игре ;)";
                    localized_font_size_coef = 1.0f;
                    break;
                }
                break;
        }
        
        // Runs after every lookup, matched or not. Font_size is the untouched base from Awake, so
        // repeated calls do not compound. For example, base 16 with 0.75 gives 12 whether Localize
        // runs once or ten times.
        Font_size_after_localization = Font_size * localized_font_size_coef;
        
        // Applies the new size right away, so the font matches the returned text before the caller
        // assigns it.
        Resize_Text();
        
        return localized_text;
    }
    
    
    /// <summary>
    /// GUIText sizes scale with Screen.height through FONT_SIZE_KOEF. TextMesh sizes ignore the
    /// screen and use only the localized size and the modifier. Both casts truncate toward zero.
    /// For example, a localized size of 100 with modifier 1.0 on a 1080-pixel screen gives 29 for
    /// GUIText and 100 for TextMesh.
    /// </summary>
    public void Resize_Text()
    {
        if (guiText != null)
        {            
            // The fraction is dropped, so small bases end up small. A localized size of 16 on a
            // 720-pixel screen gives 16 * 0.000275 * 720 = 3.168, which becomes 3.
            gameObject.guiText.fontSize = (int)(Font_size_after_localization * FONT_SIZE_KOEF * Screen.height * Font_size_additional_modificator);
        }
        else
        {
            // The screen size does not enter here, so a TextMesh keeps the same font size at any
            // resolution unless the modifier changes.
            transform.GetComponent<TextMesh>().fontSize = (int)(Font_size_after_localization * Font_size_additional_modificator);
        }
    }
    
    
    /// <summary>
    /// Maps the operating system language to a locale id without changing Save.Locale. Russian and
    /// English map to their ids; every other language, Unknown included, leaves LOCALE__DEFAULT.
    /// The test compares the name of the SystemLanguage enum value as a string.
    /// </summary>
    public static int Get_Current_Locale()
    {
        int locale = LOCALE__DEFAULT;
         
        // Application.systemLanguage is read again for each comparison. A system language of
        // Russian returns 1.
        if (Application.systemLanguage.ToString() == "Russian")
        {
            locale = LOCALE__RUSSIAN;
        }
        else if (Application.systemLanguage.ToString() == "English")
        {
            locale = LOCALE__ENGLISH;
        }
        else if (Application.systemLanguage.ToString() == "Unknown")
        {
        }
        
        return locale;
    }
    
    
    public static void Change_Locale()
    {
        // Steps to the next locale: 0 becomes 1, and 1 becomes 2, which the check below resets to
        // 0.
        Save.Locale = Save.Locale + 1;
        
        // Any value at or above MAX_LOCALES wraps to English, including an out-of-range saved
        // value that was incremented.
        if(Save.Locale >= MAX_LOCALES)
            Save.Locale = LOCALE__ENGLISH;
        
        // The new locale is saved before the reload request, so the choice is stored before the
        // scene changes.
        Save.Write_on_Disk();
        
        // Nothing here re-localizes existing components. The current level is requested again by
        // its index, and Localization components created by that load read the new Save.Locale in
        // their Awake.
        CGlobal.Start_Loading_Level(Application.loadedLevel, false);
    }
}
