/*
 * JSON body for registering an invitation code, carrying the code itself and remoteClass.
 */
namespace Net.Invitation
{
    public class InvitationRegistrationRequestDto : CommonRequestDto
    {
        public string invitationCode;

        public string remoteClass = "App_Dto_Request_Invitation_InvitationRegistration";
    }
}
