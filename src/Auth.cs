/*
 * Signs and sends one API request: setters fill the credentials, method, URL and body, then
 * AuthRequest runs CreateSignature, SetAuthorization and, for an encrypted POST, EncryptString
 * before NetManage sends it. The signature covers the plaintext body, so encryption must come
 * after signing, and the header needs authSignature to exist. The timestamp is fixed at
 * construction, and a second AuthRequest on one instance throws because the Authorization header
 * is added to a Hashtable again.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

/// <summary>
/// 認証認可
/// 2013.04.23
/// </summary>
public class Auth
{
    // アプリケーションID
    private string appId;
    // 署名生成用nonce
    private string authNonce;

    /// <summary>
    /// Milliseconds since the Unix epoch, set once in the constructor and reused by every signature
    /// this instance makes.
    /// </summary>
    private string authTimestamp;

    private string authVersion;
    // token
    private string authToken;

    private string authSignatureMethod = Common.AUTH_SIGNATURE_METHOD;

    private string secretKey;

    private string authSignature;

    private NetManage netManage;

    /// <summary>
    /// Defaults to true, so a POST body is encrypted unless a false config flag or EncryptModeOff
    /// clears it.
    /// </summary>
    private bool encryptFlag = true;
    private SortedDictionary<string, string> signatureParams;

    protected string authorization;

    public Auth()
    {
        // タイムスタンプはlongのタイムスタンプを文字列に変換
        authTimestamp = Util.Timestamp().ToString();
        netManage = new NetManage();
        // Switches this instance from NetManage's default HttpWebRequest backend to
        // UnityWebManage.
        netManage.UnityWebOn();
    }

    public void SetMethod(string method)
    {
        netManage.SetMethod(method);
    }

    public void SetUrl(string url)
    {
        netManage.url = url;
    }

    /// <summary>
    /// Reads the public field named encryptionEnableFlag plus className from the cached config by
    /// reflection, e.g. InvitationIssue reads encryptionEnableFlagInvitationIssue. An unknown name
    /// enables encryption, and getting the config may itself send the game config request.
    /// </summary>
    public bool EncryptModeOn(string className)
    {
        Net.Config.GameConfigResponseDto gameConfigResponseDto = ConfigUtil.Instance;

        Type objType = gameConfigResponseDto.GetType();
        System.Reflection.FieldInfo fieldInfo = objType.GetField("encryptionEnableFlag" + className);

        if (fieldInfo == null)
        {
            this.encryptFlag = true;
            return true;
        }

        this.encryptFlag = (bool)fieldInfo.GetValue(gameConfigResponseDto);
        return this.encryptFlag;
    }

    /// <summary>
    /// Sets the flag without consulting ConfigUtil, which lets GameConfig encrypt before any config
    /// exists.
    /// </summary>
    public bool CompulsionEncryptModeOn()
    {
        this.encryptFlag = true;
        return this.encryptFlag;
    }

    public void EncryptModeOff()
    {
        this.encryptFlag = false;
    }

    public void SetAppId(string appId)
    {
        this.appId = appId;
    }

    public void SetAuthNonce(string authNonce)
    {
        this.authNonce = authNonce;
    }

    public void SetAuthVersion(string authVersion)
    {
        this.authVersion = authVersion;
    }

    public void SetAuthToken(string authToken)
    {
        this.authToken = authToken;
    }



    public void SetSecretKey(string secretKey)
    {
        this.secretKey = secretKey;
    }


    public void SetPostData(String lpostData)
    {
        netManage.postData = lpostData;
    }


    /// <summary>
    /// Signs every auth parameter except the signature, plus the body as data and any GET
    /// parameters, sorted by key and joined as a=1&amp;b=2. The signed string is the escaped
    /// method, URL and that text joined by &amp;, keyed with secretKey&amp;authToken. A GET
    /// parameter named like one of these keys makes Add throw.
    /// </summary>
    void CreateSignature()
    {
        signatureParams = new SortedDictionary<string, string>();
        signatureParams.Add("auth_app_id", appId);
        signatureParams.Add("auth_nonce", authNonce);
        signatureParams.Add("auth_signature_method", authSignatureMethod);
        signatureParams.Add("auth_timestamp", authTimestamp);
        signatureParams.Add("auth_version", authVersion);
        signatureParams.Add("auth_token", this.authToken);

        if (this.netManage.postData != null)
        {
            signatureParams.Add("data", this.netManage.postData) ;
        }


        // get値も含めて作成
        if (this.netManage.getParamList != null)
        {
            foreach (DictionaryEntry kvp in this.netManage.getParamList)
            {
                signatureParams.Add((string)(kvp.Key), (string)(kvp.Value));
            }
        }

        string text = String.Empty;
        int listLength = 0;
        foreach (KeyValuePair<string, string> kvp in signatureParams)
        {
            text = text + kvp.Key + "=" + kvp.Value;
            ++listLength;
            if (listLength < signatureParams.Count )
            {

                text = text + "&";
            }
        }

        string signatureText = NetUtil.EscapeUrl(netManage.method) + "&" + NetUtil.EscapeUrl(netManage.url) + "&" + NetUtil.EscapeUrl(text);
        string signatureKey = secretKey + "&" + authToken;

        // 署名
        byte[] signTextByte = Encoding.UTF8.GetBytes(signatureText);
        HMACSHA1 hmac = new HMACSHA1();
        hmac.Key = Encoding.UTF8.GetBytes(signatureKey);

        // ハッシュメソッドで暗号化
        byte[] result = hmac.ComputeHash(signTextByte);

        // base64エンコード

        this.authSignature = Convert.ToBase64String(result);

    }

    /// <summary>
    /// AES with 128-bit blocks in CBC mode with PKCS7 padding, output as Base64. The IV is the
    /// nonce's UTF-8 bytes and must be 16 long; the key is the secret's UTF-8 bytes and must be 16,
    /// 24 or 32 long. A 20-byte body pads to 32 bytes, giving 44 characters.
    /// </summary>
    public string EncryptString()
    {
        string Key = secretKey;
        string IV  = authNonce;
        string DecryptText = netManage.postData;
        string ret = string.Empty;

        // Declarations
        RijndaelManaged rijn;

        // Instantiate Rijndael
        rijn = new RijndaelManaged();
        rijn.BlockSize = 128;
        rijn.KeySize = 128;

        rijn.IV = Encoding.UTF8.GetBytes(IV);
        rijn.Key = Encoding.UTF8.GetBytes(Key);
        rijn.Mode = CipherMode.CBC;
        rijn.Padding = PaddingMode.PKCS7;


        // 暗号化対象文字列を暗号化
        byte[] toEncryptBytes = System.Text.Encoding.UTF8.GetBytes(DecryptText);

        using (ICryptoTransform encryptTransform = rijn.CreateEncryptor())
        {
            byte[] resultBytes = encryptTransform.TransformFinalBlock(toEncryptBytes, 0, toEncryptBytes.Length);

            ret = Convert.ToBase64String(resultBytes);

        }

        return ret;

    }

    /// <summary>
    /// Returns the UnityWeb backend's text, which is an empty string when the request timed out or
    /// failed.
    /// </summary>
    public string AuthRequest()
    {

        CreateSignature();
        SetAuthorization();

        // UnityWebManage polls for at most this many milliseconds.
        netManage.SetTimeOut(30000);
        if ("POST" == netManage.method)
        {
            if (this.encryptFlag)
            {
                netManage.postData = EncryptString();
            }
            netManage.PostRequest();
        }
        else
        {
            netManage.GetRequest();
        }


        return netManage.GetResponse();
    }


    /// <summary>
    /// Joins the seven auth values, signature included, as key=value pairs separated by commas into
    /// the Authorization header; run it after CreateSignature.
    /// </summary>
    public void SetAuthorization()
    {
        Dictionary<string, string> AuthenticationParams = new Dictionary<string, string>();
        AuthenticationParams.Add("auth_app_id", appId);
        AuthenticationParams.Add("auth_nonce", authNonce);
        AuthenticationParams.Add("auth_timestamp", authTimestamp);
        AuthenticationParams.Add("auth_signature_method", authSignatureMethod);
        AuthenticationParams.Add("auth_version", authVersion);
        AuthenticationParams.Add("auth_token", authToken);
        AuthenticationParams.Add("auth_signature", authSignature);

        String text = String.Empty;
        int listLength = 0;
        foreach (KeyValuePair<string, string> kvp in AuthenticationParams)
        {
            text = text + kvp.Key + "=" + kvp.Value;
            ++listLength;
            if (listLength < AuthenticationParams.Count)
            {
                text = text + ",";
            }
        }

        netManage.AddHeader("Authorization", text);
    }



}
