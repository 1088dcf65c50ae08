/*
 * Maps a backend number to a new NetManageInterface implementation; NetManage asks it afresh for
 * every request.
 */
namespace Net
{
    namespace Manage
    {
        public class NetFactory
        {
            public const int HTTP_WEB_REQUEST = 0;
            public const int UNITY_WEB = 1;
            public NetFactory()
            {

            }
            public static NetManageInterface GetInstance(int type)
            {
                switch (type)
                {
                    case HTTP_WEB_REQUEST:
                        return new HttpWebRequestManage();
                    case UNITY_WEB:
                        return new UnityWebManage();
                    // Unknown numbers fall back to HttpWebRequestManage, so only 1 selects
                    // UnityWebManage.
                    default:
                        return new HttpWebRequestManage();
                }



            }
        }

    }
}
