/*
 * Checks that the game config is fetched once and cached, and that a failure gives a default
 * config that is not cached. Also checks that the config request is signed and encrypted, and that
 * NetManage sends GET and POST over both of its transports. Reset clears private static fields of
 * ConnectionUtil and ConfigUtil by reflection, so each test fetches anew. The signature and
 * transport tests answer on an HttpListener at Local. Serve is started before the blocking call
 * under test, or nothing would answer that call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Net.Config;
using Xunit;

// The server config. The server stand-in (stubs/Server, "1.0.0:127.0.0.1") must be running;
// the signature and transport tests answer on their own listener at Local instead.
public class ConfigTests
{
    const string Local = "127.0.0.1:18080";
    const BindingFlags Static = BindingFlags.NonPublic | BindingFlags.Static;

    /// <summary>
    /// Points the info lookup at infoUrl and nulls the build version, domain and cached config, so
    /// the next ConfigUtil.Instance fetches again.
    /// </summary>
    static void Reset(string infoUrl)
    {
        typeof(ConnectionUtil).GetField("s3Url", Static).SetValue(null, infoUrl);
        typeof(ConnectionUtil).GetField("buildVersion", Static).SetValue(null, null);
        typeof(ConnectionUtil).GetField("domain", Static).SetValue(null, null);
        typeof(ConfigUtil).GetField("config", Static).SetValue(null, null);
    }

    static HttpListener Listen()
    {
        HttpListener listener = new HttpListener();
        // HttpListener prefixes must end in a slash.
        listener.Prefixes.Add("http://" + Local + "/");
        listener.Start();
        return listener;
    }

    // answers one request with text; gives its method, url, Authorization and body
    static async Task<string[]> Serve(HttpListener listener, string text)
    {
        HttpListenerContext c = await listener.GetContextAsync();
        // Order is method, raw url, Authorization, body, and the tests read the values by these
        // indices.
        string[] got = { c.Request.HttpMethod, c.Request.RawUrl, c.Request.Headers["Authorization"], new StreamReader(c.Request.InputStream).ReadToEnd() };
        c.Response.OutputStream.Write(Encoding.UTF8.GetBytes(text));
        c.Response.Close();
        return got;
    }

    [Fact]
    public void ConfigComesFromServerAndIsKept()
    {
        Reset("http://127.0.0.1/");
        ConnectionUtil.SetBuildVersion(Share.CLIENT_BUILD_VERSION);
        GameConfigResponseDto config = ConfigUtil.Instance;
        Assert.Equal("0", config.resultCode);
        Assert.False(config.invitationExecuteFlag);
        Assert.Same(config, ConfigUtil.Instance);
        // The fetched config sets encryption per request name: off for InvitationIssue, on for
        // CheckInvitedFinish.
        Assert.False(new Auth().EncryptModeOn("InvitationIssue"));
        Assert.True(new Auth().EncryptModeOn("CheckInvitedFinish"));
    }

    [Theory]
    [InlineData("http://127.0.0.1:1/", "1.0.0")] // server down
    [InlineData("http://127.0.0.1/", "9.9.9")] // unknown version
    public void FailureGivesDefaultConfig(string infoUrl, string version)
    {
        Reset(infoUrl);
        ConnectionUtil.SetBuildVersion(version);
        GameConfigResponseDto config = ConfigUtil.Instance;
        Assert.Null(config.resultCode);
        Assert.True(config.invitationExecuteFlag);
        // A default config is not cached, and a second read gives a new object.
        Assert.NotSame(config, ConfigUtil.Instance);
    }

    [Fact]
    public async Task ConfigRequestIsSignedAndEncrypted()
    {
        Reset("http://127.0.0.1/");
        // Sends the config request to the listener here.
        typeof(ConnectionUtil).GetField("domain", Static).SetValue(null, Local);
        using HttpListener listener = Listen();
        Task<string[]> got = Serve(listener, "{\"invitationExecuteFlag\":false}");
        // Instance returns the listener's false flag, which shows the response came from it.
        Assert.False(ConfigUtil.Instance.invitationExecuteFlag);
        string[] r = await got;
        Dictionary<string, string> p = new Dictionary<string, string>();
        // The header holds comma-separated key=value pairs. Each pair is split at its first '=',
        // so Base64 padding at the end of a value stays in that value.
        foreach (string kv in r[2].Split(','))
        {
            p[kv.Substring(0, kv.IndexOf('='))] = kv.Substring(kv.IndexOf('=') + 1);
        }
        Aes aes = Aes.Create();
        // The key is 16 bytes (AES-128), and the nonce serves as the CBC IV, so it must be 16
        // bytes too.
        aes.Key = Encoding.UTF8.GetBytes("YOUR_SECRET_KEY_");
        string data = Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(r[3]), Encoding.UTF8.GetBytes(p["auth_nonce"])));
        Assert.Equal(UnityEngine.SystemInfo.deviceUniqueIdentifier, JsonDocument.Parse(data).RootElement.GetProperty("requestorId").GetString());
        // The auth parameters are listed alphabetically, with data as the plaintext. Then the
        // method, the escaped URL and the escaped list are joined by '&' and signed with HMAC-SHA1
        // under the secret and the token.
        string text = "auth_app_id=YOUR_APP_ID&auth_nonce=" + p["auth_nonce"] + "&auth_signature_method=HMAC-SHA1&auth_timestamp="
            + p["auth_timestamp"] + "&auth_token=" + p["auth_token"] + "&auth_version=1.0&data=" + data;
        string signed = "POST&" + Uri.EscapeDataString("http://" + Local + "/config/gameConfig") + "&" + Uri.EscapeDataString(text);
        byte[] sign = HMACSHA1.HashData(Encoding.UTF8.GetBytes("YOUR_SECRET_KEY_&" + p["auth_token"]), Encoding.UTF8.GetBytes(signed));
        Assert.Equal(Convert.ToBase64String(sign), p["auth_signature"]);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task NetManageSendsThroughEitherTransport(bool unityWeb)
    {
        using HttpListener listener = Listen();
        NetManage get = Manage(unityWeb);
        get.AddGetParams("userId", "7");
        get.AddGetParams("invitationCode", "ab");
        Task<string[]> got = Serve(listener, "got");
        get.GetRequest();
        Assert.Equal("got", get.GetResponse());
        string[] r = await got;
        Assert.Equal("GET", r[0]);
        // userId and invitationCode arrive in the query string as user_id and invitation_code.
        Assert.Contains("user_id=7", r[1]);
        Assert.Contains("invitation_code=ab", r[1]);

        NetManage post = Manage(unityWeb);
        post.postData = "body";
        post.AddHeader("Authorization", "a=1,b=2");
        got = Serve(listener, "posted");
        post.PostRequest();
        Assert.Equal("posted", post.GetResponse());
        // The POST keeps the path, passes the Authorization header through unchanged and sends
        // postData as the body.
        Assert.Equal(new[] { "POST", "/api", "a=1,b=2", "body" }, await got);
    }

    static NetManage Manage(bool unityWeb)
    {
        NetManage manage = new NetManage();
        if (unityWeb) manage.UnityWebOn();
        manage.SetUrl("http://" + Local + "/api");
        manage.SetTimeOut(5000);
        return manage;
    }
}
