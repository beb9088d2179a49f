/*
 * Binds the settings of a Facebook search step on top of the shared authentication binder: the
 * search type, keyword, location fields, place ID, friend name, date range, row limit and target
 * data set. Setting SearchType recomputes the view flags. Save uses the same type to decide which
 * keys to store, so fields that do not apply to the chosen type are left out even when they hold
 * values. The row limit is kept in the binder as a label and stored as a string, and Load and Save
 * translate between the no-limit label and "0".
 */
using System;

using BelveNex.Plugins.Network.Actions;

namespace BelveNex.Plugins.Network.Binders.Facebook
{
    public class SearchBinder : FacebookAuthenticationCtrlBinder
    {
        private const string ParamSearchType = "SEARCHTYPE";
        private const string ParamQueryParam = "QUERYPARAM";
        private const string ParamLatitude = "LATITUDE";
        private const string ParamLongitude = "LONGITUDE";
        private const string ParamDistance = "DISTANCE";
        private const string ParamPlaceID = "PLACEID";
        private const string ParamSpecifiedFields = "FIELDS";
        private const string ParamSearchDataSet = "SEARCHDATASET";
        /// <summary>
        /// Load falls back to these strings when the key is absent; Save writes the three location
        /// keys only for Place and Location searches.
        /// </summary>
        private const string DefaultDistance = "1000";
        private const string DefaultLatitude = "37.000000";
        private const string DefaultLongitude = "-120.000000";

        private SearchTypes _SearchType;
        public SearchTypes SearchType
        {
            get { return _SearchType; }
            set
            {
                _SearchType = value;

                // The search type drives the view flags: keyword for every type but Checkin and
                // Location (the types Save drops it for), location fields for Place and Location,
                // place ID only for Location.
                if (_SearchType != SearchTypes.Location && _SearchType != SearchTypes.Checkin)
                    IsKeywordVisible = true;
                else
                    IsKeywordVisible = false;

                // Wall is the one type for which Save chooses between the keyword and the friend
                // name by bUseFriendName.
                if (_SearchType == SearchTypes.Wall)
                    IsWall = true;
                else
                    IsWall = false;

                if (_SearchType == SearchTypes.Place || _SearchType == SearchTypes.Location)
                    IsDisplacement = true;
                else
                    IsDisplacement = false;

                if(_SearchType == SearchTypes.Location)
                    IsPlaceID = true;
                else
                    IsPlaceID = false;

                RaisePropertyChanged("SearchType");
            }
        }

        private string _QueryParam;
        public string QueryParam
        {
            get { return _QueryParam; }
            set
            {
                _QueryParam = value;
                RaisePropertyChanged("QueryParam");
            }
        }

        /// <summary>
        /// The label of this value is the row limit a step without MAXROWS loads with.
        /// </summary>
        private const Limits DefaultLimit = Limits.hundred;

        private string _Latitude;
        public string Latitude
        {
            get { return _Latitude; }
            set
            {
                _Latitude = value;
                RaisePropertyChanged("Latitude");
            }
        }

        private string _Longitude;
        public string Longitude
        {
            get { return _Longitude; }
            set
            {
                _Longitude = value;
                RaisePropertyChanged("Longitude");
            }
        }

        private string _Distance;
        public string Distance
        {
            get { return _Distance; }
            set
            {
                _Distance = value;
                RaisePropertyChanged("Distance");
            }
        }

        private string _PlaceID;
        public string PlaceID
        {
            get { return _PlaceID; }
            set
            {
                _PlaceID = value;
                RaisePropertyChanged("PlaceID");
            }
        }

        private string _SearchDataSet;
        public string SearchDataSet
        {
            get { return _SearchDataSet; }
            set
            {
                _SearchDataSet = value;
                RaisePropertyChanged("SearchDataSet");
            }
        }

        /// <summary>
        /// The key for bUseFriendName; Save writes it only for Wall searches, while Load reads it
        /// for every type.
        /// </summary>
        private const string ParamUserScope = "FRIENDWALL";
        private bool _bUseFriendName;
        public bool bUseFriendName {
            get { return _bUseFriendName; }
            set {
                _bUseFriendName = value;
                RaisePropertyChanged("bUseFriendName");
            }
        }

        private bool _IsKeywordVisible;
        public bool IsKeywordVisible
        {
            get { return _IsKeywordVisible; }
            set
            {
                _IsKeywordVisible = value;
                RaisePropertyChanged("IsKeywordVisible");
            }
        }

        private bool _IsWall;
        public bool IsWall
        {
            get { return _IsWall; }
            set
            {
                _IsWall = value;
                RaisePropertyChanged("IsWall");
            }
        }

        private bool _IsDisplacement;
        public bool IsDisplacement
        {
            get { return _IsDisplacement; }
            set
            {
                _IsDisplacement = value;
                RaisePropertyChanged("IsDisplacement");
            }
        }

        private bool _IsPlaceID;
        public bool IsPlaceID
        {
            get { return _IsPlaceID; }
            set
            {
                _IsPlaceID = value;
                RaisePropertyChanged("IsPlaceID");
            }
        }

        private string _SpecificUser;
        public string SpecificUser
        {
            get { return _SpecificUser; }
            set
            {
                _SpecificUser = value;
                RaisePropertyChanged("SpecificUser");
            }
        }

