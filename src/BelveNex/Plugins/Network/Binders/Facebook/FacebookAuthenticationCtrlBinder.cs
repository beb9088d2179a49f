/*
 * Holds the authentication settings shared by the Facebook step binders and moves them to and from
 * an AmlParam. Load chooses a session-based or custom connection from whether the step carries a
 * session, decrypts the stored password and app secret, and resets the redirect URI, response type
 * and display to fixed values. Save writes only the session name for a session-based connection;
 * otherwise it writes the email, encrypted password, page ID, key type, app credentials and
 * auto-extend flag. Several setters derive other flags: KeyType sets IsCustomKey, and ProxyType,
 * bEnableAuth and bUseAuth form a chain that turns the proxy account fields off whenever
 * authentication is off.
 */
using System;
using System.Xml.Serialization;
using System.Collections.ObjectModel;

using BelveNex.Plugins.Network.Actions;

namespace BelveNex.Plugins.Network.Binders.Facebook
{
    public class FacebookAuthenticationCtrlBinder : GenericBinder
    {
        public FacebookAuthenticationCtrlBinder() { }

        public const string ParamUseSession = "USESESSION";
        public const bool DefaultUseSession = false;

        public const string ParamUserPassword = "PASSWORD";
        public const string ParamAppSecret = "APPSECRET";
        public const string ParamAppID = "APPID";
        public const string ParamUserEmail = "EMAIL";
        public const string ParamAutoExtend = "AUTOEXTEND";
        public const string ParamPageID = "PAGEID";
        /// <summary>
        /// This constant is also the name KeyType passes to RaisePropertyChanged, so changing it
        /// changes the notification name as well as the stored key.
        /// </summary>
        public const string ParamKeyType = "KeyType";

        public const string DefaultAppID = "YOUR_FACEBOOK_APP_ID";
        public const string DefaultAppSecret = "YOUR_FACEBOOK_APP_SECRET";
        public const string DefaultRedirect_uri = "https://www.facebook.com/connect/login_success.html";
        public const string DefaultResponse_type = "token";
        public const string DefaultDisplay = "popup";
        public const string DefaultPageID = "Default";

        internal const KeyMode DefaultKeyMode = KeyMode.Default;

        private ConnectionType _Provider;
        public ConnectionType Provider
        {
            get { return _Provider; }
            set
            {
                _Provider = value;
                RaisePropertyChanged("Provider");
            }
        }

        private KeyMode _KeyType;
        public KeyMode KeyType
        {
            get { return _KeyType; }
            set
            {
                _KeyType = value;

                // Any mode other than Default counts as a custom key, so IsCustomKey follows
                // KeyType on every assignment, including the one Load makes.
                if (_KeyType == KeyMode.Default)
                {
                    IsCustomKey = false;
                }
                else
                {
                    IsCustomKey = true;
                }
                RaisePropertyChanged(ParamKeyType);
            }
        }
        private bool _bAutoExtendToken;
        public bool bAutoExtendToken
        {
            get { return _bAutoExtendToken; }
            set
            {
                _bAutoExtendToken = value;
                RaisePropertyChanged("bAutoExtendToken");
            }
        }

        private string _PageID;
        public string PageID
        {
            get { return _PageID; }
            set
            {
                _PageID = value;
                RaisePropertyChanged("PageID");
            }
        }

        private string _AppId;
        public string AppID
        {
            get { return _AppId; }
            set
            {
                _AppId = value;
                RaisePropertyChanged("AppID");
            }
        }

        /// <summary>
        /// Unlike most properties here, this one and UserPassword, Redirect_uri, ResponseType and
        /// Display raise no property-changed notification when set.
        /// </summary>
        private string _AppSecret;
        public string AppSecret
        {
            get { return _AppSecret; }
            set
            {
                _AppSecret = value;
            }
        }

        private string _UserEmail;
        public string UserEmail
        {
            get { return _UserEmail; }
            set
            {
                _UserEmail = value;
                RaisePropertyChanged("UserEmail");
            }
        }

        private string _UserPassword;
        public string UserPassword
        {
            get { return _UserPassword; }
            set
            {
                _UserPassword = value;
            }
        }

        private string _Redirect_uri;
        public string Redirect_uri
        {
            get { return _Redirect_uri; }
            set
            {
                _Redirect_uri = value;
            }
        }

        private string _ResponseType;
        public string ResponseType
        {
            get { return _ResponseType; }
            set
            {
                _ResponseType = value;
            }
        }


        private string _Display;
        public string Display
        {
            get { return _Display; }
            set
            {
                _Display = value;
            }
        }

