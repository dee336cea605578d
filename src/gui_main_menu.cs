/*
 * Runs the game's main menu as a Unity MonoBehaviour drawn with immediate-mode GUI. Awake reads
 * saved progress from PlayerPrefs (unlocked and passed missions, difficulty, game mode, the
 * ten-entry score table and per-mission bests), builds the mission list and decides whether to
 * open on the score-entry page. Each OnGUI call draws the page chosen by m_menu_type, and Update
 * feeds drag input to the mission and achievement lists. A button that sets m_level_ix to a value
 * other than -1 makes the next OnGUI call stop the music and load that level. Static fields keep
 * the score table and the selection across scene loads, so they survive returning from a level.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using System.Collections.Generic;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine;

/// <summary>
/// A menu controller that must sit on the same GameObject as a gui_settings component, because
/// Awake fetches gui_settings with GetComponent and uses it at once. Awake also adds a GUIMy
/// component there to handle keyboard navigation of the buttons.
/// </summary>
[System.Serializable]
public class gui_main_menu : MonoBehaviour
{
    /// <summary>
    /// Skin assigned to GUI.skin at the start of every OnGUI call. gui_settings.SetGuiFonts also
    /// receives it in Awake.
    /// </summary>
    public UnityEngine.GUISkin mySkin;
    /// <summary>
    /// Small decal drawn at fixed offsets on top of buttons and difficulty selectors.
    /// </summary>
    public UnityEngine.Texture hole_texture;
    /// <summary>
    /// Only its HitTest and its texture are used: a press on it while on the main menu with
    /// globals.s_debug set opens the debug page.
    /// </summary>
    public UnityEngine.GUITexture debug_texture;
    /// <summary>
    /// The area texture and icon arrays are read by fixed index in Awake, so they must hold at
    /// least the indices used there (two entries each, with three for sea_textures when the last
    /// mission is added).
    /// </summary>
    public UnityEngine.Texture[] green_textures;
    public UnityEngine.Texture[] siberia_textures;
    public UnityEngine.Texture[] egypt_textures;
    public UnityEngine.Texture[] sea_textures;
    public UnityEngine.Texture[] green_icons;
    public UnityEngine.Texture[] siberia_icons;
    public UnityEngine.Texture[] egypt_icons;
    public UnityEngine.Texture[] sea_icons;
    /// <summary>
    /// Replaced in Awake by GUIMy.LoadGUITexture of the same name in landscape or in the translated
    /// build, if that load returns a texture.
    /// </summary>
    public UnityEngine.Texture help_screen_texture;
    public UnityEngine.AudioSource button_sound;
    public UnityEngine.Texture full_version_texture;
    public UnityEngine.Texture background_texture;
    public UnityEngine.Texture star_texture;
    public UnityEngine.Texture achievement_locked_icon;
    public UnityEngine.Texture mission_gradient_texture;
    public UnityEngine.Texture info_texture;
    /// <summary>
    /// Sibling component that draws the settings page and supplies chain_texture for the main menu
    /// buttons.
    /// </summary>
    private gui_settings m_gui_settings;
    /// <summary>
    /// Selects which page OnGUI draws and which list Update drives.
    /// </summary>
    private eMenuType m_menu_type = eMenuType.MENU_MAINMENU;
    /// <summary>
    /// -1 keeps the menu running. Any other value is a build index that OnGUI passes to
    /// globals.LoadLevelMy on its next call.
    /// </summary>
    private int m_level_ix = -1;
    /// <summary>
    /// Built once in Awake in display order. Index i here is the mission index used by
    /// s_mission_selected_ix, s_mission_unlocked_ix, the achievement mission_ix and the per-mission
    /// PlayerPrefs keys.
    /// </summary>
    private MissionData[] m_missions;
    private GUIMy m_gui_keys_main;
    /// <summary>
    /// Static, so it is built from PlayerPrefs only on the first Awake and then reused after each
    /// scene load. It holds PlayerScoreData entries and keeps s_max_score_cnt of them after each
    /// insert in GUIEnterScore.
    /// </summary>
    private static global::UnityScript.Lang.Array s_score_data;
    /// <summary>
    /// Read and cleared in Awake. When set, Awake compares player_controller.s_player_score with
    /// the table to decide whether to open the score-entry page.
    /// </summary>
    public static bool s_game_over;
    /// <summary>
    /// Index into m_missions of the mission shown in the middle of the list. It stays within
    /// 0..s_mission_unlocked_ix when changed through SetNextMission.
    /// </summary>
    public static int s_mission_selected_ix;
    /// <summary>
    /// Highest mission index the list shows. Awake loads it from PlayerPrefs and may raise it by
    /// one.
    /// </summary>
    public static int s_mission_unlocked_ix;
    public static bool s_continue_enabled;
    public static bool s_initialized;
    /// <summary>
    /// Used instead of s_game_over in the translated build to open the score-entry page once.
    /// </summary>
    public static bool s_show_high_score_msg;
    /// <summary>
    /// The English strings are the keys passed to TextsLibrary.LocalizeText. The _translated arrays
    /// are what the selection grids show, and they keep the English text unless Awake localizes
    /// them.
    /// </summary>
    public static string[] s_difficulty_texts = new string[] {
            "Easy",
            "Medium",
            "Hard"};
    public static string[] s_difficulty_texts_translated = new string[] {
            "Easy",
            "Medium",
            "Hard"};
    public static string[] s_game_mode_texts = new string[] {
            "Arcade",
            "Survival"};
    public static string[] s_game_mode_texts_translated = new string[] {
            "Arcade",
            "Survival"};
    /// <summary>
    /// Kept across scenes and saved under "PlayerName" when a score is entered. Awake reloads it
    /// only when the score table is first built.
    /// </summary>
    public static string s_player_name = "Player";
    /// <summary>
    /// Only cleared when the High Scores page opens.
    /// </summary>
    private string online_score = "";
    /// <summary>
    /// Scroll offset of the achievements list, in the same units as the scroll view content.
    /// UpdateAchievementSelect moves it and GUIAchievements passes it to BeginScrollView.
    /// </summary>
    private UnityEngine.Vector2 m_list_scroll_pos = UnityEngine.Vector2.zero;
    /// <summary>
    /// Mouse y from the previous frame, measured from the top of the screen, used to compute the
    /// per-frame drag of the achievements list.
    /// </summary>
    private int m_list_prev_mouse_pos_y;
    /// <summary>
    /// Where the current press began. The list only starts scrolling once the pointer has moved
    /// more than 5 pixels from here.
    /// </summary>
    private int m_list_start_mouse_pos_y;
    private bool m_list_mouse_down;
    private bool m_list_scrolling;
    /// <summary>
    /// Set when a press stops a list that was still gliding, and cleared on release.
    /// </summary>
    private bool m_list_wait_button_up;
    /// <summary>
    /// Glide speed of the achievements list in pixels per second. It is smoothed while dragging and
    /// decays after release.
    /// </summary>
    private float m_list_scroll_speed;
    private float m_prev_time;
    private float m_prev_shift_delta;
    /// <summary>
    /// Number of entries kept in the score table and the number of ScoreName/ScoreValue key pairs
    /// read and written.
    /// </summary>
    private static int s_max_score_cnt = 10;
    /// <summary>
    /// Vertical space per mission row in unscaled GUI units. Mission i's picture starts at i * 175
    /// + 40, and the list offset for mission i is i * 175.
    /// </summary>
    private int s_mission_select_height = 175;
    /// <summary>
    /// Mouse y (bottom-origin screen pixels) where the current mission drag began. Values at or
    /// below -660 mean no drag is active, and -666 is the value written to mark that.
    /// </summary>
    private float m_start_mouse_pos_y = -666F;
    /// <summary>
    /// Highest mission passed in Arcade mode. In Survival mode, missions above it are shown as
    /// locked and cannot be started.
    /// </summary>
    public static int s_mission_passed_ix = -1;
    /// <summary>
    /// True while AlignSelectedMission is animating. Drag and arrow input is ignored during that
    /// time, so at most one move runs at once.
    /// </summary>
    private bool m_moving;
    /// <summary>
    /// Current scroll offset of the mission list in unscaled units. It is eased toward
    /// s_mission_selected_ix * 175 by AlignSelectedMission.
    /// </summary>
    private float m_mission_list_pos_y;
    /// <summary>
    /// Rebuilds all menu state each time the menu scene loads, in a fixed order. It settles
    /// graphics quality, loads saved settings and progress, bumps unlocking when the last unlocked
    /// mission has been passed, builds the score table once per process, builds the mission list
    /// with level indices, loads per-mission bests, picks the opening page and starts ads.
    /// </summary>
    public virtual void  Awake()
    {
        s_initialized = true;
        // OnGUI positions every control with explicit rects, so turning off layout skips Unity's
        // layout pass.
        useGUILayout = false;
        // The GUIMy added here is the object whose Button, ButtonAccept, ButtonCancel and
        // GetKeyDown calls all the pages use.
        this.m_gui_keys_main = ((GUIMy)(gameObject.AddComponent(typeof(GUIMy))));
        m_menu_type = eMenuType.MENU_MAINMENU;
        m_level_ix = -1;
        this.m_gui_settings = ((gui_settings)(GetComponent(typeof(global::gui_settings))));
        this.m_gui_settings.SetGuiFonts(mySkin);
        // Small portrait screens under 500 pixels high drop to the Fast quality level.
        if (!(PlatformUtils.IsLandscape()) && PlatformUtils.GetScreenHeight() < 500)
        {
            UnityEngine.QualitySettings.currentLevel = UnityEngine.QualityLevel.Fast;
        }
        // Continue is offered only when a checkpoint key exists. Starting a mission deletes this
        // key through ClearCheckpoint.
        s_continue_enabled = UnityEngine.PlayerPrefs.HasKey("level_ix");
        globals.s_difficulty = (!(UnityEngine.PlayerPrefs.HasKey("MissionSelectDifficulty")) ? 0 : UnityEngine.PlayerPrefs.GetInt("MissionSelectDifficulty", 0));
        // Both branches are boxed so the conditional has one type, then unboxed to int. A missing
        // key gives the int value of GM_ARCADE.
        globals.s_game_mode = RuntimeServices.UnboxInt32((!(UnityEngine.PlayerPrefs.HasKey("MissionSelectGameMode")) ? (object)eGameMode.GM_ARCADE : (object)UnityEngine.PlayerPrefs.GetInt("MissionSelectGameMode", 0)));
        // A fresh install starts with mission 0 unlocked. The global unlock flag below overrides
        // the saved value with globals.s_last_missions_ix.
        s_mission_unlocked_ix = (!(UnityEngine.PlayerPrefs.HasKey("MissionUnlockedIx")) ? 0 : UnityEngine.PlayerPrefs.GetInt("MissionUnlockedIx", 0));
        if (globals.s_all_missions_unlocked)
        {
            s_mission_unlocked_ix = globals.s_last_missions_ix;
        }
        // When no passed index is saved, one is derived from the unlocked index. For example,
        // unlocked 3 with no key gives passed 2, unless 3 equals
        // globals.s_last_mission_ix_ver_1_0, in which case passed becomes that same value.
        s_mission_passed_ix = (!(UnityEngine.PlayerPrefs.HasKey("MissionPassedIx")) ? (s_mission_unlocked_ix != globals.s_last_mission_ix_ver_1_0 ? checked(s_mission_unlocked_ix - 1) : globals.s_last_mission_ix_ver_1_0) : UnityEngine.PlayerPrefs.GetInt("MissionPassedIx", -1));
        // Passing the highest unlocked mission unlocks the next one, up to the last index. For
        // example, passed 4 and unlocked 4 with a last index of 8 gives unlocked 5, which is
        // saved. Passed 3 and unlocked 4 leaves it unchanged.
        if (s_mission_passed_ix == s_mission_unlocked_ix && s_mission_unlocked_ix < globals.s_last_missions_ix)
        {
            s_mission_unlocked_ix = checked(s_mission_unlocked_ix + 1);
            UnityEngine.PlayerPrefs.SetInt("MissionUnlockedIx", s_mission_unlocked_ix);
        }
        PlayerScoreData score_data;
        // Only the translated build replaces the grid labels. Otherwise the _translated arrays
        // keep their English text.
        if (globals.s_chinese_version)
        {
            for (int i = 0; i < Extensions.get_length(s_difficulty_texts); i++)
            {
                s_difficulty_texts_translated[i] = TextsLibrary.LocalizeText(s_difficulty_texts[i]);
            }
            for (int i = 0; i < Extensions.get_length(s_game_mode_texts); i++)
            {
                s_game_mode_texts_translated[i] = TextsLibrary.LocalizeText(s_game_mode_texts[i]);
            }
        }
        // The table is static, so it is read from PlayerPrefs only while still null. Later scene
        // loads reuse the in-memory copy, including entries added by GUIEnterScore.
        if (RuntimeServices.EqualityOperator(s_score_data, null))
        {
            s_score_data = new global::UnityScript.Lang.Array();
            // Slot j is read only when both its name key and value key exist. Otherwise it gets a
            // built-in default entry.
            for (int j = 0; j < s_max_score_cnt; j++)
            {
                score_data = new PlayerScoreData();
                if (UnityEngine.PlayerPrefs.HasKey(RuntimeServices.op_Addition("ScoreName", j.ToString())) && UnityEngine.PlayerPrefs.HasKey(RuntimeServices.op_Addition("ScoreValue", j.ToString())))
                {
                    score_data.player_name = UnityEngine.PlayerPrefs.GetString(RuntimeServices.op_Addition("ScoreName", j.ToString()));
                    score_data.score = UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition("ScoreValue", j.ToString()));
                }
                else
                {
                    score_data.player_name = "AirAttack";
                    // Default scores fall by 1000 per slot: slot 0 gets 10000, slot 1 gets 9000,
                    // down to slot 9 with 1000.
                    score_data.score = checked((s_max_score_cnt - j) * 1000);
                }
                s_score_data.Add(score_data);
            }
            if (UnityEngine.PlayerPrefs.HasKey("PlayerName"))
            {
                s_player_name = UnityEngine.PlayerPrefs.GetString("PlayerName");
            }
        }
        // Level build indices start at 5 and step by 2 per mission. The full list gives 5, 7, 9,
        // 11, 13, 15, 17, 19 and 21. When globals.s_android_part_2 is set, the first three
        // missions are skipped, so "White Storm - Dam" gets index 5.
        int current_level_ix = 5;
        global::UnityScript.Lang.Array new_missions = new global::UnityScript.Lang.Array();
        MissionData mission_data;
        if (!(globals.s_android_part_2))
        {
            mission_data = new MissionData();
            mission_data.mission_name = "Green Fox - Castle";
            mission_data.mission_texture = green_textures[0];
            mission_data.mission_icon = green_icons[0];
            mission_data.object_name = "";
            mission_data.level_ix = current_level_ix;
            new_missions.Add(mission_data);
            current_level_ix = checked(current_level_ix + 2);
            mission_data = new MissionData();
            mission_data.mission_name = "Green Fox - Power Plant";
            mission_data.mission_texture = green_textures[1];
            mission_data.mission_icon = green_icons[1];
            mission_data.object_name = "";
            mission_data.level_ix = current_level_ix;
            new_missions.Add(mission_data);
            current_level_ix = checked(current_level_ix + 2);
            mission_data = new MissionData();
            mission_data.mission_name = "White Storm - Oil Field";
            mission_data.mission_texture = siberia_textures[0];
            mission_data.mission_icon = siberia_icons[0];
            mission_data.object_name = "";
            mission_data.level_ix = current_level_ix;
            new_missions.Add(mission_data);
            current_level_ix = checked(current_level_ix + 2);
        }
        mission_data = new MissionData();
        mission_data.mission_name = "White Storm - Dam";
        mission_data.mission_texture = siberia_textures[1];
        mission_data.mission_icon = siberia_icons[1];
        mission_data.object_name = "";
        mission_data.level_ix = current_level_ix;
        new_missions.Add(mission_data);
        current_level_ix = checked(current_level_ix + 2);
        mission_data = new MissionData();
        mission_data.mission_name = "Dark Sand - UberSoldier";
        mission_data.mission_texture = egypt_textures[0];
        mission_data.mission_icon = egypt_icons[0];
        mission_data.object_name = "";
        mission_data.level_ix = current_level_ix;
        new_missions.Add(mission_data);
        current_level_ix = checked(current_level_ix + 2);
        mission_data = new MissionData();
        mission_data.mission_name = "Dark Sand - Pyramid";
        mission_data.mission_texture = egypt_textures[1];
        mission_data.mission_icon = egypt_icons[1];
        mission_data.object_name = "";
        mission_data.level_ix = current_level_ix;
        new_missions.Add(mission_data);
        current_level_ix = checked(current_level_ix + 2);
        mission_data = new MissionData();
        mission_data.mission_name = "Red Sea - Harbour";
        mission_data.mission_texture = sea_textures[0];
        mission_data.mission_icon = sea_icons[0];
        mission_data.object_name = "";
        mission_data.level_ix = current_level_ix;
        new_missions.Add(mission_data);
        current_level_ix = checked(current_level_ix + 2);
        mission_data = new MissionData();
        mission_data.mission_name = "Red Sea - Volcano";
        mission_data.mission_texture = sea_textures[1];
        mission_data.mission_icon = sea_icons[1];
        mission_data.object_name = "";
        mission_data.level_ix = current_level_ix;
        new_missions.Add(mission_data);
        current_level_ix = checked(current_level_ix + 2);
        // The last mission is added only on non-Android platforms, which changes the m_missions
        // length and so the highest index that can be unlocked.
        if (!(PlatformUtils.IsAndroid()))
        {
            mission_data = new MissionData();
            mission_data.mission_name = "Red Sea - Island";
            mission_data.mission_texture = sea_textures[2];
            mission_data.mission_icon = sea_icons[1];
            mission_data.object_name = "";
            mission_data.level_ix = current_level_ix;
            new_missions.Add(mission_data);
            current_level_ix = checked(current_level_ix + 2);
        }
        // Converts to a typed array. m_missions[i] lines up with mission index i everywhere else
        // in the class.
        m_missions = ((MissionData[])(new_missions.ToBuiltin(typeof(MissionData))));
        new_missions = null;
        // Loads the saved best score and kill percentage for each mission in both game modes. The
        // key is the prefix plus globals.s_game_mode_sufix[mode] plus the mission index, and it
        // defaults to 0.
        for (int i = 0; i < Extensions.get_length(m_missions); i++)
        {
            for (int mode = 0; mode < 2; mode++)
            {
                m_missions[i].score[mode] = UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("mission_score_high", globals.s_game_mode_sufix[mode]), i.ToString()), 0);
                m_missions[i].kill_percentage[mode] = UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("mission_kill_percentage_high", globals.s_game_mode_sufix[mode]), i.ToString()), 0);
            }
        }
        // On first run the total best is taken from the first table entry, in stored order, whose
        // name differs from the built-in default name, and then saved. If every entry has the
        // default name, no value is set here.
        if (!(UnityEngine.PlayerPrefs.HasKey("total_highest_score")))
        {
            for (int j = 0; j < s_score_data.length; j++)
            {
                if ((((PlayerScoreData)(s_score_data[j]))).player_name != "AirAttack")
                {
                    globals.s_total_highest_score = (((PlayerScoreData)(s_score_data[j]))).score;
                    UnityEngine.PlayerPrefs.SetInt("total_highest_score", globals.s_total_highest_score);
                    break;
                }
            }
        }
        else
        {
            globals.s_total_highest_score = UnityEngine.PlayerPrefs.GetInt("total_highest_score", 0);
        }
        // The translated build opens the score-entry page on its own one-shot flag. Other builds
        // open it when the last game's score beats any entry in the table.
        if (globals.s_chinese_version)
        {
            if (s_show_high_score_msg)
            {
                s_show_high_score_msg = false;
                m_menu_type = eMenuType.MENU_ENTER_SCORE;
            }
        }
        else if (s_game_over)
        {
            // Cleared before the check, so the comparison runs once per finished game.
            s_game_over = false;
            for (int j = 0; j < s_score_data.length; j++)
            {
                // A score higher than any single entry is enough, so beating only the lowest entry
                // qualifies. For example, 1500 beats the default 1000 in slot 9.
                if (player_controller.s_player_score > (((PlayerScoreData)(s_score_data[j]))).score)
                {
                    m_menu_type = eMenuType.MENU_ENTER_SCORE;
                    break;
                }
            }
        }
        // Swaps in the textures returned by GUIMy.LoadGUITexture under the same names, then frees
        // the assets that are no longer referenced.
        if (globals.s_chinese_version || PlatformUtils.IsLandscape())
        {
            UnityEngine.Texture loaded_texture;
            loaded_texture = GUIMy.LoadGUITexture(help_screen_texture.name);
            if (loaded_texture)
            {
                this.help_screen_texture = loaded_texture;
            }
            loaded_texture = GUIMy.LoadGUITexture(background_texture.name);
            if (loaded_texture)
            {
                this.background_texture = loaded_texture;
            }
            UnityEngine.Resources.UnloadUnusedAssets();
        }
        // Ads are initialised on every menu load.
        AdsUtils.InitAds();
        return;
    }
    /// <summary>
    /// Entry point for all menu drawing. Once m_level_ix is set, this stops the "Music" object's
    /// audio and asks globals.LoadLevelMy for that level instead of drawing a page. Otherwise it
    /// draws the background and dispatches on m_menu_type.
    /// </summary>
    public virtual void  OnGUI()
    {
        useGUILayout = false;
        UnityEngine.GUI.skin = mySkin;
        if (m_level_ix != -1)
        {
            // Finds the object named "Music" by name. It is stopped only if it exists and has an
            // audio component.
            UnityEngine.GameObject music = global::UnityEngine.GameObject.Find("Music");
            if (music && music.audio)
            {
                music.audio.Stop();
            }
            // This runs on every OnGUI call while m_level_ix stays set, until the scene change
            // takes effect.
            globals.LoadLevelMy(m_level_ix, true);
        }
        else
        {
            UnityEngine.GUI.Label(PlatformUtils.GuiRect(160F, 240F, 20F, 20F), ".");
            if (background_texture)
            {
                UnityEngine.GUI.DrawTexture(PlatformUtils.GuiRectFull(), background_texture, UnityEngine.ScaleMode.StretchToFill, false);
            }
            switch (m_menu_type)
            {
                case eMenuType.MENU_MAINMENU:
                {
                    GUIMainMenu();
                    break;
                }
                case eMenuType.MENU_MISSION_SELECT:
                {
                    GUIMissionSelect2();
                    break;
                }
                case eMenuType.MENU_SCORE:
                {
                    GUIScore();
                    break;
                }
                case eMenuType.MENU_ACHIEVEMENTS:
                {
                    GUIAchievements();
                    break;
                }
                case eMenuType.MENU_SETTINGS:
                {
                    m_gui_settings.GUIPlayerSettings();
                    break;
                }
                case eMenuType.MENU_ENTER_SCORE:
                {
                    GUIEnterScore();
                    break;
                }
                case eMenuType.MENU_HELP:
                {
                    // GUIHelp is a coroutine. StartCoroutine runs it at once up to its first
                    // yield, so its drawing happens inside this OnGUI call. A new instance is
                    // started on every call while the help page is shown.
                    StartCoroutine_Auto(GUIHelp());
                    break;
                }
                case eMenuType.MENU_FULL_VERSION_INFO:
                {
                    GUIFullVersionInfo();
                    break;
                }
                case eMenuType.MENU_DEBUG:
                {
                    GUIDebug();
                    break;
                }
                case eMenuType.MENU_INFO:
                {
                    GUIInfo();
                    break;
                }
            }
        }
        return;
    }
    /// <summary>
    /// Draws a vertical stack of 280-wide buttons starting at the y given by
    /// PlatformUtils.GetGuiInvYPos(78). Each button moves yp down by button_height plus the gap.
    /// For example, 62 + 8 = 70 per row on a scaled portrait screen. Chain and hole decals are
    /// drawn around each button, and a button that sets m_menu_type or m_level_ix changes what the
    /// next OnGUI draws.
    /// </summary>
    public virtual void  GUIMainMenu()
    {
        int yp = checked((int)(PlatformUtils.GetGuiInvYPos(78F)));
        // Buttons are 52 high in the Android demo or when the device-specific flag is set, and 62
        // high otherwise.
        int button_height = (((PlatformUtils.IsAndroid() && globals.s_demo) || globals.s_motorola) ? 52 : 62);
        // The gap is 8 on a scaled portrait screen, otherwise 4 in the demo and 3 in the full
        // game.
        int free_space_between_button = checked((int)(((PlatformUtils.IsGuiScaled() && !(PlatformUtils.IsLandscape())) ? 8F : (globals.s_demo ? 4F : 3F))));
        int button_width = 280;
        int x_offset = 20;
        if (!(globals.s_sony_xperia))
        {
            UnityEngine.GUI.DrawTexture(PlatformUtils.GuiRect(checked(x_offset + 50), yp, 15F, 64F), m_gui_settings.chain_texture);
            UnityEngine.GUI.DrawTexture(PlatformUtils.GuiRect(checked(x_offset + button_width - 50), yp, 15F, 64F), m_gui_settings.chain_texture);
        }
        // Moves down past the top chain pieces before the first button.
        yp = checked(yp + (globals.s_demo ? 5 : 10));
        if (!(s_continue_enabled))
        {
            UnityEngine.GUI.enabled = false;
        }
        // All menu buttons are drawn through m_gui_keys_main between BeginKeys and EndKeys.
        this.m_gui_keys_main.BeginKeys();
        UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + 50, yp + 32, 15F, 64F)), m_gui_settings.chain_texture);
        UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + button_width - 50, yp + 32, 15F, 64F)), m_gui_settings.chain_texture);
        if (m_gui_keys_main.Button(PlatformUtils.GuiRect(x_offset, yp, button_width, button_height), "Continue"))
        {
            // A return value of -1 leaves the menu in place. Any other value is stored in
            // m_level_ix, and the next OnGUI loads it.
            int level_ix_checkpoint = player_controller.LoadCheckpointStatic();
            if (level_ix_checkpoint != -1)
            {
                m_level_ix = level_ix_checkpoint;
            }
        }
        if (!(s_continue_enabled))
        {
            UnityEngine.GUI.enabled = true;
        }
        UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + 20, yp + 20, 16F, 16F)), hole_texture);
        yp = checked(yp + (button_height + free_space_between_button));
        UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + 50, yp + 32, 15F, 64F)), m_gui_settings.chain_texture);
        UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + button_width - 50, yp + 32, 15F, 64F)), m_gui_settings.chain_texture);
        if (m_gui_keys_main.Button(PlatformUtils.GuiRect(x_offset, yp, button_width, button_height), "New Game"))
        {
            // Resets the list state and scroll offset before switching pages, so the list opens
            // centred on s_mission_selected_ix with no drag in progress.
            InitMissionSelect();
            m_menu_type = eMenuType.MENU_MISSION_SELECT;
            // Ads are shown on the mission page only when Survival mode is not offered.
            // GUIMissionSelect2 hides them again when leaving.
            if (!(globals.s_use_survival))
            {
                AdsUtils.ShowAds();
                AdsUtils.RequestFreshAd();
            }
        }
        UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + button_width - 60, yp + 30, 16F, 16F)), hole_texture);
        yp = checked(yp + (button_height + free_space_between_button));
        UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + 50, yp + 32, 15F, 64F)), m_gui_settings.chain_texture);
        UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + button_width - 50, yp + 32, 15F, 64F)), m_gui_settings.chain_texture);
        if (m_gui_keys_main.Button(PlatformUtils.GuiRect(x_offset, yp, button_width, button_height), (PlatformUtils.IsAndroid() ? "High Scores" : "Leaderboards")))
        {
            online_score = "";
            m_menu_type = eMenuType.MENU_SCORE;
        }
        UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + button_width - 30, yp + 35, 16F, 16F)), hole_texture);
        yp = checked(yp + (button_height + free_space_between_button));
        // The Achievements button and its row exist only when globals.s_use_achievements is set,
        // and yp advances only then, so later buttons move up when it is off.
        if (globals.s_use_achievements)
        {
            UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + 50, yp + 32, 15F, 64F)), m_gui_settings.chain_texture);
            UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + button_width - 50, yp + 32, 15F, 64F)), m_gui_settings.chain_texture);
            if (m_gui_keys_main.Button(PlatformUtils.GuiRect(x_offset, yp, button_width, button_height), "Achievements"))
            {
                InitMissionSelect();
                m_menu_type = eMenuType.MENU_ACHIEVEMENTS;
            }
            UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + 30, yp + 30, 16F, 16F)), hole_texture);
            yp = checked(yp + (button_height + free_space_between_button));
        }
        UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + 50, yp + 32, 15F, 64F)), m_gui_settings.chain_texture);
        UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + button_width - 50, yp + 32, 15F, 64F)), m_gui_settings.chain_texture);
        if (m_gui_keys_main.Button(PlatformUtils.GuiRect(x_offset, yp, button_width, button_height), "Settings"))
        {
            m_menu_type = eMenuType.MENU_SETTINGS;
        }
        UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + button_width - 40, yp + 35, 16F, 16F)), hole_texture);
        yp = checked(yp + (button_height + free_space_between_button));
        UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + 50, yp + 32, 15F, 64F)), m_gui_settings.chain_texture);
        UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + button_width - 50, yp + 32, 15F, 64F)), m_gui_settings.chain_texture);
        if (m_gui_keys_main.Button(PlatformUtils.GuiRect(x_offset, yp, button_width, button_height), "Help"))
        {
            m_menu_type = eMenuType.MENU_HELP;
        }
        UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + button_width - 70, yp + 20, 16F, 16F)), hole_texture);
        UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + 40, yp + 35, 16F, 16F)), hole_texture);
        yp = checked(yp + (button_height + free_space_between_button));
        // The demo's extra button loads the last scene in the build (levelCount - 1) and sets
        // gui_victory_finished_game_level.s_from_main_menu before doing so.
        if (globals.s_demo)
        {
            if (PlatformUtils.IsAndroid())
            {
                UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + 50, yp + 32, 15F, 64F)), m_gui_settings.chain_texture);
                UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + button_width - 50, yp + 32, 15F, 64F)), m_gui_settings.chain_texture);
            }
            if (m_gui_keys_main.Button(PlatformUtils.GuiRect(x_offset, yp, button_width, button_height), "Full Version Info"))
            {
                m_level_ix = checked(global::UnityEngine.Application.levelCount - 1);
                gui_victory_finished_game_level.s_from_main_menu = true;
            }
            UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + button_width - 70, yp + 36, 16F, 16F)), hole_texture);
            yp = checked(yp + (button_height + free_space_between_button));
        }
        if (globals.s_motorola)
        {
            if (PlatformUtils.IsAndroid())
            {
                UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + 50, yp + 32, 15F, 64F)), m_gui_settings.chain_texture);
                UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + button_width - 50, yp + 32, 15F, 64F)), m_gui_settings.chain_texture);
            }
            if (m_gui_keys_main.Button(PlatformUtils.GuiRect(x_offset, yp, button_width, button_height), "About"))
            {
                m_menu_type = eMenuType.MENU_INFO;
            }
            UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + button_width - 70, yp + 36, 16F, 16F)), hole_texture);
            yp = checked(yp + (button_height + free_space_between_button));
        }
        // On Android, the Exit button or the Escape key ends the process at once, but Escape
        // counts only while GUIMy.GetKeysLocked() is false.
        if (PlatformUtils.IsAndroid())
        {
            if (m_gui_keys_main.Button(PlatformUtils.GuiRect(x_offset, yp, button_width, button_height), "Exit game") || (!(GUIMy.GetKeysLocked()) && global::UnityEngine.Input.GetKeyDown(KeyCode.Escape)))
            {
                global::System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(x_offset + 60, yp + 20, 16F, 16F)), hole_texture);
            yp = checked(yp + (button_height + free_space_between_button));
        }
        yp = checked(yp + (button_height + free_space_between_button));
        this.m_gui_keys_main.EndKeys();
        return;
    }
    /// <summary>
    /// Prepares the mission page. It clears the drag and glide state shared with the achievement
    /// list, then places the list so the selected mission is in view. It is called from the New
    /// Game, Achievements and debug buttons before they switch pages.
    /// </summary>
    public virtual void  InitMissionSelect()
    {
        m_list_mouse_down = false;
        m_list_scrolling = false;
        m_list_wait_button_up = false;
        m_list_scroll_speed = 0;
        m_prev_shift_delta = 0;
        m_prev_time = UnityEngine.Time.realtimeSinceStartup;
        // m_mission_list_pos_y is the vertical scroll offset of the mission list, in unscaled GUI
        // units. Each mission takes s_mission_select_height, so mission 2 gives 350.
        m_mission_list_pos_y = checked(s_mission_selected_ix * s_mission_select_height);
        return;
    }
    /// <summary>
    /// Turns a vertical drag over the mission list into single steps. A press inside the list area
    /// records its screen y. While the button stays down, each movement of more than 10 pixels from
    /// that point steps one mission and resets the origin, so a long drag can step several
    /// missions. Nothing is done while an alignment animation runs.
    /// </summary>
    public virtual void  UpdateMissionSelect2()
    {
        if (m_moving)
        {
            return;
        }
        if (global::UnityEngine.Input.GetMouseButtonDown(0))
        {
            // Converts Unity's bottom-origin mouse y to top-origin, so it can be compared with the
            // y of the rect from PlatformUtils.GuiRect.
            int mouse_pos_y = checked((int)(PlatformUtils.GetScreenHeight() - global::UnityEngine.Input.mousePosition.y));
            UnityEngine.Rect list_rect = PlatformUtils.GuiRect(0, 165, 325, 260);
            // Only a press strictly between the top and bottom edges of the list starts a drag. A
            // press elsewhere stores the sentinel, and the held-button check below ignores it.
            if (!(mouse_pos_y <= list_rect.y) && !(mouse_pos_y >= list_rect.y + list_rect.height))
            {
                m_start_mouse_pos_y = UnityEngine.Input.mousePosition.y;
            }
            else
            {
                m_start_mouse_pos_y = -666F;
            }
        }
        if (UnityEngine.Input.GetMouseButton(0) && !(m_start_mouse_pos_y <= -660F))
        {
            float shift_delta = UnityEngine.Input.mousePosition.y - m_start_mouse_pos_y;
            if (!(global::UnityEngine.Mathf.Abs(shift_delta) <= 10F))
            {
                m_start_mouse_pos_y = UnityEngine.Input.mousePosition.y;
                // Mouse y grows upward, so dragging up (positive delta) selects the next mission,
                // and dragging down selects the previous one.
                SetNextMission(shift_delta > 0);
            }
        }
        return;
    }
    /// <summary>
    /// Moves the selection one step, kept within 0..s_mission_unlocked_ix. The alignment animation
    /// starts only if the index actually changed. For example, with 3 selected and 3 unlocked,
    /// asking for the next mission leaves 3 selected and starts nothing.
    /// </summary>
    public virtual void  SetNextMission(bool _next)
    {
        int new_mission_ix = s_mission_selected_ix;
        if (_next)
        {
            new_mission_ix = checked(new_mission_ix + 1);
            if (new_mission_ix > s_mission_unlocked_ix)
            {
                new_mission_ix = s_mission_unlocked_ix;
            }
        }
        else
        {
            new_mission_ix = checked(new_mission_ix - 1);
            if (new_mission_ix < 0)
            {
                new_mission_ix = 0;
            }
        }
        if (new_mission_ix != s_mission_selected_ix)
        {
            s_mission_selected_ix = new_mission_ix;
            StartCoroutine_Auto(AlignSelectedMission(new_mission_ix));
        }
        return;
    }
    /// <summary>
    /// This eases m_mission_list_pos_y toward the target row over 0.5 s. The SmoothStep parameter
    /// goes from 1 down to 0, so it begins at the start position and ends at the target. At the
    /// end the exact value is set and the drag origin is reset, so the drag that triggered the
    /// move does not fire again at once.
    /// </summary>
    public virtual IEnumerator  AlignSelectedMission(int _new_mission_ix)
    {
        m_moving = true;
        float start_list_pos_y = m_mission_list_pos_y;
        float move_timer = 0.5F;
        float inv_timer = 1F / move_timer;
        while (move_timer > 0)
        {
            // Example: moving from row 1 to row 2 starts at 175 with a target of 350. With 0.25 s
            // left the parameter is 0.5, and SmoothStep gives 262.5.
            m_mission_list_pos_y = global::UnityEngine.Mathf.SmoothStep(checked(_new_mission_ix * s_mission_select_height), start_list_pos_y, inv_timer * move_timer);
            move_timer -= UnityEngine.Time.deltaTime;
            yield return null;
        }
        m_mission_list_pos_y = checked(_new_mission_ix * s_mission_select_height);
        m_start_mouse_pos_y = UnityEngine.Input.mousePosition.y;
        m_moving = false;
    }
    /// <summary>
    /// Drives the achievement list with drag-to-scroll and a glide after release, all in
    /// m_list_scroll_pos.y. A press inside the list area arms dragging and also stops any glide.
    /// The list starts following the pointer after 5 pixels of movement. The offset is kept between
    /// 0 and the content height minus the 400-high view.
    /// </summary>
    public virtual void  UpdateAchievementSelect()
    {
        int mouse_pos_y = checked((int)(PlatformUtils.GetScreenHeight() - global::UnityEngine.Input.mousePosition.y));
        // Scroll content height, which sets the lower limit. With 20 achievements: (20 * 50 + 50)
        // * 1.6 = 1680, so the offset can reach 1680 - 400 = 1280.
        int scroll_area_height = checked((int)(checked(Extensions.get_length(Achievements.s_achievements) * 50 + 50) * 1.6F));
        UnityEngine.Rect list_rect = PlatformUtils.GuiRect(0, 30, 320, 400);
        if (global::UnityEngine.Input.GetMouseButtonDown(0))
        {
            // A press while the list is gliding stops it and marks that the press should wait for
            // release. The mark is cleared on button-up.
            if (m_list_scroll_speed != 0)
            {
                m_list_wait_button_up = true;
            }
            m_list_scroll_speed = 0;
            m_list_scrolling = false;
            if (!(mouse_pos_y <= list_rect.y) && !(mouse_pos_y >= list_rect.y + list_rect.height))
            {
                m_list_mouse_down = true;
                m_list_prev_mouse_pos_y = mouse_pos_y;
                m_list_start_mouse_pos_y = mouse_pos_y;
            }
        }
        float delta_time = UnityEngine.Time.deltaTime;
        m_prev_time = UnityEngine.Time.realtimeSinceStartup;
        int shift_delta;
        if (m_list_mouse_down)
        {
            if (!(m_list_scrolling) && global::UnityEngine.Mathf.Abs(checked(m_list_start_mouse_pos_y - mouse_pos_y)) > 5)
            {
                m_list_scrolling = true;
            }
            if (m_list_scrolling)
            {
                shift_delta = checked(mouse_pos_y - m_list_prev_mouse_pos_y);
                // Content moves with the finger, so dragging down by 8 pixels lowers the offset by
                // 8.
                m_list_scroll_pos.y = m_list_scroll_pos.y - shift_delta;
                m_list_prev_mouse_pos_y = mouse_pos_y;
                if (delta_time != 0)
                {
                    // Low-pass filters the drag speed. Each frame moves the speed 20% toward this
                    // frame's pixels per second. With a speed of 0 and a drag of 10 pixels over
                    // 0.02 s (500 px/s), the speed becomes 100. The delta-time check avoids
                    // dividing by zero.
                    m_list_scroll_speed = global::UnityEngine.Mathf.Lerp(m_list_scroll_speed, shift_delta / delta_time, 0.2F);
                }
            }
        }
        float movement;
        if (!(m_list_mouse_down) && m_list_scroll_speed != 0)
        {
            // After release the list keeps moving by speed times frame time.
            movement = m_list_scroll_speed * delta_time;
            m_list_scroll_pos.y = m_list_scroll_pos.y - movement;
            // Speed shrinks by the factor (1 - deltaTime) each frame and is set to zero once below
            // 10 px/s, so the glide ends in finite time.
            m_list_scroll_speed = m_list_scroll_speed - 1F * m_list_scroll_speed * delta_time;
            if (!(global::UnityEngine.Mathf.Abs(m_list_scroll_speed) >= 10F))
            {
                m_list_scroll_speed = 0;
            }
        }
        // Hitting either end of the list clamps the offset and kills the glide, so it does not
        // push against the edge.
        if (!(m_list_scroll_pos.y >= 0))
        {
            m_list_scroll_pos.y = 0;
            m_list_scroll_speed = 0;
        }
        if (!(m_list_scroll_pos.y <= (scroll_area_height - list_rect.height)))
        {
            m_list_scroll_pos.y = scroll_area_height - list_rect.height;
            m_list_scroll_speed = 0;
        }
        if (global::UnityEngine.Input.GetMouseButtonUp(0) && m_list_mouse_down)
        {
            m_list_mouse_down = false;
            m_list_wait_button_up = false;
        }
        return;
    }
    /// <summary>
    /// Draws the mission page: a scroll view of mission rows positioned by m_mission_list_pos_y,
    /// the difficulty and mode selectors above it, and Start and Back below it. Arrow keys step the
    /// selection when no move is animating. Start stores the chosen level index in m_level_ix,
    /// saves the difficulty and mode, and deletes the checkpoint key.
    /// </summary>
    public virtual void  GUIMissionSelect2()
    {
        UnityEngine.Color prev_color = UnityEngine.GUI.color;
        if (!m_moving)
        {
            if (m_gui_keys_main.GetKeyDown(KeyCode.DownArrow))
            {
                SetNextMission(true);
            }
            else if (m_gui_keys_main.GetKeyDown(KeyCode.UpArrow))
            {
                SetNextMission(false);
            }
        }
        UnityEngine.GUI.Box(PlatformUtils.GuiRectFull(), " ");
        UnityEngine.GUI.Box(PlatformUtils.GuiRectFull(), " ");
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(0, 160, 320, 270), "", new UnityEngine.GUIStyle("box_2"));
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(3, 162, 314, 265), " ");
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(3, 162, 314, 265), " ");
        MissionData mission_data = null;
        // Passes the unscaled list offset through PlatformUtils.GuiRect's height, so the scroll
        // position gets the same vertical transform as the rects drawn in the view.
        float list_scroll_pos_y = PlatformUtils.GuiRect(0, 0, 0, m_mission_list_pos_y).height;
        // Content height covers every unlocked mission plus 80 spare units. For 3 unlocked (index
        // 2): 3 * 175 + 80 = 605.
        UnityEngine.GUI.BeginScrollView(PlatformUtils.GuiRect(0, 165, 325, 260), new UnityEngine.Vector2(0, list_scroll_pos_y), PlatformUtils.GuiRect(0, 0, 320, checked((s_mission_unlocked_ix + 1) * s_mission_select_height + 80)));
        // Only the selected row and up to two rows on each side are drawn, clamped to the unlocked
        // range. With 0 selected and 5 unlocked, rows 0 to 2 are drawn.
        int first = global::UnityEngine.Mathf.Clamp(checked(s_mission_selected_ix - 2), 0, s_mission_unlocked_ix);
        int last = global::UnityEngine.Mathf.Clamp(checked(s_mission_selected_ix + 2), 0, s_mission_unlocked_ix);
        UnityEngine.Color contentColor = UnityEngine.GUI.contentColor;
        int row_height = 12;
        // A new style is created on every call. The content offset change below applies only to
        // this call's copy.
        UnityEngine.GUIStyle name_style = new UnityEngine.GUIStyle("box_2");
        int i;
        int row_y;
        float col_k;
        UnityEngine.Vector2 offset;
        if (globals.s_chinese_version && PlatformUtils.IsLandscape())
        {
            offset = name_style.contentOffset;
            offset.y = 4F;
            name_style.contentOffset = offset;
        }
        for (i = first; i <= last; i = checked(i + 1))
        {
            mission_data = m_missions[i];
            if (mission_data.mission_texture)
            {
                col_k = 1F;
                UnityEngine.GUI.color = new Color(col_k, col_k, col_k, 1F);
                UnityEngine.GUI.contentColor = UnityEngine.GUI.color;
                // Each row has the picture at i * 175 + 40, 145 high, and the name bar below it at
                // i * 175 + 180, 30 high.
                GUIMy.Box(PlatformUtils.GuiRect(4, checked(i * s_mission_select_height + 40 + 140), 312, 30), mission_data.mission_name, name_style);
                UnityEngine.GUI.contentColor = contentColor;
                UnityEngine.GUI.DrawTexture(PlatformUtils.GuiRect(4, checked(i * s_mission_select_height + 40), 312, 145), mission_data.mission_texture, UnityEngine.ScaleMode.StretchToFill, false);
                UnityEngine.GUI.Box(PlatformUtils.GuiRect(4, checked(i * s_mission_select_height + 40), 312, 145), "", new UnityEngine.GUIStyle("box_2_empty"));
                // In Survival mode, a mission above s_mission_passed_ix hides its scores and
                // achievements and shows an unlock hint instead.
                bool mission_locked = globals.s_game_mode == (int)eGameMode.GM_SURVIVAL && i > s_mission_passed_ix;
                if (!(mission_locked) && !(globals.s_chinese_version))
                {
                    // Colour components above 1 brighten the text in Unity GUI tinting. The stats
                    // use the current game mode's entry in the mission's score arrays.
                    globals.ShadowTextSmall2(PlatformUtils.GuiRect(checked(10 + row_height + 5), checked(i * s_mission_select_height + 44), checked(320 - row_height - 5), row_height), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Score: ", mission_data.score[globals.s_game_mode].ToString()), "       Kill Percentage: "), mission_data.kill_percentage[globals.s_game_mode].ToString()), "%"), new Color(2F, 2F, 2F, 2F) * col_k);
                }
                if (globals.s_use_achievements)
                {
                    if (!(mission_locked))
                    {
                        AchievementMy ach = null;
                        int row_ix = 1;
                        for (int k = 0; k < Extensions.get_length(Achievements.s_achievements); k = checked(k + 1))
                        {
                            ach = Achievements.s_achievements[k];
                            // Achievements are listed one row each, below the stats line, for this
                            // mission and the current mode; row_ix counts the rows.
                            if (ach.mission_ix == i && ach.game_mode == ((eGameMode)(globals.s_game_mode)))
                            {
                                // Achievement row k of this mission sits row_ix rows (12 units
                                // each) below the stats line. The first goes to i * 175 + 56, the
                                // second to + 68.
                                row_y = checked(i * s_mission_select_height + 44 + row_ix * row_height);
                                if (ach.done)
                                {
                                    // A completed achievement draws a dark star 2 units larger
                                    // behind a white one, then the text in an orange tint.
                                    UnityEngine.GUI.color = new Color(0F, 0F, 0F, 1F) * col_k;
                                    UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(8, row_y - 2, row_height + 4, row_height + 4)), star_texture);
                                    UnityEngine.GUI.color = new Color(1F, 1F, 1F, 1F) * col_k;
                                    UnityEngine.GUI.DrawTexture(PlatformUtils.GuiRect(10, row_y, row_height, row_height), star_texture);
                                    globals.ShadowTextSmall2(PlatformUtils.GuiRect(checked(10 + row_height + 5), row_y, checked(320 - row_height - 5), row_height), ach.text_1, new Color(1.5F, 0.9F, 0F, 2F) * col_k);
                                }
                                else
                                {
                                    // An incomplete achievement draws only a dim star with plain
                                    // text.
                                    UnityEngine.GUI.color = new Color(0.3F, 0.3F, 0.3F, 0.75F) * col_k;
                                    UnityEngine.GUI.DrawTexture(checked(PlatformUtils.GuiRect(8, row_y - 2, row_height + 4, row_height + 4)), star_texture);
                                    UnityEngine.GUI.color = new Color(col_k, col_k, col_k, 1F);
                                    globals.ShadowTextSmall2(checked(PlatformUtils.GuiRect(10 + row_height + 5, row_y, 320 - row_height - 5, row_height)), ach.text_1, new Color(2F, 2F, 2F, 2F) * col_k);
                                }
                                row_ix = checked(row_ix + 1);
                            }
                        }
                    }
                    else
                    {
                        row_y = checked(i * s_mission_select_height + 44 + 1 * row_height);
                        globals.ShadowTextSmall2(checked(PlatformUtils.GuiRect(checked(10 + row_height + 5), row_y, checked(320 - row_height - 5), row_height)), "Complete mission in Arcade mode to unlock", new Color(2F, 2F, 2F, 2F) * col_k);
                        UnityEngine.GUI.DrawTexture(PlatformUtils.GuiRectNS(96, checked(i * s_mission_select_height + 40 + 8), 128, 128), achievement_locked_icon);
                    }
                }
                UnityEngine.GUI.color = prev_color;
            }
        }
        UnityEngine.GUI.EndScrollView();
        if (globals.s_chinese_version && PlatformUtils.IsLandscape())
        {
            offset = name_style.contentOffset;
            offset.y = 0F;
            name_style.contentOffset = offset;
        }
        // The Start button uses the selected mission, not the last row drawn in the loop.
        mission_data = m_missions[s_mission_selected_ix];
        UnityEngine.GUI.DrawTexture(PlatformUtils.GuiRect(3, 163, 314, 43), mission_gradient_texture);
        // Same gradient as the top edge, but with a negative height, so it is drawn upward from
        // the bottom edge of the list.
        UnityEngine.GUI.DrawTexture(PlatformUtils.GuiRect(3, 426, 314, -54), mission_gradient_texture);
        // With Survival mode offered, difficulty and game mode grids fill the top 160 units.
        // Otherwise only the difficulty grid is shown, in the lower half of that area, with left
        // and right arrow key support.
        if (globals.s_use_survival)
        {
            UnityEngine.GUI.Box(PlatformUtils.GuiRect(0, 0, 320, 80), "", new UnityEngine.GUIStyle("box_2"));
            globals.ShadowTextSmall(PlatformUtils.GuiRect(0, 0, 320, 40), "Difficulty", new Color(2F, 2F, 2F, 2F), eTextAlign.TA_CENTER);
            globals.s_difficulty = UnityEngine.GUI.SelectionGrid(PlatformUtils.GuiRect(0, 30, 320, 50), globals.s_difficulty, s_difficulty_texts_translated, 3, new UnityEngine.GUIStyle("button_small"));
            UnityEngine.GUI.DrawTexture(PlatformUtils.GuiRect(117, 42, 16, 16), hole_texture);
            UnityEngine.GUI.DrawTexture(PlatformUtils.GuiRect(227, 58, 16, 16), hole_texture);
            UnityEngine.GUI.DrawTexture(PlatformUtils.GuiRect(295, 45, 16, 16), hole_texture);
            UnityEngine.GUI.Box(PlatformUtils.GuiRect(0, 80, 320, 80), "", new UnityEngine.GUIStyle("box_2"));
            globals.ShadowTextSmall(PlatformUtils.GuiRect(0, 82, 320, 40), "Game Mode", new Color(2F, 2F, 2F, 2F), eTextAlign.TA_CENTER);
            globals.s_game_mode = UnityEngine.GUI.SelectionGrid(PlatformUtils.GuiRect(0, 110, 320, 50), globals.s_game_mode, s_game_mode_texts_translated, 2, new UnityEngine.GUIStyle("button_small"));
        }
        else
        {
            UnityEngine.GUI.Box(PlatformUtils.GuiRect(0, 80, 320, 80), "", new UnityEngine.GUIStyle("box_2"));
            globals.ShadowTextSmall(PlatformUtils.GuiRect(0, 80, 320, 40), "Difficulty", new Color(2F, 2F, 2F, 2F), eTextAlign.TA_CENTER);
            UnityEngine.GUIStyle difficulty_style = new UnityEngine.GUIStyle("button_small");
            if (globals.s_chinese_version && PlatformUtils.IsLandscape())
            {
                offset = difficulty_style.contentOffset;
                offset.y = 4F;
                difficulty_style.contentOffset = offset;
            }
            globals.s_difficulty = UnityEngine.GUI.SelectionGrid(PlatformUtils.GuiRect(0, 110, 320, 50), globals.s_difficulty, s_difficulty_texts_translated, 3, difficulty_style);
            if (globals.s_chinese_version && PlatformUtils.IsLandscape())
            {
                offset = difficulty_style.contentOffset;
                offset.y = 0F;
                difficulty_style.contentOffset = offset;
            }
            // Arrow keys step difficulty within 0..2, the three entries of s_difficulty_texts.
            if (m_gui_keys_main.GetKeyDown(KeyCode.LeftArrow) && globals.s_difficulty > 0)
            {
                globals.s_difficulty = checked(globals.s_difficulty - 1);
            }
            else if (m_gui_keys_main.GetKeyDown(KeyCode.RightArrow) && globals.s_difficulty < 2)
            {
                globals.s_difficulty = checked(globals.s_difficulty + 1);
            }
            UnityEngine.GUI.DrawTexture(PlatformUtils.GuiRect(117, 122, 16, 16), hole_texture);
            UnityEngine.GUI.DrawTexture(PlatformUtils.GuiRect(227, 138, 16, 16), hole_texture);
            UnityEngine.GUI.DrawTexture(PlatformUtils.GuiRect(295, 125, 16, 16), hole_texture);
        }
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(0, 430, 320, 50), "", new UnityEngine.GUIStyle("box_2"));
        // Start is greyed out under the same rule that locks rows: Survival mode and a mission
        // above the passed index.
        bool start_locked = globals.s_game_mode == (int)eGameMode.GM_SURVIVAL && s_mission_selected_ix > s_mission_passed_ix;
        UnityEngine.GUI.enabled = !(start_locked);
        if (m_gui_keys_main.ButtonAccept(PlatformUtils.GuiRect(170, 430, 140, 50), "Start"))
        {
            AdsUtils.HideAds();
            m_level_ix = mission_data.level_ix;
            UnityEngine.PlayerPrefs.SetInt("MissionSelectDifficulty", globals.s_difficulty);
            UnityEngine.PlayerPrefs.SetInt("MissionSelectGameMode", globals.s_game_mode);
            // Removing the checkpoint key makes Continue unavailable until a new checkpoint is
            // saved.
            ClearCheckpoint();
        }
        UnityEngine.GUI.enabled = true;
        if (m_gui_keys_main.ButtonCancel(PlatformUtils.GuiRect(10, 430, 140, 50), "Back"))
        {
            AdsUtils.HideAds();
            m_menu_type = eMenuType.MENU_MAINMENU;
        }
        return;
    }
    /// <summary>
    /// An older layout of the mission page with a fixed list of buttons, one per unlocked mission,
    /// 50 units apart. It uses the same m_list_* scroll state as the achievement list and saves
    /// only the difficulty when Start is pressed.
    /// </summary>
    public virtual void  GUIMissionSelect_UNUSED()
    {
        UnityEngine.Color prev_color = UnityEngine.GUI.color;
        int list_area_height = checked((s_mission_unlocked_ix + 1) * 50 + 50);
        UnityEngine.GUI.Box(PlatformUtils.GuiRectFull(), " ");
        UnityEngine.GUI.Box(PlatformUtils.GuiRectFull(), " ");
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(0, 230, 320, 200), "", new UnityEngine.GUIStyle("box_2"));
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(3, 232, 314, 195), " ");
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(3, 232, 314, 195), " ");
        UnityEngine.GUI.BeginScrollView(PlatformUtils.GuiRect(0, 235, 320, 190), m_list_scroll_pos, PlatformUtils.GuiRect(0, 0, 310, list_area_height));
        MissionData mission_data = null;
        for (int i = 0; i <= s_mission_unlocked_ix; i = checked(i + 1))
        {
            mission_data = m_missions[i];
            // While scrolling, or while a press waits for release, rows are drawn as styled but
            // unused buttons, so a drag cannot select a mission.
            if (m_list_scrolling || s_mission_selected_ix == i || m_list_wait_button_up)
            {
                UnityEngine.GUI.Button(PlatformUtils.GuiRect(50, checked(50 * i + 15), 270, 64), mission_data.mission_name, new UnityEngine.GUIStyle((s_mission_selected_ix != i ? "button_clear" : "button_selected")));
                UnityEngine.GUI.Box(PlatformUtils.GuiRect(0, checked(50 * i + 15), 64, 64), mission_data.mission_icon, new UnityEngine.GUIStyle((s_mission_selected_ix != i ? "button_clear_icon" : "button_selected_icon")));
            }
            else
            {
                if (s_mission_unlocked_ix < i)
                {
                    UnityEngine.GUI.enabled = false;
                }
                if (UnityEngine.GUI.Button(PlatformUtils.GuiRect(50, checked(50 * i + 15), 270, 64), mission_data.mission_name, new UnityEngine.GUIStyle("button_small")))
                {
                    s_mission_selected_ix = i;
                    global::UnityEngine.MonoBehaviour.print("s_mission_selected_ix = i;");
                }
                UnityEngine.GUI.enabled = true;
                UnityEngine.GUI.Box(PlatformUtils.GuiRect(0, checked(50 * i + 15), 64, 64), mission_data.mission_icon, new UnityEngine.GUIStyle("button_small_icon"));
            }
        }
        UnityEngine.GUI.EndScrollView();
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(0, 0, 320, 230), "", new UnityEngine.GUIStyle("box_2"));
        mission_data = m_missions[s_mission_selected_ix];
        if (mission_data.mission_texture)
        {
            UnityEngine.GUI.DrawTexture(PlatformUtils.GuiRect(4, 81, 312, 145), mission_data.mission_texture);
        }
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(0, 0, 320, 80), "", new UnityEngine.GUIStyle("box_2"));
        UnityEngine.GUI.color = new UnityEngine.Color(0.4F, 0.4F, 0.2F, 1F);
        UnityEngine.GUI.Label(PlatformUtils.GuiRect(2, 2, 320, 40), "Difficulty", new UnityEngine.GUIStyle("text_small"));
        UnityEngine.GUI.color = new UnityEngine.Color(0.2F, 0.2F, 0.2F, 1F);
        UnityEngine.GUI.Label(PlatformUtils.GuiRect(1, 1, 320, 40), "Difficulty", new UnityEngine.GUIStyle("text_small"));
        UnityEngine.GUI.color = new UnityEngine.Color(2F, 2F, 2F, 1F);
        UnityEngine.GUI.Label(PlatformUtils.GuiRect(0, 0, 320, 40), "Difficulty", new UnityEngine.GUIStyle("text_small"));
        UnityEngine.GUI.color = prev_color;
        globals.s_difficulty = UnityEngine.GUI.SelectionGrid(PlatformUtils.GuiRect(0, 30, 320, 50), globals.s_difficulty, s_difficulty_texts_translated, 3, new UnityEngine.GUIStyle("button_small"));
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(0, 430, 320, 50), "", new UnityEngine.GUIStyle("box_2"));
        if (UnityEngine.GUI.Button(PlatformUtils.GuiRect(180, 430, 120, 50), "Start"))
        {
            m_level_ix = mission_data.level_ix;
            UnityEngine.PlayerPrefs.SetInt("MissionSelectDifficulty", globals.s_difficulty);
            ClearCheckpoint();
        }
        if (UnityEngine.GUI.Button(PlatformUtils.GuiRect(20, 430, 120, 50), "Back"))
        {
            m_menu_type = eMenuType.MENU_MAINMENU;
        }
        return;
    }
    /// <summary>
    /// Deleting "level_ix" is all it takes to turn off Continue, because Awake sets
    /// s_continue_enabled from whether that key exists.
    /// </summary>
    public virtual void  ClearCheckpoint()
    {
        UnityEngine.PlayerPrefs.DeleteKey("level_ix");
        return;
    }
    /// <summary>
    /// Draws the score page. The translated build lists each unlocked mission with its best score
    /// for the current game mode, plus the total best. Other builds list the ten-entry table with
    /// ranks starting at 1, in stored order, 30 units per row from y 90.
    /// </summary>
    public virtual void  GUIScore()
    {
        UnityEngine.GUI.Box(PlatformUtils.GuiRectFull(), " ");
        UnityEngine.GUI.Box(PlatformUtils.GuiRectFull(), " ");
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(0, 0, 320, 480), "", new UnityEngine.GUIStyle("box_2_empty"));
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(3, 3, 314, 474), " ");
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(3, 3, 314, 474), " ");
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(3, 3, 314, 80), "", new UnityEngine.GUIStyle("box_2"));
        globals.ShadowText(PlatformUtils.GuiRect(50, 15, 220, 50), (PlatformUtils.IsAndroid() ? "High Scores" : "High Scores - Offline"), new Color(1F, 1F, 1F, 1F));
        if (globals.s_chinese_version)
        {
            MissionData mission_data = null;
            for (int i = 0; i <= s_mission_unlocked_ix; i = checked(i + 1))
            {
                mission_data = m_missions[i];
                globals.ShadowTextSmall(PlatformUtils.GuiRect(20, checked(90 + i * 30), 200, 50), mission_data.mission_name, new Color(2F, 2F, 2F, 1F), eTextAlign.TA_LEFT, true);
                globals.ShadowTextSmall(PlatformUtils.GuiRect(200, checked(90 + i * 30), 100, 50), mission_data.score[globals.s_game_mode].ToString(), new Color(2F, 2F, 2F, 1F), eTextAlign.TA_RIGHT, false);
            }
            UnityEngine.GUI.Box(PlatformUtils.GuiRect(90, 375, 140, 40), "", new UnityEngine.GUIStyle("box_2_empty"));
            globals.ShadowText(PlatformUtils.GuiRect(110, 370, 100, 50), globals.s_total_highest_score.ToString(), new Color(2F, 2F, 2F, 1F), false);
        }
        else
        {
            for (int i = 0; i < s_score_data.length; i = checked(i + 1))
            {
                globals.ShadowTextSmall(PlatformUtils.GuiRect(10, checked(90 + i * 30), 30, 50), RuntimeServices.op_Addition(checked(i + 1).ToString(), "."), new Color(2F, 2F, 2F, 1F), eTextAlign.TA_RIGHT, false);
                globals.ShadowTextSmall(PlatformUtils.GuiRect(50, checked(90 + i * 30), 200, 50), ((PlayerScoreData)(s_score_data[i])).player_name, new Color(2F, 2F, 2F, 1F), eTextAlign.TA_LEFT, false);
                globals.ShadowTextSmall(PlatformUtils.GuiRect(200, checked(90 + i * 30), 100, 50), ((PlayerScoreData)(s_score_data[i])).score.ToString(), new Color(2F, 2F, 2F, 1F), eTextAlign.TA_RIGHT, false);
            }
        }
        if (m_gui_keys_main.ButtonCancel(PlatformUtils.GuiRect(60, 420, 200, 50), "Back"))
        {
            m_menu_type = eMenuType.MENU_MAINMENU;
        }
        return;
    }
    /// <summary>
    /// Debug page reached by pressing the debug texture on the main menu. While shown, it sets the
    /// player's coins to 5000 and score to 1000 on every call. Its buttons unlock all missions,
    /// open score entry, or delete saved scores, checkpoint, progress, statistics or achievements.
    /// </summary>
    public virtual void  GUIDebug()
    {
        player_controller.s_player_coins = 5000;
        player_controller.s_player_score = 1000;
        UnityEngine.GUI.DrawTexture(PlatformUtils.GuiRect(50, 10, 220, 50), debug_texture.texture);
        UnityEngine.GUI.Label(PlatformUtils.GuiRect(50, 10, 220, 50), "DEBUG");
        int y = 80;
        int button_height = 50;
        int free_space_between_button = 5;
        int button_width = 280;
        int x_offset = 20;
        if (UnityEngine.GUI.Button(PlatformUtils.GuiRect(x_offset, y, button_width, button_height), "Mission Select"))
        {
            // Unlocks and marks as passed every mission for this session only. These values are
            // not written to PlayerPrefs.
            s_mission_unlocked_ix = checked(Extensions.get_length(m_missions) - 1);
            s_mission_passed_ix = s_mission_unlocked_ix;
            InitMissionSelect();
            m_menu_type = eMenuType.MENU_MISSION_SELECT;
        }
        y = checked(y + (button_height + free_space_between_button));
        if (UnityEngine.GUI.Button(PlatformUtils.GuiRect(x_offset, y, button_width, button_height), "Enter High Score"))
        {
            m_menu_type = eMenuType.MENU_ENTER_SCORE;
        }
        y = checked(y + (button_height + free_space_between_button));
        if (UnityEngine.GUI.Button(PlatformUtils.GuiRect(x_offset, y, button_width, button_height), "Clear Score"))
        {
            // Removes only the stored score keys. The in-memory s_score_data is left as it is.
            for (int i = 0; i < s_score_data.length; i = checked(i + 1))
            {
                UnityEngine.PlayerPrefs.DeleteKey(RuntimeServices.op_Addition("ScoreName", i.ToString()));
                UnityEngine.PlayerPrefs.DeleteKey(RuntimeServices.op_Addition("ScoreValue", i.ToString()));
            }
        }
        y = checked(y + (button_height + free_space_between_button));
        if (UnityEngine.GUI.Button(PlatformUtils.GuiRect(x_offset, y, button_width, button_height), "Clear Checkpoint"))
        {
            ClearCheckpoint();
            UnityEngine.PlayerPrefs.DeleteKey("MissionUnlockedIx");
            UnityEngine.PlayerPrefs.DeleteKey("MissionPassedIx");
        }
        y = checked(y + (button_height + free_space_between_button));
        if (UnityEngine.GUI.Button(PlatformUtils.GuiRect(x_offset, y, button_width, button_height), "Clear Stats"))
        {
            globals.ClearStatistics();
        }
        y = checked(y + (button_height + free_space_between_button));
        if (UnityEngine.GUI.Button(PlatformUtils.GuiRect(x_offset, y, button_width, button_height), "Clear Achvmts"))
        {
            Achievements.ClearAchievements();
        }
        y = checked(y + (button_height + free_space_between_button));
        if (UnityEngine.GUI.Button(PlatformUtils.GuiRect(x_offset, y, button_width, button_height), "Complete Achvmts"))
        {
            Achievements.CompleteAchievements();
        }
        y = checked(y + (button_height + free_space_between_button));
        if (UnityEngine.GUI.Button(PlatformUtils.GuiRect(x_offset, y, button_width, button_height), "Back"))
        {
            m_menu_type = eMenuType.MENU_MAINMENU;
        }
        y = checked(y + (button_height + free_space_between_button));
        return;
    }
    /// <summary>
    /// Coroutine that draws the help image and a blinking hint during the OnGUI call that starts
    /// it. On a press or Escape it waits two frames before returning to the main menu, and the menu
    /// only changes once that wait is over.
    /// </summary>
    public virtual IEnumerator  GUIHelp()
    {
        UnityEngine.GUI.Box(PlatformUtils.GuiRectFull(), " ");
        UnityEngine.GUI.Box(PlatformUtils.GuiRectFull(), " ");
        UnityEngine.GUI.Box(PlatformUtils.GuiRectFull(), " ");
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(-4, -3, 326, 486), "", new UnityEngine.GUIStyle("box_2_empty"));
        if (PlatformUtils.IsLandscape())
        {
            UnityEngine.GUI.DrawTexture(PlatformUtils.GuiRectFull(), help_screen_texture, UnityEngine.ScaleMode.StretchToFill, false);
        }
        else
        {
            UnityEngine.GUI.DrawTexture(PlatformUtils.GuiRect(0, 0, 320, 480), help_screen_texture);
        }
        // Half-second time steps: the hint is drawn when the count is even, so it is on for 0.5 s
        // and off for 0.5 s.
        int time_int = checked((int)((UnityEngine.Time.realtimeSinceStartup * 2F)));
        if (time_int % 2 == 0)
        {
            if (PlatformUtils.IsGuiScaled())
            {
                // The hint sits at y 485 on scaled screens and 460 otherwise.
                globals.ShadowTextSmall(PlatformUtils.GuiRect(80, 485, 180, 20), "Tap to continue", new Color(2F, 2F, 2F, 1F), eTextAlign.TA_CENTER);
            }
            else
            {
                globals.ShadowTextSmall(PlatformUtils.GuiRect(80, 460, 180, 20), "Tap to continue", new Color(2F, 2F, 2F, 1F), eTextAlign.TA_CENTER);
            }
        }
        // The extra Back button is offered only when globals.s_sony_xperia is set. Otherwise any
        // mouse press or Escape leaves the page.
        if (globals.s_sony_xperia && m_gui_keys_main.ButtonCancel(PlatformUtils.GuiRect(410, 430, 130, 50), "Back"))
        {
            yield return null;
            yield return null;

            m_menu_type = eMenuType.MENU_MAINMENU;
        }
        else if (global::UnityEngine.Input.GetMouseButtonDown(0) || global::UnityEngine.Input.GetKeyDown(KeyCode.Escape))
        {
            yield return null;
            yield return null;

            m_menu_type = eMenuType.MENU_MAINMENU;
        }
    }
    /// <summary>
    /// Draws the full version image with two buttons. These use raw Rect coordinates rather than
    /// PlatformUtils.GuiRect, so they are placed in unscaled screen pixels. The first opens an
    /// external web page in the browser.
    /// </summary>
    public virtual void  GUIFullVersionInfo()
    {
        UnityEngine.GUI.DrawTexture(PlatformUtils.GuiRect(0, 0, 320, 480), full_version_texture);
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(120, 420, 200, 60), "Visit AirAttack\nweb page", new UnityEngine.GUIStyle("button_small")))
        {
            global::UnityEngine.Application.OpenURL("http://www.game-studio.example/airattacklite.html");
        }
        else if (UnityEngine.GUI.Button(new UnityEngine.Rect(5, 420, 110, 60), "Back", new UnityEngine.GUIStyle("button_small")))
        {
            m_menu_type = eMenuType.MENU_MAINMENU;
        }
        return;
    }
    /// <summary>
    /// Score-entry page. Pressing OK (or Done in the translated build) saves the player name, adds
    /// the last game's score to the table, sorts the table with ScoreComparer, drops the last entry
    /// so s_max_score_cnt remain, writes every slot back to PlayerPrefs, resets the player's score
    /// to 0 and opens the score page.
    /// </summary>
    public virtual void  GUIEnterScore()
    {
        UnityEngine.GUI.Box(PlatformUtils.GuiRectFull(), " ");
        UnityEngine.GUI.Box(PlatformUtils.GuiRectFull(), " ");
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(-3, -3, 326, 486), "", new UnityEngine.GUIStyle("box_2_empty"));
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(0, 0, 320, 480), " ");
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(0, 0, 320, 480), " ");
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(0, 0, 320, 80), "", new UnityEngine.GUIStyle("box_2"));
        globals.ShadowText(PlatformUtils.GuiRect(50, 15, 220, 50), "New High Score", new Color(1F, 1F, 1F, 1F));
        if (globals.s_chinese_version)
        {
            UnityEngine.GUI.Box(PlatformUtils.GuiRect(90, 205, 140, 40), "", new UnityEngine.GUIStyle("box_2_empty"));
            globals.ShadowText(PlatformUtils.GuiRect(110, 200, 100, 50), globals.s_total_highest_score.ToString(), new Color(2F, 2F, 2F, 1F), false);
        }
        else
        {
            globals.ShadowText(PlatformUtils.GuiRect(50, 100, 220, 50), RuntimeServices.op_Addition("Score: ", player_controller.s_player_score.ToString()), new Color(2F, 2F, 2F, 1F));
        }
        if (!(globals.s_chinese_version))
        {
            globals.ShadowTextSmall(PlatformUtils.GuiRect(50, 240, 220, 50), "Tap to edit name", new Color(2F, 2F, 2F, 1F), eTextAlign.TA_CENTER);
            // Editable name, limited to 13 characters. In the translated build no field is shown,
            // and the current s_player_name is used.
            s_player_name = UnityEngine.GUI.TextField(PlatformUtils.GuiRect(50, 280, 220, 50), s_player_name, 13);
        }
        if (m_gui_keys_main.ButtonCancel(PlatformUtils.GuiRect(60, 400, 200, 50), (!(globals.s_chinese_version) ? "OK" : "Done")))
        {
            UnityEngine.PlayerPrefs.SetString("PlayerName", s_player_name);
            PlayerScoreData score_data = new PlayerScoreData();
            score_data.player_name = s_player_name;
            score_data.score = player_controller.s_player_score;
            // Reset right after copying, so a later game-over check in Awake starts from this
            // game's new score.
            player_controller.s_player_score = 0;
            s_score_data.Add(score_data);
            // The score table is copied into an ArrayList so it can be sorted with the
            // ScoreComparer.
            System.Collections.ArrayList sorted_score_data = new System.Collections.ArrayList();
            for (int i = 0; i < s_score_data.length; i = checked(i + 1))
            {
                sorted_score_data.Add(s_score_data[i]);
            }
            sorted_score_data.Sort(new ScoreComparer());
            s_score_data = new global::UnityScript.Lang.Array(sorted_score_data);
            // With 10 stored entries the table holds 11 after the insert. Pop removes the one left
            // last by ScoreComparer's order, leaving 10 to save in slots 0 to 9.
            s_score_data.Pop();
            for (int i = 0; i < s_score_data.length; i = checked(i + 1))
            {
                UnityEngine.PlayerPrefs.SetString(RuntimeServices.op_Addition("ScoreName", i.ToString()), (((PlayerScoreData)(s_score_data[i]))).player_name);
                UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition("ScoreValue", i.ToString()), (((PlayerScoreData)(s_score_data[i]))).score);
            }
            m_menu_type = eMenuType.MENU_SCORE;
        }
        return;
    }
    /// <summary>
    /// Runs input handling that must happen outside OnGUI. A press on the debug texture while on
    /// the main menu with globals.s_debug set opens the debug page. Otherwise the mission or
    /// achievement list gets its per-frame drag update.
    /// </summary>
    public virtual void  Update()
    {
        UnityEngine.Vector3 mouse_pos = global::UnityEngine.Input.mousePosition;
        if (globals.s_debug && global::UnityEngine.Input.GetMouseButtonDown(0) && m_menu_type == eMenuType.MENU_MAINMENU && debug_texture && debug_texture.HitTest(mouse_pos))
        {
            m_menu_type = eMenuType.MENU_DEBUG;
        }
        else
        {
            if (m_menu_type == eMenuType.MENU_MISSION_SELECT)
            {
                UpdateMissionSelect2();
            }
            if (m_menu_type == eMenuType.MENU_ACHIEVEMENTS)
            {
                UpdateAchievementSelect();
            }
        }
        return;
    }
    /// <summary>
    /// Returns to the main menu page. It has no other effects.
    /// </summary>
    public virtual void  OnLeaveSettings()
    {
        m_menu_type = eMenuType.MENU_MAINMENU;
    }
    /// <summary>
    /// Draws every achievement, whether done or not, in a scroll view 40 units per row. Each row
    /// has its icon (or the locked icon if not done), short name and text. m_list_scroll_pos sets
    /// the scroll position and is moved only by UpdateAchievementSelect.
    /// </summary>
    public virtual void  GUIAchievements()
    {
        UnityEngine.Color prev_color = UnityEngine.GUI.color;
        int button_height = 40;
        // Content height for GUI.BeginScrollView: 20 achievements give 20 * 40 + 50 = 850.
        int list_area_height = checked((Extensions.get_length(Achievements.s_achievements) * button_height + 50));
        UnityEngine.GUI.Box(PlatformUtils.GuiRectFull(), " ");
        UnityEngine.GUI.Box(PlatformUtils.GuiRectFull(), " ");
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(0, 0, 320, 480), "", new UnityEngine.GUIStyle("box_2_empty"));
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(3, 3, 314, 474), " ");
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(3, 3, 314, 474), " ");
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(0, 0, 320, 30), "", new UnityEngine.GUIStyle("box_2"));
        globals.ShadowTextSmall(PlatformUtils.GuiRect(50, 0, 220, 30), "Achievements - Offline", new Color(2F, 2F, 2F, 2F), eTextAlign.TA_CENTER);
        UnityEngine.GUI.Box(PlatformUtils.GuiRect(3, 30, 314, 400), "", new UnityEngine.GUIStyle("box_2_empty"));
        UnityEngine.GUI.BeginScrollView(PlatformUtils.GuiRect(0, 33, 320, 394), m_list_scroll_pos, PlatformUtils.GuiRect(0, 0, 310, list_area_height));
        AchievementMy ach_data = null;
        for (int i = 0; i < Extensions.get_length(Achievements.s_achievements); i = checked(i + 1))
        {
            ach_data = Achievements.s_achievements[i];
            UnityEngine.GUI.color = new UnityEngine.Color(2F, 2F, 2F, 1F);
            UnityEngine.GUI.Label(PlatformUtils.GuiRect(50, checked(button_height * i + 20), 270, 20), ach_data.short_name, new UnityEngine.GUIStyle("text_2"));
            UnityEngine.GUI.color = new UnityEngine.Color(1.2F, 0.8F, 0.4F, 1F);
            UnityEngine.GUI.Label(PlatformUtils.GuiRect(50, checked(button_height * i + 30), 270, 20), ach_data.text_1, new UnityEngine.GUIStyle("text_small_2"));
            UnityEngine.GUI.color = prev_color;
            // Completed achievements show their own icon, and the rest share
            // achievement_locked_icon.
            UnityEngine.GUI.Box(PlatformUtils.GuiRect(6, checked(button_height * i + 15), 40, 40), (!(ach_data.done) ? achievement_locked_icon : ach_data.icon), new UnityEngine.GUIStyle("button_hidden_icon"));
        }
        UnityEngine.GUI.EndScrollView();
        if (UnityEngine.GUI.Button(PlatformUtils.GuiRect(60, 430, 200, 50), "Back", new UnityEngine.GUIStyle("button_small")))
        {
            m_menu_type = eMenuType.MENU_MAINMENU;
        }
        return;
    }
    /// <summary>
    /// About page for the device-specific build. Unless globals.s_motorola is set and info_texture
    /// is assigned, it returns before drawing anything, including its Back button.
    /// </summary>
    public virtual void  GUIInfo()
    {
        if (!(globals.s_motorola) || !info_texture)
        {
            return;
        }
        UnityEngine.GUI.DrawTexture(PlatformUtils.GuiRectFull(), info_texture, UnityEngine.ScaleMode.StretchToFill);
        if (m_gui_keys_main.ButtonCancel(PlatformUtils.GuiRect(80, 440, 160, 50), "Back"))
        {
            m_menu_type = eMenuType.MENU_MAINMENU;
        }
        return;
    }
    public virtual void  Main()
    {
    }
}
