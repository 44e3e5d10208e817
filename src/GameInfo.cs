/*
 * Holds the game's fixed tuning values and identifiers as constants and static read-only fields on
 * one class, with no behaviour beyond setting them up. Board geometry is stored as angle tables
 * and radius thresholds, with score lookup arrays that share one index order for single, double
 * and triple hits. Per-mode difficulty groups, round and throw limits, player indices and result
 * codes sit beside them, followed by link, ad-unit and analytics strings. Only the array elements
 * can change at run time, because readonly fixes the array reference and not its contents.
 */
using UnityEngine;

public class GameInfo
{
	/// <summary>
	/// Every member is const or static, so an instance carries no state of its own.
	/// </summary>
	public GameInfo() { }
	/// <summary>
	/// Because this is const, any branch on it is decided at compile time and never runs while it
	/// stays false.
	/// </summary>
	public const bool DEBUG = false;
	public const string PACKAGE_NAME = "com.velrovo.dart";
	public const string FACEBOOK_URL = "https://www.facebook.com/velrovoplayen";
	/// <summary>
	/// The id query parameter repeats PACKAGE_NAME, so a package rename has to update both strings.
	/// </summary>
	public const string SHARE_URL = "https://play.google.com/store/apps/details?id=com.velrovo.dart";

	/// <summary>
	/// There is one article link per language: this English one plus nine localized ones. Non-ASCII
	/// titles are kept percent-encoded so each string stays a valid URL as written.
	/// </summary>
	public const string INFO_WIKI_URL = "https://en.wikipedia.org/wiki/Darts";
	public const string INFO_WIKI_URL_KO = "https://ko.wikipedia.org/wiki/%EB%8B%A4%ED%8A%B8";
	public const string INFO_WIKI_URL_JA = "https://ja.wikipedia.org/wiki/%E3%83%80%E3%83%BC%E3%83%84";
	public const string INFO_WIKI_URL_RU = "https://ru.wikipedia.org/wiki/%D0%94%D0%B0%D1%80%D1%82%D1%81";
	public const string INFO_WIKI_URL_DE = "https://de.wikipedia.org/wiki/Darts";
	public const string INFO_WIKI_URL_FR = "https://fr.wikipedia.org/wiki/Fl%C3%A9chettes";
	public const string INFO_WIKI_URL_ES = "https://es.wikipedia.org/wiki/Dardos";
	public const string INFO_WIKI_URL_IT = "https://it.wikipedia.org/wiki/Freccette";
	public const string INFO_WIKI_URL_TR = "https://tr.wikipedia.org/wiki/Dart";
	public const string INFO_WIKI_URL_ZH = "https://zh.wikipedia.org/wiki/%E9%A3%9B%E9%8F%A2";

	public const float DART_DISTANCE = 10.0f;
	/// <summary>
	/// Declared static readonly instead of const because a Vector3 is a struct and cannot be a
	/// compile-time constant.
	/// </summary>
	public readonly static Vector3 CAM_ORIGIN = new Vector3(0f, 0.5f, -14f);

	/// <summary>
	/// The codes are signed so that their sign alone separates a win (1), a draw (0) and a loss
	/// (-1).
	/// </summary>
	public const int WIN = 1;
	public const int DRAW = 0;
	public const int LOSE = -1;

	public const int AD_POINT = 10;

	// Y
	public const float ANGLE_1 = 81.0f;
	public const float ANGLE_2 = 63.0f;
	public const float ANGLE_3 = 45.0f;
	public const float ANGLE_4 = 27.0f;
	public const float ANGLE_5 = 9.0f;
	public const float ANGLE_6 = -9.0f;
	public const float ANGLE_7 = -27.0f;
	public const float ANGLE_8 = -45.0f;
	public const float ANGLE_9 = -63.0f;
	public const float ANGLE_10 = -81.0f;
	public const float ANGLE_11 = -99.0f;
	public const float ANGLE_12 = -117.0f;
	public const float ANGLE_13 = -135.0f;
	public const float ANGLE_14 = -153.0f;
	public const float ANGLE_15 = -171.0f;
	public const float ANGLE_16 = 171.0f;
	public const float ANGLE_17 = 153.0f;
	public const float ANGLE_18 = 135.0f;
	public const float ANGLE_19 = 117.0f;
	public const float ANGLE_20 = 99f;