        private bool _IsCustomSession;
        public bool IsCustomSession
        {
            get { return _IsCustomSession; }
            set
            {
                _IsCustomSession = value;
                RaisePropertyChanged("IsCustomSession");
            }
        }

        private bool _IsSpecificPg;
        public bool IsSpecificPg
        {
            get { return _IsSpecificPg; }
            set
            {
                _IsSpecificPg = value;
                RaisePropertyChanged("IsSpecificPg");
            }
        }
        private bool _IsCustomKey;
        public bool IsCustomKey
        {
            get { return _IsCustomKey; }
            set
            {
                _IsCustomKey = value;
                RaisePropertyChanged("IsCustomKey");
            }
        }

        private ObservableCollection<string> _PageIDs;
        public ObservableCollection<string> PageIDs
        {
            get
            {
                // Created on first read with the single entry "Default", so the list is never null
                // when read; the setter replaces it without raising a notification.
                if (_PageIDs == null)
                    _PageIDs = new ObservableCollection<string>() { DefaultPageID };
                return _PageIDs;
            }
            set
            {
                if (_PageIDs != value)
                    _PageIDs = value;
            }
        }

        public const string PProxyType = "PROXYTYPE";
        public const string PProxyPort = "PROXYPORT";
        public const string PProxyServer = "PROXYSERVER";
        public const string PProxyUser = "PROXYUSER";
        public const string PProxyPassword = "PROXYPASSWORD";
        public const string Default_ProxyPort = "808";
        private SlimProxyType _ProxyType;
        /// <summary>
        /// Setting the proxy type sets bEnableAuth: false for None, true otherwise. When it
        /// turns false, bUseAuth is cleared too.
        /// </summary>
        public SlimProxyType ProxyType
        {
            get { return _ProxyType; }
            set
            {
                // Switching to None cascades: bEnableAuth becomes false, which clears bUseAuth,
                // which clears bEnableProxyAcct. Switching to any other type sets bEnableAuth but
                // leaves bUseAuth and bEnableProxyAcct as they were.
                _ProxyType = value;
                if (_ProxyType != SlimProxyType.None)
                    bEnableAuth = true;
                else
                    bEnableAuth = false;
                RaisePropertyChanged("ProxyType");
            }
        }

        private bool _bUseAuth;
        public bool bUseAuth
        {
            get { return _bUseAuth; }
            set
            {
                _bUseAuth = value;
                // Proxy account fields are enabled only while authentication is in use and the
                // proxy type is not None.
                if (_bUseAuth && ProxyType != SlimProxyType.None)
                    bEnableProxyAcct = true;
                else
                    bEnableProxyAcct = false;
                RaisePropertyChanged("bUseAuth");
            }
        }

        private bool _bEnableAuth;
        public bool bEnableAuth
        {
            get { return _bEnableAuth; }
            set
            {
                _bEnableAuth = value;
                // Only false propagates; setting true leaves bUseAuth as it was.
                if (!_bEnableAuth)
                    bUseAuth = false;
                RaisePropertyChanged("bEnableAuth");
            }
        }

        private bool _bEnableProxyAcct;
        public bool bEnableProxyAcct
        {
            get { return _bEnableProxyAcct; }
            set
            {
                _bEnableProxyAcct = value;
                RaisePropertyChanged("bEnableProxyAcct");
            }
        }

        private string _ProxyServer;
        public string ProxyServer
        {
            get { return _ProxyServer; }
            set
            {
                _ProxyServer = value;
                RaisePropertyChanged("ProxyServer");
            }
        }

        private string _ProxyUser;
        public string ProxyUser
        {
            get { return _ProxyUser; }
            set
            {
                _ProxyUser = value;
                RaisePropertyChanged("ProxyUser");
            }
        }

        private string _ProxyPort;
        public string ProxyPort
        {
            get { return _ProxyPort; }
            set
            {
                _ProxyPort = value;
                RaisePropertyChanged("ProxyPort");
            }
        }

        private string _ProxyPassword;
        public string ProxyPassword
        {
            get { return _ProxyPassword; }
            set
            {
                _ProxyPassword = value;
                RaisePropertyChanged("ProxyPassword");
            }
        }

