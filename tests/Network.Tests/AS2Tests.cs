/*
 * Exercises the AS2 steps through the test host. Each test loads an AMAS2 line into a step with
 * TestAction.Load, then checks the sentence Host.Describe builds, the line Host.Save writes, or
 * the binder's own properties. Loading goes through TestAction so each activity gets the crypt
 * passphrase of the action it belongs to, and the step's Context.Encrypt and Decrypt work with
 * that passphrase. The certificate tests build their lines with a passphrase encrypted by a
 * throwaway step's context, so the input already holds the form a save writes. Entries gathers
 * every certificate list of a binder, so one assertion covers Create, Decode and Verify binders
 * alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BelveNex.Plugins;
using BelveNex.Plugins.Network.Activities.AS2;
using BelveNex.Plugins.Network.Binders.AS2;
using BelveNex.Plugins.Network.Data;
using StepHost;
using Xunit;

namespace Network.Tests
{
    public class AS2Tests
    {
        /// <summary>
        /// Each line here holds no default values, so the saved line must equal the input exactly.
        /// The sentences show which attributes reach the description: the Send sentence names
        /// neither authentication nor user, and the Create sentence adds one clause per option that
        /// is turned on.
        /// </summary>
        [Theory]
        [InlineData(typeof(CreateActivity), "<AMAS2 ACTIVITY=\"create_message\" AS2MESSAGE=\"m.as2\" AS2FROM=\"shop\" AS2TO=\"bank\" DATAFILE=\"order.xml\" RECEIPT=\"true\" ENCRYPT=\"true\" ENCRYPTALGO=\"aes\" SIGN=\"true\" />",
            "Create AS2 message \"m.as2\" from data file \"order.xml\". Sender \"shop\", receiver \"bank\". Request a receipt. Encrypt the message. Sign the message.")]
        [InlineData(typeof(SendActivity), "<AMAS2 ACTIVITY=\"send_message\" AS2MESSAGE=\"m.as2\" URL=\"http://localhost/as2\" AS2RECEIPT=\"r.mdn\" AUTHENTICATION=\"ntlm\" USERNAME=\"me\" />",
            "Send AS2 message \"m.as2\" to \"http://localhost/as2\" and save the receipt to \"r.mdn\".")]
        [InlineData(typeof(DecodeActivity), "<AMAS2 ACTIVITY=\"decode_message\" AS2MESSAGE=\"m.as2\" DATAFILE=\"order.xml\" OVERWRITEFILE=\"false\" />",
            "Decode AS2 message \"m.as2\" into data file \"order.xml\".")]
        [InlineData(typeof(VerifyActivity), "<AMAS2 ACTIVITY=\"verify_receipt\" AS2RECEIPT=\"r.mdn\" RESULTDATASET=\"receipt\" />",
            "Verify AS2 receipt \"r.mdn\".")]
        public void StepLoadsDescribesAndSaves(Type activity, string line, string sentence)
        {
            Step step = TestAction.Load(activity, line);
            Assert.Equal(sentence, Host.Describe(step));
            Assert.Equal(line, Host.Save(step));
        }

        /// <summary>
        /// The expected line is the input minus every attribute that holds the binder's default.
        /// The input spells defaults in mixed case (auto and Auto, sha1 and SHA1, binary and
        /// Binary), so dropping a default must not depend on how its value is spelled.
        /// </summary>
        [Theory]
        [InlineData(typeof(CreateActivity), "<AMAS2 ACTIVITY=\"create_message\" AS2MESSAGE=\"m\" AS2FROM=\"a\" AS2TO=\"b\" DATAFILE=\"d\" OVERWRITEFILE=\"true\" "
            + "HEADERENCODING=\"auto\" DATAENCODING=\"Auto\" RECEIPT=\"true\" SIGNRECEIPT=\"true\" DIGESTALGO=\"sha1\" DIGESTALGOONLY=\"false\" ENCRYPT=\"true\" "
            + "ENCRYPTALGO=\"des\" ENCRYPTENCODING=\"binary\" KEYBITS=\"192\" SIGN=\"true\" SIGNDIGESTALGO=\"SHA1\" SIGNENCODING=\"Binary\" INCLUDECERTCHAIN=\"false\" />",
            "<AMAS2 ACTIVITY=\"create_message\" AS2MESSAGE=\"m\" AS2FROM=\"a\" AS2TO=\"b\" DATAFILE=\"d\" RECEIPT=\"true\" SIGNRECEIPT=\"true\" ENCRYPT=\"true\" ENCRYPTALGO=\"des\" SIGN=\"true\" />")]
        [InlineData(typeof(SendActivity), "<AMAS2 ACTIVITY=\"send_message\" AS2MESSAGE=\"m\" URL=\"u\" AS2RECEIPT=\"r\" OVERWRITEFILE=\"true\" AUTHENTICATION=\"digest\" USERNAME=\"me\" "
            + "USERAGENT=\"BELVENEX\" TIMEOUT=\"100\" MEASURE=\"seconds\" IGNOREINVALIDCERTIFICATE=\"false\" PROXYTYPE=\"default\" PROXYSERVER=\"p\" PROXYPORT=\"808\" />",
            "<AMAS2 ACTIVITY=\"send_message\" AS2MESSAGE=\"m\" URL=\"u\" AS2RECEIPT=\"r\" AUTHENTICATION=\"digest\" USERNAME=\"me\" />")]
        [InlineData(typeof(DecodeActivity), "<AMAS2 ACTIVITY=\"decode_message\" AS2MESSAGE=\"m\" DATAFILE=\"d\" OVERWRITEFILE=\"true\" USEEMBEDDED=\"false\" />",
            "<AMAS2 ACTIVITY=\"decode_message\" AS2MESSAGE=\"m\" DATAFILE=\"d\" />")]
        public void DefaultsAreLeftOutOnSave(Type activity, string line, string saved)
        {
            Assert.Equal(saved, Host.Save(TestAction.Load(activity, line)));
        }

        [Fact]
        public void SendSecretsAreEncryptedOnSaveAndDecryptedOnLoad()
        {
            // Basic authentication, a certificate and a socks5 proxy are set so that the password,
            // passphrase and proxy password fields all apply and all get written.
            Step step = TestAction.Load(typeof(SendActivity), "<AMAS2 ACTIVITY=\"send_message\" AS2MESSAGE=\"m\" URL=\"u\" AS2RECEIPT=\"r\" "
                + "AUTHENTICATION=\"basic\" USERNAME=\"me\" CERTIFICATE=\"c.pfx\" PROXYTYPE=\"socks5\" PROXYSERVER=\"p\" />");
            var binder = (SendBinder)step.Binder;
            // The secrets are set on the binder after loading because the line carries none of
            // them, not even in encrypted form.
            binder.Password = "pw";
            binder.CertificatePassphrase = "cp";
            binder.ProxyUsername = "pu";
            binder.ProxyPassword = "pp";

            AmlParam saved = AmlParam.Parse(Host.Save(step));
            // The proxy user name "pu" is set but not checked here; only the three secrets are
            // read back.
            var secrets = new[] { "pw", "cp", "pp" };
            // Decrypting each saved attribute with the step's own context must give back the plain
            // value. This proves the saved line holds an encrypted form that this action's
            // passphrase opens.
            Assert.Equal(secrets, new[] { "PASSWORD", "CERTIFICATEPASSPHRASE", "PROXYPASSWORD" }.Select(k => step.Context.Decrypt(saved.GetString(k))));
            // Reloading the saved line into a new step checks the other direction: loading must
            // decrypt each secret into the binder.
            binder = (SendBinder)TestAction.Load(typeof(SendActivity), saved.ToString()).Binder;
            Assert.Equal(secrets, new[] { binder.Password, binder.CertificatePassphrase, binder.ProxyPassword });
        }

        // {0} is the passphrase "pp" encrypted; entries without a certificate are dropped.
        [Theory]
        [InlineData(typeof(CreateActivity), "<AMAS2 ACTIVITY=\"create_message\" AS2MESSAGE=\"m\" AS2FROM=\"a\" AS2TO=\"b\" DATAFILE=\"d\" ENCRYPT=\"true\" ENCRYPTALGO=\"aes\" SIGN=\"true\">"
            + "<Encrypt Certificate=\"bank.cer\" /><Encrypt Key=\"k\" /><Sign Certificate=\"shop.pfx\" Key=\"shop.key\" PassPhrase=\"{0}\" /></AMAS2>")]
        [InlineData(typeof(DecodeActivity), "<AMAS2 ACTIVITY=\"decode_message\" AS2MESSAGE=\"m\" DATAFILE=\"d\">"
            + "<Decrypt Certificate=\"shop.pfx\" PassPhrase=\"{0}\" /><Verify Certificate=\"\" /><Verify Certificate=\"bank.cer\" /></AMAS2>")]
        [InlineData(typeof(VerifyActivity), "<AMAS2 ACTIVITY=\"verify_receipt\" AS2RECEIPT=\"r\"><Verify Certificate=\"bank.pfx\" PassPhrase=\"{0}\" /></AMAS2>")]
        public void CertificateListsRoundTripWithPassphrasesEncrypted(Type activity, string template)
        {
            // A throwaway step loaded from a bare AMAS2 line gives a context for the same
            // activity, and so the same passphrase as the real step. Its Encrypt output is
            // therefore something the real step can decrypt.
            string line = string.Format(template, TestAction.Load(activity, "<AMAS2 />").Context.Encrypt("pp"));
            Step step = TestAction.Load(activity, line);
            // Exactly one entry in each case carries a passphrase, and after loading it must read
            // back as the plain "pp".
            Assert.Equal("pp", Entries(step).Single(e => e.PassPhrase != null).PassPhrase);
            var kept = AmlParam.Parse(line);
            // Entries with an empty or missing Certificate attribute, such as Encrypt Key="k" and
            // Verify Certificate="", are removed from the expected line because saving drops them.
            // The passphrase keeps the same encrypted text as the input.
            kept.Element.Elements().Where(e => string.IsNullOrEmpty((string)e.Attribute("Certificate"))).Remove();
            Assert.Equal(kept.ToString(), Host.Save(step));
        }

        // Every entry holds "pp" encrypted ({0}); a second save must neither encrypt it again nor change the live entries.
        [Theory]
        [InlineData(typeof(CreateActivity), "<AMAS2 ACTIVITY=\"create_message\" AS2MESSAGE=\"m\" AS2FROM=\"a\" AS2TO=\"b\" DATAFILE=\"d\" ENCRYPT=\"true\" SIGN=\"true\">"
            + "<Encrypt Certificate=\"bank.cer\" PassPhrase=\"{0}\" /><Sign Certificate=\"shop.pfx\" PassPhrase=\"{0}\" /></AMAS2>")]
        [InlineData(typeof(DecodeActivity), "<AMAS2 ACTIVITY=\"decode_message\" AS2MESSAGE=\"m\" DATAFILE=\"d\">"
            + "<Decrypt Certificate=\"shop.pfx\" PassPhrase=\"{0}\" /><Verify Certificate=\"bank.pfx\" PassPhrase=\"{0}\" /></AMAS2>")]
        [InlineData(typeof(VerifyActivity), "<AMAS2 ACTIVITY=\"verify_receipt\" AS2RECEIPT=\"r\"><Verify Certificate=\"bank.pfx\" PassPhrase=\"{0}\" /></AMAS2>")]
        public void SavingTwiceKeepsPassphrases(Type activity, string template)
        {
            Step step = TestAction.Load(activity, string.Format(template, TestAction.Load(activity, "<AMAS2 />").Context.Encrypt("pp")));
            // The result of the first save is thrown away; this call only matters for what it does
            // to the live entries.
            Host.Save(step);
            Step loaded = TestAction.Load(activity, Host.Save(step));
            // The step's own entries and the reloaded entries must both hold the plain "pp".
            // Writing the encrypted form back into the entries, or encrypting an already encrypted
            // value on the second save, would fail this check.
            Assert.All(Entries(step).Concat(Entries(loaded)), e => Assert.Equal("pp", e.PassPhrase));
        }

        [Theory]
        [InlineData(typeof(CreateActivity), "<AMAS2 ACTIVITY=\"create_message\" AS2MESSAGE=\"m\" AS2FROM=\"a\" AS2TO=\"b\" DATAFILE=\"d\" ENCRYPT=\"true\" ENCRYPTALGO=\"aes\" SIGN=\"true\">"
            + "<Encrypt Certificate=\"bank.cer\" /><Sign Certificate=\"shop.pfx\" /></AMAS2>")]
        [InlineData(typeof(DecodeActivity), "<AMAS2 ACTIVITY=\"decode_message\" AS2MESSAGE=\"m\" DATAFILE=\"d\"><Decrypt Certificate=\"shop.pfx\" /><Verify Certificate=\"bank.cer\" /></AMAS2>")]
        [InlineData(typeof(VerifyActivity), "<AMAS2 ACTIVITY=\"verify_receipt\" AS2RECEIPT=\"r\"><Verify Certificate=\"bank.pfx\" /></AMAS2>")]
        public void ReloadingDoesNotDuplicateCertificateEntries(Type activity, string line)
        {
            Step step = TestAction.Load(activity, line);
            // Loading the same line a second time into the same binder must replace the
            // certificate lists rather than add to them. Any duplicate would show up as a repeated
            // element in the saved line.
            step.Binder.Load(AmlParam.Parse(line), step.Context);
            Assert.Equal(line, Host.Save(step));
        }

        /// <summary>
        /// Collects every public property whose type can be assigned to
        /// IEnumerable&lt;CertificateData&gt; (for example the separate Encrypt and Sign lists) and
        /// flattens their items. The query is lazy, so the lists are read at the time the result is
        /// enumerated.
        /// </summary>
        private static IEnumerable<CertificateData> Entries(Step step)
        {
            return step.Binder.GetType().GetProperties()
                .Where(p => typeof(IEnumerable<CertificateData>).IsAssignableFrom(p.PropertyType))
                .SelectMany(p => (IEnumerable<CertificateData>)p.GetValue(step.Binder, null));
        }
    }
}
