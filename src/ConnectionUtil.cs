/*
 * Resolves the API domain for this build: after SetBuildVersion, GetDomain downloads a server list
 * from SERVER_INFO_URL or the built-in address and keeps the entry matching the version. The
 * domain is cached statically, so later calls skip the request.
 */
using System;

/// <summary>
/// 接続先情報
/// 2013.04.23
/// </summary>
public class ConnectionUtil
{

    private static string s3Url = Environment.GetEnvironmentVariable("SERVER_INFO_URL") ?? "https://server-info.example/";

    private static string buildVersion;

    private static string domain;

    /// <summary>
    /// ビルドバージョンを設定する
    /// 
    /// ビルド番号でAPIのドメインを切り替えるため必須
    /// </summary>
    /// <param name="lbuildVersion"></param>
    public static bool SetBuildVersion(string lbuildVersion)
    {
        buildVersion = lbuildVersion;
        
        return true;
    }

    public static string GetBuildVersion()
    {
        return buildVersion;
    }

    /// <summary>
    /// ドメインの取得
    /// </summary>
    public static string GetDomain()
    {
        if (!SetServerInfo())
        {
            // 失敗
            return null;
        }

        return domain;
    }

    // 接続先情報をS３から取得する
    private static bool SetServerInfo()
    {
        if (domain != null)
        {
            return true;
        }

        // ビルドバージョンをClientにて設定していない場合
        if (buildVersion == null)
        {
            return false;
        }

        NetManage netManage = new NetManage();
        netManage.SetUrl(s3Url);
        netManage.SetTimeOut(20000);
        netManage.SetMethod("GET");
        netManage.UnityWebOn();
        netManage.GetRequest();


        string text = netManage.GetResponse();
        if (text == null)
        {
            // S3にアクセスしていない
            return false;
        }

        // Entries are comma-separated version:domain pairs; with 1.0.0:api-a,1.0.1:api-b and build
        // 1.0.1 the domain is api-b. The last match wins, and a matching entry without a colon
        // throws.
        text = text.Replace("\r", string.Empty).Replace("\n", string.Empty);
        string[] commaList = text.Split(',');

        foreach (string objString in commaList)
        {
            string[] serverInfo = objString.Split(':');
            if (buildVersion.CompareTo(serverInfo[0]) == 0)
            {
                domain = serverInfo[1];
            }
        }
        // Succeeds even with no match; domain stays null, so GetDomain returns null and retries
        // next time.
        return true;
    }

}
