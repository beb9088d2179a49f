/*
 * Holds, in one mutable object, the settings a caller passes along: login and app credentials,
 * post text, search and location filters, a time window and result limit, page figures, album
 * details and proxy settings. Each property reads and writes a private backing field with no
 * checks or conversions. Values therefore arrive exactly as a caller set them. Unset values keep
 * their type's default: null strings, false flags, and the default of each Actions type. Only
 * FileList is filled in by the constructor, and Dispose releases nothing, so the object can sit in
 * a using block at no cost.
 */
using System;
using System.Collections.Generic;
using BelveNex.Plugins.Network.Actions;

namespace BelveNex.Plugins.Network.Constructs
{
    public class FBConstruct : IDisposable
    {
        /// <summary>
        /// FileList is a public field, not a property. The constructor gives it an empty list, but
        /// any caller can replace it, even with null. Code that reads it after outside writes
        /// should not assume it is non-null.
        /// </summary>
        public List<string> FileList;

        /// <summary>
        /// Creates the list up front so callers can Add to FileList straight away; every other
        /// member starts at its default.
        /// </summary>
        public FBConstruct()
        {
            this.FileList = new List<string>();
        }

        private string _UserEmail;
        /// <summary>
        /// Credentials are stored exactly as given, with no trimming or validation, so an empty or
        /// null value is kept unchanged.
        /// </summary>
        public string UserEmail {
            get { return this._UserEmail; }
            set { this._UserEmail = value; }
        }

        private string _UserPassword;
        public string UserPassword {
            get { return this._UserPassword; }
            set { this._UserPassword = value; }
        }

        private string _AppID;
        public string AppID {
            get { return this._AppID; }
            set { this._AppID = value; }
        }

        private string _AppSecret;
        public string AppSecret {
            get { return this._AppSecret; }
            set { this._AppSecret = value; }
        }

        private bool _AutoExtendToken;
        /// <summary>
        /// The public name differs from its backing field (_AutoExtendToken), so search for both
        /// when renaming. It reads false until set.
        /// </summary>
        public bool bAutoExtendToken {
            get { return this._AutoExtendToken; }
            set { this._AutoExtendToken = value; }
        }

        private string _Message;
        public string Message {
            get { return this._Message; }
            set { this._Message = value; }
        }
        
        private string _Comment;
        public string Comment {
            get { return this._Comment; }
            set { this._Comment = value; }
        }

        /// <summary>
        /// PhotoType, SearchType, FieldScope, Metric, TimePeriod and ProxyType use types from the
        /// Actions namespace. An unset one holds that type's default value.
        /// </summary>
        private PhotoTypes _PhotoType;
        public PhotoTypes PhotoType {
            get { return this._PhotoType; }
            set{ this._PhotoType = value;}
        }

        private SearchTypes _SearchType;
        public SearchTypes SearchType {
            get { return this._SearchType; }
            set { this._SearchType = value; }
        }

        private string _QueryParam;
        public string QueryParam {
            get { return this._QueryParam; }
            set { this._QueryParam = value; }
        }

        private string _Lattitude;
        /// <summary>
        /// Latitude reads and writes _Lattitude. Latitude, Longitude and Distance are strings, so
        /// no range or number format is checked here.
        /// </summary>
        public string Latitude {
            get { return this._Lattitude; }
            set { this._Lattitude = value; }
        }

        private string _Longitude;
        public string Longitude {
            get { return this._Longitude; }
            set { this._Longitude = value; }
        }

        private string _Distance;
        public string Distance {
            get { return this._Distance; }
            set { this._Distance = value; }
        }

        private string _PlaceID;
        public string PlaceID {
            get { return this._PlaceID; }
            set { this._PlaceID = value; }
        }

        private string _Since;
        /// <summary>
        /// Since and Until are plain strings and are not parsed as dates. Their order is not
        /// checked, so a Since later than Until is stored as is.
        /// </summary>
        public string Since {
            get { return this._Since; }
            set { this._Since = value; }
        }

        private string _Until;
        public string Until {
            get { return this._Until; }
            set { this._Until = value; }
        }

        private string _Limit;
        /// <summary>
        /// Limit is also a string. A value like "25" must be converted by whoever uses it, and a
        /// non-numeric entry is accepted here.
        /// </summary>
        public string Limit {
            get { return this._Limit; }
            set { this._Limit = value; }
        }

