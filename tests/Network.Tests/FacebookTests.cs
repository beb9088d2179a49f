/*
 * Checks the Facebook steps: loading, description, saving, encrypted secrets, which keys are saved
 * under which settings, and the proxy account handed to the client. Test lines use single quotes,
 * and Q turns them into double-quoted attribute values. Most tests go through Host.Open and
 * Host.Save. The proxy tests instead build binders and constructs directly, pass them to
 * FacebookSystemProperties.SetProxy, and inspect the HttpWebRequest that the client's factory then
 * creates.
 */
using System;
using System.Linq;
using System.Net;
using BelveNex.Plugins;
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Facebook;
using BelveNex.Plugins.Network.Constructs;
using StepHost;
using Xunit;

namespace Network.Tests
{
    public class FacebookTests
    {
        // Lines and sentences are written with ' for ".
        private static string Q(string s)
        {
            // Every apostrophe is replaced, so no test value can contain one.
            return s.Replace('\'', '"');
        }

        /// <summary>
        /// A null saved value means the line saves unchanged. create_session gains
        /// KeyType='default' on save, and a line with MESSAGE but no ACTIVITY opens as
        /// update_status. The search sentence keeps only the date part of SINCE. With no PAGEID,
        /// analytics reads 'Default', shows the metric 'fans' as 'Fans', and leaves TOTALLIKES and
        /// TIMEPERIOD out of the sentence.
        /// </summary>
        [Theory]
        [InlineData("<AMFACEBOOK ACTIVITY='create_session' SESSION='FB1' EMAIL='me@x.com' />", "Create Facebook session 'FB1' for user 'me@x.com'.",
            "<AMFACEBOOK ACTIVITY='create_session' SESSION='FB1' EMAIL='me@x.com' KeyType='default' />")]
        [InlineData("<AMFACEBOOK ACTIVITY='end_session' SESSION='FB1' />", "End Facebook session 'FB1'.", null)]
        [InlineData("<AMFACEBOOK ACTIVITY='update_status' SESSION='FB1' MESSAGE='Hello' DATASET='ds' />", "Update Facebook status to 'Hello'.", null)]
        [InlineData("<AMFACEBOOK ACTIVITY='upload_photo' SESSION='FB1' PHOTOLOCATION='new_album' COMMENT='Nice' ALBUMTITLE='Trip' PHOTOFILEPATH='C:\\p\\*.jpg' SUBFOLDERS='true' EXCLUDE='*.tmp' RE='true' ISNEWERTHAN='%Now%' ATTRFILTER='+R' />",
            "Upload photo 'C:\\p\\*.jpg' to Facebook with comment 'Nice'.", null)]
        [InlineData("<AMFACEBOOK ACTIVITY='search' SESSION='FB1' SEARCHTYPE='post' QUERYPARAM='coffee' SEARCHDATASET='ds' SINCE='2012-01-01 10:00' UNTIL='2012-02-01' MAXROWS='25' />",
            "Search Facebook for Post matching 'coffee'. From 2012-01-01. To 2012-02-01. Limit results to 25. Store the results in dataset 'ds'.", null)]
        [InlineData("<AMFACEBOOK ACTIVITY='analytics' SESSION='FB1' TOTALLIKES='likes' METRIC='fans' TIMEPERIOD='week' ANALYTICSDATASET='ads' />",
            "Retrieve Facebook analytics. Page ID 'Default'. Store metric 'Fans' in dataset 'ads'.", null)]
        [InlineData("<AMFACEBOOK ACTIVITY='query' SESSION='FB1' QUERY='SELECT name FROM user' QUERYDATASET='q' />",
            "Run Facebook query 'SELECT name FROM user' and store the results in dataset 'q'.", null)]
        [InlineData("<AMFACEBOOK MESSAGE='Hi' SESSION='FB1' />", "Update Facebook status to 'Hi'.", "<AMFACEBOOK ACTIVITY='update_status' SESSION='FB1' MESSAGE='Hi' />")]
        public void JobLoadsDescribesAndSaves(string line, string sentence, string saved)
        {
            Step step = Host.Open(Q(line));
            Assert.Equal(Q(sentence), Host.Describe(step));
            // Every Facebook activity here declares 11 errors.
            Assert.Equal(11, Host.Errors(step).Count);
            Assert.Equal(Q(saved ?? line), Host.Save(step));
        }

