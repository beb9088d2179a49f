/*
 * Wraps one TElHTTPSClient to send HTTP requests configured from an HttpConstruct. Init must run
 * before a request: it sets versions, credentials, the output stream, the certificate check, the
 * proxy and the starting cookies. Each request method then optionally encodes the URL, records it
 * and merges cookies from the cookie file, sets the content type, and sends. GetCookieAndData then
 * saves the response cookies and reads the body back from the output stream. CloseOutputFile runs
 * last and sets the stream to null, so every request needs a fresh output stream from Init. The
 * header events add custom headers and append to a shared log. The certificate event checks the
 * server chain and the host of the recorded URL.
 */
using System;
using System.IO;
using SBHTTPSClient;
using SBHTTPSCommon;
using SBX509;
using SBSSLConstants;
using SBSSLCommon;
using SBCustomCertStorage;
using SBConstants;
using SBSimpleSSL;
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Constructs;
using BelveNex.Resources.Plugins.Network;
using System.Text;
using System.Net;
using System.Threading;
using System.Security.Cryptography.X509Certificates;

namespace BelveNex.Plugins.Network.Http
{
    public class HttpClient
    {
        /// <summary>
        /// This is set by the certificate handler. It holds one message line per failed chain
        /// status, plus one line for a host mismatch.
        /// </summary>
        public string CertError { get; set; }
        /// <summary>
        /// This is filled only when ReturnData or ReturnDataset is set; otherwise the body stays
        /// unread in the output stream.
        /// </summary>
        public string ResultData { get; set; }
        /// <summary>
        /// This and the other header and cookie text properties are filled only when ReturnDataset
        /// is set.
        /// </summary>
        public string RequestHeader { get; set; }
        public string RequestCookies { get; set; }
        public string ResponseHeader { get; set; }
        public string ResponseCookies { get; set; }
        /// <summary>
        /// This is a snapshot of _Log, taken after the body is read.
        /// </summary>
        public string Log { get; set; }

        private TElHTTPSClient HTTPSClient;
        private HttpConstruct serverConstruct;
        /// <summary>
        /// This log accumulates across every request on this instance and is never cleared.
        /// </summary>
        private StringBuilder _Log = null;
        // The URL of the current request, whose host the server certificate must be issued for.
        private string requestUrl;
 
        /// <summary>
        /// The header events are hooked here once, while the certificate event is hooked in Init.
        /// </summary>
        public HttpClient(HttpConstruct httpConstruct)
        {
            HTTPSClient = new TElHTTPSClient();
            HTTPSClient.OnPreparedHeaders += new TSBHTTPHeadersEvent(HTTPSClient_OnPreparedHeaders);
            HTTPSClient.OnReceivingHeaders += new TSBHTTPHeadersEvent(HTTPSClient_OnReceivingHeaders);
            serverConstruct = httpConstruct;
            _Log = new StringBuilder();
        }

        /// <summary>
        /// Every request method follows the same steps, and the finally block releases the output
        /// stream even when the request throws. After a throw, GetCookieAndData is skipped, so no
        /// result properties are updated.
        /// </summary>
        public void HttpGet(string url)
        {
            try
            {
                if (serverConstruct.EncodeUrl)
                    url = System.Web.HttpUtility.UrlPathEncode(url);

                // This must come before Get, so that the certificate check sees this URL and the
                // file cookies are in the request.
                ReadCookieFile(url);

                if (!string.IsNullOrEmpty(serverConstruct.ContentType))
                    HTTPSClient.RequestParameters.ContentType = serverConstruct.ContentType;

                HTTPSClient.Get(url);
                GetCookieAndData();               
            }
            finally
            {
                CloseOutputFile();
            }
        }

        // Closes the output file a request wrote to and detaches the output stream.
        private void CloseOutputFile()
        {
            // A MemoryStream is not closed here; it is simply dropped when the property is set to
            // null.
            if (!string.IsNullOrEmpty(serverConstruct.OutputFile))
            {
                FileStream FS = HTTPSClient.OutputStream as FileStream;
                if (FS != null)
                {
                    FS.Close();
                }
            }

            // Once this is null, a later request on this instance fails in GetCookieAndData's
            // Seek, unless Init is called again.
            HTTPSClient.OutputStream = null;
        }

