/*
 * Models JSON-shaped records as plain objects. FBObjects wraps an array of FBData, and each FBData
 * carries flat text fields, a few counters and flags, and nested objects for place, location,
 * author, application and more. Place holds its own Location, and IDName is the shared
 * id/name/type shape used for both from and application. Property names are lowercase with
 * underscores, matching keys such as access_token and like_count. A deserializer that binds by
 * name fills them, and renaming one breaks that binding. No member converts or validates anything.
 */
using System.Linq;

namespace BelveNex.Plugins.Network.Constructs
{
    /// <summary>
    /// The top-level wrapper's only member, data, holds the record list. It is null until set, so
    /// callers must check it before iterating.
    /// </summary>
    public class FBObjects
    {
        private FBData[] _Data;
        /// <summary>
        /// The array is exposed directly, so callers can replace or change its elements in place.
        /// </summary>
        public FBData[] data
        {
            get { return this._Data; }
            set { this._Data = value; }
        }
    }
    
    public class FBData {
        private string _ID;
        private string _Email;
        private string _Name;
        private string _AccessToken;
        private string _Gender;
        /// <summary>
        /// start_time, end_time, created_time and updated_time stay raw strings. Parse them before
        /// comparing, because text order matches time order only when every value has the same
        /// fixed format.
        /// </summary>
        private string _StartTime;
        private string _EndTime;
        private string _FirstName;
        private string _LastName;
        private string _CreatedTime;
        private string _UpdatedTime;
        private string _Timezone;
        private string _Category;
        private string _Story;
        private string _Message;
        private string _Description;
        private string _Picture;
        private string _Link;
        private string _Icon;
        private string _Type;
        private string _ObjectID;
        private string _Caption;

        /// <summary>
        /// The counters are int, so a missing count and a real count of zero both read as 0.
        /// user_likes likewise reads false when absent.
        /// </summary>
        private int _Version;
        private int _Likes;
        /// <summary>
        /// likes and like_count are separate values bound to separate keys, and neither is derived
        /// from the other.
        /// </summary>
        private int _Like_Count;

        private bool _UserLikes;

        /// <summary>
        /// place and location are independent. place wraps its own Location, while location sits
        /// directly on the record, so either can be set while the other is null.
        /// </summary>
        private Place _Place;

        /// <summary>
        /// properties and values start null, not empty, so check them before looping.
        /// </summary>
        private Property[] _Properties;

        private Value[] _Values;

        private Location _Location;

        /// <summary>
        /// from and application share the IDName shape, and each is null when not set.
        /// </summary>
        private IDName _From;

        private IDName _Application;

        private Userinfo _Userinfo;

        private Comment _Comment;

        public string id
        {
            get {return this._ID;}
            set {this._ID = value;}
        }

        public string email
        {
            get {return this._Email;}
            set {this._Email = value;}
        }

        public string name
        {
            get {return this._Name;}
            set {this._Name = value;}
        }

        public string access_token
        {
            get {return this._AccessToken;}
            set {this._AccessToken = value;}
        }

        public string gender
        {
            get {return this._Gender;}
            set {this._Gender = value;}
        }

        public string start_time
        {
            get {return this._StartTime;}
            set {this._StartTime = value;}
        }

        public string end_time
        {
            get {return this._EndTime;}
            set {this._EndTime = value;}
        }

        public string first_name
        {
            get {return this._FirstName;}
            set {this._FirstName = value;}
        }

        public string last_name
        {
            get {return this._LastName;}
            set {this._LastName = value;}
        }

        public string created_time
        {
            get {return this._CreatedTime;}
            set {this._CreatedTime = value;}
        }

        public string updated_time
        {
            get {return this._UpdatedTime;}
            set {this._UpdatedTime = value;}
        }

        public string timezone
        {
            get {return this._Timezone;}
            set {this._Timezone = value;}
        }

        public string category
        {
            get {return this._Category;}
            set {this._Category = value;}
        }

        public string story
        {
            get {return this._Story;}
            set {this._Story = value;}
        }

        public string message
        {
            get {return this._Message;}
            set {this._Message = value;}
        }

        public string description
        {
            get {return this._Description;}
            set {this._Description = value;}
        }