        [Fact]
        public void AnalyticsErrorCarriesTheLabelOfItsCode()
        {
            // Picks the one ActivityException whose Code is AnalyticsFail. Its message must equal
            // the label that GetLabel returns for that code.
            var error = Host.Errors(Host.Open(Q("<AMFACEBOOK ACTIVITY='analytics' SESSION='FB1' />"))).OfType<ActivityException>()
                .Single(e => FacebookErrors.AnalyticsFail.Equals(e.Code));
            Assert.Equal(FacebookErrors.AnalyticsFail.GetLabel(), error.Message);
        }

        // A session step keeps only its session; a custom one keeps its account, the last page of a
        // list, and the app ID only with custom keys.
        [Theory]
        [InlineData("<AMFACEBOOK ACTIVITY='query' SESSION='S1' EMAIL='me@x.com' PAGEID='p' KeyType='custom' APPID='app' QUERY='q' />",
            "<AMFACEBOOK ACTIVITY='query' SESSION='S1' QUERY='q' />")]
        [InlineData("<AMFACEBOOK ACTIVITY='query' EMAIL='me@x.com' PAGEID='a,b' KeyType='custom' APPID='app' QUERY='q' />",
            "<AMFACEBOOK ACTIVITY='query' EMAIL='me@x.com' PAGEID='b' KeyType='custom' APPID='app' AUTOEXTEND='false' QUERY='q' />")]
        [InlineData("<AMFACEBOOK ACTIVITY='query' PAGEID='default' APPID='app' QUERY='q' />",
            "<AMFACEBOOK ACTIVITY='query' KeyType='default' AUTOEXTEND='false' QUERY='q' />")]
        public void SessionOrCustomConnectionIsSaved(string line, string saved)
        {
            // In the second case PAGEID 'a,b' saves as 'b' and AUTOEXTEND='false' is added. In the
            // third, APPID is dropped because KeyType is not custom, and PAGEID 'default' is not
            // written.
            Assert.Equal(Q(saved), Host.Save(Host.Open(Q(line))));
        }

        [Theory]
        [InlineData("<AMFACEBOOK ACTIVITY='create_session' SESSION='FB1' EMAIL='me@x.com' KeyType='custom' />")]
        [InlineData("<AMFACEBOOK ACTIVITY='update_status' EMAIL='me@x.com' KeyType='custom' MESSAGE='m' />")]
        public void PasswordAndAppSecretRoundTripEncrypted(string line)
        {
            Step step = Host.Open(Q(line));
            dynamic binder = step.Binder;
            // The secrets are set after opening, since neither line carries them.
            binder.UserPassword = "user-pass";
            binder.AppSecret = "app-secret";

            string saved = Host.Save(step);
            // The saved line must not contain either plain value, yet reopening it must restore
            // both, so both are written encrypted.
            Assert.DoesNotContain("-pass", saved);
            Assert.DoesNotContain("-secret", saved);
            binder = Host.Open(saved).Binder;
            Assert.Equal("user-pass", binder.UserPassword);
            Assert.Equal("app-secret", binder.AppSecret);
        }

        [Fact]
        public void UndecryptablePasswordLoadsEmpty()
        {
            Step step = Host.Open(Q("<AMFACEBOOK ACTIVITY='update_status' EMAIL='me@x.com' PASSWORD='{AES}plain' MESSAGE='m' />"));
            Assert.Equal("", ((UpdateStatusBinder)step.Binder).UserPassword);
            // The password that failed to decrypt is empty after loading, and an empty password is
            // not written on save.
            Assert.DoesNotContain("PASSWORD", Host.Save(step));
        }

