/*
 * Wraps the Facebook Graph API client for a plugin runtime: it posts status messages, uploads
 * photos to a wall, an existing album or a new album, runs feed and search queries and FQL, and
 * reads page or app insights. Each status, photo, search, query and analytics path first requires
 * the user account file to exist. It then fills in a default AppID when none is given and gets an
 * OAuth token for the user email and app ID before building a FacebookClient. Failures inside the
 * request blocks are rethrown as ActivityException with a FacebookErrors code and a resource
 * message. Search, query and advanced analytics responses are parsed with JavaScriptSerializer and
 * flattened by ReturnDataSet into a DataSet: one pass collects column names across all responses,
 * and a second turns each element of a response's data array into one row. Photo uploads instead
 * return a single summary row from ReturnPhotoDataSet.
 */
using BelveNex.Plugins.Network.Constructs;
using BelveNex.Resources.Plugins.Network;
using BelveNex.Plugins.Network.Actions;
using System;
using System.Dynamic;
using System.Collections.Generic;
using Facebook;
using BelveNex.Plugins.Types;
using System.IO;
using System.Web.Script.Serialization;
using System.Linq;

namespace BelveNex.Plugins.Network.Core
{
    public class Facebookclient
    {
        /// <summary>
        /// Substituted for args.AppID by every Facebook operation here when the caller leaves it
        /// empty; Analytics and StartAdvancedRoutine compare against it to tell the shared app from
        /// a custom one.
        /// </summary>
        private const string DefaultAppID = "YOUR_FACEBOOK_APP_ID";

        #region Facebook Core Methods

        /// <summary>
        /// Update the status for facebook account.
        /// </summary>
        /// <param name="args">Input argument</param>
        /// <param name="context">active context</param>
        public void UpdateStatus(FBConstruct args, IRuntimeContext context)
        {
            // Checked before the token is read; without the account file the method throws
            // RetrievingToken and makes no request.
            if (!FacebookSystemProperties.UserAcctFileExisits())
            {
                throw new ActivityException(BelveNex.Plugins.Network.Actions.FacebookErrors.RetrievingToken, R.ErrorRetrievingToken);
            }

            if (string.IsNullOrEmpty(args.AppID))
            {
                // The default is written back into args, so the caller's object keeps it
                // afterwards; ReturnStatusDataSet and ReturnPhotoDataSet report args.AppID as it
                // stands then.
                args.AppID = DefaultAppID;
            }

            string oauthToken = FacebookSystemProperties.RetrieveToken(args.UserEmail, args.AppID, context);
            var fbAgent = new FacebookClient(oauthToken);
            fbAgent.PostCompleted += (o, e) =>
            {
                var result = e.GetResultData() as dynamic;
                context.Log("Facebook update status complete");
            };
            dynamic parameters = new ExpandoObject();
            parameters.message = args.Message;

            string target = string.Empty;
            
            // A missing PageID or the word default in any letter case selects the user's own feed;
            // any other value is used as the object id in the Graph path, e.g. PageID 12345 posts
            // to 12345/feed.
            if (string.IsNullOrEmpty(args.PageID) || args.PageID.Equals("default", StringComparison.InvariantCultureIgnoreCase))
            {
                target = "me/feed";
            }
            else
            {
                target = string.Format("{0}/feed", args.PageID);
            }


            // Any failure from Post, whatever its type, surfaces as the UpdateStatus error code
            // with the resource message.
            try
            {
                fbAgent.Post(target, parameters);
            }
            catch (Exception ex)
            {
                throw new ActivityException(BelveNex.Plugins.Network.Actions.FacebookErrors.UpdateStatus, R.ErrorUpdateStatus);
            }
        }

        /// <summary>
        /// Upload a Photo
        /// </summary>
        /// <param name="args"></param>
        /// <param name="context"></param>
        /// <returns>DataSet</returns>
        public DataSet UploadPhoto(FBConstruct args, IRuntimeContext context)
        {
            DataSet RsltDataSet = null;
            // Dispatches on PhotoType; a value other than Wall, ExistingAlbum or NewAlbum leaves
            // the result null.
            switch (args.PhotoType)
            {
                case PhotoTypes.Wall:
                    RsltDataSet = UpdatePhoto(args, context);
                    break;
                case PhotoTypes.ExistingAlbum:
                    RsltDataSet = ExistingAlbum(args, context);
                    break;
                case PhotoTypes.NewAlbum:
                    RsltDataSet = CreateNewAlbum(args, context);
                    break;
            }
            return RsltDataSet;

        }

        /// <summary>
        /// Uploads each file in args.FileList to the album named by args.AlbumID and returns the
        /// summary row with that album id. The id is reduced by FacebookSystemProperties.ParseID
        /// before use; an empty AlbumID leaves it empty.
        /// </summary>
        private DataSet ExistingAlbum(
            FBConstruct args,
             IRuntimeContext context)
        {
            if (!FacebookSystemProperties.UserAcctFileExisits())
            {
                throw new ActivityException(BelveNex.Plugins.Network.Actions.FacebookErrors.RetrievingToken, R.ErrorRetrievingToken);
            }
            if (string.IsNullOrEmpty(args.AppID))
            {
                args.AppID = DefaultAppID;
            }

            string oauthToken = FacebookSystemProperties.RetrieveToken(args.UserEmail, args.AppID, context);

            var fb = new FacebookClient(oauthToken);

            string albumId = string.Empty;
            if (!string.IsNullOrEmpty(args.AlbumID))
            {
                albumId = FacebookSystemProperties.ParseID(args.AlbumID);
            }

            string uploadResult = string.Empty;


            dynamic parameters = new ExpandoObject();

            try
            {
                // An empty file list posts nothing but still returns the summary row. A null list
                // throws inside the try and is reported as CreateAlbum with
                // R.ErrorFacebookPostingtoAlbum.
                if (args.FileList.Count != 0)
                {
                    foreach (string lst in args.FileList)
                    {
                        // The same ExpandoObject is reused for every file; message and source are
                        // overwritten on each pass, so each Post carries only the current file.
                        parameters.message = args.Comment;
                        // Reads the whole file into memory and wraps it as an image part whose
                        // file name is the path without its directory.
                        parameters.source = new FacebookMediaObject
                        {
                            ContentType = "image",
                            FileName = Path.GetFileName(lst)
                        }.SetValue(File.ReadAllBytes(lst));
                        uploadResult = string.Empty;
                        // The comment is URL-encoded into the name query parameter, and a null
                        // comment becomes an empty name. For example, comment 'a b' and album 42
                        // give 42/photos?name=a%20b.
                        uploadResult = string.Format("{0}/photos?name={1}", albumId, Uri.EscapeDataString(args.Comment ?? string.Empty));
                        fb.Post(uploadResult, parameters);
                    }
                }
                
            }
            catch (Exception ex)
            {
                // A missing or unreadable file and a failed post all surface here as CreateAlbum.
                throw new ActivityException(BelveNex.Plugins.Network.Actions.FacebookErrors.CreateAlbum, R.ErrorFacebookPostingtoAlbum);
            }
            //Return DataSet
            return ReturnPhotoDataSet(args, context, albumId);
        }

