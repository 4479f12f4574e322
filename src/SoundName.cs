/// <summary>
/// Holds the names of the game's music and sound effects as string constants, so callers can pass a
/// checked name instead of a literal. The MUSIC_ constants name background tracks, and the SFX_
/// constants name effects for actions, pickups, buttons and end-of-level screens. Changing a value
/// changes the name that every caller passes, while renaming a constant touches only source code.
/// Some code passes the same names as literals: VideoManager plays "sfx_button_click" and
/// "sfx_button_locked" directly, so those calls must change together with SFX_BUTTON_CLICK and
/// SFX_BUTTON_LOCKED. Because these are const, their values are copied into callers at compile
/// time, and code built against an old value keeps it until rebuilt.
/// </summary>
public class SoundName 
{
	public const string MUSIC_BEACH = "BgmBeach";
	public const string MUSIC_FOREST = "BgmForest";
	public const string MUSIC_CITY = "BgmCity";
	public const string MUSIC_PARALYMPIC_GAMES = "BgmParalympicGames";
	public const string MUSIC_MENUS = "BgmMenus";
	public const string MUSIC_THEME = "BgmTheme";

	public const string SFX_DOUBLE_JUMP = "sfx_action_doublejump";
	public const string SFX_JUMP = "sfx_action_jump";
	public const string SFX_POWER_BALL = "sfx_action_power_ball";
	public const string SFX_POWER_DRUMS = "sfx_action_power_drums";
	public const string SFX_POWER_FLOAT_ENTER = "sfx_action_power_float";
	public const string SFX_POWER_FLOAT_EXIT = "sfx_action_power_float_exit";
	public const string SFX_POWER_PLUNGER = "sfx_action_power_plunger";
	public const string SFX_POWER_UMBRELLA = "sfx_action_power_umbrella";
	public const string SFX_ROWING = "sfx_action_rowing";
	public const string SFX_RUN = "sfx_action_run";
	public const string SFX_WATER_JUMP = "sfx_action_waterjump";
	public const string SFX_DIZZY = "sfx_char_dizzy";
	public const string SFX_FALL = "sfx_char_fall";
	public const string SFX_COLLECT_COIN = "sfx_collect_coin";
	public const string SFX_COLLECT_PICTOGRAM = "sfx_collect_pictogram";
	public const string SFX_LEVEL_COMPLETE = "sfx_level_complete";
	public const string SFX_POWER_CORRECT = "sfx_action_power_correct";
	public const string SFX_POWER_INCORRECT = "sfx_action_power_incorrect";
	public const string SFX_POWER_TIME_UP = "sfx_action_power_timeup";
	public const string SFX_BUTTON_BACK = "sfx_button_back";
	public const string SFX_BUTTON_CLICK = "sfx_button_click";
	public const string SFX_BUTTON_LOCKED = "sfx_button_locked";
	public const string SFX_BUTTON_NAVIGATION = "sfx_button_navigation";
	public const string SFX_START_COUNTDOWN = "sfx_level_start_countdown";
	public const string SFX_SCREEN_WIN_GAME = "sfx_screen_win_game";
	public const string SFX_SCREEN_WIN_GAME_COIN_1 = "sfx_win_game_coin_1";
	public const string SFX_SCREEN_WIN_GAME_COIN_2 = "sfx_win_game_coin_2";
	public const string SFX_SCREEN_WIN_GAME_COIN_3 = "sfx_win_game_coin_3";
}
