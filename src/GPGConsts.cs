/*
 * Collects string constants for achievement identifiers, plus one leaderboard identifier, in a
 * static class that cannot be instantiated. Callers name a goal through the constant instead of
 * repeating the literal, so each identifier has a single place to change. Every member is const,
 * so its value is copied into calling code at compile time, and an edited value only reaches
 * assemblies that are rebuilt. Several of these values also appear in GooglePlayConstants under
 * other names, so an edit here should be matched there.
 */
using UnityEngine;

public static class GPGConsts {
	/// <summary>
	/// Same value as GooglePlayConstants.achievement_aczik2, so both names resolve to one
	/// identifier.
	/// </summary>
	public const string achievement_like_a_boss = "ACHIEVEMENT_ID_LIKE_A_BOSS";

	public const string achievement_shooting_mama = "ACHIEVEMENT_ID_SHOOTING_MAMA";

	public const string achievement_adept = "ACHIEVEMENT_ID_ADEPT";

	public const string achievement_precision = "ACHIEVEMENT_ID_PRECISION";

	public const string achievement_its_dead = "ACHIEVEMENT_ID_ITS_DEAD";

	public const string achievement_pills_here = "ACHIEVEMENT_ID_PILLS_HERE";

	public const string achievement_monkey_business = "ACHIEVEMENT_ID_MONKEY_BUSINESS";

	public const string achievement_who_flashed_me = "ACHIEVEMENT_ID_WHO_FLASHED_ME";

	public const string achievement_luck = "ACHIEVEMENT_ID_LUCK";

	public const string achievement_novice = "ACHIEVEMENT_ID_NOVICE";

	/// <summary>
	/// The only leaderboard constant among the achievement ones; its value matches
	/// GooglePlayConstants.leaderboard_testowa_tabela exactly.
	/// </summary>
	public const string leaderboard_testowa_tabela = "LEADERBOARD_ID_TESTOWA_TABELA";

	public const string achievement_chicken_lord = "ACHIEVEMENT_ID_CHICKEN_LORD";

	public const string achievement_garlic_breath = "ACHIEVEMENT_ID_GARLIC_BREATH";

	public const string achievement_to_the_stars = "ACHIEVEMENT_ID_TO_THE_STARS";

	public const string achievement_deep_thought = "ACHIEVEMENT_ID_DEEP_THOUGHT";

	/// <summary>
	/// Same value as GooglePlayConstants.achievement_aczik1.
	/// </summary>
	public const string achievement_capable = "ACHIEVEMENT_ID_CAPABLE";

	public const string achievement_shiny_stones = "ACHIEVEMENT_ID_SHINY_STONES";

	public const string achievement_budget_cuts = "ACHIEVEMENT_ID_BUDGET_CUTS";

	public const string achievement_finder = "ACHIEVEMENT_ID_FINDER";

	public const string achievement_bless_you = "ACHIEVEMENT_ID_BLESS_YOU";

	public const string achievement_impossibru = "ACHIEVEMENT_ID_IMPOSSIBRU";

	public const string achievement_bang_bang = "ACHIEVEMENT_ID_BANG_BANG";

	public const string achievement_sharp_eye = "ACHIEVEMENT_ID_SHARP_EYE";

	public const string achievement_beat_that = "ACHIEVEMENT_ID_BEAT_THAT";

	public const string achievement_long_way_down = "ACHIEVEMENT_ID_LONG_WAY_DOWN";

	public const string achievement_good_game = "ACHIEVEMENT_ID_GOOD_GAME";

	public const string achievement_predator = "ACHIEVEMENT_ID_PREDATOR";

	public const string achievement_gatling_gun = "ACHIEVEMENT_ID_GATLING_GUN";

	public const string achievement_sniper = "ACHIEVEMENT_ID_SNIPER";

	public const string achievement_blip_blip = "ACHIEVEMENT_ID_BLIP_BLIP";

	public const string achievement_pyromania = "ACHIEVEMENT_ID_PYROMANIA";

	public const string achievement_causal = "ACHIEVEMENT_ID_CAUSAL";

	public const string achievement_hunter = "ACHIEVEMENT_ID_HUNTER";

	public const string achievement_green_and_ugly = "ACHIEVEMENT_ID_GREEN_AND_UGLY";

	public const string achievement_score_master = "ACHIEVEMENT_ID_SCORE_MASTER";

	public const string achievement_hardcore = "ACHIEVEMENT_ID_HARDCORE";

	public const string achievement_noob_start = "ACHIEVEMENT_ID_NOOB_START";

	public const string achievement_no_escape = "ACHIEVEMENT_ID_NO_ESCAPE";

	public const string achievement_addiction = "ACHIEVEMENT_ID_ADDICTION";

	public const string achievement_unstoppable = "ACHIEVEMENT_ID_UNSTOPPABLE";

	public const string achievement_clean_up = "ACHIEVEMENT_ID_CLEAN_UP";

}
