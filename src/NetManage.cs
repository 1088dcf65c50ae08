/*
 * Collects one request's URL, method, query parameters, headers, body and timeout; GetRequest or
 * PostRequest then asks NetFactory for a fresh backend, HttpWebRequest unless UnityWebOn was
 * called, and hands those over. GetResponse reads the text of the latest backend, so it must
 * follow a request call.
 */
using System.Collections;
using System.Text.RegularExpressions;
using Net.Manage;

/// <summary>
/// AndroidとiOSのHTTP通信スイッチクラス
/// 2013.04.28
/// </summary>
public class NetManage
{


    public string url;

    public string method = "GET";

    // POST用のパラメータ
    public string postData;

    // GET用のパラメータ
    public string getData;

    // GET用のパラメータ
    public Hashtable getParamList;

    // 通信のタイムアウト値
    private int timeout;

    // HTTPステータスコード
    protected string statusCode;


    // 通信クラスの指定
    private int useClass;

    /// <summary>
    /// Null until the first GetRequest or PostRequest, so an earlier GetResponse throws.
    /// </summary>
    private NetManageInterface netManage;

    private Hashtable headers = new Hashtable();

    public NetManage()
    {
    }

    /// <summary>
    /// UnityWebを使用するクラスを設定する
    /// </summary>
    public void UnityWebOn()
    {
        useClass = NetFactory.UNITY_WEB;
    }

    public void SetUrl(string url)
    {
        this.url = url;
    }

    /// <summary>
    /// GETメソッドで使用
    /// </summary>
    public void AddGetParams(string key, string param)
    {
        if (getParamList == null)
        {
            getParamList = new Hashtable();
        }
        // camelCase becomes snake_case: requestorId turns into requestor_Id, then requestor_id; a
        // repeated key makes Add throw.
        key = Regex.Replace(key, "([A-Z])", "_$1");
        key = key.ToLower();
        getParamList.Add(key, param);
    }
    public void SetTimeOut(int timeout)
    {
        this.timeout = timeout;
    }

    public void SetMethod(string method)
    {
        this.method = method;
    }

    /// <summary>
    /// APデータのヘッダーに追加を行う
    /// </summary>
    public void AddHeader(string key, string param)
    {
        headers.Add(key, param);
    }

    /// <summary>
    /// APIリクエストの送信
    /// </summary>
    public bool GetRequest()
    {
        string url = this.url;
        // Builds url?k1=v1&k2=v2 in Hashtable order without escaping; with no parameters the bare
        // url is used.
        string urlTemp = this.url + "?";
        int listLength = 0;
        if (this.getParamList != null)
        {


            foreach (DictionaryEntry kvp in this.getParamList)
            {
                urlTemp = urlTemp + kvp.Key + "=" + kvp.Value;
                ++listLength;
                if (listLength < getParamList.Count)
                {
                    urlTemp = urlTemp + "&";
                }
            }
            url = urlTemp;

        }

        netManage = NetFactory.GetInstance(useClass);

        // The default 0 means no change for HttpWebRequest but an immediate timeout for UnityWeb.
        netManage.SetTimeOut(timeout);
        netManage.GetRequest(url);

        return true;
    }

    /// <summary>
    /// APIリクエストの送信
    /// </summary>
    public bool PostRequest()
    {
        netManage = NetFactory.GetInstance(useClass);
        netManage.SetTimeOut(timeout);
        foreach (DictionaryEntry kvp in headers)
        {
            netManage.addHeader((string)kvp.Key, (string)kvp.Value);
        }
        // A null postData makes the UTF-8 conversion throw, so set a body before posting.
        netManage.addPostDataByte(postData);
        netManage.PostRequest(url);


        // Always true; a failed call shows only as null or empty text from GetResponse.
        return true;
    }

    public string GetResponse()
    {
        return netManage.GetText();
    }

    public string GetStatusCode()
    {
        return statusCode;

    }
}
