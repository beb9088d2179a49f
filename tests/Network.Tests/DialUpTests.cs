/*
 * Checks the dial-up connect and disconnect steps against a phonebook file the tests write
 * themselves. The constructor writes a two-entry phonebook to a temporary file and points
 * BELVENEX_RAS_PHONEBOOK at it before any step is opened, so the binders list "Office VPN" and
 * then "Home ISP" in file order. xUnit creates a new instance for each test, so every test starts
 * from this file, and Dispose deletes it afterwards.
 */
using System;
using System.IO;
using BelveNex.Plugins.Network;
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Network;
using StepHost;
using Xunit;

namespace Network.Tests
{
    /// <summary>Dial-up steps list their entries from the phonebook named by BELVENEX_RAS_PHONEBOOK.</summary>
    public class DialUpTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file and returns its path; the constructor then fills
        /// it.
        /// </summary>
        private readonly string phonebook = Path.GetTempFileName();

        public DialUpTests()
        {
            // The bracketed section names are the entries the binders list, in the order they
            // appear in the file.
            File.WriteAllText(phonebook, "[Office VPN]\nPhone=555-0100\n\n[Home ISP]\nPhone=555-0199\n");
            Environment.SetEnvironmentVariable("BELVENEX_RAS_PHONEBOOK", phonebook);
        }

        public void Dispose()
        {
            File.Delete(phonebook);
        }

        /// <summary>
        /// A connect step without ENTRY preselects the first entry and saves it with
        /// CONNECTION="predefined". A disconnect step without ENTRY describes disconnecting all
        /// connections and saves no ENTRY.
        /// </summary>
        [Theory]
        [InlineData("<AMNETWORK ACTIVITY=\"connect_phone_book\" />", "Connect to \"Office VPN\".",
            "<AMNETWORK ACTIVITY=\"connect_phone_book\" CONNECTION=\"predefined\" ENTRY=\"Office VPN\" />")]
        [InlineData("<AMNETWORK ACTIVITY=\"connect_phone_book\" ENTRY=\"Home ISP\" />", "Connect to \"Home ISP\".",
            "<AMNETWORK ACTIVITY=\"connect_phone_book\" CONNECTION=\"predefined\" ENTRY=\"Home ISP\" />")]
        [InlineData("<AMNETWORK ACTIVITY=\"disconnect_phone_book\" ENTRY=\"Home ISP\" />", "Disconnect connection \"Home ISP\".",
            "<AMNETWORK ACTIVITY=\"disconnect_phone_book\" ENTRY=\"Home ISP\" />")]
        [InlineData("<AMNETWORK ACTIVITY=\"disconnect_phone_book\" />", "Disconnect all connections.",
            "<AMNETWORK ACTIVITY=\"disconnect_phone_book\" />")]
        public void StepListsThePhonebookAndSaves(string line, string sentence, string saved)
        {
            Step step = Host.Open(line);
            // dynamic lets one assertion read Entries from both the connect binder and the
            // disconnect binder, which are different types.
            dynamic binder = step.Binder;
            Assert.Equal(new[] { "Office VPN", "Home ISP" }, binder.Entries);
            Assert.Equal(sentence, Host.Describe(step));
            Assert.Equal(saved, Host.Save(step));
        }

        [Fact]
        public void EmptyPhonebookListsNothingAndPreselectsNothing()
        {
            // Only this test empties the file; the next test's constructor writes both entries
            // again.
            File.WriteAllText(phonebook, "");
            var connect = (ConnectBinder)Host.Open("<AMNETWORK ACTIVITY=\"connect_phone_book\" />").Binder;
            var disconnect = (DisconnectBinder)Host.Open("<AMNETWORK ACTIVITY=\"disconnect_phone_book\" />").Binder;
            // With no entries, connect falls back to an empty Entry. Disconnect instead leaves
            // Entry null and selects DiscAll.
            Assert.Empty(connect.Entries);
            Assert.Equal("", connect.Entry);
            Assert.Empty(disconnect.Entries);
            Assert.Null(disconnect.Entry);
            Assert.Equal(DisconnectType.DiscAll, disconnect.DiscType);
        }

        [Fact]
        public void ManualConnectionSavesNumberUserAndEncryptedPasswordOnly()
        {
            // A manual connection is described by its number and user name rather than by a
            // phonebook entry.
            Step step = Host.Open("<AMNETWORK ACTIVITY=\"connect_phone_book\" CONNECTION=\"manual\" NUMBER=\"555-0100\" USERNAME=\"bob\" />");
            var binder = (ConnectBinder)step.Binder;
            Assert.Equal(CTNConnTypes.Manual, binder.ConnType);
            Assert.Equal("Connect to \"555-0100\". User name \"bob\".", Host.Describe(step));
            binder.Password = "secret";
            string saved = Host.Save(step);
            // The saved manual step carries no ENTRY and no plain password. Reopening it must
            // still give back "secret", so the password is written in encrypted form.
            Assert.DoesNotContain("ENTRY", saved);
            Assert.DoesNotContain("secret", saved);
            Assert.Equal("secret", ((ConnectBinder)Host.Open(saved).Binder).Password);
        }

        [Fact]
        public void UnreadablePasswordLoadsEmpty()
        {
            // A PASSWORD that carries the {AES} prefix but does not decrypt loads as an empty
            // string instead of failing the load.
            var binder = (ConnectBinder)Host.Open("<AMNETWORK ACTIVITY=\"connect_phone_book\" CONNECTION=\"manual\" PASSWORD=\"{AES}plain\" />").Binder;
            Assert.Equal("", binder.Password);
        }

        [Fact]
        public void RedialIsOnOnlyWhenTheStepStoresACount()
        {
            // REDIALTIME without REDIAL leaves redial off. The description omits it, and the save
            // writes neither REDIAL nor REDIALTIME, so the stored 10 is lost.
            Step off = Host.Open("<AMNETWORK ACTIVITY=\"connect_phone_book\" REDIALTIME=\"10\" WAITTYPE=\"minutes\" />");
            Assert.False(((ConnectBinder)off.Binder).bRedialSetting);
            Assert.Equal("Connect to \"Office VPN\".", Host.Describe(off));
            Assert.DoesNotContain("REDIAL", Host.Save(off));

            Step on = Host.Open("<AMNETWORK ACTIVITY=\"connect_phone_book\" REDIAL=\"5\" WAITTYPE=\"minutes\" />");
            // REDIAL="5" turns redial on. The save writes REDIALTIME="30" although the line gave
            // none, so 30 is the pause used when REDIALTIME is missing, and it is written out once
            // redial is on.
            Assert.Equal("Connect to \"Office VPN\". Attempt redial 5 times. Pause 30 Minutes between attempts.", Host.Describe(on));
            Assert.Equal("<AMNETWORK ACTIVITY=\"connect_phone_book\" CONNECTION=\"predefined\" ENTRY=\"Office VPN\" REDIAL=\"5\" REDIALTIME=\"30\" WAITTYPE=\"minutes\" />",
                Host.Save(on));
        }

        [Fact]
        public void ConnectDeclaresEveryConnectionError()
        {
            // The connect step declares 22 errors; the one at index 2 is the busy-line error.
            var errors = Host.Errors(Host.Open("<AMNETWORK ACTIVITY=\"connect_phone_book\" />"));
            Assert.Equal(22, errors.Count);
            Assert.Equal("The line is busy.", errors[2].Message);
        }
    }
}