        /// <summary>
        /// postType chooses among three body shapes. For any other value, nothing is sent, but
        /// cookies and data are still processed.
        /// </summary>
        public void HttpPost(string url, string dataOrFile, string fileField, PostType postType, bool isQueryString)
        {
            try
            {
                if (serverConstruct.EncodeUrl)
                    url = System.Web.HttpUtility.UrlPathEncode(url);

                ReadCookieFile(url);

                if (!string.IsNullOrEmpty(serverConstruct.ContentType))
                    HTTPSClient.RequestParameters.ContentType = serverConstruct.ContentType;

                if (postType == PostType.Text)
                {
                    if (!isQueryString)
                    {
                        //If the postType is Text then only the form is data, there is no file. 
                        HTTPSClient.Post(url, dataOrFile);
                    }
                    else
                    {
                        // A query string becomes one list line per pair, so "a=1&b=2" is posted as
                        // the form fields a=1 and b=2.
                        SBStringList.TElStringList queryStringLines = new SBStringList.TElStringList();
                        queryStringLines.Text = dataOrFile.Replace("&", Environment.NewLine);
                        HTTPSClient.PostWebForm(url, queryStringLines, string.Empty, string.Empty, null, string.Empty, false); 
                    }
                }
                else if (postType == PostType.File)
                {
                    // FileMode.Open makes a missing file throw before anything is sent. The stream
                    // stays open only for the duration of the Post call.
                    using (FileStream FS = new FileStream(dataOrFile, FileMode.Open, FileAccess.Read))
                    {
                        //If the postType is File then only the file is posted, there is no form data. 
                        HTTPSClient.Post(url, FS, false);
                    }
                }
                else if (postType == PostType.Field)
                {
                    //If the posttype is Field then there is form data, and there may also be a limited amount of file data
                    SBStringList.TElStringList fields = new SBStringList.TElStringList();

                    // Fields are copied in order. A key added twice, with values 1 and 2, is sent
                    // once as "1,2".
                    if (serverConstruct.Fields != null && serverConstruct.Fields.Count > 0)
                    {
                        for (int i = 0; i < serverConstruct.Fields.Count; i++)
                        {
                            fields.Add(serverConstruct.Fields.GetKey(i), serverConstruct.Fields.Get(i));
                        }
                    }

                    //If the field file name is blank or empty only the form data is posted, there is no physical file
                    if (string.IsNullOrEmpty(dataOrFile))
                        HTTPSClient.PostWebForm(url, fields, fileField, dataOrFile, null, string.Empty, false);
                    else
                    {
                        // The file is attached under the name fileField, with its path passed as
                        // the file name, and it is disposed after the post.
                        using (Stream FS = new FileStream(dataOrFile, FileMode.Open, FileAccess.Read))
                        {
                            HTTPSClient.PostWebForm(url, fields, fileField, dataOrFile, FS, string.Empty, false);
                        }
                    }
                       

                }

                // This runs only after a successful send; an exception skips straight to the
                // finally block.
                GetCookieAndData();
            }
            finally
            {
                CloseOutputFile();
            }
        }

        /// <summary>
        /// For a putType other than Text or File, nothing is sent, but GetCookieAndData still runs.
        /// </summary>
        public void HttpPut(string url, string dataOrFile, PutType putType)
        {
            try
            {
                if (serverConstruct.EncodeUrl)
                    url = System.Web.HttpUtility.UrlPathEncode(url);

                ReadCookieFile(url);

                if (!string.IsNullOrEmpty(serverConstruct.ContentType))
                    HTTPSClient.RequestParameters.ContentType = serverConstruct.ContentType;

                if (putType == PutType.Text)
                {  
                    HTTPSClient.Put(url, dataOrFile);
                }
                else if (putType == PutType.File)
                {
                    using (FileStream FS = new FileStream(dataOrFile, FileMode.Open, FileAccess.Read))
                    {
                        HTTPSClient.Put(url, FS, false);
                    }
                }

                GetCookieAndData();
            }
            finally
            {
                CloseOutputFile();
            }
        }

