/*
 * Reply to the invited-finish check: the inherited resultCode plus the finished-invite count, the
 * two invitation point totals and remoteClass.
 */
using System;

namespace Net.Invitation
{
    [Serializable]
    public class CheckInvitedFinishResponseDto : CommonResponseDto
    {

        /// <summary>
        /// 招待に成功して、完了した人の数
        /// </summary>
        public int invitedFinishCount;

        /// <summary>
        /// 招待の報酬発生ポイント
        /// </summary>
        public int issueGivingInvitationPoint;

        public int useGivingInvitationPoint;


        public string remoteClass = "App_Dto_Response_Invitation_CheckInvitedFinish";
    }
}