        private const string ParamSpecificUser = "FRIENDNAME";
        private const string ParamSince = "SINCE";
        private const string ParamUntil = "UNTIL";
        private const string ParamLimit = "MAXROWS";

        private string _Since;
        public string Since
        {
            get { return _Since; }
            set
            {
                _Since = value;
                RaisePropertyChanged("Since");
            }
        }

        private string _Until;
        public string Until
        {
            get { return _Until; }
            set
            {
                _Until = value;
                RaisePropertyChanged("Until");
            }
        }

        private string _Limit;
        public string Limit
        {
            get { return _Limit; }
            set {
                _Limit = value;
                RaisePropertyChanged("Limit");
            }
        }

        /// <summary>
        /// As in the other binders, the base checks the authentication keys first and then this
        /// class's own constants are searched: a blank value with name "PlaceID" throws with
        /// "PLACEID".
        /// </summary>
        public override string RFilter(string value, string name)
        {
            base.RFilter(value, name);

            if (string.IsNullOrWhiteSpace(value))
            {
                string fName = string.Format("Param{0}", name);
                Type type = typeof(SearchBinder);
                System.Reflection.FieldInfo field = type.GetField(fName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                throw new MissingRequiredParameterException(field.GetValue(field.Name).ToString());
            }
            return value;
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            bUseFriendName = p.GetBoolean(ParamUserScope);
            // SearchType defaults to Post; assigning it here also sets IsKeywordVisible, IsWall,
            // IsDisplacement and IsPlaceID through its setter.
            SearchType = p.GetEnum<SearchTypes>(ParamSearchType, SearchTypes.Post);
            QueryParam = p.GetString(ParamQueryParam);
            Latitude = p.GetString(ParamLatitude, DefaultLatitude);
            Longitude = p.GetString(ParamLongitude, DefaultLongitude);
            Distance = p.GetString(ParamDistance, DefaultDistance);
            PlaceID = p.GetString(ParamPlaceID);
            SearchDataSet = p.GetString(ParamSearchDataSet);
            SpecificUser = p.GetString(ParamSpecificUser);
            Since = p.GetString(ParamSince);
            Until = p.GetString(ParamUntil);
            Limit = p.GetString(ParamLimit, DefaultLimit.GetLabel());
            // A stored "0" means no limit and is shown as the nolimit label; Save turns that label
            // back into "0".
            if (string.Equals(Limit, "0"))
                Limit = Limits.nolimit.GetLabel();
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set(ParamSearchType, SearchType);
            // The keyword is dropped for Checkin and Location. For Wall it is written only when no
            // friend name is used, in which case FRIENDNAME is written instead; every other type
            // writes it whenever it is non-empty.
            if (!string.IsNullOrEmpty(QueryParam) && SearchType != SearchTypes.Checkin && SearchType != SearchTypes.Location)
            {
                if (SearchType == SearchTypes.Wall && !bUseFriendName) 
                    p.Set(ParamQueryParam, QueryParam);
                else if (SearchType != SearchTypes.Wall) 
                    p.Set(ParamQueryParam, QueryParam);
            }
            if (!string.IsNullOrEmpty(this.Latitude) && (SearchType == SearchTypes.Place || SearchType == SearchTypes.Location)) p.Set(ParamLatitude, this.Latitude);
            if (!string.IsNullOrEmpty(this.Longitude) && (SearchType == SearchTypes.Place || SearchType == SearchTypes.Location)) p.Set(ParamLongitude, this.Longitude);
            if (!string.IsNullOrEmpty(this.Distance) && (SearchType == SearchTypes.Place || SearchType == SearchTypes.Location)) p.Set(ParamDistance, this.Distance);
            // PLACEID is stored only for Location, matching the type for which IsPlaceID is true.
            if (!string.IsNullOrEmpty(this.PlaceID) && SearchType == SearchTypes.Location) p.Set(ParamPlaceID, this.PlaceID);
            // SEARCHDATASET, SINCE and UNTIL do not depend on the search type and are stored
            // whenever they are non-empty.
            if (!string.IsNullOrEmpty(this.SearchDataSet)) p.Set(ParamSearchDataSet, this.SearchDataSet);
            // FRIENDNAME is stored only for a Wall search with bUseFriendName set, the same case
            // in which the keyword is left out.
            if (!string.IsNullOrEmpty(this.SpecificUser) && SearchType == SearchTypes.Wall && bUseFriendName) p.Set(ParamSpecificUser, this.SpecificUser);
            if (!string.IsNullOrEmpty(this.Since)) p.Set(ParamSince, this.Since);
            if (!string.IsNullOrEmpty(this.Until)) p.Set(ParamUntil, this.Until);
            // FRIENDWALL is written for Wall searches only, whether true or false; other types
            // leave it absent.
            if (SearchType == SearchTypes.Wall)
            {
                p.Set(ParamUserScope, this.bUseFriendName);
            }
            // The no-limit label, compared without regard to case, is stored as "0", and the
            // property is overwritten with "0" too, so after Save the binder holds "0" until the
            // next Load maps it back. Any other value, including an empty one, is stored as is.
            if (string.Equals(Limit, Limits.nolimit.GetLabel(), StringComparison.InvariantCultureIgnoreCase))
            {
                Limit = "0";
                p.Set(ParamLimit, this.Limit);
            }
            else
                p.Set(ParamLimit, this.Limit);
        }
    }
}
