/*
 * JSON body for the invited-finish check, with remoteClass sent beside the inherited fields.
 */
namespace Net.Invitation
{
    public class CheckInvitedFinishRequestDto : CommonRequestDto
    {
        public string remoteClass = "App_Dto_Request_Invitation_CheckInvitedFinish";
    }
}