        public void HttpDelete(string url)
        {
            try
            {
                if (serverConstruct.EncodeUrl)
                    url = System.Web.HttpUtility.UrlPathEncode(url);

                ReadCookieFile(url);

                if (!string.IsNullOrEmpty(serverConstruct.ContentType))
                    HTTPSClient.RequestParameters.ContentType = serverConstruct.ContentType;

                // The content type is still applied even though DELETE usually carries no body.
                HTTPSClient.Delete(url);
                GetCookieAndData();
            }
            finally
            {
                CloseOutputFile();
            }
        }

        public void HttpHead(string url)
        {
            try
            {
                if (serverConstruct.EncodeUrl)
                    url = System.Web.HttpUtility.UrlPathEncode(url);

                ReadCookieFile(url);

                if (!string.IsNullOrEmpty(serverConstruct.ContentType))
                    HTTPSClient.RequestParameters.ContentType = serverConstruct.ContentType;

                // A HEAD response has no body, so ResultData comes back empty when requested.
                HTTPSClient.Head(url); 
                GetCookieAndData();
            }
            finally
            {
                CloseOutputFile();
            }
        }

        public void HttpTrace(string url)
        {
            try
            {
                if (serverConstruct.EncodeUrl)
                    url = System.Web.HttpUtility.UrlPathEncode(url);

                ReadCookieFile(url);

                if (!string.IsNullOrEmpty(serverConstruct.ContentType))
                    HTTPSClient.RequestParameters.ContentType = serverConstruct.ContentType;

                HTTPSClient.Trace(url);
                GetCookieAndData();
            }
            finally
            {
                CloseOutputFile();
            }
        }

        public void HttpOptions(string url)
        {
            try
            {
                if (serverConstruct.EncodeUrl)
                    url = System.Web.HttpUtility.UrlPathEncode(url);

                ReadCookieFile(url);

                if (!string.IsNullOrEmpty(serverConstruct.ContentType))
                    HTTPSClient.RequestParameters.ContentType = serverConstruct.ContentType;

                HTTPSClient.Options(url);
                GetCookieAndData();
            }
            finally
            {
                CloseOutputFile();
            }
        }

