/*
 * Checks the Twitter step through the test host. Each activity must load, describe and save its
 * line unchanged, and the action must declare its errors. The tests also check how keys, SSL and
 * proxy settings are kept or dropped on save, and that secrets are saved encrypted and read back.
 * Lines are written with single quotes and converted by Q, and Account supplies the same screen
 * name and tokens to most lines.
 */
using System.Linq;
using BelveNex.Common;
using BelveNex.Plugins;
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Twitter;
using StepHost;
using Xunit;

namespace Network.Tests
{
    public class TwitterTests
    {
        // Lines and sentences are written with ' for ".
        private static string Q(string s)
        {
            return s.Replace('\'', '"');
        }

        /// <summary>
        /// The trailing space lets the next attribute be appended straight after it.
        /// </summary>
        private const string Account = "SCREENNAME='bob' ACCESSTOKEN='t' SECRETTOKEN='s' ";

        [Theory]
        [InlineData("search' " + Account + "QUERY='dotnet' RESULTDATASET='ds'><Parameter Name='count' Value='10' /></AMTWITTER>",
            "Search Twitter for 'dotnet'. Store the results in dataset 'ds'. Use Twitter account 'bob'.")]
        [InlineData("update_status' " + Account + "MESSAGE='Hello' RESULTDATASET='ds' />", "Update Twitter status to 'Hello'. Store the status in dataset 'ds'. Use Twitter account 'bob'.")]
        [InlineData("get_status' " + Account + "ID='123' RESULTVARIABLE='v' RESULTDATASET='ds' />",
            "Get Twitter status with ID '123'. Store the result in variable 'v'. Store the status in dataset 'ds'. Use Twitter account 'bob'.")]
        [InlineData("delete_status' " + Account + "ID='123' RESULTVARIABLE='v' RESULTDATASET='ds' />",
            "Delete Twitter status with ID '123'. Store the result in variable 'v'. Store the status in dataset 'ds'. Use Twitter account 'bob'.")]
        [InlineData("send_directmessage' " + Account + "USER='alice' MESSAGE='Hi' RESULTDATASET='ds' />",
            "Send direct message 'Hi' to 'alice'. Store the status in dataset 'ds'. Use Twitter account 'bob'.")]
        [InlineData("get_directmessages' " + Account + "TYPE='received' RESULTDATASET='dm'><Parameter Name='count' Value='5' /></AMTWITTER>",
            "Get Received direct messages into dataset 'dm'. Use Twitter account 'bob'.")]
        [InlineData("get_timeline' " + Account + "TYPE='user' RESULTDATASET='tl' />", "Get the User timeline into dataset 'tl'. Use Twitter account 'bob'.")]
        [InlineData("get_mentions' " + Account + "RESULTDATASET='m' />", "Get mentions into dataset 'm'. Use Twitter account 'bob'.")]
        [InlineData("get_friends' " + Account + "RESULTDATASET='f' />", "Get friends into dataset 'f'. Use Twitter account 'bob'.")]
        [InlineData("get_followers' " + Account + "RESULTDATASET='f' />", "Get followers into dataset 'f'. Use Twitter account 'bob'.")]
        [InlineData("follow_user' " + Account + "USER='alice' />", "Follow Twitter user 'alice'. Use Twitter account 'bob'.")]
        [InlineData("stop_following_user' " + Account + "USER='alice' />", "Stop following Twitter user 'alice'. Use Twitter account 'bob'.")]
        public void JobLoadsDescribesAndSaves(string rest, string sentence)
        {
            // Each data row starts with the activity name and its closing quote. It ends with
            // either a self-closing tag or child Parameter elements and a closing tag, all of
            // which must survive the save.
            string line = Q("<AMTWITTER ACTIVITY='" + rest);
            Step step = Host.Open(line);
            Assert.Equal(Q(sentence), Host.Describe(step));
            Assert.Equal(line, Host.Save(step));
        }

        [Fact]
        public void ActionDeclaresTheTwitterErrors()
        {
            var errors = Host.Errors(Host.Open(Q("<AMTWITTER MESSAGE='m' />")));
            // Ten errors are declared; five of them are ActivityExceptions and must have these
            // codes in this order.
            Assert.Equal(10, errors.Count);
            Assert.Equal(new[] { 28052, 28053, 28056, 28035, 28057 }, errors.OfType<ActivityException>().Select(e => e.Code.ToInt32(null)));
        }

        [Fact]
        public void ConsumerSecretAndProxyPasswordRoundTripEncrypted()
        {
            Step step = Host.Open(Q("<AMTWITTER ACTIVITY='get_mentions' PROXYTYPE='http' PROXYSERVER='px' PROXYUSERNAME='u' />"));
            var binder = (TwitterControlBinder)step.Binder;
            // In Custom mode the key and secret are saved; compare the CONSUMERKEY-only row below,
            // which is dropped.
            binder.AuthType = KeyMode.Custom;
            binder.ConsumerKey = "key";
            binder.ConsumerSecret = "consumer-secret";
            binder.ProxyPassword = "proxy-secret";

            string saved = Host.Save(step);
            // Neither plain secret may appear in the saved line, yet reopening it must give both
            // back along with the Custom mode.
            Assert.DoesNotContain("-secret", saved);
            binder = (TwitterControlBinder)Host.Open(saved).Binder;
            Assert.Equal(KeyMode.Custom, binder.AuthType);
            Assert.Equal("consumer-secret", binder.ConsumerSecret);
            Assert.Equal("proxy-secret", binder.ProxyPassword);
        }

