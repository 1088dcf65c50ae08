/// <summary>
/// ゲーム定義
/// </summary>
public class GameDefine
{
    // 上限値
    public const int MAX_MONEY = 99999999;
    /// <summary>
    /// The integer totals share the cap 99999999; the time caps of 359999 equal 99 h 59 min 59 s if
    /// counted in seconds.
    /// </summary>
    public const int MAX_TOTAL_GAMES = 99999999;
    public const int MAX_TOTAL_COINS = 99999999;
    public const int MAX_TOTAL_KILLS = 99999999;
    public const float MAX_TOTAL_PLAY_TIME = 359999.0f;
    public const float MAX_HIGHEST_TIME = 359999.0f;
    public const int MAX_HIGHEST_KILL = 99999;
    public const int MAX_CONSUME_ITEM = 99;
    /// <summary>
    /// Matches the fifty stage names level_01 to level_50 that Levels registers.
    /// </summary>
    public const int MAX_PUSH_STAGE_NUM = 50;
    public const int MAX_SUM_CHARGE = 99999999;

    // 広告
    public const string ADMOB_BANNER_ID = "YOUR_ADMOB_BANNER_ID";
    public const string ADMOB_INTERSTITIAL_ID = "YOUR_ADMOB_INTERSTITIAL_ID";
    public static readonly string[] ADMOB_TEST_DEVICES = { };
}
