/// <summary>
/// アプリケーション全体で使用する変数
/// 2013.04.28
/// </summary>
internal class Common
{
    public const string APP_ID = "YOUR_APP_ID";

    /// <summary>
    /// CreateSignature always computes HMAC-SHA1, so this value only names the algorithm sent with
    /// the request.
    /// </summary>
    public const string AUTH_SIGNATURE_METHOD = "HMAC-SHA1";

    public const string AUTH_VERSION = "1.0";

    public const string AUTH_SECRET_KEY = "YOUR_SECRET_KEY_";
}
