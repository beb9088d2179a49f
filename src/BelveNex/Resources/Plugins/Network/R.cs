// The plug-in's own texts, read from R.resx. One property per key that code names; the
// host reads the keys that attributes name (some are no identifiers) through ResourceManager.
using System.Globalization;
using System.Resources;

namespace BelveNex.Resources.Plugins.Network
{
    public class R
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                    resourceManager = new ResourceManager("BelveNex.Resources.Plugins.Network.R", typeof(R).Assembly);
                return resourceManager;
            }
        }

        public static CultureInfo Culture { get; set; }

        public static string ActionDescriptionDDE1 { get { return ResourceManager.GetString("ActionDescriptionDDE1", Culture); } }
        public static string ActionDescriptionFacebook1 { get { return ResourceManager.GetString("ActionDescriptionFacebook1", Culture); } }
        public static string ActionDescriptionNetwork1 { get { return ResourceManager.GetString("ActionDescriptionNetwork1", Culture); } }
        public static string ActionDescriptionSendIM1 { get { return ResourceManager.GetString("ActionDescriptionSendIM1", Culture); } }
        public static string ActionDescriptionTwitter1 { get { return ResourceManager.GetString("ActionDescriptionTwitter1", Culture); } }
        public static string ActionTitleDDE { get { return ResourceManager.GetString("ActionTitleDDE", Culture); } }
        public static string ActionTitleFacebook { get { return ResourceManager.GetString("ActionTitleFacebook", Culture); } }
        public static string ActionTitleNetwork { get { return ResourceManager.GetString("ActionTitleNetwork", Culture); } }
        public static string ActionTitleSendIM { get { return ResourceManager.GetString("ActionTitleSendIM", Culture); } }
        public static string ActionTitleTwitter { get { return ResourceManager.GetString("ActionTitleTwitter", Culture); } }
        public static string ActivityLabelDDEExecute { get { return ResourceManager.GetString("ActivityLabelDDEExecute", Culture); } }
        public static string ActivityLabelDDEPoke { get { return ResourceManager.GetString("ActivityLabelDDEPoke", Culture); } }
        public static string ActivityLabelDDERequest { get { return ResourceManager.GetString("ActivityLabelDDERequest", Culture); } }
        public static string ActivityLabelFacebookAnalytics { get { return ResourceManager.GetString("ActivityLabelFacebookAnalytics", Culture); } }
        public static string ActivityLabelFacebookCreateSession { get { return ResourceManager.GetString("ActivityLabelFacebookCreateSession", Culture); } }
        public static string ActivityLabelFacebookEndSession { get { return ResourceManager.GetString("ActivityLabelFacebookEndSession", Culture); } }
        public static string ActivityLabelFacebookQuery { get { return ResourceManager.GetString("ActivityLabelFacebookQuery", Culture); } }
        public static string ActivityLabelFacebookSearch { get { return ResourceManager.GetString("ActivityLabelFacebookSearch", Culture); } }
        public static string ActivityLabelFacebookUpdateStatus { get { return ResourceManager.GetString("ActivityLabelFacebookUpdateStatus", Culture); } }
        public static string ActivityLabelFacebookUploadPhoto { get { return ResourceManager.GetString("ActivityLabelFacebookUploadPhoto", Culture); } }
        public static string ActivityLabelNetworkConnect { get { return ResourceManager.GetString("ActivityLabelNetworkConnect", Culture); } }
        public static string ActivityLabelNetworkDisconnect { get { return ResourceManager.GetString("ActivityLabelNetworkDisconnect", Culture); } }
        public static string ActivityLabelNetworkDisconnectNetworkDrive { get { return ResourceManager.GetString("ActivityLabelNetworkDisconnectNetworkDrive", Culture); } }
        public static string ActivityLabelNetworkMapNetworkDrive { get { return ResourceManager.GetString("ActivityLabelNetworkMapNetworkDrive", Culture); } }
        public static string ActivityLabelNetworkPing { get { return ResourceManager.GetString("ActivityLabelNetworkPing", Culture); } }
        public static string ActivityLabelPingSend { get { return ResourceManager.GetString("ActivityLabelPingSend", Culture); } }
        public static string ActivityLabelTwitterDeleteStatus { get { return ResourceManager.GetString("ActivityLabelTwitterDeleteStatus", Culture); } }
        public static string ActivityLabelTwitterFollowUser { get { return ResourceManager.GetString("ActivityLabelTwitterFollowUser", Culture); } }
        public static string ActivityLabelTwitterGetDirectMessage { get { return ResourceManager.GetString("ActivityLabelTwitterGetDirectMessage", Culture); } }
        public static string ActivityLabelTwitterGetFollowers { get { return ResourceManager.GetString("ActivityLabelTwitterGetFollowers", Culture); } }
        public static string ActivityLabelTwitterGetFriends { get { return ResourceManager.GetString("ActivityLabelTwitterGetFriends", Culture); } }
        public static string ActivityLabelTwitterGetMentions { get { return ResourceManager.GetString("ActivityLabelTwitterGetMentions", Culture); } }
        public static string ActivityLabelTwitterGetStatus { get { return ResourceManager.GetString("ActivityLabelTwitterGetStatus", Culture); } }
        public static string ActivityLabelTwitterGetTimeline { get { return ResourceManager.GetString("ActivityLabelTwitterGetTimeline", Culture); } }
        public static string ActivityLabelTwitterSearch { get { return ResourceManager.GetString("ActivityLabelTwitterSearch", Culture); } }
        public static string ActivityLabelTwitterSendDirectMessage { get { return ResourceManager.GetString("ActivityLabelTwitterSendDirectMessage", Culture); } }
        public static string ActivityLabelTwitterStopFollowingUser { get { return ResourceManager.GetString("ActivityLabelTwitterStopFollowingUser", Culture); } }
        public static string ActivityLabelTwitterUpdateStatus { get { return ResourceManager.GetString("ActivityLabelTwitterUpdateStatus", Culture); } }
        public static string ActivitySDDDEExecute { get { return ResourceManager.GetString("ActivitySDDDEExecute", Culture); } }
        public static string ActivitySDDDEPoke { get { return ResourceManager.GetString("ActivitySDDDEPoke", Culture); } }
        public static string ActivitySDDDERequest { get { return ResourceManager.GetString("ActivitySDDDERequest", Culture); } }
        public static string ActivitySDFacebookAnalytics { get { return ResourceManager.GetString("ActivitySDFacebookAnalytics", Culture); } }
        public static string ActivitySDFacebookAnalytics2 { get { return ResourceManager.GetString("ActivitySDFacebookAnalytics2", Culture); } }
        public static string ActivitySDFacebookAnalytics3 { get { return ResourceManager.GetString("ActivitySDFacebookAnalytics3", Culture); } }
        public static string ActivitySDFacebookCreateSession { get { return ResourceManager.GetString("ActivitySDFacebookCreateSession", Culture); } }
        public static string ActivitySDFacebookEndSession { get { return ResourceManager.GetString("ActivitySDFacebookEndSession", Culture); } }
        public static string ActivitySDFacebookQuery { get { return ResourceManager.GetString("ActivitySDFacebookQuery", Culture); } }
        public static string ActivitySDFacebookSearch { get { return ResourceManager.GetString("ActivitySDFacebookSearch", Culture); } }
        public static string ActivitySDFacebookSearch3 { get { return ResourceManager.GetString("ActivitySDFacebookSearch3", Culture); } }
        public static string ActivitySDFacebookSearch4 { get { return ResourceManager.GetString("ActivitySDFacebookSearch4", Culture); } }
        public static string ActivitySDFacebookSearchfrom { get { return ResourceManager.GetString("ActivitySDFacebookSearchfrom", Culture); } }
        public static string ActivitySDFacebookSearchto { get { return ResourceManager.GetString("ActivitySDFacebookSearchto", Culture); } }
        public static string ActivitySDFacebookUpdateStatus { get { return ResourceManager.GetString("ActivitySDFacebookUpdateStatus", Culture); } }
        public static string ActivitySDFacebookUploadPhoto { get { return ResourceManager.GetString("ActivitySDFacebookUploadPhoto", Culture); } }
        public static string ActivitySDFacebookUploadPhotoComment { get { return ResourceManager.GetString("ActivitySDFacebookUploadPhotoComment", Culture); } }
        public static string ActivitySDMapDriveConnect { get { return ResourceManager.GetString("ActivitySDMapDriveConnect", Culture); } }
        public static string ActivitySDMapDriveDisconnect { get { return ResourceManager.GetString("ActivitySDMapDriveDisconnect", Culture); } }
        public static string ActivitySDNetowkrPingPopulateVariableWithIPAddress { get { return ResourceManager.GetString("ActivitySDNetowkrPingPopulateVariableWithIPAddress", Culture); } }
        public static string ActivitySDNetowkrPingPopulateVariableWithRelayTime { get { return ResourceManager.GetString("ActivitySDNetowkrPingPopulateVariableWithRelayTime", Culture); } }
        public static string ActivitySDNetworkConnect { get { return ResourceManager.GetString("ActivitySDNetworkConnect", Culture); } }
        public static string ActivitySDNetworkDisconnect { get { return ResourceManager.GetString("ActivitySDNetworkDisconnect", Culture); } }
        public static string ActivitySDNetworkPing { get { return ResourceManager.GetString("ActivitySDNetworkPing", Culture); } }
        public static string ActivitySDNetworkPingTimeOut { get { return ResourceManager.GetString("ActivitySDNetworkPingTimeOut", Culture); } }
        public static string ActivitySDSendIMSend { get { return ResourceManager.GetString("ActivitySDSendIMSend", Culture); } }
        public static string ActivitySDTwitterDeleteStatus { get { return ResourceManager.GetString("ActivitySDTwitterDeleteStatus", Culture); } }
        public static string ActivitySDTwitterDeleteStatusById { get { return ResourceManager.GetString("ActivitySDTwitterDeleteStatusById", Culture); } }
        public static string ActivitySDTwitterFollowUser { get { return ResourceManager.GetString("ActivitySDTwitterFollowUser", Culture); } }
        public static string ActivitySDTwitterGetDirectMessages { get { return ResourceManager.GetString("ActivitySDTwitterGetDirectMessages", Culture); } }
        public static string ActivitySDTwitterGetFollowers { get { return ResourceManager.GetString("ActivitySDTwitterGetFollowers", Culture); } }
        public static string ActivitySDTwitterGetFriends { get { return ResourceManager.GetString("ActivitySDTwitterGetFriends", Culture); } }
        public static string ActivitySDTwitterGetMentions { get { return ResourceManager.GetString("ActivitySDTwitterGetMentions", Culture); } }
        public static string ActivitySDTwitterGetStatus { get { return ResourceManager.GetString("ActivitySDTwitterGetStatus", Culture); } }
        public static string ActivitySDTwitterGetStatusById { get { return ResourceManager.GetString("ActivitySDTwitterGetStatusById", Culture); } }
        public static string ActivitySDTwitterGetTimeline { get { return ResourceManager.GetString("ActivitySDTwitterGetTimeline", Culture); } }
        public static string ActivitySDTwitterResultVariable { get { return ResourceManager.GetString("ActivitySDTwitterResultVariable", Culture); } }
        public static string ActivitySDTwitterSearch { get { return ResourceManager.GetString("ActivitySDTwitterSearch", Culture); } }
        public static string ActivitySDTwitterSearchDataset { get { return ResourceManager.GetString("ActivitySDTwitterSearchDataset", Culture); } }
        public static string ActivitySDTwitterSendDirectMessage { get { return ResourceManager.GetString("ActivitySDTwitterSendDirectMessage", Culture); } }
        public static string ActivitySDTwitterStatusDataset { get { return ResourceManager.GetString("ActivitySDTwitterStatusDataset", Culture); } }
        public static string ActivitySDTwitterStopFollowingUser { get { return ResourceManager.GetString("ActivitySDTwitterStopFollowingUser", Culture); } }
        public static string ActivitySDTwitterUpdateStatus { get { return ResourceManager.GetString("ActivitySDTwitterUpdateStatus", Culture); } }
        public static string ActivitySDTwitterUser { get { return ResourceManager.GetString("ActivitySDTwitterUser", Culture); } }
        public static string ActivityTitleDDEExecute { get { return ResourceManager.GetString("ActivityTitleDDEExecute", Culture); } }
        public static string ActivityTitleDDEPoke { get { return ResourceManager.GetString("ActivityTitleDDEPoke", Culture); } }
        public static string ActivityTitleDDERequest { get { return ResourceManager.GetString("ActivityTitleDDERequest", Culture); } }
        public static string ActivityTitleFacebookAnalytics { get { return ResourceManager.GetString("ActivityTitleFacebookAnalytics", Culture); } }
        public static string ActivityTitleFacebookCreateSession { get { return ResourceManager.GetString("ActivityTitleFacebookCreateSession", Culture); } }
        public static string ActivityTitleFacebookEndSession { get { return ResourceManager.GetString("ActivityTitleFacebookEndSession", Culture); } }
        public static string ActivityTitleFacebookQuery { get { return ResourceManager.GetString("ActivityTitleFacebookQuery", Culture); } }
        public static string ActivityTitleFacebookSearch { get { return ResourceManager.GetString("ActivityTitleFacebookSearch", Culture); } }
        public static string ActivityTitleFacebookUpdateStatus { get { return ResourceManager.GetString("ActivityTitleFacebookUpdateStatus", Culture); } }
        public static string ActivityTitleFacebookUploadPhoto { get { return ResourceManager.GetString("ActivityTitleFacebookUploadPhoto", Culture); } }
        public static string ActivityTitleNetworkConnect { get { return ResourceManager.GetString("ActivityTitleNetworkConnect", Culture); } }
        public static string ActivityTitleNetworkDisconnect { get { return ResourceManager.GetString("ActivityTitleNetworkDisconnect", Culture); } }
        public static string ActivityTitleNetworkDisconnectNetworkDrive { get { return ResourceManager.GetString("ActivityTitleNetworkDisconnectNetworkDrive", Culture); } }
        public static string ActivityTitleNetworkMapNetworkDrive { get { return ResourceManager.GetString("ActivityTitleNetworkMapNetworkDrive", Culture); } }
        public static string ActivityTitleNetworkPing { get { return ResourceManager.GetString("ActivityTitleNetworkPing", Culture); } }
        public static string ActivityTitlePingSend { get { return ResourceManager.GetString("ActivityTitlePingSend", Culture); } }
        public static string ActivityTitleTwitterDeleteStatus { get { return ResourceManager.GetString("ActivityTitleTwitterDeleteStatus", Culture); } }
        public static string ActivityTitleTwitterFollowUser { get { return ResourceManager.GetString("ActivityTitleTwitterFollowUser", Culture); } }
        public static string ActivityTitleTwitterGetDirectMessage { get { return ResourceManager.GetString("ActivityTitleTwitterGetDirectMessage", Culture); } }
        public static string ActivityTitleTwitterGetFollowers { get { return ResourceManager.GetString("ActivityTitleTwitterGetFollowers", Culture); } }
        public static string ActivityTitleTwitterGetFriends { get { return ResourceManager.GetString("ActivityTitleTwitterGetFriends", Culture); } }
        public static string ActivityTitleTwitterGetMentions { get { return ResourceManager.GetString("ActivityTitleTwitterGetMentions", Culture); } }
        public static string ActivityTitleTwitterGetStatus { get { return ResourceManager.GetString("ActivityTitleTwitterGetStatus", Culture); } }
        public static string ActivityTitleTwitterGetTimeline { get { return ResourceManager.GetString("ActivityTitleTwitterGetTimeline", Culture); } }
        public static string ActivityTitleTwitterSearch { get { return ResourceManager.GetString("ActivityTitleTwitterSearch", Culture); } }
        public static string ActivityTitleTwitterSendDirectMessage { get { return ResourceManager.GetString("ActivityTitleTwitterSendDirectMessage", Culture); } }
        public static string ActivityTitleTwitterStopFollowingUser { get { return ResourceManager.GetString("ActivityTitleTwitterStopFollowingUser", Culture); } }
        public static string ActivityTitleTwitterUpdateStatus { get { return ResourceManager.GetString("ActivityTitleTwitterUpdateStatus", Culture); } }
        public static string CategoryAnalytics { get { return ResourceManager.GetString("CategoryAnalytics", Culture); } }
        public static string CategorySearch { get { return ResourceManager.GetString("CategorySearch", Culture); } }
        public static string CategorySession { get { return ResourceManager.GetString("CategorySession", Culture); } }
        public static string CategoryStatus { get { return ResourceManager.GetString("CategoryStatus", Culture); } }
        public static string CategoryUpdate { get { return ResourceManager.GetString("CategoryUpdate", Culture); } }
        public static string CategoryUser { get { return ResourceManager.GetString("CategoryUser", Culture); } }
        public static string EnumLabelAIM { get { return ResourceManager.GetString("EnumLabelAIM", Culture); } }
        public static string EnumLabelGoogleTalk { get { return ResourceManager.GetString("EnumLabelGoogleTalk", Culture); } }
        public static string EnumLabelICQ { get { return ResourceManager.GetString("EnumLabelICQ", Culture); } }
        public static string EnumLabelSessionBased { get { return ResourceManager.GetString("EnumLabelSessionBased", Culture); } }
        public static string EnumLabelYahooMessenger { get { return ResourceManager.GetString("EnumLabelYahooMessenger", Culture); } }
        public static string EnumLabelfifty { get { return ResourceManager.GetString("EnumLabelfifty", Culture); } }
        public static string EnumLabelfive { get { return ResourceManager.GetString("EnumLabelfive", Culture); } }
        public static string EnumLabelfivehundred { get { return ResourceManager.GetString("EnumLabelfivehundred", Culture); } }
        public static string EnumLabelhundred { get { return ResourceManager.GetString("EnumLabelhundred", Culture); } }
        public static string EnumLabelnolimit { get { return ResourceManager.GetString("EnumLabelnolimit", Culture); } }
        public static string EnumLabeltwentyfive { get { return ResourceManager.GetString("EnumLabeltwentyfive", Culture); } }
        public static string EnumLabeltwofifty { get { return ResourceManager.GetString("EnumLabeltwofifty", Culture); } }
        public static string ErrorAccountExpired { get { return ResourceManager.GetString("ErrorAccountExpired", Culture); } }
        public static string ErrorActionNotSupported { get { return ResourceManager.GetString("ErrorActionNotSupported", Culture); } }
        public static string ErrorAnalyticsFail { get { return ResourceManager.GetString("ErrorAnalyticsFail", Culture); } }
        public static string ErrorAssignedDrive { get { return ResourceManager.GetString("ErrorAssignedDrive", Culture); } }
        public static string ErrorAuthenticationFailure { get { return ResourceManager.GetString("ErrorAuthenticationFailure", Culture); } }
        public static string ErrorAutoExtension { get { return ResourceManager.GetString("ErrorAutoExtension", Culture); } }
        public static string ErrorBadPhoneNumber { get { return ResourceManager.GetString("ErrorBadPhoneNumber", Culture); } }
        public static string ErrorCanNotConnectApp { get { return ResourceManager.GetString("ErrorCanNotConnectApp", Culture); } }
        public static string ErrorConNetNotSupported { get { return ResourceManager.GetString("ErrorConNetNotSupported", Culture); } }
        public static string ErrorConnectionEntry { get { return ResourceManager.GetString("ErrorConnectionEntry", Culture); } }
        public static string ErrorConnectionTimeOut { get { return ResourceManager.GetString("ErrorConnectionTimeOut", Culture); } }
        public static string ErrorCorruptPhoneBook { get { return ResourceManager.GetString("ErrorCorruptPhoneBook", Culture); } }
        public static string ErrorCouldNotConnectNetDrive { get { return ResourceManager.GetString("ErrorCouldNotConnectNetDrive", Culture); } }
        public static string ErrorCreateAlbum { get { return ResourceManager.GetString("ErrorCreateAlbum", Culture); } }
        public static string ErrorCreateSession { get { return ResourceManager.GetString("ErrorCreateSession", Culture); } }
        public static string ErrorDDENotSupported { get { return ResourceManager.GetString("ErrorDDENotSupported", Culture); } }
        public static string ErrorDeprecatedFound { get { return ResourceManager.GetString("ErrorDeprecatedFound", Culture); } }
        public static string ErrorDeviceNetworkMissMatch { get { return ResourceManager.GetString("ErrorDeviceNetworkMissMatch", Culture); } }
        public static string ErrorDisconnectErrorNoExist { get { return ResourceManager.GetString("ErrorDisconnectErrorNoExist", Culture); } }
        public static string ErrorExecuteCommand { get { return ResourceManager.GetString("ErrorExecuteCommand", Culture); } }
        public static string ErrorFacebookFailed { get { return ResourceManager.GetString("ErrorFacebookFailed", Culture); } }
        public static string ErrorFacebookNoAccount { get { return ResourceManager.GetString("ErrorFacebookNoAccount", Culture); } }
        public static string ErrorFacebookNullValue { get { return ResourceManager.GetString("ErrorFacebookNullValue", Culture); } }
        public static string ErrorFacebookPostingtoAlbum { get { return ResourceManager.GetString("ErrorFacebookPostingtoAlbum", Culture); } }
        public static string ErrorFacebookRetrievingToken { get { return ResourceManager.GetString("ErrorFacebookRetrievingToken", Culture); } }
        public static string ErrorInvalidLocalDevice { get { return ResourceManager.GetString("ErrorInvalidLocalDevice", Culture); } }
        public static string ErrorInvalidNetworkDevice { get { return ResourceManager.GetString("ErrorInvalidNetworkDevice", Culture); } }
        public static string ErrorInvalidPassword { get { return ResourceManager.GetString("ErrorInvalidPassword", Culture); } }
        public static string ErrorInvalidToken { get { return ResourceManager.GetString("ErrorInvalidToken", Culture); } }
        public static string ErrorIsAlreadyConnected { get { return ResourceManager.GetString("ErrorIsAlreadyConnected", Culture); } }
        public static string ErrorLineBusy { get { return ResourceManager.GetString("ErrorLineBusy", Culture); } }
        public static string ErrorLoginFail { get { return ResourceManager.GetString("ErrorLoginFail", Culture); } }
        public static string ErrorNetworkBusy { get { return ResourceManager.GetString("ErrorNetworkBusy", Culture); } }
        public static string ErrorNetworkDisconnected { get { return ResourceManager.GetString("ErrorNetworkDisconnected", Culture); } }
        public static string ErrorNetworkDriveDoesNotExist { get { return ResourceManager.GetString("ErrorNetworkDriveDoesNotExist", Culture); } }
        public static string ErrorNetworkDriveLogonFailure { get { return ResourceManager.GetString("ErrorNetworkDriveLogonFailure", Culture); } }
        public static string ErrorNetworkDriveNotConnected { get { return ResourceManager.GetString("ErrorNetworkDriveNotConnected", Culture); } }
        public static string ErrorNoAnswer { get { return ResourceManager.GetString("ErrorNoAnswer", Culture); } }
        public static string ErrorNoCarrier { get { return ResourceManager.GetString("ErrorNoCarrier", Culture); } }
        public static string ErrorNoConnection { get { return ResourceManager.GetString("ErrorNoConnection", Culture); } }
        public static string ErrorNoDialTone { get { return ResourceManager.GetString("ErrorNoDialTone", Culture); } }
        public static string ErrorNoModem { get { return ResourceManager.GetString("ErrorNoModem", Culture); } }
        public static string ErrorNoNetwork { get { return ResourceManager.GetString("ErrorNoNetwork", Culture); } }
        public static string ErrorNullValue { get { return ResourceManager.GetString("ErrorNullValue", Culture); } }
        public static string ErrorPhonebookNotLoaded { get { return ResourceManager.GetString("ErrorPhonebookNotLoaded", Culture); } }
        public static string ErrorPhonebookNotOpen { get { return ResourceManager.GetString("ErrorPhonebookNotOpen", Culture); } }
        public static string ErrorPokeData { get { return ResourceManager.GetString("ErrorPokeData", Culture); } }
        public static string ErrorPortMustAllowed { get { return ResourceManager.GetString("ErrorPortMustAllowed", Culture); } }
        public static string ErrorQueryFail { get { return ResourceManager.GetString("ErrorQueryFail", Culture); } }
        public static string ErrorRASNotInitialized { get { return ResourceManager.GetString("ErrorRASNotInitialized", Culture); } }
        public static string ErrorRegisterAccountFail { get { return ResourceManager.GetString("ErrorRegisterAccountFail", Culture); } }
        public static string ErrorRenewToken { get { return ResourceManager.GetString("ErrorRenewToken", Culture); } }
        public static string ErrorRequestData { get { return ResourceManager.GetString("ErrorRequestData", Culture); } }
        public static string ErrorRetrievingToken { get { return ResourceManager.GetString("ErrorRetrievingToken", Culture); } }
        public static string ErrorSearchFail { get { return ResourceManager.GetString("ErrorSearchFail", Culture); } }
        public static string ErrorSendIMAccountIsNotKnow { get { return ResourceManager.GetString("ErrorSendIMAccountIsNotKnow", Culture); } }
        public static string ErrorSendIMSendMessageError { get { return ResourceManager.GetString("ErrorSendIMSendMessageError", Culture); } }
        public static string ErrorStatusNotFound { get { return ResourceManager.GetString("ErrorStatusNotFound", Culture); } }
        public static string ErrorTwitterFailed { get { return ResourceManager.GetString("ErrorTwitterFailed", Culture); } }
        public static string ErrorUnauthorizedAccess { get { return ResourceManager.GetString("ErrorUnauthorizedAccess", Culture); } }
        public static string ErrorUnexpected { get { return ResourceManager.GetString("ErrorUnexpected", Culture); } }
        public static string ErrorUpdateStatus { get { return ResourceManager.GetString("ErrorUpdateStatus", Culture); } }
        public static string ErrorUploadPhoto { get { return ResourceManager.GetString("ErrorUploadPhoto", Culture); } }
        public static string ErrorUserAccountExisits { get { return ResourceManager.GetString("ErrorUserAccountExisits", Culture); } }
        public static string ErrorUserNotFound { get { return ResourceManager.GetString("ErrorUserNotFound", Culture); } }
        public static string ErrorVoiceAnswer { get { return ResourceManager.GetString("ErrorVoiceAnswer", Culture); } }
        public static string KeywordsDDE { get { return ResourceManager.GetString("KeywordsDDE", Culture); } }
        public static string KeywordsDDEExecute { get { return ResourceManager.GetString("KeywordsDDEExecute", Culture); } }
        public static string KeywordsDDEPoke { get { return ResourceManager.GetString("KeywordsDDEPoke", Culture); } }
        public static string KeywordsDDERequest { get { return ResourceManager.GetString("KeywordsDDERequest", Culture); } }
        public static string KeywordsFacebook { get { return ResourceManager.GetString("KeywordsFacebook", Culture); } }
        public static string KeywordsFacebookAnalytics { get { return ResourceManager.GetString("KeywordsFacebookAnalytics", Culture); } }
        public static string KeywordsFacebookCreateSession { get { return ResourceManager.GetString("KeywordsFacebookCreateSession", Culture); } }
        public static string KeywordsFacebookEndSession { get { return ResourceManager.GetString("KeywordsFacebookEndSession", Culture); } }
        public static string KeywordsFacebookQuery { get { return ResourceManager.GetString("KeywordsFacebookQuery", Culture); } }
        public static string KeywordsFacebookSearch { get { return ResourceManager.GetString("KeywordsFacebookSearch", Culture); } }
        public static string KeywordsFacebookUpdateStatus { get { return ResourceManager.GetString("KeywordsFacebookUpdateStatus", Culture); } }
        public static string KeywordsFacebookUploadPhoto { get { return ResourceManager.GetString("KeywordsFacebookUploadPhoto", Culture); } }
        public static string KeywordsMapDriveConnect { get { return ResourceManager.GetString("KeywordsMapDriveConnect", Culture); } }
        public static string KeywordsMapDriveDisconnect { get { return ResourceManager.GetString("KeywordsMapDriveDisconnect", Culture); } }
        public static string KeywordsNetwork { get { return ResourceManager.GetString("KeywordsNetwork", Culture); } }
        public static string KeywordsNetworkConnect { get { return ResourceManager.GetString("KeywordsNetworkConnect", Culture); } }
        public static string KeywordsNetworkDisconnect { get { return ResourceManager.GetString("KeywordsNetworkDisconnect", Culture); } }
        public static string KeywordsPing { get { return ResourceManager.GetString("KeywordsPing", Culture); } }
        public static string KeywordsPingAction { get { return ResourceManager.GetString("KeywordsPingAction", Culture); } }
        public static string KeywordsSendIM { get { return ResourceManager.GetString("KeywordsSendIM", Culture); } }
        public static string KeywordsTwitter { get { return ResourceManager.GetString("KeywordsTwitter", Culture); } }
        public static string KeywordsTwitterDeleteStatus { get { return ResourceManager.GetString("KeywordsTwitterDeleteStatus", Culture); } }
        public static string KeywordsTwitterFollowUser { get { return ResourceManager.GetString("KeywordsTwitterFollowUser", Culture); } }
        public static string KeywordsTwitterGetDirectMessage { get { return ResourceManager.GetString("KeywordsTwitterGetDirectMessage", Culture); } }
        public static string KeywordsTwitterGetFollowers { get { return ResourceManager.GetString("KeywordsTwitterGetFollowers", Culture); } }
        public static string KeywordsTwitterGetFriends { get { return ResourceManager.GetString("KeywordsTwitterGetFriends", Culture); } }
        public static string KeywordsTwitterGetMentions { get { return ResourceManager.GetString("KeywordsTwitterGetMentions", Culture); } }
        public static string KeywordsTwitterGetStatus { get { return ResourceManager.GetString("KeywordsTwitterGetStatus", Culture); } }
        public static string KeywordsTwitterGetTimeline { get { return ResourceManager.GetString("KeywordsTwitterGetTimeline", Culture); } }
        public static string KeywordsTwitterSearch { get { return ResourceManager.GetString("KeywordsTwitterSearch", Culture); } }
        public static string KeywordsTwitterSendDirectMessage { get { return ResourceManager.GetString("KeywordsTwitterSendDirectMessage", Culture); } }
        public static string KeywordsTwitterStopFollowingUser { get { return ResourceManager.GetString("KeywordsTwitterStopFollowingUser", Culture); } }
        public static string KeywordsTwitterUpdateStatus { get { return ResourceManager.GetString("KeywordsTwitterUpdateStatus", Culture); } }
        public static string PluginGroup { get { return ResourceManager.GetString("PluginGroup", Culture); } }
    }
}