        [Fact]
        public void UndecryptableConsumerSecretStopsTheLoad()
        {
            // A value with the encryption prefix that cannot be decrypted makes Open throw a
            // DecryptionException instead of returning a step.
            Assert.Throws<DecryptionException>(() => Host.Open(Q("<AMTWITTER ACTIVITY='get_friends' CONSUMERKEY='k' CONSUMERSECRET='{AES}plain' />")));
        }

        // Keys, SSL and proxy settings: what the step keeps (saved) of what it was given.
        [Theory]
        [InlineData("CONSUMERKEY='k'", "")]
        [InlineData("ENABLESSL='true'", "ENABLESSL='true'")]
        [InlineData("ENABLESSL='false'", "")]
        [InlineData("PROXYTYPE='none' PROXYSERVER='px' PROXYPORT='81'", "")]
        [InlineData("PROXYTYPE='default' PROXYSERVER='px' PROXYUSERNAME='u'", "PROXYTYPE='default'")]
        [InlineData("PROXYTYPE='http' PROXYSERVER='px' PROXYPORT='808' PROXYPASSWORD='x'", "PROXYTYPE='http' PROXYSERVER='px'")]
        [InlineData("PROXYTYPE='http' PROXYSERVER='px' PROXYPORT='81' PROXYUSERNAME='u'", "PROXYTYPE='http' PROXYSERVER='px' PROXYPORT='81' PROXYUSERNAME='u'")]
        public void SettingsAreSavedForTheirMode(string given, string saved)
        {
            // In these rows, a consumer key alone and ENABLESSL false are dropped, and proxy type
            // none drops the server and port. Proxy type default keeps only the type. With http,
            // port 808 and the password are dropped, while port 81 and the user name are kept.
            Step step = Host.Open(Q("<AMTWITTER ACTIVITY='get_friends' " + Account + given + " RESULTDATASET='f' />"));
            // Kept settings sit between the account and RESULTDATASET, with a separating space
            // only when any are kept.
            Assert.Equal(Q("<AMTWITTER ACTIVITY='get_friends' " + Account + saved + (saved == "" ? "" : " ") + "RESULTDATASET='f' />"), Host.Save(step));
        }

        [Theory]
        [InlineData("<AMTWITTER ACTIVITY='get_status' />", "Get the most recent Twitter status.")]
        [InlineData("<AMTWITTER ACTIVITY='delete_status' RESULTDATASET='d' />", "Delete the most recent Twitter status. Store the status in dataset 'd'.")]
        [InlineData("<AMTWITTER ACTIVITY='search' QUERY='q' />", "Search Twitter for 'q'.")]
        [InlineData("<AMTWITTER ACTIVITY='update_status' MESSAGE='m' />", "Update Twitter status to 'm'.")]
        [InlineData("<AMTWITTER ACTIVITY='send_directmessage' USER='u' MESSAGE='m' />", "Send direct message 'm' to 'u'.")]
        [InlineData("<AMTWITTER ACTIVITY='get_directmessages' />", "Get Sent direct messages into dataset ''.")]
        [InlineData("<AMTWITTER ACTIVITY='get_timeline' />", "Get the Home timeline into dataset ''.")]
        public void OptionalClausesFollowTheStep(string line, string sentence)
        {
            // Without an ID the status activities describe the most recent status, and missing
            // dataset and account clauses are left out. Direct messages and timelines still name
            // the dataset even when it is empty, and default to Sent and Home.
            Assert.Equal(Q(sentence), Host.Describe(Host.Open(Q(line))));
        }

        // A step switched from a stored ID to the most recent status, and saved over its own line,
        // loads as the most recent status again.
        [Theory]
        [InlineData("get_status")]
        [InlineData("delete_status")]
        public void CurrentStatusSavedOverAnIdStaysCurrent(string activity)
        {
            AmlParam p = AmlParam.Parse(Q("<AMTWITTER ACTIVITY='" + activity + "' ID='123' />"));
            // p still holds ID 123 from parsing, and Save writes into this same p, so the reload
            // checks that the stored ID does not turn the step back into an ID lookup.
            Step step = Host.Open(p.ToString());
            // dynamic lets one test set StatusType on whichever binder class each activity loads.
            dynamic binder = step.Binder;
            binder.StatusType = StatusTypes.Current;
            step.Binder.Save(p, step.Context);
            binder = Host.Open(p.ToString()).Binder;
            Assert.Equal(StatusTypes.Current, (StatusTypes)binder.StatusType);
        }
    }
}
