/*
 * Shared url and Auth fields that API clients such as GameConfig fill in Init.
 */
namespace Net
{
    public class BaseClient
    {
        protected string url;

        public Auth auth;


    }
}