	// RANGE
	public const float RANGE_D_BULL = 0.032f;
	public const float RANGE_BULL = 0.075f;
	public const float RANGE_TRIPLE_MIN = 0.440f;
	public const float RANGE_TRIPLE_MAX = 0.485f;
	public const float RANGE_DOUBLE_MIN = 0.724f;
	public const float RANGE_DOUBLE_MAX = 0.769f;
	public const float RANGE_MAXIMUM = 0.90f;

	/// <summary>
	/// Holds six entries, one for each of the HARF_IT_ROUND_LIMIT rounds.
	/// </summary>
	public readonly static int[] HARF_IT_TARGET = new int[6] { 20, 16, 207, 14, 310, 225 };
	/// <summary>
	/// Holds seven entries, matching CRIKET_ROUND_LIMIT.
	/// </summary>
	public readonly static int[] CRIKET_TARGET = new int[7] { 20, 19, 18, 17, 25, 16, 15 };

	/// <summary>
	/// Evaluates to Mathf.Max(8, 6) = 8. Reading the limits before their declarations is fine
	/// because they are const, so static field order has no effect on this value.
	/// </summary>
	public static readonly int MAX_ROUND = Mathf.Max(GameInfo.COUNT_UP_ROUND_LIMIT, GameInfo.HARF_IT_ROUND_LIMIT);
	/// <summary>
	/// Index 0 holds the bull value, and index i from 1 to 20 holds segment 21 − i. For example,
	/// index 1 gives 20 and index 20 gives 1. SCORE_DOUBLE and SCORE_TRIPLE use the same indices.
	/// </summary>
	public readonly static int[] SCORE_SINGLE = new int[21]
	{
		25, 20, 19, 18, 17, 16, 15, 14, 13, 12, 11, 10, 9,
		8, 7, 6, 5, 4, 3, 2, 1,
	};
	/// <summary>
	/// Each entry is twice the SCORE_SINGLE entry at the same index, for example index 0: 2 × 25 =
	/// 50.
	/// </summary>
	public readonly static int[] SCORE_DOUBLE = new int[21]
	{
		50, 40, 38, 36, 34, 32, 30, 28, 26, 24, 22, 20, 18,
		16, 14, 12, 10, 8, 6, 4, 2,
	};
	/// <summary>
	/// Each entry is three times the single value, except index 0, which is 0 because this table
	/// has no triple-bull score.
	/// </summary>
	public readonly static int[] SCORE_TRIPLE = new int[21]
	{
		0, 60, 57, 54, 51, 48, 45, 42, 39, 36, 33, 30, 27,
		24, 21, 18, 15, 12, 9, 6, 3,
	};

	public const int COUNT_UP_ROUND_LIMIT = 8;
	public const int HARF_IT_ROUND_LIMIT = 6;
	public const int CRIKET_ROUND_LIMIT = 7;
	public const int RTC_ROUND_LIMIT = 20;

	/// <summary>
	/// Values 0 and 1 can serve as indices into arrays of length MAX_PLAYER.
	/// </summary>
	public const int PLAYER_1 = 0;
	public const int PLAYER_2 = 1;
	public const int MAX_PLAYER = 2;

	public const int MAX_STAGE = 600;
	public const int DART_REWARD_1 = 3;
	public const int DART_REWARD_2 = 100;
	public const int DART_REWARD_3 = 200;

