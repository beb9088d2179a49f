/*
 * Holds the parameters of a DDE request step as bindable properties and moves them to and from an
 * AmlParam. Load reads the application, topic, item, result variable and timeout after the base
 * binder has loaded its own settings, and Save writes them back after the base has saved. Every
 * setter raises a property-changed notification under its property name. RFilter is a
 * required-value check that returns a non-blank value unchanged and otherwise throws.
 */
using System;

namespace BelveNex.Plugins.Network.Binders.DDE
{
    public class RequestBinder : GenericBinder
    {
        public const string ParamAction = "ACTION";
        public const string ParamApplication = "APPLICATION";
        public const string ParamTopic = "TOPIC";
        public const string ParamItem = "ITEM";
        public const string ParamResult = "RESULTVARIABLE";
        public const string ParamTimeout = "TIMEOUT";
        /// <summary>
        /// Used both as the value Load falls back to and as the value Save leaves out, so a step
        /// saved with 60000 reloads with 60000 without TIMEOUT ever being stored.
        /// </summary>
        public const string DefaultTimeout = "60000";

        private string _Application;
        public string Application {
            get { return _Application; }
            set {
                _Application = value;
                RaisePropertyChanged("Application");
            }
        }

        private string _Topic;
        public string Topic {
            get { return _Topic; }
            set {
                _Topic = value;
                RaisePropertyChanged("Topic");
            }
        }

        private string _Item;
        public string Item {
            get { return _Item; }
            set {
                _Item = value;
                RaisePropertyChanged("Item");
            }
        }

        private string _Result;
        public string Result {
            get { return _Result; }
            set {
                _Result = value;
                RaisePropertyChanged("Result");
            }
        }

        private string _Timeout;
        public string Timeout {
            get { return _Timeout; }
            set {
                _Timeout = value;
                RaisePropertyChanged("Timeout");
            }
        }

        /// <summary>
        /// The name is the suffix of a Param constant. For a blank value with name "Topic", the
        /// lookup finds ParamTopic and the exception carries "TOPIC", the key as stored, rather
        /// than the property name.
        /// </summary>
        public string RFilter(string value, string name) {
            if (string.IsNullOrWhiteSpace(value)) {
                string fName = string.Format("Param{0}", name);
                Type type = typeof(RequestBinder);
                System.Reflection.FieldInfo field = type.GetField(
                    fName, System.Reflection.BindingFlags.Static |
                    System.Reflection.BindingFlags.Public |
                    System.Reflection.BindingFlags.NonPublic);

                // GetValue ignores its object argument for a static field, so the constant's value
                // comes back whatever object is passed.
                throw new MissingRequiredParameterException(
                    field.GetValue(field.Name).ToString());
            }
            return value;
        }

        public override void Load(AmlParam p, IContext context) {
            base.Load(p, context);

            Application = p.GetString(ParamApplication);
            Topic = p.GetString(ParamTopic);
            Item = p.GetString(ParamItem);
            Result = p.GetString(ParamResult, null);
            Timeout = p.GetString(ParamTimeout, DefaultTimeout);
        }

        public override void Save(AmlParam p, IContext context) {
            base.Save(p, context);

            p.Set(ParamApplication, Application);
            p.Set(ParamTopic, Topic);
            p.Set(ParamItem, Item);
            p.Set(ParamResult, Result, false);

            // An empty timeout is also left out, so on the next Load it comes back as the default
            // rather than as empty.
            if (!string.IsNullOrEmpty(Timeout) && !string.Equals(Timeout, DefaultTimeout)) {
                p.Set(ParamTimeout, Timeout);
            }
        }
    }
}
