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
        public static string ActionDescriptionNetwork1 { get { return ResourceManager.GetString("ActionDescriptionNetwork1", Culture); } }
        public static string ActionDescriptionSendIM1 { get { return ResourceManager.GetString("ActionDescriptionSendIM1", Culture); } }
        public static string ActionTitleDDE { get { return ResourceManager.GetString("ActionTitleDDE", Culture); } }
        public static string ActionTitleNetwork { get { return ResourceManager.GetString("ActionTitleNetwork", Culture); } }
        public static string ActionTitleSendIM { get { return ResourceManager.GetString("ActionTitleSendIM", Culture); } }
        public static string ActivityLabelDDEExecute { get { return ResourceManager.GetString("ActivityLabelDDEExecute", Culture); } }
        public static string ActivityLabelDDEPoke { get { return ResourceManager.GetString("ActivityLabelDDEPoke", Culture); } }
        public static string ActivityLabelDDERequest { get { return ResourceManager.GetString("ActivityLabelDDERequest", Culture); } }
        public static string ActivityLabelNetworkConnect { get { return ResourceManager.GetString("ActivityLabelNetworkConnect", Culture); } }
        public static string ActivityLabelNetworkDisconnect { get { return ResourceManager.GetString("ActivityLabelNetworkDisconnect", Culture); } }
        public static string ActivityLabelNetworkDisconnectNetworkDrive { get { return ResourceManager.GetString("ActivityLabelNetworkDisconnectNetworkDrive", Culture); } }
        public static string ActivityLabelNetworkMapNetworkDrive { get { return ResourceManager.GetString("ActivityLabelNetworkMapNetworkDrive", Culture); } }
        public static string ActivityLabelNetworkPing { get { return ResourceManager.GetString("ActivityLabelNetworkPing", Culture); } }
        public static string ActivityLabelPingSend { get { return ResourceManager.GetString("ActivityLabelPingSend", Culture); } }
        public static string ActivitySDDDEExecute { get { return ResourceManager.GetString("ActivitySDDDEExecute", Culture); } }
        public static string ActivitySDDDEPoke { get { return ResourceManager.GetString("ActivitySDDDEPoke", Culture); } }
        public static string ActivitySDDDERequest { get { return ResourceManager.GetString("ActivitySDDDERequest", Culture); } }
        public static string ActivitySDMapDriveConnect { get { return ResourceManager.GetString("ActivitySDMapDriveConnect", Culture); } }
        public static string ActivitySDMapDriveDisconnect { get { return ResourceManager.GetString("ActivitySDMapDriveDisconnect", Culture); } }
        public static string ActivitySDNetowkrPingPopulateVariableWithIPAddress { get { return ResourceManager.GetString("ActivitySDNetowkrPingPopulateVariableWithIPAddress", Culture); } }
        public static string ActivitySDNetowkrPingPopulateVariableWithRelayTime { get { return ResourceManager.GetString("ActivitySDNetowkrPingPopulateVariableWithRelayTime", Culture); } }
        public static string ActivitySDNetworkConnect { get { return ResourceManager.GetString("ActivitySDNetworkConnect", Culture); } }
        public static string ActivitySDNetworkDisconnect { get { return ResourceManager.GetString("ActivitySDNetworkDisconnect", Culture); } }
        public static string ActivitySDNetworkPing { get { return ResourceManager.GetString("ActivitySDNetworkPing", Culture); } }
        public static string ActivitySDNetworkPingTimeOut { get { return ResourceManager.GetString("ActivitySDNetworkPingTimeOut", Culture); } }
        public static string ActivitySDSendIMSend { get { return ResourceManager.GetString("ActivitySDSendIMSend", Culture); } }
        public static string ActivityTitleDDEExecute { get { return ResourceManager.GetString("ActivityTitleDDEExecute", Culture); } }
        public static string ActivityTitleDDEPoke { get { return ResourceManager.GetString("ActivityTitleDDEPoke", Culture); } }
        public static string ActivityTitleDDERequest { get { return ResourceManager.GetString("ActivityTitleDDERequest", Culture); } }
        public static string ActivityTitleNetworkConnect { get { return ResourceManager.GetString("ActivityTitleNetworkConnect", Culture); } }
        public static string ActivityTitleNetworkDisconnect { get { return ResourceManager.GetString("ActivityTitleNetworkDisconnect", Culture); } }
        public static string ActivityTitleNetworkDisconnectNetworkDrive { get { return ResourceManager.GetString("ActivityTitleNetworkDisconnectNetworkDrive", Culture); } }
        public static string ActivityTitleNetworkMapNetworkDrive { get { return ResourceManager.GetString("ActivityTitleNetworkMapNetworkDrive", Culture); } }
        public static string ActivityTitleNetworkPing { get { return ResourceManager.GetString("ActivityTitleNetworkPing", Culture); } }
        public static string ActivityTitlePingSend { get { return ResourceManager.GetString("ActivityTitlePingSend", Culture); } }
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
        public static string ErrorDeviceNetworkMissMatch { get { return ResourceManager.GetString("ErrorDeviceNetworkMissMatch", Culture); } }
        public static string ErrorDisconnectErrorNoExist { get { return ResourceManager.GetString("ErrorDisconnectErrorNoExist", Culture); } }
        public static string ErrorExecuteCommand { get { return ResourceManager.GetString("ErrorExecuteCommand", Culture); } }
        public static string ErrorFacebookFailed { get { return ResourceManager.GetString("ErrorFacebookFailed", Culture); } }
        public static string ErrorFacebookNoAccount { get { return ResourceManager.GetString("ErrorFacebookNoAccount", Culture); } }
        public static string ErrorFacebookNullValue { get { return ResourceManager.GetString("ErrorFacebookNullValue", Culture); } }
        public static string ErrorFacebookPostingtoAlbum { get { return ResourceManager.GetString("ErrorFacebookPostingtoAlbum", Culture); } }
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
        public static string ErrorUnexpected { get { return ResourceManager.GetString("ErrorUnexpected", Culture); } }
        public static string ErrorUpdateStatus { get { return ResourceManager.GetString("ErrorUpdateStatus", Culture); } }
        public static string ErrorUploadPhoto { get { return ResourceManager.GetString("ErrorUploadPhoto", Culture); } }
        public static string ErrorUserAccountExisits { get { return ResourceManager.GetString("ErrorUserAccountExisits", Culture); } }
        public static string ErrorVoiceAnswer { get { return ResourceManager.GetString("ErrorVoiceAnswer", Culture); } }
        public static string KeywordsDDE { get { return ResourceManager.GetString("KeywordsDDE", Culture); } }
        public static string KeywordsDDEExecute { get { return ResourceManager.GetString("KeywordsDDEExecute", Culture); } }
        public static string KeywordsDDEPoke { get { return ResourceManager.GetString("KeywordsDDEPoke", Culture); } }
        public static string KeywordsDDERequest { get { return ResourceManager.GetString("KeywordsDDERequest", Culture); } }
        public static string KeywordsMapDriveConnect { get { return ResourceManager.GetString("KeywordsMapDriveConnect", Culture); } }
        public static string KeywordsMapDriveDisconnect { get { return ResourceManager.GetString("KeywordsMapDriveDisconnect", Culture); } }
        public static string KeywordsNetwork { get { return ResourceManager.GetString("KeywordsNetwork", Culture); } }
        public static string KeywordsNetworkConnect { get { return ResourceManager.GetString("KeywordsNetworkConnect", Culture); } }
        public static string KeywordsNetworkDisconnect { get { return ResourceManager.GetString("KeywordsNetworkDisconnect", Culture); } }
        public static string KeywordsPing { get { return ResourceManager.GetString("KeywordsPing", Culture); } }
        public static string KeywordsPingAction { get { return ResourceManager.GetString("KeywordsPingAction", Culture); } }
        public static string KeywordsSendIM { get { return ResourceManager.GetString("KeywordsSendIM", Culture); } }
        public static string PluginGroup { get { return ResourceManager.GetString("PluginGroup", Culture); } }
    }
}
