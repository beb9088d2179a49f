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

        public static string ActionDescriptionAS21 { get { return ResourceManager.GetString("ActionDescriptionAS21", Culture); } }
        public static string ActionDescriptionDDE1 { get { return ResourceManager.GetString("ActionDescriptionDDE1", Culture); } }
        public static string ActionDescriptionHttp1 { get { return ResourceManager.GetString("ActionDescriptionHttp1", Culture); } }
        public static string ActionDescriptionNetwork1 { get { return ResourceManager.GetString("ActionDescriptionNetwork1", Culture); } }
        public static string ActionTitleAS2 { get { return ResourceManager.GetString("ActionTitleAS2", Culture); } }
        public static string ActionTitleDDE { get { return ResourceManager.GetString("ActionTitleDDE", Culture); } }
        public static string ActionTitleHttp { get { return ResourceManager.GetString("ActionTitleHttp", Culture); } }
        public static string ActionTitleNetwork { get { return ResourceManager.GetString("ActionTitleNetwork", Culture); } }
        public static string ActivityHTTPCreateSession { get { return ResourceManager.GetString("ActivityHTTPCreateSession", Culture); } }
        public static string ActivityHTTPEndSession { get { return ResourceManager.GetString("ActivityHTTPEndSession", Culture); } }
        public static string ActivityHTTPEndSessionRemovePersist { get { return ResourceManager.GetString("ActivityHTTPEndSessionRemovePersist", Culture); } }
        public static string ActivityLabelAS2Create { get { return ResourceManager.GetString("ActivityLabelAS2Create", Culture); } }
        public static string ActivityLabelAS2Decode { get { return ResourceManager.GetString("ActivityLabelAS2Decode", Culture); } }
        public static string ActivityLabelAS2Send { get { return ResourceManager.GetString("ActivityLabelAS2Send", Culture); } }
        public static string ActivityLabelAS2Verify { get { return ResourceManager.GetString("ActivityLabelAS2Verify", Culture); } }
        public static string ActivityLabelDDEExecute { get { return ResourceManager.GetString("ActivityLabelDDEExecute", Culture); } }
        public static string ActivityLabelDDEPoke { get { return ResourceManager.GetString("ActivityLabelDDEPoke", Culture); } }
        public static string ActivityLabelDDERequest { get { return ResourceManager.GetString("ActivityLabelDDERequest", Culture); } }
        public static string ActivityLabelHttpClear { get { return ResourceManager.GetString("ActivityLabelHttpClear", Culture); } }
        public static string ActivityLabelHttpDefine { get { return ResourceManager.GetString("ActivityLabelHttpDefine", Culture); } }
        public static string ActivityLabelHttpDelete { get { return ResourceManager.GetString("ActivityLabelHttpDelete", Culture); } }
        public static string ActivityLabelHttpGet { get { return ResourceManager.GetString("ActivityLabelHttpGet", Culture); } }
        public static string ActivityLabelHttpHead { get { return ResourceManager.GetString("ActivityLabelHttpHead", Culture); } }
        public static string ActivityLabelHttpOptions { get { return ResourceManager.GetString("ActivityLabelHttpOptions", Culture); } }
        public static string ActivityLabelHttpPatch { get { return ResourceManager.GetString("ActivityLabelHttpPatch", Culture); } }
        public static string ActivityLabelHttpPost { get { return ResourceManager.GetString("ActivityLabelHttpPost", Culture); } }
        public static string ActivityLabelHttpPut { get { return ResourceManager.GetString("ActivityLabelHttpPut", Culture); } }
        public static string ActivityLabelHttpTrace { get { return ResourceManager.GetString("ActivityLabelHttpTrace", Culture); } }
        public static string ActivityLabelNetworkConnect { get { return ResourceManager.GetString("ActivityLabelNetworkConnect", Culture); } }
        public static string ActivityLabelNetworkDisconnect { get { return ResourceManager.GetString("ActivityLabelNetworkDisconnect", Culture); } }
        public static string ActivityLabelNetworkDisconnectNetworkDrive { get { return ResourceManager.GetString("ActivityLabelNetworkDisconnectNetworkDrive", Culture); } }
        public static string ActivityLabelNetworkMapNetworkDrive { get { return ResourceManager.GetString("ActivityLabelNetworkMapNetworkDrive", Culture); } }
        public static string ActivityLabelNetworkPing { get { return ResourceManager.GetString("ActivityLabelNetworkPing", Culture); } }
        public static string ActivitySDAS2Create { get { return ResourceManager.GetString("ActivitySDAS2Create", Culture); } }
        public static string ActivitySDAS2Decode { get { return ResourceManager.GetString("ActivitySDAS2Decode", Culture); } }
        public static string ActivitySDAS2Send { get { return ResourceManager.GetString("ActivitySDAS2Send", Culture); } }
        public static string ActivitySDAS2Verify { get { return ResourceManager.GetString("ActivitySDAS2Verify", Culture); } }
        public static string ActivitySDAS2_Encrypt { get { return ResourceManager.GetString("ActivitySDAS2_Encrypt", Culture); } }
        public static string ActivitySDAS2_FromTo { get { return ResourceManager.GetString("ActivitySDAS2_FromTo", Culture); } }
        public static string ActivitySDAS2_Receipt { get { return ResourceManager.GetString("ActivitySDAS2_Receipt", Culture); } }
        public static string ActivitySDAS2_Sign { get { return ResourceManager.GetString("ActivitySDAS2_Sign", Culture); } }
        public static string ActivitySDDDEExecute { get { return ResourceManager.GetString("ActivitySDDDEExecute", Culture); } }
        public static string ActivitySDDDEPoke { get { return ResourceManager.GetString("ActivitySDDDEPoke", Culture); } }
        public static string ActivitySDDDERequest { get { return ResourceManager.GetString("ActivitySDDDERequest", Culture); } }
        public static string ActivitySDHttpDelete { get { return ResourceManager.GetString("ActivitySDHttpDelete", Culture); } }
        public static string ActivitySDHttpGet { get { return ResourceManager.GetString("ActivitySDHttpGet", Culture); } }
        public static string ActivitySDHttpGet_File { get { return ResourceManager.GetString("ActivitySDHttpGet_File", Culture); } }
        public static string ActivitySDHttpHead { get { return ResourceManager.GetString("ActivitySDHttpHead", Culture); } }
        public static string ActivitySDHttpOptions { get { return ResourceManager.GetString("ActivitySDHttpOptions", Culture); } }
        public static string ActivitySDHttpPatch { get { return ResourceManager.GetString("ActivitySDHttpPatch", Culture); } }
        public static string ActivitySDHttpPatchNoURL { get { return ResourceManager.GetString("ActivitySDHttpPatchNoURL", Culture); } }
        public static string ActivitySDHttpPost { get { return ResourceManager.GetString("ActivitySDHttpPost", Culture); } }
        public static string ActivitySDHttpPost_Fields { get { return ResourceManager.GetString("ActivitySDHttpPost_Fields", Culture); } }
        public static string ActivitySDHttpPost_FileField { get { return ResourceManager.GetString("ActivitySDHttpPost_FileField", Culture); } }
        public static string ActivitySDHttpPut { get { return ResourceManager.GetString("ActivitySDHttpPut", Culture); } }
        public static string ActivitySDHttpTrace { get { return ResourceManager.GetString("ActivitySDHttpTrace", Culture); } }
        public static string ActivitySDHttp_Auth { get { return ResourceManager.GetString("ActivitySDHttp_Auth", Culture); } }
        public static string ActivitySDHttp_Certificate { get { return ResourceManager.GetString("ActivitySDHttp_Certificate", Culture); } }
        public static string ActivitySDHttp_ContentType { get { return ResourceManager.GetString("ActivitySDHttp_ContentType", Culture); } }
        public static string ActivitySDHttp_CookieFile { get { return ResourceManager.GetString("ActivitySDHttp_CookieFile", Culture); } }
        public static string ActivitySDHttp_CookieFilter { get { return ResourceManager.GetString("ActivitySDHttp_CookieFilter", Culture); } }
        public static string ActivitySDHttp_Dataset { get { return ResourceManager.GetString("ActivitySDHttp_Dataset", Culture); } }
        public static string ActivitySDHttp_IgnoreCert { get { return ResourceManager.GetString("ActivitySDHttp_IgnoreCert", Culture); } }
        public static string ActivitySDHttp_OverwriteCookie { get { return ResourceManager.GetString("ActivitySDHttp_OverwriteCookie", Culture); } }
        public static string ActivitySDHttp_OverwriteFile { get { return ResourceManager.GetString("ActivitySDHttp_OverwriteFile", Culture); } }
        public static string ActivitySDHttp_Proxy { get { return ResourceManager.GetString("ActivitySDHttp_Proxy", Culture); } }
        public static string ActivitySDHttp_ProxyUser { get { return ResourceManager.GetString("ActivitySDHttp_ProxyUser", Culture); } }
        public static string ActivitySDHttp_Timeout { get { return ResourceManager.GetString("ActivitySDHttp_Timeout", Culture); } }
        public static string ActivitySDHttp_UserAgent { get { return ResourceManager.GetString("ActivitySDHttp_UserAgent", Culture); } }
        public static string ActivitySDHttp_Var { get { return ResourceManager.GetString("ActivitySDHttp_Var", Culture); } }
        public static string ActivitySDHttp_Version { get { return ResourceManager.GetString("ActivitySDHttp_Version", Culture); } }
        public static string ActivitySDMapDriveConnect { get { return ResourceManager.GetString("ActivitySDMapDriveConnect", Culture); } }
        public static string ActivitySDMapDriveDisconnect { get { return ResourceManager.GetString("ActivitySDMapDriveDisconnect", Culture); } }
        public static string ActivitySDNetowkrPingPopulateVariableWithIPAddress { get { return ResourceManager.GetString("ActivitySDNetowkrPingPopulateVariableWithIPAddress", Culture); } }
        public static string ActivitySDNetowkrPingPopulateVariableWithRelayTime { get { return ResourceManager.GetString("ActivitySDNetowkrPingPopulateVariableWithRelayTime", Culture); } }
        public static string ActivitySDNetworkConnect { get { return ResourceManager.GetString("ActivitySDNetworkConnect", Culture); } }
        public static string ActivitySDNetworkDisconnect { get { return ResourceManager.GetString("ActivitySDNetworkDisconnect", Culture); } }
        public static string ActivitySDNetworkPing { get { return ResourceManager.GetString("ActivitySDNetworkPing", Culture); } }
        public static string ActivitySDNetworkPingTimeOut { get { return ResourceManager.GetString("ActivitySDNetworkPingTimeOut", Culture); } }
        public static string ActivityTitleAS2Create { get { return ResourceManager.GetString("ActivityTitleAS2Create", Culture); } }
        public static string ActivityTitleAS2Decode { get { return ResourceManager.GetString("ActivityTitleAS2Decode", Culture); } }
        public static string ActivityTitleAS2Send { get { return ResourceManager.GetString("ActivityTitleAS2Send", Culture); } }
        public static string ActivityTitleAS2Verify { get { return ResourceManager.GetString("ActivityTitleAS2Verify", Culture); } }
        public static string ActivityTitleDDEExecute { get { return ResourceManager.GetString("ActivityTitleDDEExecute", Culture); } }
        public static string ActivityTitleDDEPoke { get { return ResourceManager.GetString("ActivityTitleDDEPoke", Culture); } }
        public static string ActivityTitleDDERequest { get { return ResourceManager.GetString("ActivityTitleDDERequest", Culture); } }
        public static string ActivityTitleHttpClear { get { return ResourceManager.GetString("ActivityTitleHttpClear", Culture); } }
        public static string ActivityTitleHttpDefine { get { return ResourceManager.GetString("ActivityTitleHttpDefine", Culture); } }
        public static string ActivityTitleHttpDelete { get { return ResourceManager.GetString("ActivityTitleHttpDelete", Culture); } }
        public static string ActivityTitleHttpGet { get { return ResourceManager.GetString("ActivityTitleHttpGet", Culture); } }
        public static string ActivityTitleHttpHead { get { return ResourceManager.GetString("ActivityTitleHttpHead", Culture); } }
        public static string ActivityTitleHttpOptions { get { return ResourceManager.GetString("ActivityTitleHttpOptions", Culture); } }
        public static string ActivityTitleHttpPatch { get { return ResourceManager.GetString("ActivityTitleHttpPatch", Culture); } }
        public static string ActivityTitleHttpPost { get { return ResourceManager.GetString("ActivityTitleHttpPost", Culture); } }
        public static string ActivityTitleHttpPut { get { return ResourceManager.GetString("ActivityTitleHttpPut", Culture); } }
        public static string ActivityTitleHttpTrace { get { return ResourceManager.GetString("ActivityTitleHttpTrace", Culture); } }
        public static string ActivityTitleNetworkConnect { get { return ResourceManager.GetString("ActivityTitleNetworkConnect", Culture); } }
        public static string ActivityTitleNetworkDisconnect { get { return ResourceManager.GetString("ActivityTitleNetworkDisconnect", Culture); } }
        public static string ActivityTitleNetworkDisconnectNetworkDrive { get { return ResourceManager.GetString("ActivityTitleNetworkDisconnectNetworkDrive", Culture); } }
        public static string ActivityTitleNetworkMapNetworkDrive { get { return ResourceManager.GetString("ActivityTitleNetworkMapNetworkDrive", Culture); } }
        public static string ActivityTitleNetworkPing { get { return ResourceManager.GetString("ActivityTitleNetworkPing", Culture); } }
        public static string CategoryConnection { get { return ResourceManager.GetString("CategoryConnection", Culture); } }
        public static string CategoryGeneral { get { return ResourceManager.GetString("CategoryGeneral", Culture); } }
        public static string CategoryMessage { get { return ResourceManager.GetString("CategoryMessage", Culture); } }
        public static string ConnectionName_f { get { return ResourceManager.GetString("ConnectionName_f", Culture); } }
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
        public static string ErrorAS2Failed { get { return ResourceManager.GetString("ErrorAS2Failed", Culture); } }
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
        public static string ErrorCouldNotConnecttoRemoteServer { get { return ResourceManager.GetString("ErrorCouldNotConnecttoRemoteServer", Culture); } }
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
        public static string ErrorFileAlreadyExist { get { return ResourceManager.GetString("ErrorFileAlreadyExist", Culture); } }
        public static string ErrorFileAlreadyExist_f { get { return ResourceManager.GetString("ErrorFileAlreadyExist_f", Culture); } }
        public static string ErrorFileNotExist { get { return ResourceManager.GetString("ErrorFileNotExist", Culture); } }
        public static string ErrorFileNotExist_f { get { return ResourceManager.GetString("ErrorFileNotExist_f", Culture); } }
        public static string ErrorHttpFailed { get { return ResourceManager.GetString("ErrorHttpFailed", Culture); } }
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
        public static string ErrorPortMustAllowed_f { get { return ResourceManager.GetString("ErrorPortMustAllowed_f", Culture); } }
        public static string ErrorQueryFail { get { return ResourceManager.GetString("ErrorQueryFail", Culture); } }
        public static string ErrorRASNotInitialized { get { return ResourceManager.GetString("ErrorRASNotInitialized", Culture); } }
        public static string ErrorRegisterAccountFail { get { return ResourceManager.GetString("ErrorRegisterAccountFail", Culture); } }
        public static string ErrorRenewToken { get { return ResourceManager.GetString("ErrorRenewToken", Culture); } }
        public static string ErrorRequestData { get { return ResourceManager.GetString("ErrorRequestData", Culture); } }
        public static string ErrorRetrievingToken { get { return ResourceManager.GetString("ErrorRetrievingToken", Culture); } }
        public static string ErrorSearchFail { get { return ResourceManager.GetString("ErrorSearchFail", Culture); } }
        public static string ErrorTimeout { get { return ResourceManager.GetString("ErrorTimeout", Culture); } }
        public static string ErrorUnexpected { get { return ResourceManager.GetString("ErrorUnexpected", Culture); } }
        public static string ErrorUpdateStatus { get { return ResourceManager.GetString("ErrorUpdateStatus", Culture); } }
        public static string ErrorUploadPhoto { get { return ResourceManager.GetString("ErrorUploadPhoto", Culture); } }
        public static string ErrorUserAccountExisits { get { return ResourceManager.GetString("ErrorUserAccountExisits", Culture); } }
        public static string ErrorVoiceAnswer { get { return ResourceManager.GetString("ErrorVoiceAnswer", Culture); } }
        public static string ErrorWrongProxySetting { get { return ResourceManager.GetString("ErrorWrongProxySetting", Culture); } }
        public static string KeywordsAS2 { get { return ResourceManager.GetString("KeywordsAS2", Culture); } }
        public static string KeywordsAS2Create { get { return ResourceManager.GetString("KeywordsAS2Create", Culture); } }
        public static string KeywordsAS2Decode { get { return ResourceManager.GetString("KeywordsAS2Decode", Culture); } }
        public static string KeywordsAS2Send { get { return ResourceManager.GetString("KeywordsAS2Send", Culture); } }
        public static string KeywordsAS2Verify { get { return ResourceManager.GetString("KeywordsAS2Verify", Culture); } }
        public static string KeywordsDDE { get { return ResourceManager.GetString("KeywordsDDE", Culture); } }
        public static string KeywordsDDEExecute { get { return ResourceManager.GetString("KeywordsDDEExecute", Culture); } }
        public static string KeywordsDDEPoke { get { return ResourceManager.GetString("KeywordsDDEPoke", Culture); } }
        public static string KeywordsDDERequest { get { return ResourceManager.GetString("KeywordsDDERequest", Culture); } }
        public static string KeywordsHttp { get { return ResourceManager.GetString("KeywordsHttp", Culture); } }
        public static string KeywordsHttpClear { get { return ResourceManager.GetString("KeywordsHttpClear", Culture); } }
        public static string KeywordsHttpDefine { get { return ResourceManager.GetString("KeywordsHttpDefine", Culture); } }
        public static string KeywordsHttpDelete { get { return ResourceManager.GetString("KeywordsHttpDelete", Culture); } }
        public static string KeywordsHttpGet { get { return ResourceManager.GetString("KeywordsHttpGet", Culture); } }
        public static string KeywordsHttpHead { get { return ResourceManager.GetString("KeywordsHttpHead", Culture); } }
        public static string KeywordsHttpOptions { get { return ResourceManager.GetString("KeywordsHttpOptions", Culture); } }
        public static string KeywordsHttpPatch { get { return ResourceManager.GetString("KeywordsHttpPatch", Culture); } }
        public static string KeywordsHttpPost { get { return ResourceManager.GetString("KeywordsHttpPost", Culture); } }
        public static string KeywordsHttpPut { get { return ResourceManager.GetString("KeywordsHttpPut", Culture); } }
        public static string KeywordsHttpTrace { get { return ResourceManager.GetString("KeywordsHttpTrace", Culture); } }
        public static string KeywordsMapDriveConnect { get { return ResourceManager.GetString("KeywordsMapDriveConnect", Culture); } }
        public static string KeywordsMapDriveDisconnect { get { return ResourceManager.GetString("KeywordsMapDriveDisconnect", Culture); } }
        public static string KeywordsNetwork { get { return ResourceManager.GetString("KeywordsNetwork", Culture); } }
        public static string KeywordsNetworkConnect { get { return ResourceManager.GetString("KeywordsNetworkConnect", Culture); } }
        public static string KeywordsNetworkDisconnect { get { return ResourceManager.GetString("KeywordsNetworkDisconnect", Culture); } }
        public static string KeywordsPing { get { return ResourceManager.GetString("KeywordsPing", Culture); } }
        public static string NoSession { get { return ResourceManager.GetString("NoSession", Culture); } }
        public static string PluginGroup { get { return ResourceManager.GetString("PluginGroup", Culture); } }
        public static string resx { get { return ResourceManager.GetString("resx", Culture); } }
    }
}
