/*
 * Sends requests through the HTTP library's Request, then blocks the calling thread in a polling
 * loop until the request finishes, reports an exception, or runs past the timeout. Headers, body
 * and timeout are stored first; GetRequest and PostRequest copy the headers onto a new Request,
 * send it and poll.
 */
using System.Collections;
using System.Text;
using HTTP;

namespace Net
{
    namespace Manage
    {
        public class UnityWebManage : NetManageInterface
        {
            /// <summary>
            /// Starts empty, so a failed or timed-out request reports an empty string, not null.
            /// </summary>
            protected string text = string.Empty;
            protected byte[] postData = null;
            /// <summary>
            /// Milliseconds; with the default 0 the first poll already counts as a timeout unless
            /// the request is done.
            /// </summary>
            protected long timeout = 0;
            protected string statusCode = null;

            private long accessTime;
            private bool timeoutFlag = false;

            private Request r;
            protected Hashtable headers = new Hashtable();

            public UnityWebManage()
            {

            }

            public void GetRequest(string url)
            {
                this.r = new Request("GET", url);

                foreach (string kvp in headers.Keys)
                {
                    r.SetHeader(kvp, (string)headers[kvp]);
                }
                r.Send();
                SendRequest();

            }

            public void PostRequest(string url)
            {
                this.r = new Request("POST", url,postData);
                foreach (string kvp in headers.Keys)
                {
                    r.SetHeader(kvp, (string)headers[kvp]);
                }
                r.Send();
                SendRequest();
            }

            private void SendRequest()
            {
                // Busy-waits on this thread; with timeout 20000 it gives up once 20000 ms have
                // passed after Send.
                long start = Util.Timestamp() ;
                
                do
                {
                    accessTime = Util.Timestamp() - start;

                    if (r.exception != null) 
                    {
                        break;
                    }

                    if (r.isDone)
                    {
                        break;
                    }

                    if (accessTime >= timeout)
                    {
                        timeoutFlag = true;
                        break;
                    }

                }while(true);

                if(timeoutFlag)
                {
                    text = string.Empty;
                    
                }

                // Text is read only from a finished, not timed-out request with a response; after
                // an exception the earlier text stays.
                if (r.isDone && !timeoutFlag && r.response != null)
                {
                    text = r.response.Text;
                }
            }

            public string GetText()
            {
                return text;

            }

            public string GetStatusCode()
            {
                return statusCode;

            }
            public void addPostDataByte(string postData)
            {
                this.postData = Encoding.UTF8.GetBytes(postData);
            }

            public void addHeader(string key, string values)
            {
                headers.Add(key, values);
            }
            public void SetTimeOut(long ltimeout)
            {
                this.timeout = ltimeout;
            }

        }
    }

}
