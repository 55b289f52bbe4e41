/*
 * Numbered aliases for six achievement identifiers and one leaderboard identifier, all reusing
 * GPGConsts values.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public static class GooglePlayConstants {
	/// <summary>
	/// aczik1 to aczik6 equal GPGConsts capable, like_a_boss, beat_that, chicken_lord,
	/// green_and_ugly and garlic_breath, in that order.
	/// </summary>
	public const string achievement_aczik1 = "ACHIEVEMENT_ID_CAPABLE";
	public const string achievement_aczik2 = "ACHIEVEMENT_ID_LIKE_A_BOSS";
	public const string achievement_aczik3 = "ACHIEVEMENT_ID_BEAT_THAT";
	public const string achievement_aczik4 = "ACHIEVEMENT_ID_CHICKEN_LORD";
	public const string achievement_aczik5 = "ACHIEVEMENT_ID_GREEN_AND_UGLY";
	public const string achievement_aczik6 = "ACHIEVEMENT_ID_GARLIC_BREATH";
	public const string leaderboard_testowa_tabela = "LEADERBOARD_ID_TESTOWA_TABELA";
}