        /// <summary>
        /// Called once per request before sending. It configures the client from serverConstruct,
        /// and each setting is skipped when its value is empty.
        /// </summary>
        public void Init()
        {
            //set http version
            if (serverConstruct.Version == Actions.HttpVersion.HTTP11)
                HTTPSClient.HTTPVersion = SBHTTPSConstants.TSBHTTPVersion.hv11;
            else if (serverConstruct.Version == Actions.HttpVersion.HTTP10)
                HTTPSClient.HTTPVersion = SBHTTPSConstants.TSBHTTPVersion.hv10;

            //set ssl protocol version
            if (!string.IsNullOrWhiteSpace(serverConstruct.SSLProtocolVersion))
            {
                // For example, "SSL3,TLS1.2" gives two names. Empty pieces from doubled commas are
                // dropped.
                string[] options = serverConstruct.SSLProtocolVersion.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (options != null && options.Length > 0)
                {
                    short Versions = 0;
                    try
                    {
                        foreach (string op in options)
                        {
                            string tmp = op;
                            if (tmp.Equals("TLS1.1"))
                            {
                                tmp = "TLS11";
                            }
                            if (tmp.Equals("TLS1.2"))
                            {
                                tmp = "TLS12";
                            }
                            // After renaming the dotted forms, Enum.Parse matches
                            // case-insensitively, and each parsed flag is ORed into Versions.
                            SSLVersion ssl = (SSLVersion)Enum.Parse(typeof(SSLVersion), tmp, true);
                            Versions = (short)(Versions | (int)ssl);
                        }
                    }
                    catch
                    { 
                    }
                    // The first name that fails to parse ends the loop, while flags parsed before
                    // it are kept. If none parsed, the library's default versions stay in place.
                    if (Versions != 0)
                    {
                        HTTPSClient.Versions = Versions;
                    }
                }              
            }
            
            
            //define useragent
            HTTPSClient.RequestParameters.UserAgent = serverConstruct.UserAgent;

            //set a timeout for the http client
            HTTPSClient.SocketTimeout = serverConstruct.Timeout;

            //set the max number of automatic redirections. -1 for unlimited redirections.
            HTTPSClient.MaxRedirections = -1;

            //Authentication
            if (!string.IsNullOrEmpty(serverConstruct.Username) && !string.IsNullOrEmpty(serverConstruct.Password))
            {
                // Both a username and a password are required. Any type other than Ntlm or Digest
                // sets the credentials without an auth flag.
                if (serverConstruct.AuthenticationType == AuthenticationType.Ntlm)
                    HTTPSClient.UseNTLMAuth = true;
                else if (serverConstruct.AuthenticationType == AuthenticationType.Digest)
                    HTTPSClient.UseDigestAuth = true;

                HTTPSClient.RequestParameters.Username = serverConstruct.Username;
                HTTPSClient.RequestParameters.Password = serverConstruct.Password;
            }

            //set output file
            if (!string.IsNullOrEmpty(serverConstruct.OutputFile))
            {
                // A bare file name has an empty folder part and goes to the current folder.
                string folder = Path.GetDirectoryName(serverConstruct.OutputFile);
                // This creates any missing folders, such as "out/logs" for "out/logs/page.html".
                if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                    Directory.CreateDirectory(folder);

                // FileMode.Create truncates an existing file. Without an access argument, the
                // stream opens read-write, which lets GetCookieAndData seek back and read the
                // body.
                HTTPSClient.OutputStream = new FileStream(serverConstruct.OutputFile, FileMode.Create);
            }
            else
            {
                HTTPSClient.OutputStream = new MemoryStream();
            }

            //Add OnCertificateValidate event handler
            HTTPSClient.OnCertificateValidate += new TSBCertificateValidateEvent(HTTPSClient_OnCertificateValidate);

            //Certificate
            if (!string.IsNullOrEmpty(serverConstruct.Certificate))
            {
                // The loader is chosen by file extension, and ToLower makes ".PFX" match too. A
                // .cer file is loaded without the passphrase, and any other extension fails.
                TElMemoryCertStorage certStorage = new TElMemoryCertStorage();
                TElX509Certificate clientCert = new TElX509Certificate();

                int error = 0;
                using (FileStream FS = new FileStream(serverConstruct.Certificate, FileMode.Open, FileAccess.Read))
                {
                    string extension = Path.GetExtension(serverConstruct.Certificate).ToLower();
                    if (extension.Equals(".pfx") || extension.Equals(".p12"))
                        error = clientCert.LoadFromStreamPFX(FS, serverConstruct.Passphrase, 0);
                    else if (extension.Equals(".pem"))
                        error = clientCert.LoadFromStreamPEM(FS, serverConstruct.Passphrase, 0);
                    else if (extension.Equals(".cer"))
                    {
                        try
                        {
                            clientCert.LoadFromStream(FS, 0);
                            error = 0;
                        }
                        catch { error = -1; }
                    }
                    else
                        error = -1;

                    if (error != 0)
                    {
                        // The library's error code, or -1 for our own failures, is formatted into
                        // the message.
                        throw new Exception(string.Format(R.ErrorCanNotLoadCert, error));
                    }
                }

                // A certificate without a private key is loaded but never attached, so no client
                // certificate is sent.
                if (clientCert.PrivateKeyExists)
                {
                    certStorage.Add(clientCert, true);
                    HTTPSClient.ClientCertStorage = certStorage;
                }
            }
            
            //set proxy info: only an explicit proxy type is set up; without one the client connects directly
            if (serverConstruct.Proxy != null && serverConstruct.Proxy.Type != ProxyType.None && serverConstruct.Proxy.Type != ProxyType.Default)
            {
                // An HTTP proxy is reached through tunneling, and basic authentication is used
                // only when both proxy credentials are set.
                if (serverConstruct.Proxy.Type == ProxyType.Http)
                {
                    HTTPSClient.UseWebTunneling = true;
                    HTTPSClient.WebTunnelAddress = serverConstruct.Proxy.Server;
                    HTTPSClient.WebTunnelPort = serverConstruct.Proxy.Port;
                    HTTPSClient.WebTunnelAuthentication = 0; // no authentication

                    if (!string.IsNullOrEmpty(serverConstruct.Proxy.Username) && !string.IsNullOrEmpty(serverConstruct.Proxy.Password))
                    {
                        HTTPSClient.WebTunnelAuthentication = 1; // basic authentication
                        HTTPSClient.WebTunnelUserId = serverConstruct.Proxy.Username;
                        HTTPSClient.WebTunnelPassword = serverConstruct.Proxy.Password;
                    }
                }
                else
                {
                    // Any explicit type other than Http is treated as SOCKS; only Socks5 selects
                    // version 5, and every other type selects version 4.
                    HTTPSClient.UseSocks = true;
                    HTTPSClient.SocksServer = serverConstruct.Proxy.Server;
                    HTTPSClient.SocksPort = serverConstruct.Proxy.Port;
                    HTTPSClient.SocksResolveAddress = true;

                    if (serverConstruct.Proxy.Type == ProxyType.Socks5)
                        HTTPSClient.SocksVersion = 1; // SOCKS 5
                    else
                        HTTPSClient.SocksVersion = 0; // SOCKS 4

                    HTTPSClient.SocksAuthentication = 0; // no authentication
                    if (!string.IsNullOrEmpty(serverConstruct.Proxy.Username) && !string.IsNullOrEmpty(serverConstruct.Proxy.Password))
                    {
                        HTTPSClient.SocksAuthentication = 1; // user and password
                        HTTPSClient.SocksUserCode = serverConstruct.Proxy.Username;
                        HTTPSClient.SocksPassword = serverConstruct.Proxy.Password;
                    }
                }
            }
            

            //add cookie
            if (serverConstruct.Cookies != null && serverConstruct.Cookies.Count > 0)
            {
                // These cookies are added once, at Init. ReadCookieFile adds cookies from the file
                // on top of them for each request.
                for (int i = 0; i < serverConstruct.Cookies.Count; i++)
                {
                    HTTPSClient.RequestCookies.Add(serverConstruct.Cookies.GetKey(i), serverConstruct.Cookies.Get(i));
                }
            }
        }

