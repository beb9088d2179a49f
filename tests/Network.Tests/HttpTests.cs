/*
 * Covers the HTTP steps and supplies TestAction, the action the AS2 tests also load their steps
 * through. Steps are created with Host.Load under a TestAction, because constructing HttpAction
 * throws LicenseException, as the first test asserts. The tests check the sentence from
 * Host.Describe, which attributes Host.Save writes and in what order, and that secrets go out
 * encrypted. Tail is the clause every request sentence ends with when the user agent, timeout and
 * cookie policy are left at their defaults.
 */
using System;
using System.ComponentModel;
using System.Linq;
using BelveNex.Plugins;
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Activities.Http;
using BelveNex.Plugins.Network.Binders.Http;
using StepHost;
using Xunit;

namespace Network.Tests
{
    /// <summary>
    /// Stands for HttpAction and AS2Action, which the licence check refuses to create: the steps
    /// are loaded behind it, with the passphrase of the action the activity belongs to.
    /// </summary>
    public class TestAction : ActionInfo
    {
        /// <summary>
        /// CryptPassphrase returns this value, and a step's context uses it to encrypt and decrypt
        /// secrets.
        /// </summary>
        private readonly string passphrase;

        public TestAction(string passphrase) { this.passphrase = passphrase; }

        public override string CryptPassphrase { get { return passphrase; } }

        /// <summary>
        /// No activity order is given, since Load picks the activity by type.
        /// </summary>
        protected override Type[] GetActivityOrder() { return Type.EmptyTypes; }

        public static Step Load(Type activity, string line)
        {
            // The activity type must carry ActivityAttribute. Its BelongsTo decides the
            // passphrase: activities of AS2Action get that action's passphrase, and every other
            // activity gets an empty one.
            var a = (ActivityAttribute)Attribute.GetCustomAttribute(activity, typeof(ActivityAttribute));
            string passphrase = a.BelongsTo == typeof(AS2Action) ? "YOUR-CRYPT-PASSPHRASE" : string.Empty;
            // Host.Load binds the parsed line to a new step under a fresh TestAction holding the
            // chosen passphrase.
            return Host.Load(new TestAction(passphrase), activity, AmlParam.Parse(line));
        }
    }

    public class HttpTests
    {
        /// <summary>
        /// Tail begins with a space because it follows a sentence that already ends in a full stop.
        /// </summary>
        private const string Tail = " User agent \"BelveNex\". Time out after 100 Seconds. Cookies: Block.";

        [Fact]
        public void CreatingHttpActionIsRefusedByTheLicenceCheck()
        {
            Assert.Throws<LicenseException>(() => new HttpAction());
        }

