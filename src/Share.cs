/// <summary>
/// 共有域
/// 2013.04.28
/// </summary>
internal class Share
{
    /// <summary>
    /// 招待のステータス
    /// 報酬発生させないステータス
    /// </summary>
    public const int INVITATION_STATUS_RECEVED_USER_GIVING_BONUS = 1;

    /// <summary>
    /// 招待のステータス
    /// 報酬発生させた後のステータス
    /// </summary>
    public const int INVITATION_STATUS_FINISH = 2;

    /// <summary>
    /// ビルドバージョン
    /// </summary>
    public const string CLIENT_BUILD_VERSION = "1.0.0";

}