        /// <summary>
        /// Create New Album
        /// </summary>
        /// <param name="args"></param>
        /// <param name="context"></param>
        private DataSet CreateNewAlbum(
            FBConstruct args,
            IRuntimeContext context)
        {
            if (!FacebookSystemProperties.UserAcctFileExisits())
            {
                throw new ActivityException(BelveNex.Plugins.Network.Actions.FacebookErrors.RetrievingToken, R.ErrorRetrievingToken);
            }

            if (string.IsNullOrEmpty(args.AppID))
            {
                args.AppID = DefaultAppID;
            }

            string oauthToken = FacebookSystemProperties.RetrieveToken(args.UserEmail, args.AppID, context);
            
            var fb = new FacebookClient(oauthToken);

            string target = string.Empty;
            // For a page, the user token is swapped for that page's own token: me/accounts lists
            // the pages the user manages, each with an access_token, and these are indexed by id.
            // If PageID is not one of those ids, the dictionary lookup throws
            // KeyNotFoundException, and since this runs before the try it is not turned into an
            // ActivityException.
            if (!string.IsNullOrEmpty(args.PageID) && !args.PageID.Equals("default", StringComparison.InvariantCultureIgnoreCase))
            {
                string accTarget = "me/accounts";
                var fbAcc = fb.Get(accTarget);
                var serializer = new JavaScriptSerializer();
                var objJsonData = serializer.Deserialize<FBObjects>(Convert.ToString(fbAcc));
                Dictionary<string, string> dicID = new Dictionary<string, string>();
                // GetLength(0) is the element count of the deserialized data array; a repeated id
                // keeps the last token seen.
                for (int i = 0; i < objJsonData.data.GetLength(0); i++)
                {
                    dicID[objJsonData.data[i].id] = objJsonData.data[i].access_token;
                }
                fb = new FacebookClient(dicID[args.PageID]);
            }
            // The album is created under me/albums by default, otherwise under {PageID}/albums
            // with the page token chosen above.
            if (string.IsNullOrEmpty(args.PageID) || args.PageID.Equals("default", StringComparison.InvariantCultureIgnoreCase))
            {
                target = string.Format("me/albums");
            }
            else
            {
                target = string.Format("{0}/albums", args.PageID);
            }

            string uploadResult = string.Empty;
            try
            {
                var parameters = new { name = args.AlbumTitle };
                // The response is serialized to text and parsed again to read its id field, the
                // new album's id. That id becomes the parent of every photo uploaded below and the
                // AlbumID reported in the summary row.
                var result = fb.Post(target, parameters);
                var serializer = new JavaScriptSerializer();
                var objJsonData = serializer.Deserialize<dynamic>(Convert.ToString(result));
                uploadResult = objJsonData["id"];
                
                dynamic parameterImg = new ExpandoObject();
                // With no files, only the empty album is created.
                if (args.FileList.Count != 0)
                {
                    foreach (string lst in args.FileList)
                    {
                        parameterImg.message = args.Comment;
                        parameterImg.source = new FacebookMediaObject
                        {
                            ContentType = "image",
                            FileName = Path.GetFileName(lst)
                        }.SetValue(File.ReadAllBytes(lst));
                        target = string.Empty;
                        // The comment goes into the query string, URL-encoded, as the photo
                        // name. It is also sent as the message parameter.
                        target = string.Format("{0}/photos?name={1}", uploadResult, Uri.EscapeDataString(args.Comment ?? string.Empty));
                        fb.Post(target, parameterImg);
                    }
                }
            }
            catch (Exception ex)
            {
                // Album creation, response parsing and every upload share this handler, so a
                // failed upload after a successful creation is still reported as CreateAlbum.
                throw new ActivityException(BelveNex.Plugins.Network.Actions.FacebookErrors.CreateAlbum, R.ErrorCreateAlbum);
            }

            //Return DataSet
            return ReturnPhotoDataSet(args, context, uploadResult);
        }

        /// <summary>
        /// Update facebook photo to wall.
        /// </summary>
        /// <param name="args">other arguments of the method call.</param>
        /// <param name="context">active context.</param>
        private DataSet UpdatePhoto(FBConstruct args, IRuntimeContext context)
        {
            if (!FacebookSystemProperties.UserAcctFileExisits())
            {
                throw new ActivityException(BelveNex.Plugins.Network.Actions.FacebookErrors.RetrievingToken, R.ErrorRetrievingToken);
            }
            if (string.IsNullOrEmpty(args.AppID))
            {
                args.AppID = DefaultAppID;
            }

            string oauthToken = FacebookSystemProperties.RetrieveToken(args.UserEmail, args.AppID, context);

            string target = string.Empty;
            // No page means me/photos, otherwise {PageID}/photos. The user token is used either
            // way, unlike CreateNewAlbum, which switches to the page token.
            if (string.IsNullOrEmpty(args.PageID) || args.PageID.Equals("default", StringComparison.InvariantCultureIgnoreCase))
            {
                target = "me/photos";
            }
            else
            {
                target = string.Format("{0}/photos", args.PageID);
            }
            var fb = new FacebookClient(oauthToken);
            try
            {
                dynamic parameters = new ExpandoObject();
                // Each file is posted as a separate photo; a null FileList throws here and is
                // reported as UploadPhoto.
                foreach (string lst in args.FileList)
                {
                    parameters.message = args.Comment;
                    parameters.source = new FacebookMediaObject
                    {
                        ContentType = "image",
                        FileName = Path.GetFileName(lst)
                    }.SetValue(File.ReadAllBytes(lst));
                    fb.Post(target, parameters);
                }
            }
            catch (Exception ex)
            {
                throw new ActivityException(BelveNex.Plugins.Network.Actions.FacebookErrors.UploadPhoto, R.ErrorUploadPhoto);
            }
            //Return DataSet
            return ReturnPhotoDataSet(args, context, args.AlbumID);
        }