	// 5 DARTBOARD
	public const float D5_ANGLE_1 = 74.962f;
	public const float D5_ANGLE_2 = 44.813f;
	public const float D5_ANGLE_3 = 15.035f;
	public const float D5_ANGLE_4 = -15.091f;
	public const float D5_ANGLE_5 = -44.869f;
	public const float D5_ANGLE_6 = -75.16f;
	public const float D5_ANGLE_7 = -105.387f;
	public const float D5_ANGLE_8 = -135.573f;
	public const float D5_ANGLE_9 = -165.333f;
	public const float D5_ANGLE_10 = 164.209f;
	public const float D5_ANGLE_11 = 134.802f;
	public const float D5_ANGLE_12 = 105.106f;

	/// <summary>
	/// Every value here equals the matching RANGE_ constant, so the standard radii change
	/// independently of these.
	/// </summary>
	public const float D5_RANGE_D_BULL = 0.032f;
	public const float D5_RANGE_BULL = 0.075f;
	public const float D5_RANGE_TRIPLE_MIN = 0.440f;
	public const float D5_RANGE_TRIPLE_MAX = 0.485f;
	public const float D5_RANGE_DOUBLE_MIN = 0.724f;
	public const float D5_RANGE_DOUBLE_MAX = 0.769f;

	// 4 DARTBOARD
	public const float D4_ANGLE_1 = 81.1f;
	public const float D4_ANGLE_2 = -9.04f;
	public const float D4_ANGLE_3 = -98.8f;
	public const float D4_ANGLE_4 = 170.9f;

	public const float D4_RANGE_DOUBLE_BULL = 0.032f;
	public const float D4_RANGE_BULL = 0.075f;
	public const float D4_RANGE_TRIPLE_MIN = 0.440f;
	public const float D4_RANGE_TRIPLE_MAX = 0.485f;
	public const float D4_RANGE_DOUBLE_MIN = 0.724f;
	public const float D4_RANGE_DOUBLE_MAX = 0.769f;

	// TRAINING
	public const float T_RANGE_BULL = 0.096f;
	public const float T_RANGE_9 = 0.188f;
	public const float T_RANGE_8 = 0.281f;
	public const float T_RANGE_7 = 0.374f;
	public const float T_RANGE_6 = 0.467f;
	public const float T_RANGE_5 = 0.559f;
	public const float T_RANGE_4 = 0.652f;
	public const float T_RANGE_3 = 0.745f;
	public const float T_RANGE_2 = 0.838f;
	public const float T_RANGE_1 = 0.930f;

	// LEVEL_ZERO
	public const float LEVEL_ZERO_EASY_ANGLE = 72f;
	public const float LEVEL_ZERO_EASY_HIT_NUM = 0.10f;
	public const float LEVEL_ZERO_EASY_HIT_NUM_EXT = 0f;
	public const float LEVEL_ZERO_EASY_HIT_MULTI = 0.05f;
	public const float LEVEL_ZERO_EASY_HIT_MULTI_EXT = 0f;
	/// <summary>
	/// In this group every throw limit is 36, while the other modes use 48.
	/// </summary>
	public const int LEVEL_ZERO_301_EASY_THROW_LIMIT = 36;
	public const int LEVEL_ZERO_501_EASY_THROW_LIMIT = 36;

	public const float LEVEL_ZERO_NORMAL_ANGLE = 36f;
	public const float LEVEL_ZERO_NORMAL_HIT_NUM = 0.30f;
	public const float LEVEL_ZERO_NORMAL_HIT_NUM_EXT = 0.02f;
	public const float LEVEL_ZERO_NORMAL_HIT_MULTI = 0.20f;
	public const float LEVEL_ZERO_NORMAL_HIT_MULTI_EXT = 0.01f;
	public const int LEVEL_ZERO_301_NORMAL_THROW_LIMIT = 36;
	public const int LEVEL_ZERO_501_NORMAL_THROW_LIMIT = 36;