        /// <summary>
        /// Looks for a static field named "Param" plus name on this class only, since inherited
        /// statics are not searched. A blank value with name "AppID" throws with "APPID". A blank
        /// value whose name has no constant here, such as "Query", is returned as is, which lets
        /// derived binders call this first and then check their own keys.
        /// </summary>
        public virtual string RFilter(string value, string name)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                string fName = string.Format("Param{0}", name);
                Type type = typeof(FacebookAuthenticationCtrlBinder);
                System.Reflection.FieldInfo field = type.GetField(fName,
                    System.Reflection.BindingFlags.Static |
                    System.Reflection.BindingFlags.Public |
                    System.Reflection.BindingFlags.NonPublic);
                if (field == null)
                    return value;
                else
                    throw new MissingRequiredParameterException(
                       field.GetValue(field.Name).ToString());
            }
            return value;
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // The connection kind comes from the step parameters rather than from the current
            // Provider, so Provider and SessionName are recomputed on every Load.
            if (context.Info.Action.HasSession(p))
            {
                this.Provider = ConnectionType.Session_Based;
                this.SessionName = context.Info.Action.GetSessionName(p);
            }
            else
            {
                this.Provider = ConnectionType.Custom;
                this.SessionName = context.Info.Action.DefaultSessionName;
            }

            // A password that fails to decrypt, or that is not stored, loads as empty, so Save
            // then writes no PASSWORD key.
            if (context != null && !string.IsNullOrEmpty(p.GetString(ParamUserPassword)))
            {
                try
                {
                    this.UserPassword = context.Decrypt(p.GetString(ParamUserPassword));
                }
                catch
                {
                    this.UserPassword = string.Empty;
                }
            }
            else
                this.UserPassword = string.Empty;

            // AppID and UserEmail are assigned only when present, so an absent key keeps the value
            // the binder already held rather than clearing it.
            if (!string.IsNullOrEmpty(p.GetString(ParamAppID)))
                this.AppID = p.GetString(ParamAppID);
            if (!string.IsNullOrEmpty(p.GetString(ParamUserEmail)))
                this.UserEmail = p.GetString(ParamUserEmail);

            // AUTOEXTEND loads as the bool it holds; absent gives false.
            if (!p.GetBoolean(ParamAutoExtend))
                this.bAutoExtendToken = false;
            else
                this.bAutoExtendToken = true;

            // An absent APPSECRET also keeps the current value, unlike the password, which is
            // reset to empty; a secret that fails to decrypt becomes empty.
            if (!string.IsNullOrEmpty(p.GetString(ParamAppSecret)))
            {
                try
                {
                    this.AppSecret = context.Decrypt(p.GetString(ParamAppSecret));
                }
                catch
                {
                    this.AppSecret = string.Empty;
                }
            }

            // Assigning KeyType here also sets IsCustomKey through its setter.
            this.KeyType = p.GetEnum<KeyMode>(ParamKeyType, KeyMode.Default);
            // Defaults to "Default", the value Save treats as no page and does not store.
            this.PageID = p.GetString(ParamPageID, DefaultPageID);

            // These three are not read from the parameters: each Load resets them to the fixed
            // constants, and Save never writes them.
            Redirect_uri = DefaultRedirect_uri;
            ResponseType = DefaultResponse_type;
            Display = DefaultDisplay;
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // A session-based connection stores only the session name; the email, password, page,
            // key and auto-extend settings are not written for that step.
            if (Provider == ConnectionType.Session_Based)
                context.Info.Action.SetSessionName(p, this.SessionName);
            else
            {
                if (!string.IsNullOrEmpty(UserEmail)) 
                    p.Set(ParamUserEmail, this.UserEmail);
                
                if (!string.IsNullOrEmpty(UserPassword)) 
                    p.Set(ParamUserPassword, context.Encrypt(this.UserPassword));
                
                // A PageID equal to "Default" in any letter case counts as no page and is not
                // stored.
                if (!string.IsNullOrEmpty(PageID) && !string.Equals(DefaultPageID, PageID, StringComparison.CurrentCultureIgnoreCase))
                {
                    // From a comma-separated list only the last entry is kept, and the property
                    // itself is overwritten: "111,222,333" becomes "333", both in PageID and in
                    // the stored value. GetUpperBound(0) is the last index of the split array.
                    if (PageID.Contains(","))
                    {
                        string[] page = PageID.Split(',');
                        PageID = page[page.GetUpperBound(0)];
                    }
                    p.Set(ParamPageID, this.PageID);
                }

                // KeyType is always written for a custom connection, but AppID and the encrypted
                // app secret are written only when the mode is exactly Custom.
                p.Set(ParamKeyType, KeyType);
                if (KeyType == KeyMode.Custom) 
                    p.Set(ParamAppID, this.AppID);
                
                if (KeyType == KeyMode.Custom)
                {
                    // An empty secret is not stored, so APPSECRET stays absent and the next Load
                    // keeps whatever secret the binder already held.
                    if (!string.IsNullOrEmpty(AppSecret) && context != null) 
                        p.Set(ParamAppSecret, context.Encrypt(AppSecret));
                }

                // Written even when false, so AUTOEXTEND is present for every custom connection.
                p.Set(ParamAutoExtend, bAutoExtendToken);
            }
        }
    }
}