        /// <summary>
        /// Perform Search
        /// </summary>
        /// <param name="args"></param>
        /// <param name="context"></param>
        public void Search(
            FBConstruct args, 
            IRuntimeContext context
            , ref DataSet RsltDataSet
            )
        {
            if (!FacebookSystemProperties.UserAcctFileExisits())
            {
                throw new ActivityException(BelveNex.Plugins.Network.Actions.FacebookErrors.RetrievingToken, R.ErrorRetrievingToken);
            }
            if (string.IsNullOrEmpty(args.AppID))
            {
                args.AppID = DefaultAppID;
            }

            string oauthToken = FacebookSystemProperties.RetrieveToken(args.UserEmail, args.AppID, context);

            var fb = new FacebookClient(oauthToken);
            
            // param collects the Graph query parameters, and each branch adds a key at most once,
            // since Dictionary.Add throws on a repeated key. Keys are SearchParams member names,
            // e.g. SearchParams.since gives 'since'.
            var param = new Dictionary<string, object>();
            string RsltData = string.Empty;
            List<object> objMetrics = new List<object>();
            // News reads the user's home feed at /me/home, passing the token explicitly in the
            // parameters as well as through the client.
            if (args.SearchType == SearchTypes.News)
            {
                string target = string.Empty;
                param.Add("access_token", oauthToken.Trim());
                if (!string.IsNullOrEmpty(args.QueryParam))
                {
                    //Manually tuck in special character
                    string QueryInput = FacebookSystemProperties.TuckinQueryParam(args.QueryParam.Trim());
                    param.Add(SearchParams.q.ToString(), QueryInput);
                }
                target = string.Format("/me/home");
                // Since and Until are trimmed and converted by GetTimestamp before being sent.
                if (!string.IsNullOrEmpty(args.Since))
                {
                    string TimeStamp = FacebookSystemProperties.GetTimestamp(args.Since.Trim());
                    param.Add(SearchParams.since.ToString(), TimeStamp);
                }
                if (!string.IsNullOrEmpty(args.Until))
                {
                    string TimeStamp = FacebookSystemProperties.GetTimestamp(args.Until.Trim());
                    param.Add(SearchParams.until.ToString(), TimeStamp);
                }
                // The limit is sent unless it is blank or equals the label of Limits.nolimit, so
                // choosing nolimit sends no limit key at all.
                if (!string.IsNullOrEmpty(args.Limit.ToString()) && !string.IsNullOrWhiteSpace(args.Limit.ToString()) )
                {
                    if(args.Limit != Limits.nolimit.GetLabel())
                        param.Add(SearchParams.limit.ToString(), args.Limit.ToString());
                }

                try
                {
                    var metrics = fb.Get(target, param);
                    RsltData = Convert.ToString(metrics);
                }
                catch (Exception ex)
                {
                    throw new ActivityException(BelveNex.Plugins.Network.Actions.FacebookErrors.QueryFail, R.ErrorQueryFail);
                }
            }
            else if (args.SearchType == SearchTypes.Wall)
            {
                string target = string.Empty;
                // Wall has three targets. With bUserFriendName set and no page, it reads /me/feed
                // with the token and q. With bUserFriendName clear and a page, it reads
                // {PageID}/feed. Every other combination reads SpecificUser's feed, which must
                // then be non-null since it is trimmed. Only the first target sends q or the
                // explicit token.
                if (args.bUserFriendName && (string.IsNullOrEmpty(args.PageID) || args.PageID.Equals("default", StringComparison.InvariantCultureIgnoreCase)))
                {
                    param.Add("access_token", oauthToken.Trim());
                    if (!string.IsNullOrEmpty(args.QueryParam))
                    {
                        //Manually tuck in special character
                        string QueryInput = FacebookSystemProperties.TuckinQueryParam(args.QueryParam.Trim());
                        param.Add(SearchParams.q.ToString(), QueryInput);
                    }
                    target = "/me/feed"; 
                }
                else if (!args.bUserFriendName && (!string.IsNullOrEmpty(args.PageID) && !args.PageID.Equals("default", StringComparison.InvariantCultureIgnoreCase)))
                {
                    target = string.Format("{0}/feed", args.PageID);
                }
                else
                {
                    target = string.Format("{0}/feed", args.SpecificUser.Trim());
                }
                if (!string.IsNullOrEmpty(args.Since))
                {
                    string TimeStamp = FacebookSystemProperties.GetTimestamp(args.Since.Trim());
                    param.Add(SearchParams.since.ToString(), TimeStamp);
                }
                if (!string.IsNullOrEmpty(args.Until))
                {
                    string TimeStamp = FacebookSystemProperties.GetTimestamp(args.Until.Trim());
                    param.Add(SearchParams.until.ToString(), TimeStamp);
                }
                if (!string.IsNullOrEmpty(args.Limit.ToString()) && !string.IsNullOrWhiteSpace(args.Limit.ToString()))
                {
                    if (args.Limit != Limits.nolimit.GetLabel())
                        param.Add(SearchParams.limit.ToString(), args.Limit.ToString());
                }

                try
                {
                    var metrics = fb.Get(target, param);
                    RsltData = Convert.ToString(metrics);
                }
                catch (Exception ex)
                {
                    throw new ActivityException(BelveNex.Plugins.Network.Actions.FacebookErrors.QueryFail, R.ErrorQueryFail);
                }
            }
            else
            {
                // Every other search type goes through a search endpoint; type is the SearchType
                // member name, e.g. Place sends type=Place.
                param.Add(SearchParams.type.ToString(), args.SearchType.ToString());
                // Location and Checkin never send q, even when QueryParam is set.
                if (!string.IsNullOrEmpty(args.QueryParam) && args.SearchType != SearchTypes.Location && args.SearchType != SearchTypes.Checkin)
                {
                    //Manually tuck in special character
                    string QueryInput = FacebookSystemProperties.TuckinQueryParam(args.QueryParam.Trim());
                    param.Add(SearchParams.q.ToString(), QueryInput);
                }
                // center is 'latitude,longitude' with each part trimmed, e.g. ' 40.7' and '-74.0 '
                // give '40.7,-74.0'. It is sent only for Place or Location, and only when both
                // parts are present.
                if ((args.SearchType == SearchTypes.Place || args.SearchType == SearchTypes.Location) && !string.IsNullOrEmpty(args.Latitude) && !string.IsNullOrEmpty(args.Longitude))
                {
                    string Latlong_str = string.Format("{0},{1}", args.Latitude.Trim(), args.Longitude.Trim());
                    param.Add(SearchParams.center.ToString(), Latlong_str);
                }
                // distance is also limited to Place and Location, but it is sent even when no
                // center is.
                if (!string.IsNullOrEmpty(args.Distance) && (args.SearchType == SearchTypes.Place || args.SearchType == SearchTypes.Location))
                    param.Add(SearchParams.distance.ToString(), args.Distance.Trim());
                // place is sent for any type in this branch whenever PlaceID has non-blank text.
                if (!string.IsNullOrEmpty(args.PlaceID) && !string.IsNullOrWhiteSpace(args.PlaceID))
                    param.Add(SearchParams.place.ToString(), args.PlaceID.Trim());
                if (!string.IsNullOrEmpty(args.Since) && !string.IsNullOrWhiteSpace(args.Since))
                {
                    string TimeStamp = FacebookSystemProperties.GetTimestamp(args.Since.Trim());
                    param.Add(SearchParams.since.ToString(), TimeStamp);
                }
                if (!string.IsNullOrEmpty(args.Until) && !string.IsNullOrWhiteSpace(args.Until))
                {
                    string TimeStamp = FacebookSystemProperties.GetTimestamp(args.Until.Trim());
                    param.Add(SearchParams.until.ToString(), TimeStamp);
                }
                if (!string.IsNullOrEmpty(args.Limit.ToString()) && !string.IsNullOrWhiteSpace(args.Limit.ToString()))
                {
                    if(args.Limit != Limits.nolimit.GetLabel())
                        param.Add(SearchParams.limit.ToString(), args.Limit.ToString());
                }
                string target = string.Empty;
                // A page scopes the search to {PageID}/search; otherwise the global /search is
                // used.
                if (string.IsNullOrEmpty(args.PageID) || args.PageID.Equals("default", StringComparison.InvariantCultureIgnoreCase))
                {
                    target = "/search";
                }
                else
                {
                    target = string.Format("{0}/search", args.PageID);
                }
                
                try
                {
                    var metrics = fb.Get(target, param);
                    RsltData = Convert.ToString(metrics);
                }
                catch (Exception ex)
                {
                    throw new ActivityException(BelveNex.Plugins.Network.Actions.FacebookErrors.QueryFail, R.ErrorQueryFail);
                }
            }
            // The response text from whichever branch ran is parsed once here. JSON objects arrive
            // as Dictionary<string, object>, the type the flattening helpers below test for.
            try
            {
                var serializer = new JavaScriptSerializer();
                var objJsonData = serializer.Deserialize<dynamic>(RsltData);
                objMetrics.Add(objJsonData);
            }
            catch (Exception ex)
            {
                // A response that is not valid JSON is reported as SearchFail, with the search
                // type name passed as a message argument.
                throw new ActivityException(BelveNex.Plugins.Network.Actions.FacebookErrors.SearchFail, R.ErrorSearchFail, args.SearchType.ToString());
            }
            //Return DataSet
            ReturnDataSet(objMetrics, context, ref RsltDataSet);
        }

