// Stand-in for the Facebook C# SDK (namespace Facebook): only what the plug-in's built files use.
// A client whose web requests are made by a settable factory, the wrapper those requests come
// in, and the result type of an OAuth login.
using System;
using System.Net;

namespace Facebook
{
    public class FacebookClient
    {
        /// <summary>Makes the web request for each call the client sends.</summary>
        public Func<Uri, HttpWebRequestWrapper> HttpWebRequestFactory { get; set; }
    }

    /// <summary>A web request of the client; what is set here is set on the wrapped request.</summary>
    public class HttpWebRequestWrapper
    {
        private readonly HttpWebRequest request;

        public HttpWebRequestWrapper(HttpWebRequest request)
        {
            this.request = request;
        }

        public IWebProxy Proxy
        {
            get { return request.Proxy; }
            set { request.Proxy = value; }
        }

        public ICredentials Credentials
        {
            get { return request.Credentials; }
            set { request.Credentials = value; }
        }
    }

    public class FacebookOAuthResult
    {
    }
}
