/// <summary>
/// API結果
/// 2013.04.28
/// </summary>
internal class ResultCode
{
    /// <summary>
    /// 成功
    /// </summary>
    public const string SUCCESS = "0";

    /// <summary>
    /// 失敗
    /// </summary>
    public const string FAILED = "1";

    /// <summary>
    /// ビルドバージョンがサーバー側と差異がある
    /// (一つ前のバージョンのアプリケーションがインストールされている場合を想定)
    /// </summary>
    public const string BUILD_VERSION_DIFFERENCE = "300";

    /// <summary>
    /// 事前ユーザー && 連携用をすでに発行済み
    /// </summary>
    public const string USER_EXISTS = "2";

    /// <summary>
    /// 招待コードが存在しない
    /// </summary>
    public const string NOT_EXIST_INVITATION_CODE = "3";

    /// <summary>
    /// すでに招待コードが登録されている
    /// </summary>
    public const string ALREADY_EXIST_INVITATION_CODE = "4";

    /// <summary>
    /// 自身の招待コードを登録しようと試みた
    /// </summary>
    public const string IT_OWN_INVITATION_CODE = "5";

    public const string INVITED_FINISH_NOTHING    = "6"; // 端末差異吸収のために招待完了がなかった場合も成功としてClientに返す

}
