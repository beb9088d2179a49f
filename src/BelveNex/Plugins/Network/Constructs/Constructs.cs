/*
 * Plain data holders with no logic: each class pairs private backing fields with public get/set
 * properties whose lowercase names differ from the fields, and Comment and Userinfo nest other
 * types (an FBData array, IDName) rather than flat values.
 */
namespace BelveNex.Plugins.Network.Constructs
{
    public class Property
    {
        private string _name;
        private string _text;
        private string _href;

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }

        public string href
        {
            get { return _href; }
            set { _href = value; }
        }
    }

    public class Comment
    {
        /// <summary>
        /// Null until assigned, so readers of data must handle a missing array as well as an empty
        /// one.
        /// </summary>
        private FBData[] _data;

        public FBData[] data
        {
            get { return _data; }
            set { _data = value; }
        }
    }

    public class Userinfo
    {
        private IDName _employer;
        private IDName _school;

        public IDName employer
        {
            get { return _employer; }
            set { _employer = value; }
        }

        public IDName school
        {
            get { return _school; }
            set { _school = value; }
        }
    }

    public class Value
    {
        private string _value;
        /// <summary>
        /// Kept as raw text; nothing here parses or checks it as a time.
        /// </summary>
        private string _endTime;

        public string value
        {
            get { return _value; }
            set { _value = value; }
        }

        public string end_time
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
    }
}
