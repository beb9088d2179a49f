/*
 * Exposes the application, topic, item, data and timeout of a DDE poke action as change-notifying
 * properties and copies them to and from an AmlParam. Load supplies DefaultTimeout when the
 * timeout key is absent. Save omits the timeout when it is empty or equals that default, so a
 * round trip restores the same value. RFilter checks a required value by the name of its
 * parameter.
 */
using System.Reflection;

namespace BelveNex.Plugins.Network.Binders.DDE
{
    /// <summary>
    /// PokeBinder maps the DDE poke action parameters to bindable properties
    /// </summary>
    public class PokeBinder : GenericBinder
    {
        public const string ParamAction = "ACTION";
        public const string ParamApplication = "APPLICATION";
        public const string ParamTopic = "TOPIC";
        public const string ParamItem = "ITEM";
        public const string ParamData = "DATA";
        public const string ParamTimeout = "TIMEOUT";

        public const string DefaultTimeout = "60000";

        private string _Application;
        private string _Topic;
        private string _Item;
        private string _Data;
        private string _Timeout;

        #region Properties

        public string Application
        {
            get { return _Application; }
            set { _Application = value; RaisePropertyChanged("Application"); }
        }

        public string Topic
        {
            get { return _Topic; }
            set { _Topic = value; RaisePropertyChanged("Topic"); }
        }

        public string Item
        {
            get { return _Item; }
            set { _Item = value; RaisePropertyChanged("Item"); }
        }

        public string Data
        {
            get { return _Data; }
            set { _Data = value; RaisePropertyChanged("Data"); }
        }

        public string Timeout
        {
            get { return _Timeout; }
            set { _Timeout = value; RaisePropertyChanged("Timeout"); }
        }

        #endregion

        /// <summary>
        /// Returns value unless it is blank, in which case it throws with the value of the static
        /// field "Param" plus name, found by reflection. For example, RFilter(null, "Item") throws
        /// with "ITEM". Because ParamAction is declared, the name "Action" also resolves, even
        /// though Load and Save never use that key.
        /// </summary>
        public string RFilter(string value, string name)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                var fieldString = string.Format("Param{0}", name);
                var t = typeof(PokeBinder);
                var param = t.GetField(fieldString, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public);
                throw new MissingRequiredParameterException(param.GetValue(param.Name).ToString());
            }
            return value;
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            Application = p.GetString(ParamApplication);
            Topic = p.GetString(ParamTopic);
            Item = p.GetString(ParamItem);
            Data = p.GetString(ParamData);
            // Falls back to DefaultTimeout when the key is absent.
            Timeout = p.GetString(ParamTimeout, DefaultTimeout);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(ParamApplication, Application);
            p.Set(ParamTopic, Topic);
            p.Set(ParamItem, Item);
            p.Set(ParamData, Data);
            // The comparison is ordinal and case-sensitive, so only a timeout of exactly "60000"
            // or an empty one is left unwritten.
            if (!string.IsNullOrEmpty(Timeout) && !string.Equals(Timeout, DefaultTimeout))
            {
                p.Set(ParamTimeout, Timeout);
            }
        }
    }
}
