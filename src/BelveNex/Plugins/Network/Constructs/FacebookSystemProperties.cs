/*
 * Shared helpers for the Facebook plugin: default settings, an on-disk account store, small string
 * parsers, and proxy wiring for FacebookClient. The account store is a text file beside the path
 * InfoManager reports, with one comma-separated line per account: the first two fields form the
 * lookup key and the third holds an encrypted token. RetrieveAllAccount builds the key-to-token
 * map that CheckRedundantAccount and RetrieveToken search, while UpdateToken reads and rewrites
 * the file itself. Every file access re-resolves the path through UserAcctFilePath, so no path or
 * account data is cached between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.Facebook;
using BelveNex.Resources.Plugins.Network;
using BelveNex.Utilities.v10;
using Facebook;

namespace BelveNex.Plugins.Network.Constructs
{
    public static class FacebookSystemProperties
    {
        public const bool DefaultUseSession = false;
        public const string DefaultAppID = "YOUR_APP_ID";
        public const string DefaultAppSecert = "YOUR_APP_SECRET";
        public const string DefaultRedirect_Uri = @"https://www.facebook.com/connect/login_success.html";
        public const string DefaultResponseType = "token";
        public const string DefaultDisplay = "popup";
        /// <summary>
        /// Numeric defaults such as the timeout, distance and coordinates are kept as strings, so
        /// callers must convert them before any arithmetic.
        /// </summary>
        public const string DefaultTimeout = "60000";
        public const string DefaultDistance = "1000";
        public const string DefaultLatitude = "34.061124";
        public const string DefaultLongitude = "-118.300933";
        public const string DefaultPageID = "Default";
        public const Metrics DefaultMetric = Metrics.Users;
        public const TimePeriods DefaultPeriod = TimePeriods.Day;
        public const Limits DefaultLimit = Limits.hundred;
        public const string InsightsUrl = @"http://www.vendor.example/code/am9.cfm?gotarget=facebookinsights";
        public const string FQLUrl = @"http://www.vendor.example/code/am9.cfm?gotarget=facebookfql";
        public static string[] permissions = new string[] { "ads_management", "create_event", "create_note", "email", "export_stream", "friends_about_me", "friends_activities", "friends_birthday", "friends_checkins", "friends_education_history", "friends_events", "friends_games_activity", "friends_groups", "friends_hometown", "friends_interests", "friends_likes", "friends_location", "friends_notes", "friends_online_presence", "friends_photo_video_tags", "friends_photos", "friends_questions", "friends_status", "friends_subscriptions", "friends_videos", "friends_website", "manage_friendlists", "manage_notifications", "manage_pages", "offline_access", "photo_upload", "publish_actions", "publish_checkins", "publish_stream", "read_friendlists", "read_insights", "read_stream", "rsvp_event", "sms", "user_about_me", "user_birthday", "user_checkins", "user_education_history", "user_hometown", "user_interests", "user_likes", "user_location", "user_notes", "user_online_presence", "user_photo_video_tags", "user_photos", "user_questions", "user_status", "user_subscriptions", "video_upload" };
        public const string UserAcctFile = "FacebookUserAccount.ini";
        public const string DefaultProxyPort = "808";

        public static string UserAcctFilePath()
        {
            string path = string.Empty;
            try
            {
                path = InfoManager.GetURIFilePath();
                if (path.Contains("uri.txt"))
                {
                    path = path.Replace("uri.txt", string.Empty);
                }

                if (!path.EndsWith(@"\")) path += @"\";
                path += UserAcctFile;
            }
            catch { }

            return path;
        }

        public static string UserAcctDirectory()
        {
            string path = string.Empty;

            try
            {
                path = InfoManager.GetURIFilePath();
                if (path.Contains("uri.txt"))
                {
                    path = path.Replace("uri.txt", string.Empty);
                }
            }
            catch { }

            return path;
        }

        /// <summary>
        /// Trims only the outer whitespace of each stored key, then compares it with useracct using
        /// an ordinal, case-sensitive match, unlike UpdateToken. Malformed lines or a duplicate key
        /// make RetrieveAllAccount throw here.
        /// </summary>
        public static bool CheckRedundantAccount(string useracct)
        {
            Dictionary<string, string> accts = RetrieveAllAccount();

            foreach (KeyValuePair<string, string> acct in accts)
            {
                if (string.Equals(acct.Key.Trim(), useracct))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool UserAcctFileExisits()
        {
            // File.Exists returns false for an empty path, so a failed path lookup reads as no
            // account file.
            if (!File.Exists(UserAcctFilePath())) { return false; }

            return true;
        }

        /// <summary>
        /// Builds the key email,appid with no trimming and looks it up exactly, then decrypts a
        /// match through context. No match or a failed decrypt returns the empty string, while any
        /// failure reading the accounts becomes an ActivityException.
        /// </summary>
        public static string RetrieveToken(string email, string appid, IContext context)
        {
            string ret = string.Empty;

            try
            {
                string key = string.Format("{0},{1}", email, appid);
                Dictionary<string, string> accts = RetrieveAllAccount();

                foreach (KeyValuePair<string, string> acct in accts)
                {
                    if (string.Equals(acct.Key, key))
                    {
                        string strToken = acct.Value;
                        try
                        {
                            ret = context.Decrypt(strToken);
                        }
                        catch { }
                    }
                }

                return ret;
            }
            catch
            {
                throw new ActivityException(FacebookErrors.RetrievingToken, R.ErrorFacebookRetrievingToken);
            }
        }

        /// <summary>
        /// Each non-empty line is split on commas: fields 0 and 1, joined by a comma, form the key
        /// and field 2 is the value, so a,b,t maps "a,b" to "t". Fields are not trimmed and fields
        /// after the third are dropped. A line with fewer than three fields throws
        /// IndexOutOfRangeException, and a repeated key throws ArgumentException from
        /// Dictionary.Add. A missing file gives an empty map.
        /// </summary>
        public static Dictionary<string, string> RetrieveAllAccount()
        {
            Dictionary<string, string> accts = new Dictionary<string, string>();

            if (File.Exists(UserAcctFilePath()))
            {
                string[] lines = File.ReadAllLines(UserAcctFilePath());

                foreach (string s in lines)
                {
                    if (!string.IsNullOrEmpty(s))
                    {
                        string[] fields = s.Split(',');
                        string key = string.Format("{0},{1}", fields[0], fields[1]);
                        accts.Add(key, fields[2]);
                    }
                }

                return accts;
            }
            else
            {
                return accts;
            }
        }

        /// <summary>
        /// Finds the line whose trimmed first two fields match useracct, ignoring case, then
        /// replaces that line's trimmed third field with newtoken by substituting text across the
        /// whole file. String.Replace swaps every occurrence, so the same token text elsewhere in
        /// the file changes too. Returns None on success; no match, an empty stored token or any
        /// exception returns RenewToken.
        /// </summary>
        public static FacebookErrors UpdateToken(string useracct, string newtoken)
        {
            try
            {
                string[] lines = File.ReadAllLines(UserAcctFilePath());
                string oldToken = string.Empty;

                foreach (string s in lines)
                {
                    if (!string.IsNullOrEmpty(s))
                    {
                        string[] fields = s.Split(',');
                        string key = string.Format("{0},{1}", fields[0].Trim(), fields[1].Trim());

                        // When several lines match, the last match supplies the token that gets
                        // replaced.
                        if (string.Equals(key, useracct, System.StringComparison.InvariantCultureIgnoreCase))
                        {
                            oldToken = fields[2].Trim();
                        }
                    }
                    else
                    {
                        // An empty line anywhere stops the scan at once, even after a match, so
                        // the file is left unchanged; RetrieveAllAccount instead skips such lines.
                        return FacebookErrors.RenewToken;
                    }
                }

                if (!string.IsNullOrEmpty(oldToken))
                {
                    string content = File.ReadAllText(UserAcctFilePath());
                    content = content.Replace(oldToken, newtoken);
                    File.WriteAllText(UserAcctFilePath(), content);

                    return FacebookErrors.None;
                }

                return FacebookErrors.RenewToken;
            }
            catch
            {
                return FacebookErrors.RenewToken;
            }
        }

        /// <summary>
        /// Splits on '|' if present, otherwise on '+', trims each part and rejoins them with the
        /// separator padded by single spaces, so "a|b |c" becomes "a | b | c". Only one separator
        /// kind is processed, so "a+b|c" becomes "a+b | c". Text with neither separator is returned
        /// unchanged.
        /// </summary>
        public static string TuckinQueryParam(string param)
        {
            string[] parts;
            string ret;

            if (param.Contains('|'))
            {
                parts = param.Split('|');
                ret = string.Empty;

                foreach (string part in parts)
                {
                    ret = ret + part.Trim() + " | ";
                }

                // Drops the three-character separator appended after the last part.
                return ret.Substring(0, ret.Length - 3);
            }
            else if (param.Contains('+'))
            {
                parts = param.Split('+');
                ret = string.Empty;

                foreach (string part in parts)
                {
                    ret = ret + part.Trim() + " + ";
                }

                return ret.Substring(0, ret.Length - 3);
            }
            else
            {
                return param;
            }
        }

        /// <summary>
        /// Returns the text before the first space, or the whole string when it has none; "abc def"
        /// gives "abc".
        /// </summary>
        public static string GetTimestamp(string value)
        {
            string[] timestamp = value.Split(' ');
            return timestamp[0];
        }

        /// <summary>
        /// Null or empty input gives the empty string. With a comma, it returns the trimmed second
        /// field, so "x, 42" and "x,42,y" both give "42"; otherwise it returns the whole value
        /// trimmed.
        /// </summary>
        public static string ParseID(string value)
        {
            string ret = string.Empty;

            if (!string.IsNullOrEmpty(value))
            {
                if (value.Contains(","))
                {
                    string[] fields = value.Split(',');
                    ret = fields[1].Trim();
                }
                else
                {
                    ret = value.Trim();
                }
            }

            return ret;
        }

        /// <summary>
        /// Routes every request of this client through the binder's proxy, which gets the proxy
        /// account when bUseAuth is set. The port is parsed each time a request is created, so a
        /// non-numeric port throws then rather than here.
        /// </summary>
        public static void SetProxy(FacebookClient client, FacebookAuthenticationCtrlBinder binder)
        {
            client.HttpWebRequestFactory = (uri => {

                var httpWebRequest = new HttpWebRequestWrapper((System.Net.HttpWebRequest)System.Net.WebRequest.Create(uri))
                                         {
                                             Proxy = new System.Net.WebProxy(binder.ProxyServer, System.Convert.ToInt32(binder.ProxyPort))
                                             {
                                                 Credentials = binder.bUseAuth ? new System.Net.NetworkCredential(binder.ProxyUser, binder.ProxyPassword) : null
                                             }
                                         };

                return httpWebRequest;
            });
        }

        /// <summary>
        /// Same request factory as the binder overload, with proxy settings taken from args. The
        /// lambda keeps args and reads its properties for each request, so later changes to args
        /// affect later requests.
        /// </summary>
        public static void SetProxy(FacebookClient client, FBConstruct args)
        {
            client.HttpWebRequestFactory = (uri => {

                var httpWebRequest = new HttpWebRequestWrapper((System.Net.HttpWebRequest)System.Net.WebRequest.Create(uri))
                                         {
                                             Proxy = new System.Net.WebProxy(args.ProxyServer, System.Convert.ToInt32(args.ProxyPort))
                                             {
                                                 Credentials = args.bUseAuth ? new System.Net.NetworkCredential(args.ProxyUser, args.ProxyPassword) : null
                                             }
                                         };

                return httpWebRequest;
            });
        }

        /// <summary>
        /// Identical to the FBConstruct overload, for FBRegisterConstruct settings. Credentials are
        /// null when bUseAuth is false, so the proxy is used without authentication.
        /// </summary>
        public static void SetProxy(FacebookClient client, FBRegisterConstruct args)
        {
            client.HttpWebRequestFactory = (uri => {

                var httpWebRequest = new HttpWebRequestWrapper((System.Net.HttpWebRequest)System.Net.WebRequest.Create(uri))
                                         {
                                             Proxy = new System.Net.WebProxy(args.ProxyServer, System.Convert.ToInt32(args.ProxyPort))
                                             {
                                                 Credentials = args.bUseAuth ? new System.Net.NetworkCredential(args.ProxyUser, args.ProxyPassword) : null
                                             }
                                         };

                return httpWebRequest;
            });
        }
    }
}