        [Theory]
        [InlineData(SlimProxyType.None, false)]
        [InlineData(SlimProxyType.Http, true)]
        [InlineData(SlimProxyType.Default, true)]
        public void ProxyAccountIsOfferedForEveryProxyButNone(SlimProxyType type, bool offered)
        {
            // With bUseAuth set, bEnableAuth and bEnableProxyAcct depend only on ProxyType: None
            // turns both off, while Http and Default both offer the proxy account.
            var binder = new QueryBinder { ProxyType = type, bUseAuth = true };
            Assert.Equal(offered, binder.bEnableAuth);
            Assert.Equal(offered, binder.bEnableProxyAcct);
        }

        // Photo destination: absent reads Wall; the album ID is kept only for an existing album, the
        // title only for a new one.
        [Theory]
        [InlineData("PHOTOLOCATION='existing_album' ALBUMID='7' ALBUMTITLE='T'", "PHOTOLOCATION='existing_album' COMMENT='' ALBUMID='7'")]
        [InlineData("ALBUMID='7' ALBUMTITLE='T'", "PHOTOLOCATION='wall' COMMENT=''")]
        [InlineData("PHOTOLOCATION='New_Album' ALBUMTITLE='T'", "PHOTOLOCATION='wall' COMMENT=''")]
        public void PhotoDestinationDecidesTheAlbumKeys(string attributes, string saved)
        {
            // Each input is saved after PHOTOLOCATION is read, and COMMENT='' is always written.
            // In the third case 'New_Album' is not taken as a new album; the step saves as wall
            // and drops the title.
            Step step = Host.Open(Q("<AMFACEBOOK ACTIVITY='upload_photo' SESSION='S' " + attributes + " />"));
            Assert.Equal(Q("<AMFACEBOOK ACTIVITY='upload_photo' SESSION='S' " + saved + " />"), Host.Save(step));
        }

        [Theory]
        [InlineData("<AMFACEBOOK ACTIVITY='upload_photo' SESSION='S' PHOTOFILEPATH='a.jpg' />", "Upload photo 'a.jpg' to Facebook.")]
        [InlineData("<AMFACEBOOK ACTIVITY='search' SESSION='S' SEARCHTYPE='page' QUERYPARAM='q' />", "Search Facebook for Page matching 'q'. Limit results to 100. Store the results in dataset ''.")]
        [InlineData("<AMFACEBOOK ACTIVITY='search' SESSION='S' MAXROWS='0' />", "Search Facebook for Post matching ''. Limit results to No limit. Store the results in dataset ''.")]
        [InlineData("<AMFACEBOOK ACTIVITY='analytics' PAGEID='42' />", "Retrieve Facebook analytics. Page ID '42'.")]
        public void OptionalClausesFollowTheStep(string line, string sentence)
        {
            // Clauses appear only for what the line sets. A search without MAXROWS reads 100,
            // MAXROWS 0 reads "No limit", and a missing SEARCHTYPE reads Post. Analytics with no
            // metric dataset omits the metric clause.
            Assert.Equal(Q(sentence), Host.Describe(Host.Open(Q(line))));
        }

        [Fact]
        public void NoLimitIsSavedAsZero()
        {
            // "No limit" is written back as 0 rather than dropped, consistent with 100 being the
            // value save leaves out.
            Assert.Contains("MAXROWS=\"0\"", Host.Save(Host.Open(Q("<AMFACEBOOK ACTIVITY='search' SESSION='S' MAXROWS='0' />"))));
        }

