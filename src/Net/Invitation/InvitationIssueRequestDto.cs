/*
 * JSON body for the invitation code issue request, with remoteClass sent beside the inherited
 * fields.
 */
namespace Net.Invitation
{
    /// <summary>
    /// 招待コード発行リクエスト
    /// </summary>
    public class InvitationIssueRequestDto : CommonRequestDto
    {
        public string remoteClass = "App_Dto_Request_Invitation_InvitationIssue";
    }
}
