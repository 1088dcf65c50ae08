/*
 * Declares what an HTTP client class must provide: GET and POST requests to a URL, post data,
 * headers and a timeout, with the response text and status code read back as strings.
 */
namespace Net
{
    namespace Manage
    {
        /// <summary>
        /// HTTP通信クラスの共通インターフェース
        /// 2013.04.28
        /// </summary>
        public interface NetManageInterface
        {
            void GetRequest(string url);

            void PostRequest(string url);

            string GetText();

            string GetStatusCode();

            void addPostDataByte(string postData);

            void addHeader(string key, string values);

            void SetTimeOut(long ltimeout);
        }
    }
}