	public const float LEVEL_ZERO_HARD_ANGLE = 18f;
	public const float LEVEL_ZERO_HARD_HIT_NUM = 0.50f;
	public const float LEVEL_ZERO_HARD_HIT_NUM_EXT = 0.03f;
	public const float LEVEL_ZERO_HARD_HIT_MULTI = 0.60f;
	public const float LEVEL_ZERO_HARD_HIT_MULTI_EXT = 0.05f;
	public const int LEVEL_ZERO_301_HARD_THROW_LIMIT = 36;
	public const int LEVEL_ZERO_501_HARD_THROW_LIMIT = 36;

	// LEVEL_COUNT
	public const float LEVEL_COUNT_EASY_ANGLE = 27f;
	public const float LEVEL_COUNT_EASY_HIT_NUM = 0.10f;
	public const float LEVEL_COUNT_EASY_HIT_NUM_EXT = 0f;
	public const float LEVEL_COUNT_EASY_HIT_MULTI = 0.05f;
	public const float LEVEL_COUNT_EASY_HIT_MULTI_EXT = 0f;
	public const int LEVEL_COUNT_EASY_THROW_LIMIT = 48;

	public const float LEVEL_COUNT_NORMAL_ANGLE = 18f;
	public const float LEVEL_COUNT_NORMAL_HIT_NUM = 0.50f;
	public const float LEVEL_COUNT_NORMAL_HIT_NUM_EXT = 0.01f;
	public const float LEVEL_COUNT_NORMAL_HIT_MULTI = 0.50f;
	public const float LEVEL_COUNT_NORMAL_HIT_MULTI_EXT = 0.01f;
	public const int LEVEL_COUNT_NORMAL_THROW_LIMIT = 48;

	public const float LEVEL_COUNT_HARD_ANGLE = 9f;
	public const float LEVEL_COUNT_HARD_HIT_NUM = 0.90f;
	public const float LEVEL_COUNT_HARD_HIT_NUM_EXT = 0.03f;
	public const float LEVEL_COUNT_HARD_HIT_MULTI = 0.80f;
	public const float LEVEL_COUNT_HARD_HIT_MULTI_EXT = 0.03f;
	public const int LEVEL_COUNT_HARD_THROW_LIMIT = 48;

	// LEVEL_CRI
	public const float LEVEL_CRI_EASY_ANGLE = 27f;
	public const float LEVEL_CRI_EASY_HIT_NUM = 0.10f;
	public const float LEVEL_CRI_EASY_HIT_NUM_EXT = 0f;
	public const float LEVEL_CRI_EASY_HIT_MULTI = 0.05f;
	public const float LEVEL_CRI_EASY_HIT_MULTI_EXT = 0f;
	public const int LEVEL_CRI_EASY_THROW_LIMIT = 48;

	public const float LEVEL_CRI_NORMAL_ANGLE = 18f;
	public const float LEVEL_CRI_NORMAL_HIT_NUM = 0.70f;
	public const float LEVEL_CRI_NORMAL_HIT_NUM_EXT = 0.01f;
	public const float LEVEL_CRI_NORMAL_HIT_MULTI = 0.50f;
	public const float LEVEL_CRI_NORMAL_HIT_MULTI_EXT = 0.01f;
	public const int LEVEL_CRI_NORMAL_THROW_LIMIT = 48;

	public const float LEVEL_CRI_HARD_ANGLE = 9f;
	public const float LEVEL_CRI_HARD_HIT_NUM = 1.00f;
	public const float LEVEL_CRI_HARD_HIT_NUM_EXT = 0.03f;
	public const float LEVEL_CRI_HARD_HIT_MULTI = 0.80f;
	public const float LEVEL_CRI_HARD_HIT_MULTI_EXT = 0.03f;
	public const int LEVEL_CRI_HARD_THROW_LIMIT = 48;

