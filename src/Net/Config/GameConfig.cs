/*
 * Init prepares a fresh Auth for an encrypted POST to the gameConfig endpoint; ApiRequest then
 * serializes the request DTO with the requestor id, sends it and deserializes the reply, returning
 * null when no text came back.
 */
using Net.Config;


namespace Net.Config
{
    /// <summary>
    /// ゲーム設定値取得クラス
    /// 
    /// 2013.04.28
    /// 
    /// </summary>
    public class GameConfig : BaseClient
    {
        public GameConfig()
        {
            
        }

        public void Init()
        {
            auth = new Auth();

            url = NetUtil.GetApiRequestUrl("/config/gameConfig");

            auth.SetMethod("POST");
            auth.SetUrl(url);
            auth.SetAppId(Common.APP_ID);
            auth.SetAuthNonce(NetUtil.GetNonce());
            auth.SetAuthVersion(Common.AUTH_VERSION);
            auth.SetAuthToken(NetUtil.GetAuthToken());
            // Forced instead of EncryptModeOn, which reads ConfigUtil.Instance, and that in turn
            // calls this very request when no config is cached.
            auth.CompulsionEncryptModeOn();
            auth.SetSecretKey(Common.AUTH_SECRET_KEY);

        }

        /// <summary>
        /// コントローラークラスのメソッドを呼ばずに使用する場合
        /// </summary>
        public GameConfigResponseDto ApiRequest()
        {
            this.Init();
            GameConfigRequestDto requestDto = new GameConfigRequestDto();

            requestDto.requestorId = NetUtil.GetAuthRequestorId();

            string postData = JsonUtil.GetSerialize(requestDto);
            auth.SetPostData(postData);

            string resultJsonPost = auth.AuthRequest();
            if (resultJsonPost == null) return null;
            return JsonUtil.GetDeserialize<GameConfigResponseDto>(resultJsonPost);
        }

    }
}