        // saved is null where the step saves as it was written.
        [Theory]
        [InlineData(typeof(GetActivity), "<AMHTTP ACTIVITY=\"get\" URL=\"http://localhost/a.txt\" FILE=\"a.txt\" OVERWRITEFILE=\"false\" />",
            "Download \"http://localhost/a.txt\" to file \"a.txt\". Do not overwrite an existing file." + Tail, null)]
        [InlineData(typeof(GetActivity), "<AMHTTP ACTIVITY=\"get\" URL=\"http://localhost/\" RESULTVARIABLE=\"page\" />",
            "Send an HTTP GET request to \"http://localhost/\". Store the response in variable \"page\"." + Tail, null)]
        [InlineData(typeof(PostActivity), "<AMHTTP ACTIVITY=\"post\" URL=\"http://localhost/form\" DATA=\"a=1\" RESULTDATASET=\"reply\" />",
            "Post Text \"a=1\" to \"http://localhost/form\". Store the response in dataset \"reply\"." + Tail, null)]
        [InlineData(typeof(PutActivity), "<AMHTTP ACTIVITY=\"put\" URL=\"http://localhost/b.txt\" TYPE=\"file\" DATA=\"b.txt\" />",
            "Put file \"b.txt\" to \"http://localhost/b.txt\"." + Tail, null)]
        [InlineData(typeof(DeleteActivity), "<AMHTTP ACTIVITY=\"delete\" URL=\"http://localhost/b.txt\" />",
            "Send an HTTP DELETE request to \"http://localhost/b.txt\"." + Tail, null)]
        [InlineData(typeof(HeadActivity), "<AMHTTP ACTIVITY=\"head\" URL=\"http://localhost/\" RESULTDATASET=\"head\" />",
            "Send an HTTP HEAD request to \"http://localhost/\". Store the response in dataset \"head\"." + Tail, null)]
        [InlineData(typeof(TraceActivity), "<AMHTTP ACTIVITY=\"trace\" URL=\"http://localhost/\" RESULTVARIABLE=\"t\" />",
            "Send an HTTP TRACE request to \"http://localhost/\". Store the response in variable \"t\"." + Tail, null)]
        [InlineData(typeof(OptionsActivity), "<AMHTTP ACTIVITY=\"options\" URL=\"http://localhost/\" VERSION=\"HTTP10\" />",
            "Send an HTTP OPTIONS request to \"http://localhost/\". HTTP version HTTP10." + Tail,
            "<AMHTTP ACTIVITY=\"options\" VERSION=\"HTTP10\" URL=\"http://localhost/\" />")]
        [InlineData(typeof(DefineActivity), "<AMHTTP ACTIVITY=\"define\" SESSION=\"web\" USERAGENT=\"Probe\" COOKIE=\"allow\" COOKIEFILE=\"c.txt\" OVERWRITECOOKIEFILE=\"true\" />",
            "Create HTTP session \"web\". User agent \"Probe\". Time out after 100 Seconds. Cookies: Allow. Cookie file \"c.txt\". Overwrite the cookie file.",
            "<AMHTTP ACTIVITY=\"define\" USERAGENT=\"Probe\" COOKIE=\"allow\" COOKIEFILE=\"c.txt\" OVERWRITECOOKIEFILE=\"true\" SESSION=\"web\" />")]
        [InlineData(typeof(PatchActivity), "<AMHTTP ACTIVITY=\"patch\" SESSION=\"web\" URL=\"http://localhost/c\" DATA=\"x=2\" />",
            "Patch text \"x=2\" to \"http://localhost/c\". Use session \"web\"." + Tail, null)]
        [InlineData(typeof(PatchActivity), "<AMHTTP ACTIVITY=\"patch\" URL=\"http://localhost/c\" TYPE=\"file\" DATA=\"c.json\" />",
            "Patch file \"c.json\" to \"http://localhost/c\"." + Tail, null)]
        [InlineData(typeof(ClearActivity), "<AMHTTP ACTIVITY=\"clear\" SESSION=\"web\" RemovePersist=\"true\" />",
            "End HTTP session \"web\". Remove persisted session data.", null)]
        public void StepLoadsDescribesAndSaves(Type activity, string line, string sentence, string saved)
        {
            Step step = TestAction.Load(activity, line);
            Assert.Equal(sentence, Host.Describe(step));
            Assert.Equal(saved ?? line, Host.Save(step));
        }

        [Fact]
        public void DefaultsAreLeftOutOnSave()
        {
            // Every key here holds its default, including a user agent that differs from the one
            // in Tail only in letter case. USERNAME and COOKIEFILE are also left out, since
            // authentication is off and cookies are blocked.
            Step step = TestAction.Load(typeof(GetActivity), "<AMHTTP ACTIVITY=\"get\" URL=\"u\" FILE=\"a.txt\" OVERWRITEFILE=\"true\" "
                + "AUTHENTICATION=\"diable_all\" USERNAME=\"me\" VERSION=\"HTTP11\" SSLVERSION=\"TLS1,TLS1.1,TLS1.2\" USERAGENT=\"belvenex\" "
                + "TIMEOUT=\"100\" MEASURE=\"seconds\" COOKIE=\"block\" COOKIEFILE=\"c.txt\" IGNOREINVALIDCERTIFICATE=\"false\" PROXYTYPE=\"default\" PROXYPORT=\"808\" />");
            Assert.Equal("<AMHTTP ACTIVITY=\"get\" URL=\"u\" FILE=\"a.txt\" />", Host.Save(step));
        }

        [Fact]
        public void SecretsAreEncryptedOnSaveAndDecryptedOnLoad()
        {
            // Basic authentication, a certificate and an HTTP proxy are set so that all three
            // secret fields apply and all get written.
            Step step = TestAction.Load(typeof(DeleteActivity),
                "<AMHTTP ACTIVITY=\"delete\" URL=\"u\" AUTHENTICATION=\"basic\" USERNAME=\"me\" CERTIFICATE=\"c.pfx\" PROXYTYPE=\"http\" PROXYSERVER=\"p\" />");
            var binder = (DeleteBinder)step.Binder;
            binder.Password = "pw";
            binder.CertificatePassPhrase = "cp";
            binder.ProxyUsername = "pu";
            binder.ProxyPassword = "pp";

            AmlParam saved = AmlParam.Parse(Host.Save(step));
            var secrets = new[] { "pw", "cp", "pp" };
            // Each saved secret must decrypt with the step's context, and reloading must give back
            // the plain values. The proxy user name is checked only as a value that comes back
            // unchanged.
            Assert.Equal(secrets, new[] { "PASSWORD", "CERTIFICATEPASSPHRASE", "PROXYPASSWORD" }.Select(k => step.Context.Decrypt(saved.GetString(k))));
            binder = (DeleteBinder)TestAction.Load(typeof(DeleteActivity), saved.ToString()).Binder;
            Assert.Equal(secrets, new[] { binder.Password, binder.CertificatePassPhrase, binder.ProxyPassword });
            Assert.Equal("pu", binder.ProxyUsername);
        }