        /// <summary>
        /// The first two cases close the quote inside activity to append SESSION='FB1', so both a
        /// session step and a custom-connection step must load AUTOEXTEND as stored.
        /// </summary>
        [Theory]
        [InlineData("create_session' SESSION='FB1", "false", false)]
        [InlineData("create_session' SESSION='FB1", "true", true)]
        [InlineData("query", "false", false)]
        [InlineData("query", "true", true)]
        public void AutoExtendLoadsAsStored(string activity, string stored, bool on)
        {
            // dynamic is used because the binder type differs between the two activities.
            dynamic binder = Host.Open(Q("<AMFACEBOOK ACTIVITY='" + activity + "' AUTOEXTEND='" + stored + "' />")).Binder;
            Assert.Equal(on, (bool)binder.bAutoExtendToken);
        }

        // The keyword field is shown for just the search types that save the keyword.
        [Theory]
        [InlineData("post")]
        [InlineData("wall")]
        [InlineData("checkin")]
        [InlineData("location")]
        public void KeywordIsShownWhereItIsSaved(string type)
        {
            Step step = Host.Open(Q("<AMFACEBOOK ACTIVITY='search' SESSION='S' SEARCHTYPE='" + type + "' QUERYPARAM='q' />"));
            // For each search type, whether the keyword field is shown must match whether save
            // writes QUERYPARAM, so a type that hides the field also drops the keyword.
            Assert.Equal(Host.Save(step).Contains("QUERYPARAM"), ((SearchBinder)step.Binder).IsKeywordVisible);
        }

        [Theory]
        [InlineData(FansRelated.page_fan_adds)]
        [InlineData(FansRelated.page_friends_of_fans)]
        public void FanMetricReadsBackAsSaved(FansRelated metric)
        {
            var p = new AmlParam("AMFACEBOOK");
            p.Set("METRIC", metric);
            // Reading with page_fans as the fallback, each metric must come back as itself. This
            // shows the value Set writes is one GetEnum parses back to the same member rather than
            // to the fallback.
            Assert.Equal(metric, p.GetEnum("METRIC", FansRelated.page_fans));
        }

        // The proxy account signs in to the proxy, only with proxy authentication on, and is never
        // offered to the remote server; each source of proxy settings: 0 binder, 1 action, 2 login.
        [Theory]
        [InlineData(0, true)]
        [InlineData(0, false)]
        [InlineData(1, true)]
        [InlineData(1, false)]
        [InlineData(2, true)]
        [InlineData(2, false)]
        public void ProxyAccountGoesToTheProxyOnlyWithAuth(int source, bool useAuth)
        {
            // All three sources get the same proxy values, and only bUseAuth varies between cases.
            var fb = new Facebook.FacebookClient();
            if (source == 0)
                FacebookSystemProperties.SetProxy(fb, new QueryBinder { ProxyType = SlimProxyType.Http, ProxyServer = "px", ProxyPort = "81", ProxyUser = "u", ProxyPassword = "pw", bUseAuth = useAuth });
            else if (source == 1)
                FacebookSystemProperties.SetProxy(fb, new FBConstruct { ProxyType = SlimProxyType.Http, ProxyServer = "px", ProxyPort = "81", ProxyUser = "u", ProxyPassword = "pw", bUseAuth = useAuth });
            else
                FacebookSystemProperties.SetProxy(fb, new FBRegisterConstruct { ProxyType = SlimProxyType.Http, ProxyServer = "px", ProxyPort = "81", ProxyUser = "u", ProxyPassword = "pw", bUseAuth = useAuth });

            // HttpWebRequestFactory builds the request the client would send, so its Proxy and
            // Credentials show exactly what SetProxy applied.
            var request = fb.HttpWebRequestFactory(new Uri("http://example.com/"));
            var account = (NetworkCredential)request.Proxy.Credentials;
            // The request itself must never carry credentials. The proxy's account is "u:pw" when
            // bUseAuth is set, and absent otherwise.
            Assert.Null(request.Credentials);
            Assert.Equal(useAuth ? "u:pw" : null, account == null ? null : account.UserName + ":" + account.Password);
        }

    }
}