        public string picture
        {
            get {return this._Picture;}
            set {this._Picture = value;}
        }

        public string link
        {
            get {return this._Link;}
            set {this._Link = value;}
        }

        public string icon
        {
            get {return this._Icon;}
            set {this._Icon = value;}
        }

        public string type
        {
            get {return this._Type;}
            set {this._Type = value;}
        }

        public string object_id
        {
            get {return this._ObjectID;}
            set {this._ObjectID = value;}
        }

        public string caption
        {
            get {return this._Caption;}
            set {this._Caption = value;}
        }

        public int version
        {
            get {return this._Version;}
            set {this._Version = value;}
        }

        public int likes
        {
            get {return this._Likes;}
            set {this._Likes = value;}
        }

        public int like_count
        {
            get {return this._Like_Count;}
            set {this._Like_Count = value;}
        }

        public bool user_likes
        {
            get {return this._UserLikes;}
            set {this._UserLikes = value;}
        }

        public Place place
        {
            get { return this._Place; }
            set { this._Place = value; }
        }

        public Property[] properties
        {
            get { return this._Properties; }
            set { this._Properties = value; }
        }

        public Value[] values
        {
            get { return this._Values; }
            set { this._Values = value; }
        }

        public Location location
        {
            get { return this._Location; }
            set { this._Location = value; }
        }      

        public IDName from
        {
            get { return this._From; }
            set { this._From = value; }
        }

        public IDName application
        {
            get { return this._Application; }
            set { this._Application = value; }
        }

        public Userinfo userinfo
        {
            get { return this._Userinfo; }
            set { this._Userinfo = value; }
        }

        /// <summary>
        /// The public name comments is plural, but it is backed by the singular field _Comment and
        /// holds one Comment object, not an array.
        /// </summary>
        public Comment comments
        {
            get { return this._Comment; }
            set { this._Comment = value; }
        }
    }
    
    /// <summary>
    /// IDName refers to another entity by id and name. Its type member stays null when not set.
    /// </summary>
    public class IDName
    {
        private string _ID;
        private string _Name;
        private string _Type;

        public string id
        {
            get { return this._ID; }
            set { this._ID = value; }
        }

        public string name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }

        public string type
        {
            get { return this._Type; }
            set { this._Type = value; }
        }
        
    }
    
    /// <summary>
    /// To reach place.location.latitude safely, check both place and its location for null first.
    /// </summary>
    public class Place{
        private string _ID;
        private string _Name;
        private Location _Location;

        public string id {
            get { return this._ID; }
            set { this._ID = value; }
        }

        public string name {
            get { return this._Name; }
            set { this._Name = value; }
        }

        public Location location {
            get { return this._Location; }
            set { this._Location = value; }
        }
    }
    
    /// <summary>
    /// Address parts are all strings, zip included, so a zip with leading zeros keeps them.
    /// </summary>
    public class Location
    {
        private string _ID;
        private string _Name;
        private string _Type;
        private string _Street;
        private string _City;
        private string _State;
        private string _Country;
        private string _Zip;

        /// <summary>
        /// Coordinates are doubles that default to 0.0. An unset location therefore reads as
        /// latitude 0, longitude 0, and these fields alone cannot tell it from that real point.
        /// FBConstruct keeps Latitude as a string, so converting between the two needs a
        /// culture-aware parse or format.
        /// </summary>
        private double _Latitude;
        private double _Longitude;

        public string id
        {
            get { return this._ID; }
            set { this._ID = value; }
        }

        public string name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }

        public string type
        {
            get { return this._Type; }
            set { this._Type = value; }
        }

        public string street
        {
            get { return this._Street; }
            set { this._Street = value; }
        }

        public string city
        {
            get { return this._City; }
            set { this._City = value; }
        }

        public string state
        {
            get { return this._State; }
            set { this._State = value; }
        }

        public string country
        {
            get { return this._Country; }
            set { this._Country = value; }
        }

        public string zip
        {
            get { return this._Zip; }
            set { this._Zip = value; }
        }

        public double latitude
        {
            get { return this._Latitude; }
            set { this._Latitude = value; }
        }

        public double longitude
        {
            get { return this._Longitude; }
            set { this._Longitude = value; }
        }
    }
}
