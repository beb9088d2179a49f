/*
 * Gathers the inputs for a login or registration step and holds slots for its results. Inputs are
 * user and app credentials, requested permissions and OAuth dialog settings. The result slots are
 * a FacebookClient, a FacebookOAuthResult and an error value, alongside a token-extension flag and
 * proxy settings. Each property simply stores and returns its backing field, with no checks. It
 * does not implement IDisposable, and it owns nothing that it cleans up.
 */
using Facebook;
using System;
using BelveNex.Plugins.Network.Actions;

namespace BelveNex.Plugins.Network.Constructs
{
    public class FBRegisterConstruct
    {
        private string _Email;
        public string UserEmail { 
            get { return this._Email; }
            set { this._Email = value; } 
        }

        private string _Password;
        public string UserPassword {
            get { return this._Password; }
            set { this._Password = value; }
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

        private string[] _Permissions;
        /// <summary>
        /// The Permissions array is exposed directly. It is null until set, and its entries are not
        /// de-duplicated.
        /// </summary>
        public string[] Permissions {
            get { return this._Permissions; }
            set { this._Permissions = value; }
        }

        private Uri _LoginURL;
        /// <summary>
        /// login_url, redirect_uri, response_type and display keep the lowercase spelling of the
        /// OAuth dialog parameters of those names. redirect_uri is a plain string, while login_url
        /// is already a Uri.
        /// </summary>
        public Uri login_url {
            get { return this._LoginURL; }
            set { this._LoginURL = value; }
        }

        private string _Redirect;
        public string redirect_uri {
            get { return this._Redirect; }
            set { this._Redirect = value; }
        }

        private string _ResponseType;
        public string response_type {
            get { return this._ResponseType; }
            set{ this._ResponseType = value;}
        }

        private string _Display;
        public string display {
            get { return this._Display; }
            set { this._Display = value; }
        }

        private FacebookErrors _ErrorReturn;
        /// <summary>
        /// ErrorReturn holds its type's default value until a caller records something else.
        /// </summary>
        public FacebookErrors ErrorReturn {
            get { return this._ErrorReturn; }
            set { this._ErrorReturn = value; }
        }

        private FacebookClient _FBClient;
        /// <summary>
        /// FBClient holds whatever FacebookClient the caller assigns; this class neither creates
        /// nor disposes it.
        /// </summary>
        public FacebookClient FBClient {
            get { return this._FBClient; }
            set { this._FBClient = value; }
        }

        private FacebookOAuthResult _OAuthRslt;
        public FacebookOAuthResult OAuthRslt {
            get { return this._OAuthRslt; }
            set { this._OAuthRslt = value; }
        }

        private bool _ExtendToken;
        /// <summary>
        /// bExtendToken plays the part of FBConstruct.bAutoExtendToken under a different name. The
        /// two are not linked, so the value must be copied when settings move between the classes.
        /// </summary>
        public bool bExtendToken {
            get { return this._ExtendToken; }
            set { this._ExtendToken = value; }
        }

        private SlimProxyType _ProxyType;
        /// <summary>
        /// These proxy members repeat FBConstruct's set one for one, with bUseAuth again backed by
        /// _HasProxyAuth.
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
        public string ProxyPort {
            get { return this._ProxyPort; }
            set { this._ProxyPort = value; }
        }

        private bool _HasProxyAuth;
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

    }
}