	// LEVEL_HARF
	public const float LEVEL_HARF_EASY_ANGLE = 27f;
	public const float LEVEL_HARF_EASY_HIT_NUM = 0.10f;
	public const float LEVEL_HARF_EASY_HIT_NUM_EXT = 0f;
	public const float LEVEL_HARF_EASY_HIT_MULTI = 0.05f;
	public const float LEVEL_HARF_EASY_HIT_MULTI_EXT = 0f;
	public const int LEVEL_HARF_EASY_THROW_LIMIT = 48;

	public const float LEVEL_HARF_NORMAL_ANGLE = 18f;
	public const float LEVEL_HARF_NORMAL_HIT_NUM = 0.80f;
	public const float LEVEL_HARF_NORMAL_HIT_NUM_EXT = 0.01f;
	public const float LEVEL_HARF_NORMAL_HIT_MULTI = 0.50f;
	public const float LEVEL_HARF_NORMAL_HIT_MULTI_EXT = 0.01f;
	public const int LEVEL_HARF_NORMAL_THROW_LIMIT = 48;

	public const float LEVEL_HARF_HARD_ANGLE = 9f;
	public const float LEVEL_HARF_HARD_HIT_NUM = 1.00f;
	public const float LEVEL_HARF_HARD_HIT_NUM_EXT = 0.03f;
	public const float LEVEL_HARF_HARD_HIT_MULTI = 0.90f;
	public const float LEVEL_HARF_HARD_HIT_MULTI_EXT = 0.03f;
	public const int LEVEL_HARF_HARD_THROW_LIMIT = 48;

	// LEVEL_RTC
	public const float LEVEL_RTC_EASY_ANGLE = 27f;
	public const float LEVEL_RTC_EASY_HIT_NUM = 0.10f;
	public const float LEVEL_RTC_EASY_HIT_NUM_EXT = 0f;
	public const float LEVEL_RTC_EASY_HIT_MULTI = 0.05f;
	public const float LEVEL_RTC_EASY_HIT_MULTI_EXT = 0f;
	public const int LEVEL_RTC_EASY_THROW_LIMIT = 48;

	public const float LEVEL_RTC_NORMAL_ANGLE = 18f;
	public const float LEVEL_RTC_NORMAL_HIT_NUM = 0.70f;
	public const float LEVEL_RTC_NORMAL_HIT_NUM_EXT = 0.01f;
	public const float LEVEL_RTC_NORMAL_HIT_MULTI = 0.50f;
	public const float LEVEL_RTC_NORMAL_HIT_MULTI_EXT = 0.01f;
	public const int LEVEL_RTC_NORMAL_THROW_LIMIT = 48;

	public const float LEVEL_RTC_HARD_ANGLE = 9f;
	public const float LEVEL_RTC_HARD_HIT_NUM = 1.00f;
	public const float LEVEL_RTC_HARD_HIT_NUM_EXT = 0.03f;
	public const float LEVEL_RTC_HARD_HIT_MULTI = 0.80f;
	public const float LEVEL_RTC_HARD_HIT_MULTI_EXT = 0.03f;
	public const int LEVEL_RTC_HARD_THROW_LIMIT = 48;

	// MULTI
	public const float MULTI_THROW_TIME = 30.0f;

	// ADMOB
	public const string ADMOB_BANNER = "ca-app-pub-0000000000000000/0000000000";
	public const string ADMOB_MIDDLE = "ca-app-pub-0000000000000000/0000000001";
	public const string ADMOB_INTER = "ca-app-pub-0000000000000000/0000000002";

	// CATEGORY
	public const string CATEGORY_CROSS = "CROSSIMAGE";
	public const string CATEGORY_MAINMENU = "MAINMENU";
	public const string CATEGORY_SIDEBAR = "SIDEBAR";
	public const string CATEGORY_DEVPAGE = "GVELROVOLINK";

