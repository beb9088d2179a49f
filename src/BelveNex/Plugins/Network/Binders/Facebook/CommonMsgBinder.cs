/*
 * Moves session settings between an AmlParam and bindable properties. In each binder, Load calls
 * base.Load and then reads its own keys from p into properties, and Save calls base.Save and then
 * writes them back, so a Load followed by a Save round-trips the settings. EndSessionBinder
 * carries only the session name and falls back to the action's default session when p names none.
 * CreateSessionBinder also carries credentials, app keys, a page choice and a token renewal flag;
 * the password and app secret are stored through context.Encrypt and read back through
 * context.Decrypt. Each binder's RFilter passes a non-blank value through and otherwise reports
 * the missing parameter through a Param-prefixed constant found by reflection.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;
using System.Reflection;
using BelveNex.Plugins.Network.Actions;

namespace BelveNex.Plugins.Network.Binders.Facebook
{
    #region[session]
    public class EndSessionBinder : GenericBinder
    {

        /// <summary>
        /// Returns value unchanged when it has any non-whitespace character. Otherwise it builds a
        /// field name from name, so name "X" gives "ParamX", looks up that static field on
        /// EndSessionBinder, and throws MissingRequiredParameterException with the field's value as
        /// the key.
        /// </summary>
        public string RFilter(string value, string name)
        {
            if (String.IsNullOrWhiteSpace(value))
            {
                String FieldName = String.Format("Param{0}", name);
                Type type = typeof(EndSessionBinder);
                FieldInfo field = type.GetField(FieldName,
                    BindingFlags.Static
                    | BindingFlags.Public
                    | BindingFlags.NonPublic);

                // GetValue on a static field ignores its instance argument, so passing field.Name
                // does not affect the value returned.
                var key = field.GetValue(field.Name);
                throw new MissingRequiredParameterException(key.ToString());
            }
            return value;
        }
        #region[action methods]
        //session info
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            // The session is resolved after base.Load: the session named in p when the action
            // finds one, otherwise the action's default session name.
            if (context.Info.Action.HasSession(p))
                SessionName = context.Info.Action.GetSessionName(p);
            else //use the default session
                SessionName = context.Info.Action.DefaultSessionName;
        }
        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            // Stores SessionName in p, where Load reads it back through HasSession and
            // GetSessionName.
            context.Info.Action.SetSessionName(p, SessionName);
        }
        #endregion
    }

    /// <summary>
    /// Notification is uneven: AppSecret, UserPassword, Redirect_uri, ResponseType, Display and
    /// PageIDs change without raising a notice, while the other properties raise one.
    /// </summary>
    public class CreateSessionBinder : GenericBinder
    {
        #region[strings]
        const string ParamTimeout = "TIMEOUT";


        #region[strings for input parameters]

        /// <summary>
        /// These constants are the keys under which Load and Save read and write each setting in p.
        /// </summary>
        public const string ParamUserPassword = "PASSWORD";

        public const string ParamAppSecret = "APPSECRET";

        public const string ParamAppID = "APPID";

        public const string ParamUserEmail = "EMAIL";

        public const string ParamAutoExtend = "AUTOEXTEND";


        public const string ParamPageID = "PAGEID";

        public const string ParamKeyType = "KeyType";

        #endregion


        #region[default const strings time]

        public const bool DefaultUseSession = false;

        public const String DefaultAppID = "YOUR_APP_ID";

        public const String DefaultAppSecret = "YOUR_APP_SECRET";

        public const string DefaultRedirect_uri = "https://www.facebook.com/connect/login_success.html";

        public const String DefaultResponse_type = "token";

        public const string DefaultDisplay = "popup";

        /// <summary>
        /// Load falls back to this page ID, and Save treats a PageID equal to it, ignoring case, as
        /// unset and writes no key for it.
        /// </summary>
        public const String DefaultPageID = "Default"; 

        internal const KeyMode DefaultKeyMode = KeyMode.Default;

        public const string DefaultTimeout = "60000"; //60 seconds

        #endregion

     
        #endregion

        #region[private variables]
        private KeyMode _KeyType;
        private bool _bAutoExtendToken;
        private String _PageID;

        private String _AppId;
        private String _AppSecret;
        private String _UserEmail;
        private String _UserPassword;
        private String _Redirect_uri;
        private String _ResponseType;
        private String _Display;

        private bool _IsCustomKey;

        private ObservableCollection<string> _PageIDs;
        private String _Timeout;

        #endregion
        public CreateSessionBinder() {
        }


        #region[properties]
        public KeyMode KeyType
        {
            get { return _KeyType; }
            // Any mode other than KeyMode.Default marks the key as custom, so IsCustomKey always
            // mirrors KeyType after a set. The notice uses ParamKeyType, whose text "KeyType"
            // matches the property name.
            set { 
                _KeyType = value;
                if (_KeyType == KeyMode.Default)
                {
                    IsCustomKey = false;
                }
                else { IsCustomKey = true; }
                RaisePropertyChanged(ParamKeyType);
                }
        }

        public bool bAutoExtendToken
        {
            get { return _bAutoExtendToken; }
            set { _bAutoExtendToken = value; RaisePropertyChanged("bAutoExtendToken"); }
        }

        public String PageID
        {
            get { return _PageID; }
            set { _PageID = value; RaisePropertyChanged("PageID"); }
        }

        public String AppID
        {
            get { return _AppId; }
            set { _AppId = value; RaisePropertyChanged("AppID"); }
        }

        public String AppSecret
        {
            get { return _AppSecret; }
            set { _AppSecret = value;  }
        }
        public String UserEmail
        {
            get { return _UserEmail; }
            set { _UserEmail = value; RaisePropertyChanged("UserEmail"); }
        }

        public String UserPassword
        {
            get { return _UserPassword; }
            set { _UserPassword = value; }
        }

        public String Redirect_uri
        {
            get { return _Redirect_uri; }
            set { _Redirect_uri = value; }
        }

        public String ResponseType
        {
            get { return _ResponseType; }
            set { _ResponseType = value; }
        }

        public String Display
        {
            get { return _Display; }
            set { _Display = value; }
        }
        public bool IsCustomKey
        {
            get { return _IsCustomKey; }
            set { _IsCustomKey = value; RaisePropertyChanged("IsCustomKey"); }
        }
        public ObservableCollection<String> PageIDs
        {
            get { 
                // Created on first read with a single entry, DefaultPageID. The setter only swaps
                // the collection and raises no notice.
                if(_PageIDs==null) _PageIDs = new ObservableCollection<String>(new String[] {DefaultPageID}); 
                return _PageIDs; 
            }
            set { if (value != _PageIDs) _PageIDs = value; }
        }

        public String Timeout
        {
            get { return _Timeout; }
            set { _Timeout = value; RaisePropertyChanged("Timeout"); }
        }
        #endregion

#region base class motheds
        /// <summary>
        /// For a blank value it builds "Param" + name and looks up that static field on
        /// FacebookAuthenticationCtrlBinder. When no such field exists, the blank value is returned
        /// instead of throwing; otherwise the field's value goes into the
        /// MissingRequiredParameterException.
        /// </summary>
        public virtual String RFilter(String value, String name)
        {
            if (String.IsNullOrWhiteSpace(value))
            {
                String FieldName = String.Format("Param{0}", name);
                Type type = typeof(FacebookAuthenticationCtrlBinder);
                FieldInfo field = type.GetField(FieldName,
                    BindingFlags.Static
                    | BindingFlags.Public
                    | BindingFlags.NonPublic);

                if (field == null)
                    return value;

                var key = field.GetValue(field.Name);
                throw new MissingRequiredParameterException(key.ToString());
            }
            return value;
        }


        /// <summary>
        /// When a value is missing from p: UserPassword becomes empty, AppID, UserEmail and
        /// AppSecret keep their current values, PageID gets DefaultPageID, and KeyType gets
        /// DefaultKeyMode.
        /// </summary>
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            // Unlike EndSessionBinder, this binder does not fall back to the default session; it
            // always takes the name returned for p.
            SessionName = context.Info.Action.GetSessionName(p); 
            String base64Encrypted;
            // Without a stored password, UserPassword is cleared. A stored value that fails to
            // decrypt also yields an empty password rather than an exception.
            if (context != null && !String.IsNullOrEmpty(p.GetString(ParamUserPassword)))
            {
                try
                {
                    base64Encrypted = p.GetString(ParamUserPassword);
                    UserPassword = context.Decrypt(base64Encrypted);
                }
                catch
                {
                    UserPassword = string.Empty;
                }
            }
            else
            {
                UserPassword = string.Empty;
            }

            if (!string.IsNullOrEmpty(p.GetString(ParamAppID)))
            {
                AppID = p.GetString(ParamAppID);
            }

            if (!String.IsNullOrEmpty(p.GetString(ParamUserEmail)))
            {
                UserEmail = p.GetString(ParamUserEmail);
            }

            // The stored value is read as a bool; only a true value turns renewal on.
            if (!p.GetBoolean(ParamAutoExtend))
            {
                bAutoExtendToken = false;
            }
            else
            {
                bAutoExtendToken = true;
            }

            // A missing secret leaves AppSecret as it was, while a secret that fails to decrypt is
            // cleared.
            if (!string.IsNullOrEmpty(p.GetString(ParamAppSecret)))
            {
                try
                {
                    base64Encrypted = p.GetString(ParamAppSecret);
                    AppSecret = context.Decrypt(base64Encrypted);
                }
                catch
                {
                    AppSecret = string.Empty;
                }
            }

            // Assigning through the property also recomputes IsCustomKey.
            KeyType = p.GetEnum<KeyMode>(ParamKeyType, DefaultKeyMode, false);

            PageID = p.GetString(ParamPageID, DefaultPageID);

            // Save never writes these three, so after every Load they hold the constant defaults
            // whatever p contains.
            Redirect_uri = DefaultRedirect_uri;
            ResponseType = DefaultResponse_type;
            Display = DefaultDisplay;
        }

        #region [action block support]
        /// <summary>
        /// UserEmail, KeyType and the renewal flag are always written; the password, page and app
        /// keys are written only when they are set and, for the app keys, only in custom mode.
        /// </summary>
        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            context.Info.Action.SetSessionName(p, SessionName);
            p.Set(ParamUserEmail, UserEmail);

            // An empty password writes nothing, so any password entry already in p is left
            // untouched.
            if (!string.IsNullOrEmpty(UserPassword))
            {
                p.Set(ParamUserPassword, context.Encrypt(UserPassword));
            }

            if (!String.IsNullOrEmpty(PageID) && !String.Equals(DefaultPageID, PageID, StringComparison.CurrentCultureIgnoreCase))
            {
                // For a comma-separated list only the last entry is kept, so "a,b,c" is saved as
                // "c". PageID itself is overwritten, which means saving changes the property.
                if (PageID.Contains(","))
                {
                    String[] pageids = PageID.Split(',');
                    PageID = pageids[pageids.GetUpperBound(0)];
                }
                p.Set(ParamPageID, PageID);

            }

            p.Set(ParamKeyType, KeyType, false);

            // App keys are written only in custom mode; in default mode any AppID or AppSecret
            // held by the binder is left out of p.
            if (KeyType == KeyMode.Custom)
            {
                p.Set(ParamAppID, AppID);
            }

            if (KeyType == KeyMode.Custom)
            {
                // The secret is encrypted with context.Encrypt, the counterpart of the Decrypt
                // that Load uses on the same key.
                if (!String.IsNullOrEmpty(AppSecret) && context != null)
                {
                    p.Set(ParamAppSecret, context.Encrypt(AppSecret));
                }
            }


            // The renewal flag is always written. Load reads it back as a bool.
            p.Set(ParamAutoExtend, bAutoExtendToken, false);
        }
        #endregion
#endregion
    }
    #endregion
}