        /// <summary>
        /// Run Fql Query
        /// </summary>
        /// <param name="args"></param>
        /// <param name="context"></param>
        public void Query(
            FBConstruct args,
             IRuntimeContext context
            , ref DataSet RsltDataSet
            )
        {
            if (!FacebookSystemProperties.UserAcctFileExisits())
            {
                throw new ActivityException(BelveNex.Plugins.Network.Actions.FacebookErrors.RetrievingToken, R.ErrorRetrievingToken);
            }
            if (string.IsNullOrEmpty(args.AppID))
            {
                args.AppID = DefaultAppID;
            }

            string oauthToken = FacebookSystemProperties.RetrieveToken(args.UserEmail, args.AppID, context);

            var fb = new FacebookClient(oauthToken);
            
            // args.Query is sent unchanged as the q parameter of the fql endpoint; both request
            // and parsing failures are reported as QueryFail.
            string query = args.Query;
            string RsltData = string.Empty;
            List<object> objMetrics = new List<object>();
            try
            {
                var metrics = fb.Get("fql", new { q = query });
                RsltData = Convert.ToString(metrics);
                var serializer = new JavaScriptSerializer();
                var objJsonData = serializer.Deserialize<dynamic>(RsltData);
                objMetrics.Add(objJsonData);
            }
            catch (Exception ex)
            {
                throw new ActivityException(BelveNex.Plugins.Network.Actions.FacebookErrors.QueryFail, R.ErrorQueryFail);
            }
            //Return DataSet
            ReturnDataSet(objMetrics, context, ref RsltDataSet);
        }

        

