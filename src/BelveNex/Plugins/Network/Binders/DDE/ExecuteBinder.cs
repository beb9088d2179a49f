/*
 * Exposes the application, topic, command and timeout of a DDE execute action as change-notifying
 * properties and copies them to and from an AmlParam. Load supplies DefaultTimeout when the
 * timeout key is absent. Save omits the timeout when it is empty or equals that default, so a
 * round trip restores the same value. RFilter checks a required value by the name of its
 * parameter.
 */
using System.Reflection;

namespace BelveNex.Plugins.Network.Binders.DDE
{
    /// <summary>
    /// ExecuteBinder maps the DDE execute action parameters to bindable properties
    /// </summary>
    public class ExecuteBinder : GenericBinder
    {

        public const string ParamApplication = "APPLICATION";
        public const string ParamTopic = "TOPIC";
        public const string ParamCommand = "COMMAND";
        public const string ParamTimeout = "TIMEOUT";

        public const string DefaultTimeout = "60000";

        private string _Application;
        private string _Topic;
        private string _Command;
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

        public string Command
        {
            get { return _Command; }
            set { _Command = value; RaisePropertyChanged("Command"); }
        }

        public string Timeout
        {
            get { return _Timeout; }
            set { _Timeout = value; RaisePropertyChanged("Timeout"); }
        }

        #endregion

        /// <summary>
        /// Returns value unchanged unless it is null, empty or whitespace. In that case it finds
        /// the static field named "Param" plus name by reflection and throws with that field's
        /// value. For example, RFilter("", "Topic") reads ParamTopic and throws with "TOPIC". name
        /// must match a Param constant's suffix exactly, including case.
        /// </summary>
        public string RFilter(string value, string name)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                var fieldString = string.Format("Param{0}", name);
                var t = typeof (ExecuteBinder);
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
            Command = p.GetString(ParamCommand);
            Timeout = p.GetString(ParamTimeout, DefaultTimeout);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(ParamApplication, Application);
            p.Set(ParamTopic, Topic);
            p.Set(ParamCommand, Command);
            // string.Equals here is ordinal and case-sensitive, so any spelling other than exactly
            // "60000" is saved.
            if (!string.IsNullOrEmpty(Timeout) && !string.Equals(Timeout, DefaultTimeout)) {
                p.Set(ParamTimeout, Timeout);                                               
            }
        }
    }
}
