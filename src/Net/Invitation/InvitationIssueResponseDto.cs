/*
 * Reply to the issue request: the inherited resultCode, the issued invitationCode and the
 * remoteClass tag.
 */
using System;

namespace Net.Invitation
{
    [Serializable]
    public class InvitationIssueResponseDto:CommonResponseDto
    {

        // 発行した招待コード
        public string invitationCode;


        public string remoteClass = "App_Dto_Response_Invitation_InvitationIssue";
    }
}
