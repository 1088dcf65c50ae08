/*
 * Lazily fetches the game config through GameConfig.ApiRequest and caches it statically. Only a
 * non-null reply is cached; otherwise a new default object, with all encryption flags true, is
 * returned and the next access tries again.
 */
using Net.Config;

/// <summary>
/// APIに問い合わせを行う際のユーティリティ
/// ゲーム設定値を返却します
/// 2013.04.23
/// </summary>
public class ConfigUtil
{

    private static GameConfigResponseDto config = null;

    public static GameConfigResponseDto Instance
    {
        get
        {
            if (config != null)
            {
                return config;
            }
            GameConfig gameConfig = new GameConfig();
            GameConfigResponseDto responseDto = gameConfig.ApiRequest();
            if (responseDto != null)
            {
                config = responseDto;
            }
            else
            {
                responseDto = new GameConfigResponseDto();
            }
            return responseDto;
        }
    }
}
