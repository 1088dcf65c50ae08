using System;
using UnityEngine;

/// <summary>
/// 通信用の汎用メソッド群
/// 2013.04.23
/// </summary>
public class NetUtil
{
    /// <summary>
    /// APIのURLを取得する
    /// </summary>
    public static string GetApiRequestUrl(string api)
    {
        return "http://" + ConnectionUtil.GetDomain() + api;
    }

    /// <summary>
    /// 16文字のnonce(暗号化のIVにも使用)
    /// </summary>
    public static string GetNonce()
    {
        return Guid.NewGuid().ToString("N").Substring(0, 16);
    }

    /// <summary>
    /// 認証トークン(ログイン前のため空)
    /// </summary>
    public static string GetAuthToken()
    {
        return string.Empty;
    }

    /// <summary>
    /// 端末ID
    /// </summary>
    public static string GetAuthRequestorId()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    /// <summary>
    /// URLエンコード(RFC3986)
    /// </summary>
    public static string EscapeUrl(string text)
    {
        return Uri.EscapeDataString(text);
    }
}
