/*
 * Checks how the network plugin's steps load from a markup line, read back as a sentence and save
 * again, using the test host's Open, Describe, Save and Errors helpers. The cases cover pinging,
 * mapping and disconnecting drives, and the default values left out on save. They also cover the
 * encrypted password of a drive mapped as another user, the declared error list, and the rewriting
 * or lookup of older tag names.
 */
using System.Linq;
using BelveNex.Plugins;
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Network;
using StepHost;
using Xunit;

namespace Network.Tests
{
    public class NetworkTests
    {
        [Theory]
        [InlineData("<AMNETWORK ACTIVITY=\"send\" HOST=\"localhost\" TIMEOUT=\"5\" />",
            "Ping host \"localhost\". Time out after 5 Seconds.",
            "<AMNETWORK ACTIVITY=\"send\" HOST=\"localhost\" TIMEOUT=\"5\" />")]
        [InlineData("<AMNETWORK ACTIVITY=\"connect_specific_user\" DRIVELETTER=\"Q:\" NETPATH=\"\\\\srv\\share\" RECONNECT=\"true\" />",
            "Map network path \"\\\\srv\\share\" to drive \"Q:\".",
            "<AMNETWORK ACTIVITY=\"connect_specific_user\" DRIVELETTER=\"Q:\" NETPATH=\"\\\\srv\\share\" RECONNECT=\"true\" />")]
        [InlineData("<AMNETWORK ACTIVITY=\"disconnect\" DRIVELETTER=\"Q:\" />",
            "Disconnect network drive \"Q:\".",
            "<AMNETWORK ACTIVITY=\"disconnect\" DRIVELETTER=\"Q:\" />")]
        public void StepLoadsDescribesAndSaves(string line, string sentence, string saved)
        {
            // Open builds a step and its binder from the line. Save must give back the same line,
            // so every attribute in these rows is one the binder keeps.
            Step step = Host.Open(line);
            Assert.Equal(sentence, Host.Describe(step));
            Assert.Equal(saved, Host.Save(step));
        }

        [Fact]
        public void PingSavesOnlyWhatDiffersFromTheDefaults()
        {
            Step step = Host.Open("<AMNETWORK ACTIVITY=\"send\" HOST=\"h\" TIMEOUT=\"10\" MEASURE=\"seconds\" />");
            // TIMEOUT 10 and MEASURE seconds match what the step describes when no timeout is
            // given, so Save omits both and keeps only the host.
            Assert.Equal("Ping host \"h\". Time out after 10 Seconds.", Host.Describe(step));
            Assert.Equal("<AMNETWORK ACTIVITY=\"send\" HOST=\"h\" />", Host.Save(step));
            Assert.Empty(Host.Errors(step));
        }

        [Fact]
        public void PingNamesItsResultVariables()
        {
            Step step = Host.Open("<AMNETWORK ACTIVITY=\"send\" HOST=\"h\" RESULTVARIABLE=\"rt\" IPADDRESSVARIABLE=\"ip\" />");
            // The variable clauses come between the host and the timeout, and the timeout clause
            // appears even though the line sets none.
            Assert.Equal("Ping host \"h\". Populate variable \"rt\" with the reply time. Populate variable \"ip\" with the IP address. Time out after 10 Seconds.",
                Host.Describe(step));
        }

        [Fact]
        public void MapDriveForAnotherUserEncryptsThePasswordAndDropsReconnect()
        {
            Step step = Host.Open("<AMNETWORK ACTIVITY=\"connect_specific_user\" DRIVELETTER=\"Q:\" NETPATH=\"\\\\srv\\share\" />");
            var binder = (MapNetworkDriveBinder)step.Binder;
            // Setting these on the loaded binder stands in for choosing another account; Save must
            // then keep the password out of the line in plain text.
            binder.bDiffUser = true;
            binder.UserName = "bob";
            binder.Password = "secret";
            string saved = Host.Save(step);
            Assert.DoesNotContain("secret", saved);
            Assert.DoesNotContain("RECONNECT", saved);

            // Reloading the saved line must decrypt the password back and leave reconnect off, and
            // the sentence now names the user.
            Step again = Host.Open(saved);
            Assert.Equal("secret", ((MapNetworkDriveBinder)again.Binder).Password);
            Assert.False(((MapNetworkDriveBinder)again.Binder).bReconnect);
            Assert.Equal("Map network path \"\\\\srv\\share\" to drive \"Q:\" as the user \"bob\".", Host.Describe(again));
        }

