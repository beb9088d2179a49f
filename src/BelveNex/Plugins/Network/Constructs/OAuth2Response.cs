/*
 * Result of an OAuth 2.0 authorization: client id, tokens, expiry as text and as time, token type,
 * or an error message.
 */
using System;

namespace BelveNex.Plugins.Network.Constructs
{
    public class OAuth2Response
    {
        public string ClientID { get; set; }
        public string RefreshToken { get; set; }
        public string AuthenticationCode { get; set; }
        public string ExpiresIn { get; set; }
        public DateTime ExpiresAt { get; set; }
        public string TokenType { get; set; }

        public string Error { get; set; }
    }
}
