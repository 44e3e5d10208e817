/// <summary>
/// String constants for identifiers: two name leaderboards (stage rank and multiplayer rank) and
/// the other thirteen name achievements, grouped by game mode or star threshold in their names.
/// Code refers to an entry by constant name instead of repeating the identifier string. Each value
/// is a const, so it is copied into every referencing assembly when that assembly compiles, and a
/// changed value takes effect only where the referencing code is recompiled.
/// </summary>
public static class GPGSIDs
{
    public const string achievement_multiplayer_10_win = "YOUR_ACHIEVEMENT_ID_MULTIPLAYER_10_WIN";
    public const string leaderboard_stage_rank = "YOUR_LEADERBOARD_ID_STAGE_RANK";
    public const string achievement_classic_501_ten_shot_win = "YOUR_ACHIEVEMENT_ID_CLASSIC_501_TEN_SHOT_WIN";
    public const string achievement_multiplayer_100_win = "YOUR_ACHIEVEMENT_ID_MULTIPLAYER_100_WIN";
    public const string achievement_classic_301_six_shot_win = "YOUR_ACHIEVEMENT_ID_CLASSIC_301_SIX_SHOT_WIN";
    public const string achievement_classic_cricket_200_score = "YOUR_ACHIEVEMENT_ID_CLASSIC_CRICKET_200_SCORE";
    public const string achievement_get_1300_stars = "YOUR_ACHIEVEMENT_ID_GET_1300_STARS";
    public const string achievement_get_600_stars = "YOUR_ACHIEVEMENT_ID_GET_600_STARS";
    public const string leaderboard_multiplayer_rank = "YOUR_LEADERBOARD_ID_MULTIPLAYER_RANK";
    public const string achievement_get_3_stars = "YOUR_ACHIEVEMENT_ID_GET_3_STARS";
    public const string achievement_round_the_clock_24_shot_win = "YOUR_ACHIEVEMENT_ID_ROUND_THE_CLOCK_24_SHOT_WIN";
    public const string achievement_multiplayer_1_win = "YOUR_ACHIEVEMENT_ID_MULTIPLAYER_1_WIN";
    public const string achievement_classic_half_it_100_score = "YOUR_ACHIEVEMENT_ID_CLASSIC_HALF_IT_100_SCORE";
    public const string achievement_classic_count_up_400_score = "YOUR_ACHIEVEMENT_ID_CLASSIC_COUNT_UP_400_SCORE";
    public const string achievement_get_60_stars = "YOUR_ACHIEVEMENT_ID_GET_60_STARS";
}
