/*
 * Reply to a code registration: the inherited resultCode, which can be compared with the
 * ResultCode constants, plus the points the invited user spent and the remoteClass tag.
 */
using System;

namespace Net.Invitation
{
    /// <summary>
    /// 招待コード送信結果を受け取る
    /// 
    /// マスタに在庫がある招待コードを尋ねた際に新しい招待コードを割り当てます。
    /// 発行した招待コードは再利用しません。
    /// 
    /// 使用ユーザーがすべて使いきってから使用済みの招待コードを再び作成し再利用はします。
    /// </summary>
    [Serializable]
    public class InvitationRegistrationResponseDto : CommonResponseDto
    {

        /// <summary>
        /// 【招待された人が】使用した招待ポイント
        /// 招待した人の招待ポイントは当リクエスト終了時にまだ加算されていない
        /// </summary>
        public int useGivingInvitationPoint;

        public string remoteClass = "App_Dto_Response_Invitation_InvitationRegistration";
    }
}
