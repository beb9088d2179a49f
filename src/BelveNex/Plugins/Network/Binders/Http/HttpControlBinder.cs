/*
 * Holds the connection settings shared by the HTTP method binders that derive from this class.
 * These cover authentication, the client certificate, protocol and TLS versions, user agent,
 * content type, timeout, cookie handling, URL encoding, proxy, and the header and cookie lists.
 * Load reads each setting from an AmlParam, falls back to the defaults declared here, and decrypts
 * the secret values through the context. Save writes back only values that differ from those
 * defaults and encrypts the secrets. The R-prefixed properties check or convert values after
 * loading and throw when a value is missing or cannot be parsed.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.IO;
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Data;

#endregion

namespace BelveNex.Plugins.Network.Binders.Http
{
    #region

    #endregion

    public class HttpControlBinder : GenericBinder
    {
        #region Constants

        #region Parameters

        public const string PAuthentication = "AUTHENTICATION";
        public const string PUsername = "USERNAME";
        public const string PPassword = "PASSWORD";
        public const string PCertificate = "CERTIFICATE";
        public const string PCertificatePassPhrase = "CERTIFICATEPASSPHRASE";
        public const string PIgnoreInvalidCertificate = "IGNOREINVALIDCERTIFICATE";
        public const string PVersion = "VERSION";
        /// <summary>
        /// Private, unlike the other keys, so only this class reads and writes the TLS version
        /// setting.
        /// </summary>
        private const string PSSLVersion = "SSLVERSION";
        public const string PUserAgent = "USERAGENT";
        public const string PContentType = "CONTENTTYPE";
        public const string PTimeout = "TIMEOUT";
        public const string PMeasure = "MEASURE";
        public const string PCookie = "COOKIE";
        public const string PCookieFile = "COOKIEFILE";
        public const string POverwriteCookieFile = "OVERWRITECOOKIEFILE";
        public const string PEncodeUrl = "ENCODEURL";
        public const string PProxyType = "PROXYTYPE";

        public const string PProxyServer = "PROXYSERVER";
        public const string PProxyPort = "PROXYPORT";
        public const string PProxyUsername = "PROXYUSERNAME";
        public const string PProxyPassword = "PROXYPASSWORD";

        #endregion

        #region Defaults

        /// <summary>
        /// Load applies these defaults when a key is missing, and Save compares against them and
        /// skips values equal to a default. Changing one here therefore changes what parameter sets
        /// saved without that key load as.
        /// </summary>
        public const string DUserAgent = "BelveNex";
        /// <summary>
        /// The timeout and proxy port defaults are strings because the properties are text that
        /// RTimeout and RProxyPort parse later. The timeout of 100 is read in the unit of Measure,
        /// whose loaded default is Seconds.
        /// </summary>
        public const string DTimeout = "100";
        public const string DProxyPort = "808";
        /// <summary>
        /// A comma-separated list. Save compares SSLVersion to it with exact, case-sensitive
        /// Equals, so only this exact text counts as the default.
        /// </summary>
        private const string DSSLVersion = "TLS1,TLS1.1,TLS1.2";

        #endregion

        #endregion

        #region Properties

        private AuthenticationType _Authentication;
        private string _Username;
        private string _Password;
        private string _Certificate;
        private string _CertificatePassPhrase;
        private bool _IgnoreInvalidCertificate;
        private HttpVersion _Version;
        private string _SSLVersion;
        private string _ContentType;
        private string _UserAgent;
        private string _Timeout;
        private Measure _Measure;
        private CookieFilter _Cookie;
        private string _CookieFile;
        private bool _OverwriteCookieFile;
        private bool _EncodeUrl;
        private ProxyType _ProxyType;
        private string _ProxyServer;
        private string _ProxyPort;
        private string _ProxyUsername;
        private string _ProxyPassword;
        /// <summary>
        /// Load and Save do not read or write this value; it is only held here and exposed with a
        /// change notification.
        /// </summary>
        private Provider _Provider;

        public AuthenticationType Authentication
        {
            get { return _Authentication; }
            set
            {
                _Authentication = value;
                RaisePropertyChanged("Authentication");
            }
        }

        public string Username
        {
            get { return _Username; }
            set
            {
                _Username = value;
                RaisePropertyChanged("Username");
            }
        }

        public string Password
        {
            get { return _Password; }
            set
            {
                _Password = value;
            }
        }

        public string Certificate
        {
            get { return _Certificate; }
            set
            {
                _Certificate = value;
                RaisePropertyChanged("Certificate");
            }
        }

        public string CertificatePassPhrase
        {
            get { return _CertificatePassPhrase; }
            set
            {
                _CertificatePassPhrase = value;
                RaisePropertyChanged("CertificatePassPhrase");
            }
        }

        public bool IgnoreInvalidCertificate
        {
            get { return _IgnoreInvalidCertificate; }
            set
            {
                _IgnoreInvalidCertificate = value;
                RaisePropertyChanged("IgnoreInvalidCertificate");
            }
        }

        public HttpVersion Version
        {
            get { return _Version; }
            set
            {
                _Version = value;
                RaisePropertyChanged("Version");
            }
        }

        public string SSLVersion
        {
            get => _SSLVersion;
            set
            {
                _SSLVersion = value;
                RaisePropertyChanged("SSLVersion");
            }
        }

        public string ContentType
        {
            get { return _ContentType; }
            set
            {
                _ContentType = value;
                RaisePropertyChanged("ContentType");
            }
        }

        public string UserAgent
        {
            get { return _UserAgent; }
            set
            {
                _UserAgent = value;
                RaisePropertyChanged("UserAgent");
            }
        }

        public string Timeout
        {
            get { return _Timeout; }
            set
            {
                _Timeout = value;
                RaisePropertyChanged("Timeout");
            }
        }

        public Measure Measure
        {
            get { return _Measure; }
            set
            {
                _Measure = value;
                RaisePropertyChanged("Measure");
            }
        }

        public CookieFilter Cookie
        {
            get => _Cookie;
            set
            {
                _Cookie = value;
                RaisePropertyChanged("Cookie");
            }
        }

        public string CookieFile
        {
            get => _CookieFile;
            set
            {
                _CookieFile = value;
                RaisePropertyChanged("CookieFile");
            }
        }

        public bool OverwriteCookieFile
        {
            get => _OverwriteCookieFile;
            set
            {
                _OverwriteCookieFile = value;
                RaisePropertyChanged("OverwriteCookieFile");
            }
        }

        public bool EncodeUrl
        {
            get => _EncodeUrl;
            set
            {
                _EncodeUrl = value;
                RaisePropertyChanged("EncodeUrl");
            }
        }

        public ProxyType ProxyType
        {
            get { return _ProxyType; }
            set
            {
                _ProxyType = value;
                RaisePropertyChanged("ProxyType");
            }
        }

        public string ProxyServer
        {
            get => _ProxyServer;
            set
            {
                _ProxyServer = value;
                RaisePropertyChanged("ProxyServer");
            }
        }

        public string ProxyPort
        {
            get { return _ProxyPort; }
            set
            {
                _ProxyPort = value;
                RaisePropertyChanged("ProxyPort");
            }
        }

        public string ProxyUsername
        {
            get { return _ProxyUsername; }
            set
            {
                _ProxyUsername = value;
                RaisePropertyChanged("ProxyUsername");
            }
        }

        public string ProxyPassword
        {
            get { return _ProxyPassword; }
            set
            {
                _ProxyPassword = value;
                RaisePropertyChanged("ProxyPassword");
            }
        }

        public Provider Provider
        {
            get { return _Provider; }
            set
            {
                _Provider = value;
                RaisePropertyChanged("Provider");
            }
        }

        #endregion

        #region Optional UI Properties

        /// <summary>
        /// Headers and cookies are kept in observable collections for UI binding. The constructor
        /// creates them once, and afterwards they are only cleared and refilled, never replaced, so
        /// bindings stay attached.
        /// </summary>
        public ObservableCollection<Header> HeadersCollection { get; private set; }

        public ObservableCollection<Cookie> CookiesCollection { get; private set; }

        #endregion

        #region Constructors

        public HttpControlBinder()
        {
            HeadersCollection = new ObservableCollection<Header>();
            CookiesCollection = new ObservableCollection<Cookie>();
        }

        #endregion

        #region Required Parameters (Post-Load Validation)

        /// <summary>
        /// These checks run on read, after Load. Each throws MissingRequiredParameterException with
        /// the key of the setting when the value is null, empty or whitespace.
        /// </summary>
        public string RUsername
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Username)) throw new MissingRequiredParameterException(PUsername);
                return Username;
            }
        }

        /// <summary>
        /// Besides checking that a name is set, this getter creates the cookie file when it does
        /// not exist, so callers can open it at once. Example: with CookieFile set to
        /// cookies\site.txt and neither present, the cookies directory is created first, then an
        /// empty site.txt inside it.
        /// </summary>
        public string RCookieFile
        {
            get
            {
                if (string.IsNullOrWhiteSpace(CookieFile)) throw new MissingRequiredParameterException(PCookieFile);

                if (!File.Exists(CookieFile))
                {
                    // GetDirectoryName returns an empty string for a bare file name. In that case
                    // no directory is created and the file is created relative to the current
                    // directory.
                    var path = Path.GetDirectoryName(CookieFile);
                    if (!string.IsNullOrEmpty(path) && !Directory.Exists(path)) Directory.CreateDirectory(path);
                    // The using block disposes the stream returned by File.Create at once, which
                    // leaves an empty file and no open handle.
                    using (File.Create(CookieFile)) {}
                }

                return CookieFile;
            }
        }

        public string RProxyServer
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ProxyServer))
                    throw new MissingRequiredParameterException(PProxyServer);
                return ProxyServer;
            }
        }

        #endregion

        #region Post-Load Validation

        /// <summary>
        /// Parses the ProxyPort text. A non-numeric value throws FormatException whose message is
        /// the PROXYPORT key; the default "808" yields 808.
        /// </summary>
        public int RProxyPort
        {
            get
            {
                int port;
                if (!int.TryParse(ProxyPort, out port)) throw new FormatException(PProxyPort);
                return port;
            }
        }

        /// <summary>
        /// Converts Timeout to milliseconds according to Measure. For example, "100" with Seconds
        /// gives 100000, "2" with Minutes gives 120000, and "1" with Hours gives 3600000. Any other
        /// Measure returns the parsed number unscaled, and text that does not parse throws
        /// FormatException carrying the TIMEOUT key.
        /// </summary>
        public int RTimeout
        {
            get
            {
                int time;
                if (!int.TryParse(Timeout, out time)) throw new FormatException(PTimeout);

                if (Measure == Measure.Seconds)
                {
                    time *= 1000; // 1000 ms per second
                }
                else if (Measure == Measure.Minutes)
                {
                    time *= 60000; // 60 sec per minute * 1000 ms per second
                }
                else if (Measure == Measure.Hours)
                {
                    time *= 3600000; // 60 sec per minute * 60 minutes per hour * 1000 ms per second
                }

                return time;
            }
        }

        #endregion


        #region Load / Save

        /// <summary>
        /// Reads every shared setting from p and substitutes the declared defaults for missing
        /// keys. Because Save omits default values, a set written by Save loads back to equivalent
        /// values.
        /// </summary>
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            Authentication = p.GetEnum(PAuthentication, AuthenticationType.None);
            Username = p.GetString(PUsername);
            // The password is decrypted only when its key is present. Without the key, the
            // property keeps whatever value it already had.
            if (p.Has(PPassword)) Password = context.Decrypt(p.GetString(PPassword));
            Certificate = p.GetString(PCertificate);
            if (p.Has(PCertificatePassPhrase))
                CertificatePassPhrase = context.Decrypt(p.GetString(PCertificatePassPhrase));
            Version = p.GetEnum(PVersion, HttpVersion.HTTP11);
            // Falls back to the full default list, so Save's comparison against DSSLVersion sees
            // the default when nothing was stored.
            SSLVersion = p.GetString(PSSLVersion, DSSLVersion);
            UserAgent = p.GetString(PUserAgent, DUserAgent);
            ContentType = p.GetString(PContentType);
            IgnoreInvalidCertificate = p.GetBoolean(PIgnoreInvalidCertificate);
            Timeout = p.GetString(PTimeout, DTimeout);
            Measure = p.GetEnum(PMeasure, Measure.Seconds);
            Cookie = p.GetEnum(PCookie, CookieFilter.Block);
            CookieFile = p.GetString(PCookieFile);
            OverwriteCookieFile = p.GetBoolean(POverwriteCookieFile);
            EncodeUrl = p.GetBoolean(PEncodeUrl);
            ProxyType = p.GetEnum(PProxyType, ProxyType.Default);
            // The port is read with its default for every proxy type, while the server and
            // credentials are read only for types that use them.
            ProxyPort = p.GetString(PProxyPort, DProxyPort);
            // Default and None use no explicit server, so PROXYSERVER is ignored for them even
            // when it is present.
            if (ProxyType != ProxyType.Default && ProxyType != ProxyType.None)
            {
                ProxyServer = p.GetString(PProxyServer);
                if (ProxyType == ProxyType.Socks5 || ProxyType == ProxyType.Http)
                {
                    // Credentials are read only for Socks5 and Http proxies, and only when both
                    // the username and password keys exist.
                    if (p.Has(PProxyUsername) && p.Has(PProxyPassword))
                    {
                        ProxyUsername = p.GetString(PProxyUsername);
                        ProxyPassword = context.Decrypt(p.GetString(PProxyPassword));
                    }
                }
            }

            // Clearing before refilling keeps a reload into an already used binder from appending
            // to the previous lists.
            HeadersCollection.Clear();
            foreach (var obj in p.GetObjects<Header>()) HeadersCollection.Add(obj);
            CookiesCollection.Clear();
            foreach (var obj in p.GetObjects<Cookie>()) CookiesCollection.Add(obj);
        }

        /// <summary>
        /// Writes only settings that differ from what Load assumes for a missing key, which keeps
        /// saved parameter sets small. Secrets pass through context.Encrypt, matching the Decrypt
        /// calls in Load.
        /// </summary>
        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // With Authentication None no credential keys are written, so Load finds no key and
            // uses None again. Otherwise the type, the username and the encrypted password are
            // written together.
            if (Authentication != AuthenticationType.None)
            {
                p.Set(PAuthentication, Authentication);
                p.Set(PUsername, Username);
                p.Set(PPassword, context.Encrypt(Password));
            }

            // The passphrase is written only alongside a certificate, and only when it has text.
            if (!string.IsNullOrWhiteSpace(Certificate))
            {
                p.Set(PCertificate, Certificate);
                if (!string.IsNullOrWhiteSpace(CertificatePassPhrase))
                {
                    p.Set(PCertificatePassPhrase, context.Encrypt(CertificatePassPhrase));
                }
            }

            if (IgnoreInvalidCertificate) p.Set(PIgnoreInvalidCertificate, IgnoreInvalidCertificate);
            if (Version != HttpVersion.HTTP11) p.Set(PVersion, Version);
            // Written only when it has text and differs from the default list. An empty value is
            // left out, so Load restores the default list.
            if (!SSLVersion.Equals(DSSLVersion) && !string.IsNullOrWhiteSpace(SSLVersion))
            {
                p.Set(PSSLVersion, SSLVersion);
            }

            if (!string.IsNullOrWhiteSpace(ContentType)) p.Set(PContentType, ContentType);
            // The comparison ignores case. A value that differs from the default only in letter
            // case is therefore not written, and Load returns the default spelling.
            if (!string.IsNullOrWhiteSpace(UserAgent) && !string.Equals(UserAgent, DUserAgent, StringComparison.InvariantCultureIgnoreCase))
            {
                p.Set(PUserAgent, UserAgent);
            }

            // "100" is not written because Load supplies it, and a blank Timeout is skipped too,
            // so it loads back as "100".
            if (!string.IsNullOrWhiteSpace(Timeout) && !string.Equals(Timeout, DTimeout, StringComparison.InvariantCultureIgnoreCase))
            {
                p.Set(PTimeout, Timeout);
            }

            // Seconds is the unit Load assumes, so only other units are stored.
            if (Measure != Measure.Seconds)
                p.Set(PMeasure, Measure);
            // Cookie settings are stored only when cookies are not blocked: the filter and file
            // are written, and the overwrite flag only when it is set and the filter is not Read.
            if (Cookie != CookieFilter.Block)
            {
                p.Set(PCookie, Cookie);
                p.Set(PCookieFile, CookieFile);
                if (Cookie != CookieFilter.Read && OverwriteCookieFile)
                {
                    p.Set(POverwriteCookieFile, OverwriteCookieFile);
                }
            }

            if (EncodeUrl)
            {
                p.Set(PEncodeUrl, EncodeUrl);
            }

            // Default stores nothing, and None stores only the type. Other types also store the
            // server and the port when it is not 808. For Socks5 and Http they add the username
            // and encrypted password when a username is set.
            if (ProxyType != ProxyType.Default)
            {
                p.Set(PProxyType, ProxyType);
                if (ProxyType != ProxyType.None)
                {
                    p.Set(PProxyServer, ProxyServer);
                    if (!string.IsNullOrWhiteSpace(ProxyPort) && !string.Equals(ProxyPort, DProxyPort, StringComparison.InvariantCultureIgnoreCase))
                    {
                        p.Set(PProxyPort, ProxyPort);
                    }
                    if (ProxyType == ProxyType.Socks5 || ProxyType == ProxyType.Http)
                    {
                        if (!string.IsNullOrEmpty(ProxyUsername))
                        {
                            p.Set(PProxyUsername, ProxyUsername);
                            p.Set(PProxyPassword, context.Encrypt(ProxyPassword));
                        }
                    }
                }
            }

            // RemoveObjects runs before the collections are added, so the header and cookie
            // objects in p come from the current collections; an empty collection adds nothing
            // back.
            p.RemoveObjects();

            if (HeadersCollection.Count > 0)
            {
                p.AddObjects(HeadersCollection);
            }
            if (CookiesCollection.Count > 0)
            {
                p.AddObjects(CookiesCollection);
            }
        }

        #endregion
    }
}