        [Fact]
        public void HeaderCookieAndFieldListsRoundTrip()
        {
            string line = "<AMHTTP ACTIVITY=\"post\" URL=\"u\" TYPE=\"field\"><Header Name=\"Accept\" Value=\"text/html\" />"
                + "<Cookie Name=\"id\" Value=\"7\" /><Field Name=\"q\" Value=\"x\" /></AMHTTP>";
            Step step = TestAction.Load(typeof(PostActivity), line);
            // A second Load into the same binder must replace the header, cookie and field lists
            // rather than add to them, or the saved line would repeat elements.
            step.Binder.Load(AmlParam.Parse(line), step.Context);
            Assert.Equal(line, Host.Save(step));
        }

        /// <summary>
        /// A default proxy writes no proxy keys and adds no clause, and none writes only PROXYTYPE.
        /// Explicit proxies write their type and server before URL, but the port only when it
        /// differs from 808, and PROXYUSERNAME is not saved in the socks4 case.
        /// </summary>
        [Theory]
        [InlineData("PROXYTYPE=\"default\" PROXYSERVER=\"p\" PROXYPORT=\"3128\"", "", "")]
        [InlineData("PROXYTYPE=\"none\" PROXYSERVER=\"p\"", " PROXYTYPE=\"none\"", "")]
        [InlineData("PROXYTYPE=\"socks4\" PROXYSERVER=\"p\" PROXYPORT=\"1080\" PROXYUSERNAME=\"pu\"",
            " PROXYTYPE=\"socks4\" PROXYSERVER=\"p\" PROXYPORT=\"1080\"", " Use Socks4 proxy \"p\" on port 1080.")]
        [InlineData("PROXYTYPE=\"http\" PROXYSERVER=\"p\" PROXYPORT=\"808\"", " PROXYTYPE=\"http\" PROXYSERVER=\"p\"", " Use Http proxy \"p\" on port 808.")]
        public void ProxySettingsAreWrittenOnlyForExplicitProxies(string proxy, string saved, string clause)
        {
            Step step = TestAction.Load(typeof(HeadActivity), "<AMHTTP ACTIVITY=\"head\" URL=\"u\" " + proxy + " />");
            Assert.Equal("Send an HTTP HEAD request to \"u\"." + Tail + clause, Host.Describe(step));
            Assert.Equal("<AMHTTP ACTIVITY=\"head\"" + saved + " URL=\"u\" />", Host.Save(step));
        }

        /// <summary>
        /// TYPE decides what DATA means. A file post keeps DATA. A field post with QUERYSTRING
        /// drops DATA. A field post with FILEFIELD keeps DATA after FILEFIELD and is described as a
        /// file upload, with "file" in lower case.
        /// </summary>
        [Theory]
        [InlineData("TYPE=\"file\" DATA=\"a.txt\"", "Post File \"a.txt\" to \"u\".", "TYPE=\"file\" DATA=\"a.txt\"")]
        [InlineData("TYPE=\"field\" DATA=\"a.txt\" QUERYSTRING=\"true\"", "Post form fields to \"u\".", "TYPE=\"field\" QUERYSTRING=\"true\"")]
        [InlineData("TYPE=\"field\" DATA=\"a.txt\" FILEFIELD=\"upload\"", "Post file \"a.txt\" to \"u\". File field name \"upload\".",
            "TYPE=\"field\" FILEFIELD=\"upload\" DATA=\"a.txt\"")]
        public void PostTypes(string keys, string sentence, string saved)
        {
            Step step = TestAction.Load(typeof(PostActivity), "<AMHTTP ACTIVITY=\"post\" URL=\"u\" " + keys + " />");
            Assert.Equal(sentence + Tail, Host.Describe(step));
            Assert.Equal("<AMHTTP ACTIVITY=\"post\" URL=\"u\" " + saved + " />", Host.Save(step));
        }
    }
}
