/*
 * JSON body for the game config call; remoteClass is sent beside the inherited fields.
 */
namespace Net.Config
{
    public class GameConfigRequestDto : CommonRequestDto
    {
        public string remoteClass = "App_Dto_Request_Config_GameConfig";
    }

}
