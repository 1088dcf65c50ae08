/*
 * Sends blocking requests with HttpWebRequest: setters store headers, body bytes and timeout, then
 * GetRequest or PostRequest creates a new request, copies those settings on, writes any body and
 * reads the whole reply into text for GetText. A WebException is swallowed and leaves text
 * unchanged, which is null on a fresh instance; other exceptions reach the caller.
 */
using System.IO;
using System.Collections;
using System.Text;
using System.Net;

namespace Net
{
    namespace Manage
    {
        public class HttpWebRequestManage : NetManageInterface
        {

            // unityWebの場合使用しない
            protected string text = null;
            protected byte[] postData = null;
            /// <summary>
            /// Milliseconds; 0 keeps HttpWebRequest's own default timeout.
            /// </summary>
            protected long timeout = 0;
            protected string statusCode = null;
            private HttpWebRequest httpWebRequest = null;
            protected Hashtable headers = new Hashtable();
            
            public HttpWebRequestManage()
            {

            }

            private void Initialize(string url,string method)
            {

                this.httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(url);
                this.httpWebRequest.Method = method;

                foreach (DictionaryEntry kvp in headers)
                {
                    // Restricted headers such as Content-Length make Headers.Set throw and must be
                    // set through properties.
                    httpWebRequest.Headers.Set((string)kvp.Key, (string)kvp.Value);
                }

                if (this.timeout != 0)
                {
                    // The long is narrowed to int without a check, so values above int.MaxValue
                    // wrap.
                    this.httpWebRequest.Timeout = (int)this.timeout;

                }
            }

            public void GetRequest(string url)
            {
                this.Initialize(url,"GET");
                this.SendRequest(); //リクエスト送信
            }

            public void PostRequest(string url)
            {
                this.Initialize(url, "POST");

                if (this.postData != null)
                {
                    // ContentLength has to be set before the request stream is opened, and the
                    // stream closed before GetResponse.
                    this.httpWebRequest.ContentLength = this.postData.Length;
                    Stream writeStream = this.httpWebRequest.GetRequestStream();
                    writeStream.Write(this.postData, 0, this.postData.Length);
                    writeStream.Close();
                }

                this.SendRequest(); //リクエスト送信
            }

            // リクエスト送信
            private void SendRequest()
            {
                Stream readstream = null;
                StreamReader reader = null;
                try
                {
                    //リクエスト送信からレスポンスの取得まで行い、HttpWebResponseにキャストする 
                    HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();

                    // ボディ部のストリームを取得
                    readstream = httpWebResponse.GetResponseStream();
                    // StreamReader decodes as UTF-8 unless the body starts with a byte order mark
                    // for another encoding.
                    reader = new StreamReader(readstream);
                    this.text = reader.ReadToEnd();

                }

                catch (WebException)
                {

                }
                finally
                {
                    // Closing in finally releases the streams after a failed read as well.
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    if (readstream != null)
                    {
                        readstream.Close();
                    }
                }
            }


            public string GetText()
            {
                return text;

            }

            /// <summary>
            /// Always empty; this backend records no status code.
            /// </summary>
            public string GetStatusCode()
            {
                return string.Empty;

            }
            /// <summary>
            /// パラメータはObjectでなくByteで加算
            /// </summary>
            /// <param name="postData"></param>
            public void addPostDataByte(string postData)
            {
                this.postData = Encoding.UTF8.GetBytes(postData);
            }

            /// <summary>
            /// Hashtable.Add throws on a repeated key, so each header name can be added once per
            /// instance.
            /// </summary>
            public void addHeader(string key, string values)
            {
                headers.Add(key, values);
            }

            /// <summary>
            /// タイムアウト
            /// </summary>
            /// <param name="ltimeout"></param>
            public void SetTimeOut(long ltimeout)
            {
                this.timeout = ltimeout;
            }
        }
    }

}
