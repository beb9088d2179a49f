/*
 * Gathers upper-case parameter name strings as const fields, along with a few integer defaults and
 * a passphrase string. Because they are const, each value is compiled into every assembly that
 * reads it, so changing one means rebuilding those callers.
 */
namespace BelveNex.Plugins.Network.Actions
{
    public class Parameters
    {
        public const string ParamHost = "HOST";
        /// <summary>
        /// The constant name is plural but the key is the singular RESULTVARIABLE, so keys should
        /// be built from the constant rather than from its name.
        /// </summary>
        public const string ParamResultVariables = "RESULTVARIABLE";
        public const string ParamIpAddressVariable = "IPADDRESSVARIABLE";
        public const string ParamTimeOut = "TIMEOUT";
        public const string ParamMeasure = "MEASURE";
        public const int Default_TimeToWait = 10;
        public const string ParamService = "SERVICE";
        public const string ParamUserName = "USERNAME";
        public const string ParamPassword = "PASSWORD";
        public const string ParamTo = "TO";
        public const string ParamDelay = "DELAY";
        public const string ParamMessage = "MESSAGE";
        public const string ParamCheckPort = "CHECKPORT";
        /// <summary>
        /// There are two separate defaults for the same service name, while ICQ and AIM below share
        /// 5190.
        /// </summary>
        public const int Default_GTalkPort1 = 5222;
        public const int Default_GTalkPort2 = 5223;
        public const int Default_WLMPort = 1863;
        public const int Default_ICQPort = 5190;
        public const int Default_AIMPort = 5190;
        public const int Default_YahooPort = 5050;
        public const int Default_SendIMDelay = 5;
        /// <summary>
        /// SendIMAction returns this string from CryptPassphrase.
        /// </summary>
        public const string IMPassPhrase = "StaticPlugin";
        public const string ParamScreenName = "SCREENNAME";

        //  Constans for Facebook Plugin
        public const string ParamAccessToken = "ACCESSTOKEN";
        public const string ParamSecretToken = "SECRETTOKEN";
        public const string ParamQuery = "QUERY";

        //  Constans for Twitter Plugin               
        public const string ParamEnableSsl = "ENABLESSL";
        public const string ParamConsumerKey = "CONSUMERKEY";
        public const string ParamConsumerSecret = "CONSUMERSECRET";
        public const string ParamUser = "USER";
        public const string ParamId = "ID";
        public const string ParamType = "TYPE";
        /// <summary>
        /// The constant name differs from its value here: ParamDataset holds RESULTDATASET.
        /// </summary>
        public const string ParamDataset = "RESULTDATASET";
        public const string TwitterConsumerKey = "YOUR_TWITTER_CONSUMER_KEY";
        public const string TwitterConsumerSecret = "YOUR_TWITTER_CONSUMER_SECRET";
    }
}