	// ACTION
	public const string ACTION_VIEW = "VIEW";
	public const string ACTION_CLICK = "CLICK";
	public const string ACTION_SELECT = "SELECT";

	// CATEGORY MORE
	public const string LABEL_MORE_MOREGAME = "MORE_MOREGAME";

	// CLICK MAIN MENU
	public const string LABEL_MAIN_MULTIPLAY = "MAIN_MULTIPLAY";
	public const string LABEL_MAIN_ACHIEVEMENT = "MAIN_ACHIEVEMENTS";
	public const string LABEL_MAIN_LEADERBOARD = "MAIN_LEADERBOARDS";
	public const string LABEL_MAIN_CROSSBANNER = "CROSSBANNER";
	/// <summary>
	/// The value differs from the constant name, so reports list this event under "MAIN_CALLSHOP".
	/// </summary>
	public const string LABEL_MAIN_MOREGAME = "MAIN_CALLSHOP";
	public const string LABEL_MAIN_SHARE = "SHARED";
	public const string LABEL_MAIN_FACEBOOK = "FACEBOOK";
	public const string LABEL_MAIN_REVIEW = "REVIEW";
	public const string LABEL_MAIN_GOOGLEPLUS = "GOOGLEPLUS";
	public const string LABEL_MAIN_GOOGLEGAME = "GOOGLEGAME";
	public const string LABEL_MAIN_END_MOREGAME = "END_CALLSHOP";

	// CLICK SIDE MENU
	public const string LABEL_SIDE_MULTIPLAY = "SIDE_MULTIPLAY";
	public const string LABEL_SIDE_ACHIEVEMENT = "SIDE_ACHIEVEMENTS";
	public const string LABEL_SIDE_LEADERBOARDS = "SIDE_LEADERBOARDS";
	public const string LABEL_SIDE_INVITE = "INVITEFRIEND";
	public const string LABEL_SIDE_INVITE_ACCEPT = "INVITATION";

	// SCREEN (ANALYTICS)
	public const string SCREEN_LOGO = "LOGO";
	public const string SCREEN_MAINMENU = "MAINMENU";
	public const string SCREEN_CLASSIC_SELECT = "SCREEN_CLASSIC_MODE_SELECT";
	public const string SCREEN_CLASSIC_LEVEL = "SCREEN_CLASSIC_LEVEL_SELECT";
	public const string SCREEN_CLASSIC_301 = "SCREEN_CLASSIC_301";
	public const string SCREEN_CLASSIC_501 = "SCREEN_CLASSIC_501";
	public const string SCREEN_CLASSIC_COUNT = "SCREEN_CLASSIC_COUNT_UP";
	public const string SCREEN_CLASSIC_CRIKET = "SCREEN_CLASSIC_CRIKET";
	public const string SCREEN_CLASSIC_HARF = "SCREEN_CLASSIC_HARF_IT";
	public const string SCREEN_CLASSIC_RTC = "SCREEN_CLASSIC_RTC";
	public const string SCREEN_STAGE_SELECT = "SCREEN_STAGE_LEVEL_SELECT";
	public const string SCREEN_STAGE_INGAME = "SCREEN_STAGE_INGAME";
	public const string SCREEN_DUAL_SELECT = "SCREEN_DUAL_MODE_SELECT";
	public const string SCREEN_DUAL_301 = "SCREEN_DUAL_301";
	public const string SCREEN_DUAL_501 = "SCREEN_DUAL_501";
	public const string SCREEN_DUAL_COUNT = "SCREEN_DUAL_COUNT_UP";
	public const string SCREEN_DUAL_CRIKET = "SCREEN_DUAL_CRIKET";
	public const string SCREEN_DUAL_HARF = "SCREEN_DUAL_HARF_IT";
	public const string SCREEN_DUAL_RTC = "SCREEN_DUAL_RTC";
	public const string SCREEN_MULTI = "SCREEN_MULTI";
}
