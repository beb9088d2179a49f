/*
 * Adds a status message and an optional dataset name to the authentication binder's settings. Load
 * and Save call the base first, so the authentication keys are handled before this binder's two
 * keys, and RFilter runs the base check before its own.
 */
using System;
using System.Text;
using BelveNex.Plugins.Network.Actions;
using System.Xml.Serialization;
using BelveNex.Plugins.Utilities;
using System.Reflection;

namespace BelveNex.Plugins.Network.Binders.Facebook
{
    #region messages
    public class UpdateStatusBinder : FacebookAuthenticationCtrlBinder
    {
        #region[strings]

        const string ParamMessage = "MESSAGE";
        const string ParamDataset = "DATASET";

        #endregion

        #region[fields]
        private string _Message;
        private string _StatusDataset;
        #endregion

        #region[properties]
        public virtual string Message { 
                                        get { return _Message;}
                                        set{_Message = value; RaisePropertyChanged("Message");}
                                        }

        public string StatusDataset {
                                    get { return _StatusDataset; }
                                    set { _StatusDataset = value; RaisePropertyChanged("StatusDataset"); }
                                    }

        #endregion

        /// <summary>
        /// Calls base.RFilter first and discards its result; if the base check throws, that
        /// exception is what the caller sees. For a blank value it then looks up "Param" + name on
        /// UpdateStatusBinder. For example, name "Message" finds ParamMessage, and its value
        /// "MESSAGE" becomes the key in the thrown exception.
        /// </summary>
        public override String RFilter(String value, String name)
        {
            base.RFilter(value, name);
            if (String.IsNullOrWhiteSpace(value))
            {
                String FieldName = String.Format("Param{0}", name);
                Type type = typeof(UpdateStatusBinder);
                FieldInfo field = type.GetField(FieldName,
                    BindingFlags.Static
                    | BindingFlags.Public
                    | BindingFlags.NonPublic);

                var key = field.GetValue(field.Name);
                throw new MissingRequiredParameterException(key.ToString());
            }
            return value;
        }
        
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            Message = p.GetString(ParamMessage);
            StatusDataset = p.GetString(ParamDataset);
            
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            // Message is always written. StatusDataset is written only when non-empty, so an empty
            // dataset adds no dataset key to p.
            p.Set(ParamMessage, Message);
            if (!string.IsNullOrEmpty(StatusDataset))
            {
                p.Set(ParamDataset, StatusDataset);
            }
            
        }
    }
    #endregion
}
