/*
 * Holds the settings that HttpClient reads in Init and on each request: protocol and TLS versions,
 * credentials, client certificate, proxy, cookie-file handling, output file, extra fields, cookies
 * and headers, and flags that choose which results are returned. Both classes only carry values
 * and have no logic.
 */
using System;
using BelveNex.Plugins.Network.Actions;
using System.Collections.Specialized;

namespace BelveNex.Plugins.Network.Constructs
{
    public class HttpConstruct
    {
        /// <summary>
        /// HTTP Version
        /// </summary>
        public HttpVersion Version { get; set; }
        /// <summary>
        /// A comma-separated list of protocol names that Init parses into a bit set; "TLS1.1" and
        /// "TLS1.2" are also accepted.
        /// </summary>
        public string SSLProtocolVersion { get; set; }
        public string UserAgent { get; set; }

        /// <summary>
        /// Auth
        /// </summary>
        public AuthenticationType AuthenticationType { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Certificate { get; set; }
        public string Passphrase { get; set; }

        public int Timeout { get; set; }
        
        public ProxyConstruct Proxy { get; set; }

        /// <summary>
        /// Cookie
        /// </summary>
        public CookieFilter Cookie { get; set; }
        public string CookieFile { get; set; }
        public bool OverwriteCookieFile { get; set; }

        public bool IgnoreServerCertificate { get; set; }
        
        public string OutputFile { get; set; }

        public string ContentType { get; set; }

        /// <summary>
        /// These are read only by Field-type posts. Get(i) joins repeated keys with commas.
        /// </summary>
        public NameValueCollection Fields { get; set; }
        public NameValueCollection Cookies { get; set; }
        public NameValueCollection Headers { get; set; }

        public bool EncodeUrl { get; set; }

        /// <summary>
        /// ReturnData fills only the body and the log. ReturnDataset also fills the header and
        /// cookie text.
        /// </summary>
        public bool ReturnData { get; set; }
        public bool ReturnDataset { get; set; }
    }

    public class ProxyConstruct
    {
        public string Server { get; set; }
        public ProxyType Type { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public int Port { get; set; }
    }
}