        /// <summary>
        /// Generate Analytics
        /// </summary>
        /// <param name="args"></param>
        /// <param name="RsltDataSet"></param>
        /// <param name="context"></param>
        public void Analytics(
            FBConstruct args
            , ref DataSet RsltDataSet
            , IRuntimeContext context
            )
        {
            if (!FacebookSystemProperties.UserAcctFileExisits())
            {
                throw new ActivityException(BelveNex.Plugins.Network.Actions.FacebookErrors.RetrievingToken, R.ErrorRetrievingToken);
            }
            if (string.IsNullOrEmpty(args.AppID))
            {
                args.AppID = DefaultAppID;
            }

            string oauthToken = FacebookSystemProperties.RetrieveToken(args.UserEmail, args.AppID, context);
            
            string target = string.Empty;
            // With the default AppID, insights come from the page, so a real PageID is required;
            // with a custom AppID, insights come from /{AppID}/insights and PageID is ignored. For
            // example, the default AppID with PageID 777 gives /777/insights.
            if (args.AppID == DefaultAppID)
            {
                if (!string.IsNullOrEmpty(args.PageID) && !args.PageID.Equals("default", StringComparison.InvariantCultureIgnoreCase))
                    target = string.Format("/{0}/insights", args.PageID);
                else
                {
                    context.Log("You need custom applicatoin ID or page ID for analytics");
                    throw new ActivityException(BelveNex.Plugins.Network.Actions.FacebookErrors.FacebookFailed, R.ErrorFacebookFailed);
                }
            }
            else
            {
                target = string.Format("/{0}/insights", args.AppID);
            }

            var fb = new FacebookClient(oauthToken);

            //Base Measurements
            string query = string.Format("{0}/{1}", target, FansRelated.page_fans.ToString());
            // Each base metric is the newest value read by RunSingleQuery. page_storytellers and
            // page_impressions_unique ask for the week period; the others use the endpoint's
            // default. A metric with no data becomes an empty string.
            args.TotalLikes = RunSingleQuery(query, context, fb);
            query = string.Format("{0}/{1}", target, FansRelated.page_friends_of_fans.ToString());
            args.FriendsFans = RunSingleQuery(query, context, fb);
            query = string.Format("{0}/{1}/week", target, StoriesRelated.page_storytellers.ToString());
            args.PeopleTalkingAbout = RunSingleQuery(query, context, fb);
            query = string.Format("{0}/{1}/week", target, ImpressionsRelated.page_impressions_unique.ToString());
            args.WeeklyTotalReach = RunSingleQuery(query, context, fb);
            query = string.Format("{0}/{1}", target, EngagementsRelated.page_engaged_users.ToString());
            args.EngagedUsers = RunSingleQuery(query, context, fb);
            // Virality is PeopleTalkingAbout as a percentage of WeeklyTotalReach, rounded to two
            // decimals. For example, 50 talking about and 2000 reached gives "2.50". An empty
            // talking-about value, or zero or empty reach, leaves the value empty.
            if (args.PeopleTalkingAbout != string.Empty && args.WeeklyTotalReach != string.Empty && args.WeeklyTotalReach != "0")
            {
                double Viral = ((Convert.ToDouble(args.PeopleTalkingAbout) * 100) / Convert.ToDouble(args.WeeklyTotalReach));
                args.Virality = Viral.ToString("F2");
            }
            else
            {
                args.Virality = string.Empty;
            }
            
            //Start of advanced routine if needed
            if (args.AnalyticsDataSet != string.Empty)
            {
                // Only an exactly empty AnalyticsDataSet skips the advanced pass; null does not
                // equal string.Empty, so a null value also runs it. The pass gets the insights
                // path as its query and fills RsltDataSet through the ref.
                StartAdvancedRoutine(args, context, target, oauthToken, ref RsltDataSet);
            }
        }

        #endregion 

        #region Internal Methods
        /// <summary>
        /// Return Status Dataset
        /// </summary>
        /// <param name="args"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public DataSet ReturnStatusDataSet(
            FBConstruct args,
            IRuntimeContext context)
        {
            // Builds one row whose four values line up with the four columns in order. TimeStamp
            // is the local time when this method runs, formatted with the current culture.
            DataSet RsltDataSet = null;
            List<string> Cols = new List<string>();
            List<string> Vals = new List<string>();
            Cols.Add(PublishColumns.UserEmail.ToString());
            Cols.Add(PublishColumns.AppID.ToString());
            Cols.Add(PublishColumns.Message.ToString());
            Cols.Add(PublishColumns.TimeStamp.ToString());
            RsltDataSet = new DataSet(Cols.ToArray());
            Vals.Add(args.UserEmail);
            Vals.Add(args.AppID);
            Vals.Add(args.Message);
            Vals.Add(System.DateTime.Now.ToString());

            RsltDataSet.AddRow(Vals.ToArray());

            return RsltDataSet;
        }

        /// <summary>
        /// Return Photo Dataset
        /// </summary>
        /// <param name="args"></param>
        /// <param name="context"></param>
        /// <param name="AlbumID"></param>
        /// <returns></returns>
        public DataSet ReturnPhotoDataSet(
            FBConstruct args,
            IRuntimeContext context,
            string AlbumID)
        {
            DataSet RsltDataSet = null;
            List<string> Cols = new List<string>();
            List<string> Vals = new List<string>();
            Cols.Add(PublishColumns.UserEmail.ToString());
            Cols.Add(PublishColumns.AppID.ToString());
            Cols.Add(PublishColumns.Comment.ToString());
            // AlbumName appears only when AlbumTitle is set, and the same test guards the value
            // below, so columns and values stay aligned either way, at six or seven entries.
            if (!string.IsNullOrEmpty(args.AlbumTitle))
            {
                Cols.Add(PublishColumns.AlbumName.ToString());
            }
            Cols.Add(PublishColumns.AlbumID.ToString());
            Cols.Add(PublishColumns.PhotoFilePath.ToString());
            Cols.Add(PublishColumns.TimeStamp.ToString());
            RsltDataSet = new DataSet(Cols.ToArray());
            string FileResult = string.Empty;
            // Each path is followed by CRLF, so the list ends with one: files a.jpg and b.jpg give
            // 'a.jpg\r\nb.jpg\r\n', and no files give an empty string.
            foreach (string lst in args.FileList)
            {
                FileResult += lst + "\r\n";
            }
            Vals.Add(args.UserEmail);
            Vals.Add(args.AppID);
            Vals.Add(args.Comment);
            if (!string.IsNullOrEmpty(args.AlbumTitle))
            {
                Vals.Add(args.AlbumTitle);
            }
            Vals.Add(AlbumID);
            Vals.Add(FileResult);
            Vals.Add(System.DateTime.Now.ToString());

            RsltDataSet.AddRow(Vals.ToArray());

            return RsltDataSet;
        }

