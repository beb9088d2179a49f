/*
 * Plain settable OAuth 2.0 settings: authorization and token URLs, client credentials, scope,
 * refresh token, listening port, a persist flag, a Guid string and data.
 */
using System;

namespace BelveNex.Plugins.Network.Constructs
{
    public class OAuth2Construct
    {
        public string AuthorizationUrl { get; set; }
        public string TokenUrl { get; set; }
        public string ClientID { get; set; }
        public string ClientSecret { get; set; }
        public string AuthorizationScope { get; set; }
        public string RefreshToken { get; set; }
        public string ListeningPort { get; set; }
        public bool IsPersist { get; set; }
        public string Guid { get; set; }

        public string Data { get; set; }
    }
}
