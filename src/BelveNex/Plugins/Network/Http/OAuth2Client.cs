/*
 * Runs an OAuth 2.0 authorization that opens a browser and redirects back to a loopback address,
 * taking its settings from the public properties. Connect authorizes, then sends a GET to an
 * endpoint with the access token; the response body arrives in Data through HttpClient_OnData.
 * GetOAuth2Response authorizes and copies the tokens into an OAuth2Response. When the client
 * throws, it parses the raw token reply captured in AutorizationData instead. Both methods hook
 * certificate callbacks that accept a server certificate only when IsCertificateTrusted approves
 * it for the token URL's host or the requested endpoint's host.
 */
using System;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace BelveNex.Plugins.Network.Http
{
    public class OAuth2Client
    {

        public string AuthorizationUrl { get; set; }
        public string TokenUrl { get; set; }
        public string ClientID { get; set; }
        public string ClientSecret { get; set; }
        public string AuthorizationScope { get; set; }
        public string RefreshToken { get; set; }
        public string ListeningPort { get; set; }
        public string Data { get; set; }
        /// <summary>
        /// Reply text from the token transport, written by OauthTransport_OnData and read only by
        /// the fallback parsing in GetOAuth2Response; each OnData call overwrites it.
        /// </summary>
        private string AutorizationData { get; set; }
        // The URL of Connect's GET, whose host the server certificate must be issued for.
        private string requestUrl;

        /// <summary>
        /// Copied onto the token transport only in GetOAuth2Response; Connect leaves its transports
        /// at their defaults.
        /// </summary>
        public short Versions { get; set; }

        /// <summary>
        /// Returns a status text, not the body; for example, a successful GET gives "Status: 200".
        /// It returns the cancel message when Authorize reports false.
        /// </summary>
        public string Connect(string endpointURL)
        {
            // Setup transport for authorization module                                   
            var OauthTransport = new SBHTTPSClient.TElHTTPSClient();
            // The token transport's certificate is checked against the host of TokenUrl.
            OauthTransport.OnCertificateValidate += OauthTransport_OnCertificateValidate;

            // Create OAuth 2.0 client
            var client = new SBSimpleOAuth2.TElSimpleOAuth2Client();

            client.HTTPClient = OauthTransport;
            client.RedirectURL = String.Format("{0}:{1}", "http://127.0.0.1", ListeningPort);
            client.OnLaunchBrowser += (Sender, URL) =>
            {
                // Opens the authorization URL with the system's default handler for that URL.
                Process.Start(URL);
            };

            client.AuthURL = AuthorizationUrl;
            client.TokenURL = TokenUrl;
            client.ClientID = ClientID;
            client.ClientSecret = ClientSecret;
            client.Scope = AuthorizationScope;
            client.RefreshToken = RefreshToken;
            try
            {
                if (!client.Authorize())
                {
                    return "User Cancelled authorization";
                }
            }
            catch (Exception)
            {
            }
            // Stores the refresh token the client now holds, so the next call passes it back into
            // client.RefreshToken.
            RefreshToken = client.RefreshToken;
            SBHTTPSClient.TElHTTPSClient HttpClient = new SBHTTPSClient.TElHTTPSClient();
            HttpClient.OnCertificateValidate += HttpClient_OnCertificateValidate;
            HttpClient.OnData += HttpClient_OnData;

            // The access token is handed to the transport through Password, which UseOAuth2 makes
            // it use as the OAuth 2.0 credential.
            HttpClient.RequestParameters.Password = client.AccessToken;
            HttpClient.UseOAuth2 = true;
            // Must be set before Get, because HttpClient_OnCertificateValidate checks the server
            // certificate against this URL's host during the request.
            requestUrl = endpointURL;
            HttpClient.Get(endpointURL);
            return String.Format("Status: {0}", HttpClient.ServerStatusCode);

        }

        /// <summary>
        /// Exceptions from Authorize do not escape through the normal path; they become
        /// response.Error unless fallback parsing of the raw reply recovers token fields. ExpiresAt
        /// is filled only on the normal path.
        /// </summary>
        public Constructs.OAuth2Response GetOAuth2Response()
        {
            
            // Setup transport for authorization module                                   
            var OauthTransport = new SBHTTPSClient.TElHTTPSClient();
            OauthTransport.OnPreparedHeaders += OauthTransport_OnPreparedHeaders;
            OauthTransport.OnCertificateValidate += OauthTransport_OnCertificateValidate;
            OauthTransport.OnReceivingHeaders += OauthTransport_OnReceivingHeaders;
            // Captures the token endpoint's reply so the catch block can parse it when the client
            // itself fails.
            OauthTransport.OnData += OauthTransport_OnData;
            OauthTransport.Versions = Versions;
            // Create OAuth 2.0 client
            var client = new SBSimpleOAuth2.TElSimpleOAuth2Client();

            client.HTTPClient = OauthTransport;
            client.RedirectURL = String.Format("{0}:{1}", "http://localhost", ListeningPort);
            client.OnLaunchBrowser += (Sender, URL) => 
            {
                Process.Start(URL);
            };

            client.AuthURL = AuthorizationUrl;
            client.TokenURL = TokenUrl;
            client.ClientID = ClientID;
            client.ClientSecret = ClientSecret;
            client.Scope = AuthorizationScope;
            client.RefreshToken = RefreshToken;
            Constructs.OAuth2Response response = new Constructs.OAuth2Response();
            try
            {
                if (!client.Authorize())
                {
                    // A false result from Authorize is reported as cancellation, with no token
                    // fields set.
                    response.Error = "User Cancelled authorization";
                    return response;
                }
                response.ClientID = ClientID;
                response.RefreshToken = client.RefreshToken;
                // AuthenticationCode carries the access token, not the authorization code.
                response.AuthenticationCode = client.AccessToken;
                response.ExpiresAt = client.ExpiresAt;
                response.ExpiresIn = client.ExpiresIn.ToString();
                response.TokenType = client.TokenType.ToString();

                
            }
            catch (Exception ex)
            {
                // Tracks whether any of the three reply formats yielded values; ex.Message is
                // reported only if none did.
                bool Parsed = false;
                if (!string.IsNullOrWhiteSpace(AutorizationData))
                {
                    try {
                        // JSON is tried first. A missing access_token or expires_in key throws and
                        // moves on to XML, while refresh_token and token_type are optional. For
                        // example, {"access_token":"abc","expires_in":3600} gives ExpiresIn
                        // "3600".
                        var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                        var obj = serializer.Deserialize<object>(AutorizationData);
                        response.AuthenticationCode = Convert.ToString(((dynamic)obj)["access_token"]);
                        response.ExpiresIn = Convert.ToString(((dynamic)obj)["expires_in"]);
                            
                        try {
                            response.RefreshToken = Convert.ToString(((dynamic)obj)["refresh_token"]);
                        }
                        catch { }
                        try {
                            response.TokenType = Convert.ToString(((dynamic)obj)["token_type"]);
                        }
                        catch { }

                        Parsed = true;
                    }
                    catch (Exception)
                    {

                    }
                    if (!Parsed)
                    {
                        try
                        {
                            var xdoc = new System.Xml.XmlDocument();
                            // A null resolver stops the document from loading any external
                            // resources while parsing.
                            xdoc.XmlResolver = null;
                            xdoc.LoadXml(AutorizationData);
                            // Expects root element oauth with all four children. A missing node
                            // makes SelectSingleNode return null and InnerText throw, so Parsed
                            // stays false, though fields set before it keep their values.
                            response.AuthenticationCode = xdoc.SelectSingleNode("oauth/access_token").InnerText;
                            response.RefreshToken = xdoc.SelectSingleNode("oauth/refresh_token").InnerText;
                            response.TokenType = xdoc.SelectSingleNode("oauth/token_type").InnerText;
                            response.ExpiresIn = xdoc.SelectSingleNode("oauth/expires_in").InnerText;
                            Parsed = true;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    if (!Parsed)
                    {
                        // Form-encoded reply as the last resort. For example,
                        // "access_token=abc&token_type=bearer&expires_in=3600" sets three fields,
                        // and any one recognised key marks the reply as parsed.
                        string[] vars = AutorizationData.Split(new char[] { '&' });
                        foreach (var varb in vars)
                        {
                            var varbs = varb.Split(new char[] { '=' });
                            if (varbs[0] == "access_token")
                            {
                                response.AuthenticationCode = varbs[1];
                                Parsed = true;
                            }
                            if (varbs[0] == "refresh_token")
                            {
                                response.RefreshToken = varbs[1];
                                Parsed = true;
                            }
                            if (varbs[0] == "token_type")
                            {
                                response.TokenType = varbs[1];
                                Parsed = true;
                            }
                            if (varbs[0] == "expires_in")
                            {
                                response.ExpiresIn = varbs[1];
                                Parsed = true;
                            }
                        }
                    }
                }
                // Fields recovered by a format that later failed may remain set alongside the
                // error.
                if (!Parsed)
                {
                    response.Error = ex.Message;
                }
                
            }
            finally
            {
                
            }
            return response;
        }

        /// <summary>
        /// Accepts the server certificate only if the system can build a chain for it and it is
        /// issued for the token URL's host; Reason is cleared on success.
        /// </summary>
        private void OauthTransport_OnCertificateValidate(object Sender, SBX509.TElX509Certificate X509Certificate, ref SBX509.TSBCertificateValidity Validity, ref int Reason)
        {
            if (IsCertificateTrusted(X509Certificate, TokenUrl))
            {
                Validity = SBX509.TSBCertificateValidity.cvOk;
                Reason = 0;
            }
            else
            {
                // Reason is left as the transport supplied it.
                Validity = SBX509.TSBCertificateValidity.cvInvalid;
            }
        }

        /// <summary>
        /// Same acceptance rule as the token transport's callback, but checked against the host of
        /// requestUrl, which Connect sets before its GET.
        /// </summary>
        private void HttpClient_OnCertificateValidate(object Sender, SBX509.TElX509Certificate X509Certificate, ref SBX509.TSBCertificateValidity Validity, ref int Reason)
        {
            if (IsCertificateTrusted(X509Certificate, requestUrl))
            {
                Validity = SBX509.TSBCertificateValidity.cvOk;
                Reason = 0;
            }
            else
            {
                Validity = SBX509.TSBCertificateValidity.cvInvalid;
            }
        }

        /// <summary>
        /// Null or unreadable certificates, and those not issued for the host of url, are rejected;
        /// revocation is not checked, so a revoked but chained certificate passes.
        /// </summary>
        private static bool IsCertificateTrusted(SBX509.TElX509Certificate certificate, string url)
        {
            if (certificate == null || certificate.CertificateBinary == null)
            {
                return false;
            }
            try
            {
                using (var systemCertificate = new X509Certificate2(certificate.CertificateBinary))
                using (var chain = new X509Chain())
                {
                    chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                    // chain.Build uses the system trust store. The host is passed in its IDN ASCII
                    // form, so a Unicode host is compared as its xn-- spelling. A null or relative
                    // url makes the Uri constructor throw, which the catch turns into rejection.
                    return chain.Build(systemCertificate) && Utilities.CertificateMatchesHost(systemCertificate, new Uri(url).IdnHost);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        void HttpClient_OnData(object Sender, byte[] Buffer)
        {
            // Data is replaced rather than appended on each call.
            this.Data = SBUtils.__Global.StringOfBytes(Buffer);
        }

        private void OauthTransport_OnReceivingHeaders(object Sender, SBStringList.TElStringList Headers)
        {
            var tempString = Headers.Text;
        }

        private void OauthTransport_OnPreparedHeaders(object Sender, SBStringList.TElStringList Headers)
        {
            var tempString = Headers.Text;
        }

        private void OauthTransport_OnData(object Sender, byte[] Buffer)
        {
            // Converts the buffer to text for the fallback parsing in GetOAuth2Response.
            AutorizationData = SBUtils.__Global.StringOfBytes(Buffer);
        }
    }
}