        //cookie
        private void ReadCookieFile(string url)
        {
            // Each request passes its URL here first; it is kept for the certificate check.
            requestUrl = url;
            // Read and Allow load cookies from the file, while Write and Allow save them in
            // GetCookieAndData.
            if (serverConstruct.Cookie == CookieFilter.Read || serverConstruct.Cookie == CookieFilter.Allow)
            {
                if (!string.IsNullOrEmpty(serverConstruct.CookieFile))
                {
                    if (File.Exists(serverConstruct.CookieFile))
                    {
                        if (!url.ToLower().StartsWith("http://") && !url.ToLower().StartsWith("https://"))
                        {
                            url = "http://" + url;
                        }
                        string cookieLine;
                        Uri uri = new Uri(url);
                        CookieContainer cc = new CookieContainer();
                        using (StreamReader SR = new StreamReader(serverConstruct.CookieFile))
                        {
                            // Each line is parsed as a Set-Cookie value scoped to this URI, and a
                            // line that fails to parse is skipped.
                            while ((cookieLine = SR.ReadLine()) != null)
                            {
                                try
                                {
                                    cc.SetCookies(uri, cookieLine);
                                }
                                catch { }
                            }
                        }

                        // GetCookies returns only the unexpired cookies whose domain and path
                        // match the request URI.
                        CookieCollection cookies = cc.GetCookies(uri);
                        foreach (Cookie c in cookies)
                        {
                            HTTPSClient.RequestCookies.Add(c.Name, c.Value);
                        }
                    }
                }
            }

            if (serverConstruct.ReturnDataset)
                this.RequestCookies = HTTPSClient.RequestCookies.Text;
        }

        private void GetCookieAndData()
        {
            //save the received cookie into file if needed
            if (serverConstruct.Cookie == CookieFilter.Write || serverConstruct.Cookie == CookieFilter.Allow)
            {
                if (!string.IsNullOrEmpty(serverConstruct.CookieFile))
                {
                    // Append keeps cookies from earlier runs, while OverwriteCookieFile replaces
                    // the file with this response's cookies only.
                    FileMode mode = FileMode.Append;
                    if (serverConstruct.OverwriteCookieFile)
                        mode = FileMode.Create;

                    using (FileStream cookieFS = new FileStream(serverConstruct.CookieFile, mode, FileAccess.Write))
                    {
                        HTTPSClient.ResponseCookies.SaveToStream(cookieFS, Encoding.UTF8);
                    }
                }
            }

            if (serverConstruct.ReturnDataset)
                this.ResponseCookies = HTTPSClient.ResponseCookies.Text;

            //get the returned data
            if (serverConstruct.ReturnData || serverConstruct.ReturnDataset)
            {
                // The library leaves the stream positioned after the body, so it must be rewound
                // before reading. A FileStream works here only because Init opened it read-write.
                HTTPSClient.OutputStream.Seek(0, SeekOrigin.Begin);

                // Disposing the reader also closes OutputStream. CloseOutputFile then only has to
                // set the property to null.
                using (StreamReader sr = new StreamReader(HTTPSClient.OutputStream))
                {
                    this.ResultData = string.Empty;
                    this.ResultData = sr.ReadToEnd();
                }

                this.Log = _Log.ToString();
            }
        }