        private string _SpecificUser;
        public string SpecificUser {
            get { return this._SpecificUser; }
            set { this._SpecificUser = value; }
        }

        private string _Query;
        public string Query {
            get { return this._Query; }
            set { this._Query = value; }
        }

        private FieldScopes _FieldScope;
        public FieldScopes FieldScope {
            get { return this._FieldScope; }
            set { this._FieldScope = value; }
        }

        private bool _UserFriendName;
        public bool bUserFriendName {
            get { return this._UserFriendName; }
            set { this._UserFriendName = value; }
        }

        private string _SpecifiedFields;
        public string SpecifiedFields {
            get { return this._SpecifiedFields; }
            set { this._SpecifiedFields = value; }
        }

        private string _TotalLikes;
        /// <summary>
        /// TotalLikes through Virality hold page figures as strings, so summing or comparing them
        /// needs a parse first. Compared as text, "10" sorts before "9".
        /// </summary>
        public string TotalLikes {
            get { return this._TotalLikes; }
            set { this._TotalLikes = value; }
        }

        private string _FriendsFans;
        public string FriendsFans {
            get { return this._FriendsFans; }
            set { this._FriendsFans = value; }
        }

        private string _PeopleTalkingAbout;
        public string PeopleTalkingAbout {
            get { return this._PeopleTalkingAbout; }
            set { this._PeopleTalkingAbout = value; }
        }

        private string _WeeklyTotalReach;
        public string WeeklyTotalReach {
            get { return this._WeeklyTotalReach; }
            set { this._WeeklyTotalReach = value; }
        }

        private string _EngagedUsers;
        public string EngagedUsers {
            get { return this._EngagedUsers; }
            set { this._EngagedUsers = value; }
        }

        private string _Virality;
        public string Virality {
            get { return this._Virality; }
            set { this._Virality = value; }
        }

        private string _PageID;
        public string PageID {
            get { return this._PageID; }
            set { this._PageID = value; }
        }

        private Metrics _Metric;
        public Metrics Metric {
            get { return this._Metric; }
            set { this._Metric = value; }
        }

        private TimePeriods _TimePeriod;
        public TimePeriods TimePeriod {
            get { return this._TimePeriod; }
            set { this._TimePeriod = value; }
        }

        private string _AnalyticsDataSet;
        public string AnalyticsDataSet {
            get { return this._AnalyticsDataSet; }
            set { this._AnalyticsDataSet = value; }
        }

        private string _AlbumTitle;
        public string AlbumTitle {
            get { return this._AlbumTitle; }
            set { this._AlbumTitle = value; }
        }

        private string _AlbumID;
        public string AlbumID {
            get { return this._AlbumID; }
            set { this._AlbumID = value; }
        }

        private SlimProxyType _ProxyType;
        /// <summary>
        /// The same six proxy members appear again in FBRegisterConstruct. Adding one here does not
        /// add it there.
        /// </summary>
        public SlimProxyType ProxyType {
            get { return this._ProxyType; }
            set { this._ProxyType = value; }
        }

        private string _ProxyServer;
        public string ProxyServer {
            get { return this._ProxyServer; }
            set { this._ProxyServer = value; }
        }

        private string _ProxyPort;
        /// <summary>
        /// ProxyPort is a string, so a port such as 8080 arrives as "8080" and is not range-checked
        /// here.
        /// </summary>
        public string ProxyPort {
            get { return this._ProxyPort; }
            set { this._ProxyPort = value; }
        }

        private bool _HasProxyAuth;
        /// <summary>
        /// bUseAuth is backed by _HasProxyAuth. Setting it to false leaves ProxyUser and
        /// ProxyPassword stored, because nothing here clears them.
        /// </summary>
        public bool bUseAuth {
            get { return this._HasProxyAuth; }
            set { this._HasProxyAuth = value; }
        }

        private string _ProxyUser;
        public string ProxyUser {
            get { return this._ProxyUser; }
            set { this._ProxyUser = value; }
        }

        private string _ProxyPassword;
        public string ProxyPassword {
            get { return this._ProxyPassword; }
            set { this._ProxyPassword = value; }
        }

        /// <summary>
        /// The body is empty, so disposing twice, or not at all, has no effect; IDisposable only
        /// lets the object appear in a using statement.
        /// </summary>
        public void Dispose()
        {
            // nothing to dispose
        }
    }
}