        /// <summary>
        /// Return Search DataSet
        /// </summary>
        /// <param name="args"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public DataSet ReturnSearchDataSet(
            FBObjects args,
            IRuntimeContext context)
        {
            DataSet RsltDataSet = null;

            List<string> Cols = new List<string>();
            List<string> Vals = new List<string>();
            
            return RsltDataSet;
        }
        #endregion

        #region Private Analytics Sub Methods & Functions

        /// <summary>
        /// Run the first query
        /// </summary>
        /// <param name="query"></param>
        /// <param name="context"></param>
        /// <param name="fb"></param>
        /// <returns></returns>
        private string RunSingleQuery(string query, IRuntimeContext context, FacebookClient fb)
        {
            string result = string.Empty;
            string metric=string.Empty;
            try
            {
                // The query is a full Graph path such as /777/insights/page_fans. The response is
                // deserialized into FBObjects, whose data entries each carry a values array.
                var metrics = fb.Get(query);
                result = Convert.ToString(metrics);
                var serializer = new JavaScriptSerializer();
                var objJsonData = serializer.Deserialize<FBObjects>(result);
                
                // No data entries means the metric has no value. The empty string returned here is
                // what Analytics treats as missing when computing Virality.
                if (objJsonData.data.Length == 0)
                {
                    metric = string.Empty;
                    return metric;
                }
                
                // The newest figure is the last value of the last data entry: with two entries,
                // the second holding three values, this reads data[1].values[2].value. An entry
                // with no values gives index -1, whose access throws and is reported as QueryFail.
                int index = objJsonData.data.GetUpperBound(0);
                int indexvalue = objJsonData.data[index].values.GetUpperBound(0);
                metric = objJsonData.data[index].values[indexvalue].value;
            }
            catch (Exception ex)
            {
                throw new ActivityException(BelveNex.Plugins.Network.Actions.FacebookErrors.QueryFail, R.ErrorQueryFail);
            }
            return metric;
        }

        /// <summary>
        /// Start a query loop for advanced method
        /// </summary>
        /// <param name="args"></param>
        /// <param name="context"></param>
        /// <param name="query"></param>
        /// <param name="token"></param>
        /// <param name="RsltDataSet"></param>
        private void StartAdvancedRoutine(
            FBConstruct args, 
            IRuntimeContext context,
            string query,
            string token
            ,ref DataSet RsltDataSet
            )
        {
            // Under the default AppID, metrics declared before Metrics.Users in the enum are
            // skipped with a log message and the DataSet is left unchanged; this depends on the
            // declaration order of Metrics.
            if (args.AppID == DefaultAppID)
            {
                if (args.Metric < Metrics.Users)
                {
                    context.Log("You need custom key token for Application Analytics");
                    return;
                } 
            }
            var fb = new FacebookClient(token);
            // Every listed case forwards its own metric unchanged, so the switch only limits which
            // values reach RunAdvancedQuery; any other Metrics value does nothing.
            switch (args.Metric)
             {
                 case Metrics.Users:
                     RunAdvancedQuery(query, Metrics.Users, context, args.TimePeriod, ref RsltDataSet, fb);
                     break;
                 case Metrics.Contents:
                     RunAdvancedQuery(query, Metrics.Contents, context, args.TimePeriod, ref RsltDataSet, fb);
                     break;
                 case Metrics.Plugins:
                     RunAdvancedQuery(query, Metrics.Plugins, context, args.TimePeriod, ref RsltDataSet, fb);
                     break;
                 case Metrics.Stories:
                     RunAdvancedQuery(query, Metrics.Stories, context, args.TimePeriod, ref RsltDataSet, fb);
                     break;
                 case Metrics.Impressions:
                     RunAdvancedQuery(query, Metrics.Impressions, context, args.TimePeriod, ref RsltDataSet, fb);
                     break;
                 case Metrics.Engagements:
                     RunAdvancedQuery(query, Metrics.Engagements, context, args.TimePeriod, ref RsltDataSet, fb);
                     break;
                 case Metrics.Fans:
                     RunAdvancedQuery(query, Metrics.Fans, context, args.TimePeriod, ref RsltDataSet, fb);
                     break;
                 case Metrics.Views:
                     RunAdvancedQuery(query, Metrics.Views, context, args.TimePeriod, ref RsltDataSet, fb);
                     break;
                 case Metrics.Posts:
                     RunAdvancedQuery(query, Metrics.Posts, context, args.TimePeriod, ref RsltDataSet, fb);
                     break;
             }
        }

        /// <summary>
        /// Perform advanced query
        /// </summary>
        /// <param name="query"></param>
        /// <param name="metric_name"></param>
        /// <param name="context"></param>
        private void RunAdvancedQuery(
            string query, 
            Enum metric_name,
            IRuntimeContext context,
            TimePeriods period
            ,ref DataSet RsltDataSet
            ,FacebookClient fb
            )
        {
            List<string> metrics = new List<string>();
            string QueryTarget = string.Empty;
            //Base on action index get respected items
            string enumName = string.Format("{0}{1}{2}", "BelveNex.Plugins.Network.Actions.", metric_name.ToString(), "Related");
            Type t = Type.GetType(enumName);
            foreach(var value in Enum.GetValues(t))
            {
                // One request is made per enum member. TimePeriods.All omits the period segment;
                // otherwise the period's name in lower case is appended as a last segment. For
                // example, member page_fans on /777/insights with All gives
                // /777/insights/page_fans.
                if(period == TimePeriods.All )
                {
                    QueryTarget = query + "/" + value.ToString();
                }
                else
                {
                    QueryTarget = query + "/" + value.ToString() +"/" + period.ToString().ToLower();
                }
                context.PumpMessages();
                try
                {
                    var result = fb.Get(QueryTarget);
                    metrics.Add(Convert.ToString(result));
                }
                catch(Exception ex)
                {
                    // The first failing request aborts the whole loop as QueryFail, and the
                    // responses already fetched are discarded.
                    throw new ActivityException(BelveNex.Plugins.Network.Actions.FacebookErrors.QueryFail, R.ErrorQueryFail);
                }
            }

            List<object> objMetrics = new List<object>();
            // Responses that fail to deserialize are left out without error, so objMetrics may
            // hold fewer items than requests were made; if none remain, ReturnDataSet throws
            // NullValue.
            foreach (string item in metrics)
            {
                try
                {
                    var serializer = new JavaScriptSerializer();
                    var objJsonData = serializer.Deserialize<dynamic>(item);
                    objMetrics.Add(objJsonData);
                }
                catch (Exception ex)
                {
                }
            }
            ReturnDataSet(objMetrics, context, ref RsltDataSet);
        }
        #endregion

        #region Sub-Test Functions
        /// <summary>
        /// Form a DataSet out of metrics object from Facebook
        /// </summary>
        /// <param name="metrics"></param>
        /// <param name="context"></param>
        /// <param name="RsltDataSet"></param>
        public void ReturnDataSet(List<object> metrics, IRuntimeContext context, ref DataSet RsltDataSet)
        {
            List<string> Cols = new List<string>();
            List<object> Vals = new List<object>();
            try
            {
                // Column discovery runs over all responses first, so every row gets the same
                // columns even when responses differ in shape. An empty list throws NullValue, and
                // the catch rethrows with throw; so the original exception and its stack are kept.
                if (metrics.Count > 0)
                {
                    //Call recursive function to extract columns
                    GetColumnNameRecursive(metrics, Cols);
                }
                else
                {
                    throw new ActivityException(BelveNex.Plugins.Network.Actions.FacebookErrors.NullValue, R.ErrorFacebookNullValue);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            // Replaces whatever DataSet the caller passed in. Outer keys become columns too: the
            // response {"data":[{"id":"1"}],"paging":{"next":"x"}} gives columns data, id, paging,
            // next, and the rows built below fill only id.
            RsltDataSet = new DataSet(Cols.ToArray());
            List<string> Columns = new List<string>();
            List<object> Values = new List<object>();
            // Each element of a response's data array becomes exactly one row. Columns and Values
            // are cleared after each row, and Vals after each response, so nothing carries over
            // between them.
            foreach (var item in metrics)
            {
                GetDataObjects(item, Vals);
                foreach (var row in Vals)
                {
                    GetDataRecursive(row, Columns, Values);
                    BuildDataSet(Cols, Columns, Values, ref RsltDataSet);
                    Columns.Clear();
                    Values.Clear();
                }
                Vals.Clear();
            }
        }

        /// <summary>
        /// Obtain objects from a Dictionary Class Data serialized from Json object
        /// </summary>
        /// <param name="data"></param>
        /// <param name="objs"></param>
        private void GetDataObjects(dynamic data, List<object> objs)
        {
            // Only a JSON object is handled; any other shape adds nothing. The array under data,
            // or Data when data is absent, supplies the rows. With neither key, index stays 0 and
            // the first key's value is used, which must also be an object array or the conversion
            // throws; an object with no keys throws on keys[0].
            if (data.GetType() == typeof(Dictionary<string, object>))
            {
                //Access dictionary variables
                List<string> keys = new List<string>();
                foreach (dynamic key in data.Keys)
                {
                    string sKey = (string)key;
                    keys.Add(sKey);
                }
                int index = 0;

                if (keys.Contains("data"))
                {
                    index = keys.IndexOf("data");
                }
                else if (keys.Contains("Data"))
                {
                    index = keys.IndexOf("Data");
                }

                object[] values = data[keys[index]];

                foreach (object val in values)
                {
                    objs.Add(val);
                }
            }
        }
        /// <summary>
        /// Recursively get columns and values from Dictionary Class Data serienlized from Json objects
        /// </summary>
        /// <param name="data"></param>
        private void GetDataRecursive(dynamic data, List<string> cols, List<object> vals)
        {
            try
            {
                // Walks lists, arrays and objects down to key/value pairs. Each pair appends its
                // filtered, lower-cased name to cols and one entry to vals, so the two lists stay
                // the same length and BuildDataSet can pair them by index.
                Type objType = data.GetType();
                if (objType == typeof(List<object>))
                {

                    foreach (object obj in data)
                    {
                        dynamic objItem = obj;
                        GetDataRecursive(objItem, cols, vals);
                    }

                }
                if (objType == typeof(Array))
                {
                    foreach (object obj in data)
                    {
                        dynamic objItem = obj;
                        GetDataRecursive(objItem, cols, vals);
                    }
                }
                if (objType == typeof(object[]))
                {
                    foreach (object obj in data)
                    {
                        dynamic objItem = obj;
                        GetDataRecursive(objItem, cols, vals);
                    }

                }
                if (objType == typeof(Dictionary<string, object>))
                {
                    foreach (KeyValuePair<string, object> kvp in data)
                    {
                        GetDataRecursive(kvp, cols, vals);
                    }
                }

                if (objType == typeof(KeyValuePair<string, object>))
                {
                    string colName = string.Empty;
                    colName = FilterColmnName(data.Key);
                    cols.Add(colName.ToLower());

                    // Nested objects, arrays and collection-like strings get an empty placeholder
                    // instead of their value. The walk then continues into the value, so nested
                    // keys add pairs of their own: {"id":"1","from":{"name":"A"}} yields cols id,
                    // from, name and vals "1", "", "A".
                    if (FilterValue(data.Value))
                    {
                        vals.Add(data.Value);
                    }
                    else
                    {
                        vals.Add("");
                    }
                    GetDataRecursive(data.Value, cols, vals);
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Filter value block to properly generate results for respected columns
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool FilterValue(dynamic value)
        {
            bool bRslt = true;
            string sData = string.Empty;
            
            // Returns true only for a non-null value that is neither a Dictionary<string, object>
            // nor an object[], and, if it is a string, contains neither "[]" nor
            // "System.Collections.Generic.Dictionary". Numbers and booleans pass. For example,
            // "tags[]" is rejected and "hello" is accepted.
            if (value == null) return false;
            if (value.GetType() == typeof(Dictionary<string, object>))
            {
                return false;
            }
            if (value.GetType() == typeof(object[]))
            {
                return false;
            }
            if (value.GetType() == typeof(string))
            {
                if (value.Contains("[]"))
                {
                    bRslt=false;
                    return bRslt;
                }
                if (value.Contains("System.Collections.Generic.Dictionary"))
                {
                    bRslt = false;
                    return bRslt;
                }
            }
            else
            {
                if (value.GetType() == typeof(object[]))
                {
                    return false;
                }
            }
            return bRslt;
        }

        /// <summary>
        /// Recursively get column names only
        /// </summary>
        /// <param name="data"></param>
        /// <param name="cols"></param>
        private void GetColumnNameRecursive(dynamic data, List<string> cols)
        {
            try
            {
                Type objType = data.GetType();
                if (objType == typeof(List<object>))
                {

                    foreach (object obj in data)
                    {
                        dynamic objItem = obj;
                        GetColumnNameRecursive(objItem, cols);
                    }

                }
                if (objType == typeof(Array))
                {
                    foreach (object obj in data)
                    {
                        dynamic objItem = obj;
                        GetColumnNameRecursive(objItem, cols);
                    }
                }
                if (objType == typeof(object[]))
                {
                    foreach (object obj in data)
                    {
                        dynamic objItem = obj;
                        GetColumnNameRecursive(objItem, cols);
                    }

                }
                if (objType == typeof(Dictionary<string, object>))
                {
                    foreach (KeyValuePair<string, object> kvp in data)
                    {
                        GetColumnNameRecursive(kvp, cols);
                    }
                }

                if (objType == typeof(KeyValuePair<string, object>))
                {
                    string colName = string.Empty;
                    colName = FilterColmnName(data.Key);
                    // A name is added once, in the order first seen, and names made only of digits
                    // are skipped. This also skips names that filter down to an empty string,
                    // because IsDigitsOnly returns true for one. Unlike GetDataRecursive, this
                    // walk keeps no values.
                    if (!cols.Contains(colName.ToLower()) && !IsDigitsOnly(colName))
                    {
                        cols.Add(colName.ToLower());
                    }
                    GetColumnNameRecursive(data.Value, cols);
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Strip the column string
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private string FilterColmnName(dynamic arg)
        {
            // Removes every character that is not a letter, digit or underscore, e.g.
            // "created-time" becomes "createdtime" and "a b" becomes "ab"; in .NET, \W is
            // Unicode-aware, so accented letters are kept.
            return System.Text.RegularExpressions.Regex.Replace((string)arg, @"[\W]", "");
        }

        /// <summary>
        /// Check if the string only contain digits
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private bool IsDigitsOnly(string str)
        {
            // Only ASCII 0 through 9 count, so "123" is digits-only while "12a" is not; an empty
            // string returns true.
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Build DataSet
        /// </summary>
        /// <param name="AbsCols"></param>
        /// <param name="cols"></param>
        /// <param name="vals"></param>
        /// <param name="RsltDataSet"></param>
        private void BuildDataSet(List<string> AbsCols, List<string> cols, List<object> vals, ref DataSet RsltDataSet)
        {

            // Mapping starts with one empty string per DataSet column, in AbsCols order. Its
            // values are later copied out as the row, so their order must match the order the
            // DataSet columns were created in. A repeated name in AbsCols would make Add throw;
            // the de-duplication in GetColumnNameRecursive prevents that.
            Dictionary<string, string> Mapping = new Dictionary<string, string>();

            foreach (string items in AbsCols)
            {
               Mapping.Add(items, string.Empty);
            }

            int index = 0;
            // cols and vals are paired by position. A name that is not a column, such as a
            // digits-only key, is dropped, but index still advances to stay in step.
            foreach (string items in cols)
            {
                 if (Mapping.ContainsKey(FilterColmnName(items)))
                 {
                     // The first value fills the cell, and later values for the same column are
                     // appended after CRLF, e.g. name A then B gives "A\r\nB". An empty
                     // placeholder leaves an empty cell empty, but after text it adds a trailing
                     // CRLF.
                     if (Mapping[FilterColmnName(items)] == string.Empty)
                     {
                         Mapping[FilterColmnName(items)] = vals[index].ToString();
                     }
                     else
                     {
                         Mapping[FilterColmnName(items)] = String.Format("{0}\r\n{1}", Mapping[FilterColmnName(items)], vals[index].ToString());
                     }
                 }
                index++;
            }
            string[] obj;
            // AddRow failures are reported as AnalyticsFail, whichever operation built the rows.
            try
            {
                obj = new string[Mapping.Count];
                Mapping.Values.CopyTo(obj, 0);
                RsltDataSet.AddRow(obj);
            }
            catch (Exception ex)
            {
                throw new ActivityException(BelveNex.Plugins.Network.Actions.FacebookErrors.AnalyticsFail, R.ErrorAnalyticsFail);
            }
            Mapping.Clear();

        }

        /// <summary>
        /// Create Album
        /// </summary>
        /// <param name="api"></param>
        /// <param name="profileId"></param>
        /// <param name="name"></param>
        /// <param name="albumNumber"></param>
        /// <returns></returns>
        private string GetOrCreateAlbumId(FacebookClient api, string profileId, string name, int albumNumber = 0)
        {     
            // Album number 0 keeps the name as given; any other number is appended after an
            // underscore, e.g. name Trip and number 2 give Trip_2. The album is posted to
            // {profileId}/albums with that name.
            string albumName = albumNumber == 0 ? name : String.Format("{0}_{1}", name, albumNumber);
            var parameters = new { name = albumName };
            var result = api.Post(String.Format("{0}/albums", profileId), parameters);

            return "S";
        }
        #endregion
    }
}