        //log
        void HTTPSClient_OnReceivingHeaders(object Sender, SBStringList.TElStringList Headers)
        {
            // Response headers are recorded and logged only when ReturnDataset is set.
            if (serverConstruct.ReturnDataset)
            {
                ResponseHeader = Headers.Text;

                _Log.AppendLine("Received headers:");
                _Log.AppendLine(Headers.Text);
            }
        }

        void HTTPSClient_OnPreparedHeaders(object Sender, SBStringList.TElStringList Headers)
        {
            // Custom headers are appended as "Name: value" after the library has built its own, so
            // they are sent and also appear in the logged text.
            if(serverConstruct.Headers != null && serverConstruct.Headers.Count > 0)
            {
                for (int i = 0; i < serverConstruct.Headers.Count; i++)
                {
                    Headers.Add(string.Format("{0}: {1}", serverConstruct.Headers.GetKey(i), serverConstruct.Headers.Get(i)));
                }
            }

            if (serverConstruct.ReturnDataset)
            {
                RequestHeader = Headers.Text;

                _Log.AppendLine("Sending headers:");
                _Log.AppendLine(Headers.Text);
            }
        }

        //ssl
        void HTTPSClient_OnCertificateValidate(object Sender, TElX509Certificate X509Certificate, ref bool Validate)
        {
            // With IgnoreServerCertificate set, any server certificate is accepted and no error is
            // recorded.
            if (serverConstruct.IgnoreServerCertificate)
                Validate = true;
            else
            {
                X509Certificate2 serverCert;
                try
                {
                    // The library certificate is converted to a .NET certificate so that the
                    // system chain builder can check it; if conversion fails, the certificate is
                    // rejected.
                    serverCert = new X509Certificate2(X509Certificate.CertificateBinary);
                }
                catch
                {
                    CertError = R.ErrorCertNotX509;
                    Validate = false;
                    return;
                }

                X509Chain chain = new X509Chain();
                chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                // IdnHost gives the ASCII form of the host, so an international domain name is
                // compared in the same form used in certificates.
                bool hostMatches = Utilities.CertificateMatchesHost(serverCert, new Uri(requestUrl).IdnHost);
                // The chain must build against the system trust store and the host must match;
                // either failure rejects the certificate.
                if (chain.Build(serverCert) && hostMatches)
                    Validate = true;
                else
                {
                    StringBuilder errMsg = new StringBuilder();
                    // Each status adds a message for the first flag it matches, in the order
                    // tested, so a status that is both expired and untrusted gives only the
                    // expired message.
                    foreach (X509ChainStatus status in chain.ChainStatus)
                    {
                        if ((status.Status & X509ChainStatusFlags.Revoked) != 0)
                            errMsg.AppendLine(R.ErrorCertRevoked);
                        else if ((status.Status & X509ChainStatusFlags.NotTimeValid) != 0)
                            errMsg.AppendLine(R.ErrorCertExpired);
                        else if ((status.Status & X509ChainStatusFlags.NotSignatureValid) != 0)
                            errMsg.AppendLine(R.ErrorCertSignInvalid);
                        else if ((status.Status & (X509ChainStatusFlags.UntrustedRoot | X509ChainStatusFlags.PartialChain)) != 0)
                            errMsg.AppendLine(R.ErrorCertUnknowCA);
                        else
                            errMsg.AppendLine(R.ErrorCertInvalid);
                    }
                    // A certificate with a valid chain but the wrong host ends up with only this
                    // generic line in CertError.
                    if (!hostMatches)
                        errMsg.AppendLine(R.ErrorCertInvalid);

                    CertError = errMsg.ToString();
                    Validate = false;
                }
            }
        }
    }
}
