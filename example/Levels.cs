/*
 * Builds every level of the game in code: Register hands the engine one builder per level index,
 * and each builder creates that level's objects, adds their scripts and fills their fields with
 * named blank textures, fonts and sounds. One skin and one set of fonts, made once in Register,
 * are shared by every level, so Skin must run before any builder that calls AddSettings. Levels 0
 * to 2 are the splash, main menu and victory screens, missions take the odd levels 5 to 21, and 22
 * ends the game.
 */
using System;
using UnityEngine;

/// <summary>
/// The levels as the game's scenes would hold them: each builder creates the level's objects with
/// their scripts, and sets their fields to blank placeholders named like the fields.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Sits just past 21, the level of the last mission: player_controller saves level 5 + 2 *
	/// mission index, so mission 8 gives 21.
	/// </summary>
	public const int c_finished_game_level = 22;

	public static void Register()
	{
		// The icon that Achievements loads by this same name for each of its entries.
		Resources.Register(T("achievement_icon"));
		// Made before any level is registered, since the builders read s_skin and AddSettings
		// reads the s_fonts that Skin fills.
		s_skin = Skin();
		Engine.RegisterLevel(0, BuildSplash);
		Engine.RegisterLevel(1, BuildMainMenu);
		Engine.RegisterLevel(2, BuildVictory);
		for (int ix = 3; ix < c_finished_game_level; ++ix)
			Engine.RegisterLevel(ix, ix >= 5 && ix % 2 == 1 ? (Action)BuildMission : () => { });
		Engine.RegisterLevel(c_finished_game_level, BuildFinishedGame);
	}

	private static Texture T(string _name)
	{
		// Each call makes a new texture, so two calls with one name give two separate objects.
		return new Texture { name = _name };
	}

	private static Texture[] Textures(string _name, int _count)
	{
		Texture[] textures = new Texture[_count];
		for (int i = 0; i < _count; ++i)
			textures[i] = T(_name + "_" + i);
		return textures;
	}

	private static AudioSource Sound(GameObject _object)
	{
		// Each call adds one more AudioSource to the object.
		return _object.AddComponent<AudioSource>();
	}

	private static void Music()
	{
		// Every builder but the splash calls this, so each of those levels gets its own Music
		// object.
		Sound(new GameObject("Music")).volume = 0.8f;
	}

	private static Font[] s_fonts;
	private static GUISkin s_skin;

	/// <summary>
	/// The skin of every screen, with the custom styles that the scripts name; one set of fonts
	/// serves the skin and gui_settings. It is built once, as the game's one skin asset is, and
	/// every level gets the same one.
	/// </summary>
	private static GUISkin Skin()
	{
		string[] font_names = { "font_normal", "font_small", "font_2nd_normal", "font_2nd_small", "font_480_normal", "font_480_small", "font_480_2nd_normal", "font_480_2nd_small", "font_normal_chinese", "font_small_chinese", "font_480_normal_chinese", "font_480_small_chinese" };
		// AddSettings indexes s_fonts in this order: 0 is font_normal, 1 font_small, on to 11,
		// font_480_small_chinese.
		s_fonts = Array.ConvertAll(font_names, name => new Font { name = name });
		GUISkin skin = new GUISkin { name = "mySkin", font = s_fonts[0] };
		string[] style_names = { "button", "button_small", "button_small_grid", "button_selected", "button_hidden_icon", "box_2", "box_2_empty", "text", "text_small", "text_small_2", "icon_zeus_accept" };
		// Styles whose names start with text_small or button_small (text_small, text_small_2,
		// button_small, button_small_grid) take font_small; all the others take font_normal.
		skin.customStyles = Array.ConvertAll(style_names, name => new GUIStyle { name = name, font = name.StartsWith("text_small") || name.StartsWith("button_small") ? s_fonts[1] : s_fonts[0] });
		// Index 10 is icon_zeus_accept, the last entry of style_names; the index has to move with
		// that entry.
		skin.customStyles[10].normal.background = T("icon_zeus_accept");
		return skin;
	}

	private static gui_settings AddSettings(GameObject _object, bool _in_game)
	{
		gui_settings settings = _object.AddComponent<gui_settings>();
		settings.in_game = _in_game;
		settings.plane_front = T("plane_front");
		settings.white_texture = T("white_texture");
		settings.calibrate_slide_bar = T("calibrate_slide_bar");
		// The click sound is a new AudioSource on the same object, which BuildMainMenu later reads
		// back with GetComponent.
		settings.button_sound = Sound(_object);
		settings.chain_texture = T("chain_texture");
		settings.font_normal = s_fonts[0];
		settings.font_small = s_fonts[1];
		settings.font_2nd_normal = s_fonts[2];
		settings.font_2nd_small = s_fonts[3];
		settings.font_480_normal = s_fonts[4];
		settings.font_480_small = s_fonts[5];
		settings.font_480_2nd_normal = s_fonts[6];
		settings.font_480_2nd_small = s_fonts[7];
		settings.font_normal_chinese = s_fonts[8];
		settings.font_small_chinese = s_fonts[9];
		settings.font_480_normal_chinese = s_fonts[10];
		settings.font_480_small_chinese = s_fonts[11];
		// Five pictures, buttons_layout_0 to buttons_layout_4, one for each value of
		// eButtonLayout.
		settings.buttons_layout_list = Textures("buttons_layout", 5);
		return settings;
	}

	private static void BuildSplash()
	{
		// The splash gets only a camera and its script, with no music.
		new GameObject("Main Camera").AddComponent<Camera>();
		gui_splash_screen splash = new GameObject("Splash").AddComponent<gui_splash_screen>();
		splash.mySkin = s_skin;
		// Two splash pictures, the first on black and the second on white.
		splash.splash_textures = new SplashTextureInfo[] {
			new SplashTextureInfo { splash_texture = T("splash_texture_0"), background_color = new Color(0, 0, 0, 1) },
			new SplashTextureInfo { splash_texture = T("splash_texture_1"), background_color = new Color(1, 1, 1, 1) } };
		splash.diclaimer_en = T("diclaimer_en");
		splash.diclaimer_cn = T("diclaimer_cn");
	}

	private static void BuildMainMenu()
	{
		Music();
		GUITexture debug_texture = new GameObject("DebugTexture").AddComponent<GUITexture>();
		debug_texture.texture = T("debug_texture");
		// Top centre of the screen, 100x40 (pixelInset is measured from the bottom left).
		debug_texture.pixelInset = new Rect(Screen.width / 2 - 50, Screen.height - 40, 100, 40);
		GameObject menu = new GameObject("MainMenu");
		gui_main_menu main_menu = menu.AddComponent<gui_main_menu>();
		main_menu.mySkin = s_skin;
		// Must come before button_sound is read below: AddSettings adds the menu object's only
		// AudioSource, which GetComponent then finds.
		AddSettings(menu, false);
		main_menu.hole_texture = T("hole_texture");
		main_menu.debug_texture = debug_texture;
		// The sea gets three textures and icons and the other regions two each, nine in all, as
		// player_controller's region list names the missions.
		main_menu.green_textures = Textures("green_textures", 2);
		main_menu.siberia_textures = Textures("siberia_textures", 2);
		main_menu.egypt_textures = Textures("egypt_textures", 2);
		main_menu.sea_textures = Textures("sea_textures", 3);
		main_menu.green_icons = Textures("green_icons", 2);
		main_menu.siberia_icons = Textures("siberia_icons", 2);
		main_menu.egypt_icons = Textures("egypt_icons", 2);
		main_menu.sea_icons = Textures("sea_icons", 3);
		main_menu.help_screen_texture = T("help_screen_texture");
		main_menu.button_sound = menu.GetComponent<AudioSource>();
		main_menu.full_version_texture = T("full_version_texture");
		main_menu.background_texture = T("background_texture");
		main_menu.star_texture = T("star_texture");
		main_menu.achievement_locked_icon = T("achievement_locked_icon");
		main_menu.mission_gradient_texture = T("mission_gradient_texture");
		main_menu.info_texture = T("info_texture");
	}

	private static void BuildVictory()
	{
		Music();
		gui_victory_level victory = new GameObject("Victory").AddComponent<gui_victory_level>();
		victory.mySkin = s_skin;
		victory.gui_victory_texture = T("gui_victory_texture");
		// Six pictures per set: one plain set and one each for siberia, egypt and sea.
		victory.enemy_textures = Textures("enemy_textures", 6);
		victory.enemy_textures_siberia = Textures("enemy_textures_siberia", 6);
		victory.enemy_textures_egypt = Textures("enemy_textures_egypt", 6);
		victory.enemy_textures_sea = Textures("enemy_textures_sea", 6);
	}

	private static void BuildFinishedGame()
	{
		Music();
		gui_victory_finished_game_level finished = new GameObject("FinishedGame").AddComponent<gui_victory_finished_game_level>();
		finished.mySkin = s_skin;
		finished.screen_textures = Textures("screen_textures", 2);
	}

	private static void BuildMission()
	{
		// The level's globals holds the statistics arrays that enemy_health counts into and the
		// active-enemy list that bullets search.
		new GameObject("Globals").AddComponent<globals>();
		Music();

		GameObject pause = new GameObject("PauseMenu");
		gui_pause_menu pause_menu = pause.AddComponent<gui_pause_menu>();
		pause_menu.mySkin = s_skin;
		pause_menu.pause_sound = Sound(pause);
		// in_game true marks these as the pause menu's settings; pause_sound above is the object's
		// first AudioSource, and the settings' button_sound is a second one.
		AddSettings(pause, true);

		GameObject player = new GameObject("Player");
		// 30 ahead of the camera, which stays at the origin where a new object starts.
		player.transform.position = new Vector3(0, 0, 30);
		player_controller controller = player.AddComponent<player_controller>();
		// Escape, Pause or Menu in player_controller.Update switches this object on and sends it
		// OnShowPauseMenu.
		controller.pause_menu = pause;
		controller.plane_models_list = new PlaneModelInfo[3];
		// UpdatePlaneModel shows only the model at s_plane_model_ix, so that index has to stay
		// below 3.
		for (int i = 0; i < 3; ++i)
			controller.plane_models_list[i] = new PlaneModelInfo { selection_texture = T("selection_texture_" + i), model = new GameObject("PlaneModel_" + i) };

		GameObject timer_trigger = new GameObject("TimerTrigger");
		timer_trigger.transform.position = new Vector3(0, 0, 200);
		timer_trigger.AddComponent<TriggerTimer>();

		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera_movement movement = camera.AddComponent<camera_movement>();
		movement.hint_texture = T("hint_texture");
		// Only listed objects are fired: at the default speed of 50 the camera reaches this
		// trigger's z of 200 after about 4 seconds.
		movement.triggers = new GameObject[] { timer_trigger };

		GameObject planes_root = new GameObject("PlanesRoot");
		gui_plane_selection plane_selection = new GameObject("PlaneSelection").AddComponent<gui_plane_selection>();
		plane_selection.mySkin = s_skin;
		plane_selection.planes_root_trans = planes_root.transform;

		// player_controller.OnMissionWon switches on the object of gui_victory.s_instance when the
		// level ends.
		new GameObject("Victory").AddComponent<gui_victory>().mySkin = s_skin;

		// Registers when the camera comes within 250, at z 150.
		GameObject enemy = new GameObject("Enemy");
		enemy.transform.position = new Vector3(0, 0, 400);
		// Target lets bullets follow the enemy; enemy_health takes OnDamage and at 0 health sends
		// OnDestroyMy, scores the kill and switches the enemy off.
		enemy.AddComponent<Target>();
		enemy.AddComponent<enemy_health>();
		enemy.AddComponent<TriggerTimerStop>();

		GameObject cloud = new GameObject("FlameCloud");
		cloud.transform.position = new Vector3(100, 0, 600);
		cloud.AddComponent<ParticleEmitter>();
		cloud.AddComponent<particle_simulate>();
		cloud.AddComponent<particle_damage>().damage = 10;

		GameObject effect = new GameObject("Effect");
		ParticleEmitter effect_emitter = effect.AddComponent<ParticleEmitter>();
		// Emission starts off; the particle_emit on the same object is handed this emitter.
		effect_emitter.emit = false;
		effect.AddComponent<particle_emit>().particle_emitter = effect_emitter;
		effect.AddComponent<particle_simulate>();

		GameObject blast = new GameObject("Explosion");
		ParticleEmitter blast_emitter = blast.AddComponent<ParticleEmitter>();
		blast_emitter.emit = false;
		blast.AddComponent<explosion>();
		blast.AddComponent<particle_emit>().particle_emitter = blast_emitter;
		// Stays off until explosion.OnExplosion moves it to a point and switches it on.
		blast.active = false;

		GameObject water = new GameObject("Water");
		Mesh mesh = new Mesh { name = "water_mesh" };
		mesh.vertices = new Vector3[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(0, 0, 10), new Vector3(10, 0, 10) };
		// Two triangles cover a 10 by 10 square on the xz plane, each wound clockwise when seen
		// from above, so both face up.
		mesh.triangles = new int[] { 0, 2, 1, 1, 2, 3 };
		water.AddComponent<MeshFilter>().sharedMesh = mesh;
		water.AddComponent<mesh_waves>();
	}
}
