/*
 * Game config reply; Auth.EncryptModeOn reads the encryptionEnableFlag fields by name through
 * reflection, and their true defaults make a fallback instance encrypt every request.
 */
using System;
using UnityEngine;

namespace Net.Config
{
    /// <summary>
    /// レスポンス情報格納
    /// 
    /// 2013.04.28
    /// </summary>
    [Serializable]
    public class GameConfigResponseDto : CommonResponseDto
    {
        public string remoteClass = "App_Dto_Response_Config_GameConfig";
        public bool encryptionEnableFlagCheckInvitedFinish = true;
        public bool encryptionEnableFlagInvitationIssue = true;
        public bool encryptionEnableFlagInvitationRegistration = true;
        public bool invitationExecuteFlag = true;

    }

}