        [Fact]
        public void MapDriveDeclaresItsErrorsAfterTheBaseOnes()
        {
            var errors = Host.Errors(Host.Open("<AMNETWORK ACTIVITY=\"connect_specific_user\" DRIVELETTER=\"Q:\" NETPATH=\"p\" />"));
            // Thirteen errors in all, the twelfth being the logon failure; the last assertion
            // requires each error code to appear only once.
            Assert.Equal(13, errors.Count);
            Assert.Equal("Logon to the network drive failed.", errors[11].Message);
            Assert.Equal(errors.Count, errors.Select(e => ((ActivityException)e).Code).Distinct().Count());
        }

        [Theory]
        [InlineData("<AMNETDRIVE ACTION=\"disconnect\" DRIVELETTER=\"Q:\" />", "<AMNETWORK ACTIVITY=\"disconnect\" DRIVELETTER=\"Q:\" />")]
        [InlineData("<AMDIALUP ACTION=\"disconnect_all\" />", "<AMNETWORK ACTIVITY=\"disconnect_phone_book\" />")]
        [InlineData("<AMDIALUP ACTION=\"disconnect_phone_book\" ENTRY=\"e\" />", "<AMNETWORK ACTIVITY=\"disconnect_phone_book\" ENTRY=\"e\" />")]
        [InlineData("<AMDIALUP ACTION=\"connect_manual\" NUMBER=\"5\" />", "<AMNETWORK ACTIVITY=\"connect_phone_book\" CONNECTION=\"manual\" NUMBER=\"5\" />")]
        [InlineData("<amdialup action=\"disconnect_all\" />", "<amdialup action=\"disconnect_all\" />")]
        [InlineData("<AMDIALUP ACTION=\"disconnect\" />", "<AMDIALUP ACTION=\"disconnect\" />")]
        [InlineData("<AMNETWORK ACTIVITY=\"disconnect\" ACTION=\"disconnect\" />", "")]
        [InlineData("<AMPING ACTION=\"send\" HOST=\"h\" />", "")]
        public void UpgradeRewritesOldLines(string line, string upgraded)
        {
            // UpgradeAML is given the line and the version 9, 0, 0. In these rows, AMNETDRIVE and
            // AMDIALUP with ACTION become AMNETWORK with ACTIVITY. disconnect_all becomes
            // disconnect_phone_book with no entry, and connect_manual becomes connect_phone_book
            // with CONNECTION manual. Lowercase tags and an unlisted action come back unchanged,
            // and an AMNETWORK or AMPING line gives an empty string.
            Assert.Equal(upgraded, new NetworkAction().UpgradeAML(line, 9, 0, 0));
        }

        [Fact]
        public void OldPingLineIsFoundThroughItsLegacyTag()
        {
            // UpgradeAML returns nothing for AMPING lines, yet opening one with the version 9, 0,
            // 0 still finds the ping binder, and saving writes the AMNETWORK tag.
            Step step = Host.Open("<AMPING ACTION=\"send\" HOST=\"example.org\" />", new System.Version(9, 0, 0));
            Assert.IsType<PingBinder>(step.Binder);
            Assert.Equal("<AMNETWORK ACTIVITY=\"send\" HOST=\"example.org\" />", Host.Save(step));
        }

        [Fact]
        public void UnknownTagOrActivityIsAClearError()
        {
            // Both a tag and an activity name that no binder claims make Open throw, with the
            // unknown name in the message.
            Assert.Contains("AMFOO", Assert.Throws<System.InvalidOperationException>(() => Host.Open("<AMFOO />")).Message);
            Assert.Contains("nosuch", Assert.Throws<System.InvalidOperationException>(() => Host.Open("<AMNETWORK ACTIVITY=\"nosuch\" />")).Message);
        }
    }
}
