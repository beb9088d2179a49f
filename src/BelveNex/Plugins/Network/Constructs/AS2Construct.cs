/*
 * A plain settings holder: each property reads and writes its own private field with no checks or
 * change notifications. It groups user agent, authentication type, credentials, certificate and
 * passphrase, timeout, proxy settings and a flag for the server certificate.
 */
using BelveNex.Plugins.Network.Actions;

namespace BelveNex.Plugins.Network.Constructs
{
    public class AS2Construct
    {
        private string userAgent;

        public string UserAgent
        {
            get { return userAgent; }
            set { userAgent = value; }
        }

        private AuthenticationType authenticationType;

        public AuthenticationType AuthenticationType
        {
            get { return authenticationType; }
            set { authenticationType = value; }
        }

        private string username;

        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        private string password;

        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        
        private string certificate;

        public string Certificate
        {
            get { return certificate; }
            set { certificate = value; }
        }

        private string passphrase;

        public string Passphrase
        {
            get { return passphrase; }
            set { passphrase = value; }
        }

        /// <summary>
        /// Unset, this is 0. No unit or range is enforced here.
        /// </summary>
        private int timeout;

        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }
        
        /// <summary>
        /// Stays null until a ProxyConstruct is assigned.
        /// </summary>
        private ProxyConstruct proxy;

        public ProxyConstruct Proxy
        {
            get { return proxy; }
            set { proxy = value; }
        }

        /// <summary>
        /// Defaults to false, since nothing here assigns it.
        /// </summary>
        private bool ignoreServerCertificate;

        public bool IgnoreServerCertificate
        {
            get { return ignoreServerCertificate; }
            set { ignoreServerCertificate = value; }
        }



    }
}
