/*
 * Checks two instant-messaging logins against a local HTTP server that stands in for their fixed
 * https endpoints. A static constructor registers a request creator for those address prefixes.
 * Serve picks a free loopback port and stores its address in the static Root, which the creator
 * prepends to each request's path and query, so a test must call Serve before the code under test
 * makes a request. Serve's handler delegate sees each request's path and body, so a test can
 * capture what was sent and choose the reply.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json.Linq;
using Synoren.IM.Jabber;
using Synoren.IM.Skype;
using Xunit;

namespace Network.Tests
{
    // The Google token request and the Skype gateway use fixed https addresses; these tests send
    // them to a local HTTP server instead.
    public class IMLibraryTests
    {
        class Local : IWebRequestCreate
        {
            public static string Root;
            /// <summary>
            /// Keeps only the path and query of the https address, so a request under a registered
            /// prefix goes to the same path on the local server; Root must already have been set by
            /// Serve.
            /// </summary>
            public WebRequest Create(Uri uri) { return WebRequest.Create(Root + uri.PathAndQuery); }
        }

        static IMLibraryTests()
        {
            // Registration is process-wide and runs once per type, so requests under these
            // prefixes are redirected for the rest of the test run.
            WebRequest.RegisterPrefix("https://www.google.com/accounts/ClientAuth", new Local());
            WebRequest.RegisterPrefix("https://imo.im/", new Local());
        }

        // Answers each request with reply(path, body); a null reply is a 500.
        static HttpListener Serve(Func<string, string, string> reply)
        {
            // Binding port 0 lets the system pick a free port; the listener is stopped right away
            // so HttpListener can claim that port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Local.Root = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(Local.Root + "/");
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        // GetContext blocks until a request arrives. When the caller disposes the
                        // returned listener it throws, the empty catch below swallows that, and
                        // the background thread ends.
                        HttpListenerContext c = listener.GetContext();
                        string r = reply(c.Request.Url.AbsolutePath, new StreamReader(c.Request.InputStream).ReadToEnd());
                        if (r == null) c.Response.StatusCode = 500;
                        // A null reply still gets an empty body after the 500 status.
                        byte[] b = Encoding.UTF8.GetBytes(r ?? "");
                        c.Response.OutputStream.Write(b, 0, b.Length);
                        c.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            return listener;
        }

        [Fact]
        public void GoogleTokenFormIsEncodedAndTokenEndsAtItsLine()
        {
            string form = null;
            string response;
            using (Serve((path, body) => { form = body; return "SID=s\nLSID=l\nAuth=tok\n"; }))
                response = JabberAuth.JabberAuthString("X-GOOGLE-TOKEN", "a.b", "p&q=r+s%", "gmail.com", "", "");
            // The response decodes to a NUL, the full address, a NUL and the Auth value, which
            // ends at its newline instead of carrying it into the token.
            Assert.Equal("\0a.b@gmail.com\0tok", Encoding.UTF8.GetString(Convert.FromBase64String(response)));
            Assert.Equal("a.b@gmail.com", HttpUtility.ParseQueryString(form)["Email"]);
            Assert.Equal("p&q=r+s%", HttpUtility.ParseQueryString(form)["Passwd"]);
        }

        [Theory]
        [InlineData(false, "p\"q\\r")]
        [InlineData(true, "p")]
        public void SkypeLoginSendsThePassword(bool homePageFailsFirst, string password)
        {
            // When set, the first home-page request gets a 500 and every later one succeeds,
            // because the handler clears the flag on its first use.
            bool fail = homePageFailsFirst;
            string sent = null;
            var loginSent = new ManualResetEvent(false);
            using (Serve((path, body) =>
            {
                if (path == "/") { bool f = fail; fail = false; return f ? null : ""; }
                string data = HttpUtility.ParseQueryString(body)["data"];
                if (data.Contains("get_cookie_and_ssid")) return "{\"new_ssid\": \"s1\"}";
                // Only the account_login post is kept and signalled; other posts get an empty
                // reply.
                if (data.Contains("\"account_login\"")) { sent = data; loginSent.Set(); }
                return "";
            }))
            {
                var skype = new SkypeClient();
                try
                {
                    skype.Account = "a";
                    skype.Password = password;
                    // Login is called twice so that, in the failing case, a second attempt reaches
                    // the server after the 500.
                    skype.Login();
                    skype.Login();
                    Assert.True(loginSent.WaitOne(10000));
                }
                finally { skype.Exit(); }
            }
            // The quote and backslash in the first password survive only if the login message is
            // built as escaped JSON.
            Assert.Equal(password, (string)JObject.Parse(sent)["messages"][0]["data"]["data"]["passwd"]);
        }
    }
}
