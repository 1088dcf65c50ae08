// Stand-in for the engine-side HTTP client library (namespace HTTP) that UnityWebManage uses:
// real HTTP through System.Net.Http, sent on a background task.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace HTTP
{
    public class Response
    {
        public string Text;
    }

    public class Request
    {
        static readonly HttpClient client = new HttpClient();
        readonly string method, url;
        readonly byte[] body;
        readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        public volatile bool isDone;
        public Exception exception;
        public Response response;

        public Request(string method, string url) : this(method, url, null) { }

        public Request(string method, string url, byte[] body)
        {
            this.method = method;
            this.url = url;
            this.body = body;
        }

        public void SetHeader(string name, string value)
        {
            headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public void Send()
        {
            Task.Run(async () =>
            {
                try
                {
                    HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), url);
                    foreach (KeyValuePair<string, string> h in headers) message.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    if (body != null) message.Content = new ByteArrayContent(body);
                    HttpResponseMessage answer = await client.SendAsync(message);
                    response = new Response { Text = await answer.Content.ReadAsStringAsync() };
                }
                catch (Exception e)
                {
                    exception = e;
                }
                isDone = true;
            });
        }
    }
}
