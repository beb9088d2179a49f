/*
 * Base binder for Twitter actions. It holds the consumer keys, screen name, OAuth tokens, SSL flag
 * and proxy settings that derived binders share. Load infers the key mode and proxy authentication
 * from which parameters are present, decrypting secrets through the context. Save writes back only
 * the groups that the current key mode and proxy type use. Derived binders call base Load and Save
 * before handling their own parameters.
 */
using System;
using BelveNex.Plugins.Network.Actions;
using BelveNex.Common;

namespace BelveNex.Plugins.Network.Binders.Twitter
{
    public class TwitterControlBinder : GenericBinder
    {
        #region Parameters

        /// <summary>
        /// Keys as stored in AmlParam; derived binders add their own alongside these.
        /// </summary>
        public const string PConsumerKey = "CONSUMERKEY";
        public const string PConsumerSecret = "CONSUMERSECRET";
        public const string PScreenName = "SCREENNAME";
        public const string PAccessToken = "ACCESSTOKEN";
        public const string PSecretToken = "SECRETTOKEN";
        public const string PEnableSsl = "ENABLESSL";

        public const string PProxyType = "PROXYTYPE";
        public const string PProxyPort = "PROXYPORT";
        public const string PProxyServer = "PROXYSERVER";
        public const string PProxyUser = "PROXYUSERNAME";
        public const string PProxyPassword = "PROXYPASSWORD";

        /// <summary>
        /// Proxy port used when PROXYPORT is absent; Save omits the port when it equals this text.
        /// </summary>
        public const string Default_ProxyPort = "808";
        public const string TwitterPassPhrase = "YOUR-CRYPT-PASSPHRASE";

        #endregion

        #region Variables

        /// <summary>
        /// Custom when both a consumer key and a secret were stored, Default otherwise.
        /// </summary>
        private KeyMode _AuthType;
        private string _ConsumerKey;
        private string _ConsumerSecret;
        private string _ScreenName;
        private bool _bEnableSsl;
        private string _AccessToken;
        private string _SecretToken;

        private SlimProxyType _ProxyType;
        private bool _bUseAuth;
        private string _ProxyServer;
        private string _ProxyUser;
        private string _ProxyPort;
        private string _ProxyPassword;

        #endregion

        public TwitterControlBinder()
        {
        }

        #region Properties

        public KeyMode AuthType
        {
            get { return _AuthType; }
            set { _AuthType = value; RaisePropertyChanged("AuthType"); }
        }

        public string ConsumerKey
        {
            get { return _ConsumerKey; }
            set { _ConsumerKey = value; RaisePropertyChanged("ConsumerKey"); }
        }

        public string ConsumerSecret
        {
            get { return _ConsumerSecret; }
            set { _ConsumerSecret = value; RaisePropertyChanged("ConsumerSecret"); }
        }

        public string ScreenName
        {
            get{return _ScreenName;}
            set{_ScreenName = value; RaisePropertyChanged("ScreenName");}
        }

        public bool bEnableSsl
        {
            get { return _bEnableSsl; }
            set { _bEnableSsl = value; RaisePropertyChanged("bEnableSsl"); }
        }

        public string AccessToken
        {
            get { return _AccessToken; }
            set { _AccessToken = value; RaisePropertyChanged("AccessToken"); }
        }

        public string SecretToken
        {
            get { return _SecretToken; }
            set{_SecretToken = value; RaisePropertyChanged("SecretToken");}
        }

        public SlimProxyType ProxyType
        {
            get { return _ProxyType; }
            set { _ProxyType = value; RaisePropertyChanged("ProxyType"); }
        }

        public bool bUseAuth
        {
            get { return _bUseAuth; }
            set { _bUseAuth = value; RaisePropertyChanged("bUseAuth"); }
        }

        public string ProxyServer
        {
            get { return _ProxyServer; }
            set { _ProxyServer = value; RaisePropertyChanged("ProxyServer"); }
        }

        public string ProxyUser
        {
            get { return _ProxyUser; }
            set { _ProxyUser = value; RaisePropertyChanged("ProxyUser"); }
        }

        public string ProxyPort
        {
            get { return _ProxyPort; }
            set { _ProxyPort = value; RaisePropertyChanged("ProxyPort"); }
        }

        public string ProxyPassword
        {
            get { return _ProxyPassword; }
            set { _ProxyPassword = value; RaisePropertyChanged("ProxyPassword"); }
        }
        #endregion

        #region Required Parameters
        /// <summary>
        /// Throws only when ScreenName is null; an empty string is returned unchanged.
        /// </summary>
        public string RScreenName
        {
            get
            {
                if (this.ScreenName == null)
                    throw new MissingRequiredParameterException(PScreenName);
                return this.ScreenName;
            }
        }

        #endregion

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            #region Consumer keys
            // Custom keys are used only when both key and secret are stored. The secret is
            // decrypted only with a context; otherwise ConsumerSecret keeps its previous value.
            if (!string.IsNullOrWhiteSpace(p.GetString(PConsumerKey))
                && !string.IsNullOrWhiteSpace(p.GetString(PConsumerSecret)))
            {
                AuthType = KeyMode.Custom;
                ConsumerKey = p.GetString(PConsumerKey);

                if (context != null && !string.IsNullOrWhiteSpace(p.GetString(PConsumerSecret)))
                {
                    string decrypt = p.GetString(PConsumerSecret);
                    ConsumerSecret = context.Decrypt(decrypt);
                }
            }
            else
                AuthType = KeyMode.Default;
            #endregion

            ScreenName = p.GetString(PScreenName);

            #region Oauth
            AccessToken = p.GetString(PAccessToken);
            SecretToken = p.GetString(PSecretToken);
            // SSL is off unless ENABLESSL is stored.
            bEnableSsl = p.GetBoolean(PEnableSsl, false);
            #endregion

            #region Proxy
            // Server and port are read for any proxy type, with the port falling back to 808.
            ProxyType = p.GetEnum<SlimProxyType>(PProxyType, SlimProxyType.None, false);
            
            ProxyServer = p.GetString(PProxyServer);
            ProxyPort = p.GetString(PProxyPort, Default_ProxyPort);

            // Proxy credentials are read only for HTTP proxies. bUseAuth becomes true when a proxy
            // user is stored, and the password is decrypted only when a context is available.
            if (ProxyType == SlimProxyType.Http)
            {
                if (!string.IsNullOrWhiteSpace(p.GetString(PProxyUser))
                    && !string.IsNullOrWhiteSpace(PProxyPassword))
                {
                    bUseAuth = true;
                    ProxyUser = p.GetString(PProxyUser);

                    if (context != null && !string.IsNullOrWhiteSpace(p.GetString(PProxyPassword)))
                    {
                        string decrypt = p.GetString(PProxyPassword);
                        ProxyPassword = context.Decrypt(decrypt);
                    }
                }
            }
            #endregion
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            #region Consumer Keys
            // Consumer keys are written only in Custom mode, so Default mode drops them and the
            // next Load reads Default again. A failed encryption stores an empty secret, which
            // Load then also treats as Default mode.
            if (AuthType == KeyMode.Custom)
            {
                p.Set(PConsumerKey, ConsumerKey);

                if (context != null && !string.IsNullOrWhiteSpace(ConsumerSecret))
                {
                    try
                    {
                        string encrypt = context.Encrypt(ConsumerSecret);
                        p.Set(PConsumerSecret, encrypt);
                    }
                    catch
                    {
                        p.Set(PConsumerSecret, string.Empty);
                    }
                }
            }
            #endregion

            p.Set(PScreenName, ScreenName);

            #region Oauth
            p.Set(PAccessToken, AccessToken);
            p.Set(PSecretToken, SecretToken);
            p.Set(PEnableSsl, bEnableSsl, false);
            #endregion

            #region Proxy
            // Nothing proxy-related is written for None, and only the type is written for non-HTTP
            // proxies. When PROXYTYPE is missing, Load falls back to None.
            if (ProxyType != SlimProxyType.None)
            {
                p.Set(PProxyType, ProxyType);
                if (ProxyType == SlimProxyType.Http)
                {
                    p.Set(PProxyServer, ProxyServer);
                    if (!ProxyPort.Equals(Default_ProxyPort))
                    {
                        p.Set(PProxyPort, ProxyPort);
                    }

                    // Credentials are stored only when authentication is on, and an encryption
                    // failure writes an empty PROXYPASSWORD.
                    if (bUseAuth)
                    {
                        p.Set(PProxyUser, ProxyUser);
                        if (context != null && !string.IsNullOrWhiteSpace(ProxyPassword))
                        {
                            try
                            {
                                string encrypt = context.Encrypt(ProxyPassword);
                                p.Set(PProxyPassword, encrypt);
                            }
                            catch
                            {
                                p.Set(PProxyPassword, string.Empty);
                            }
                        }
                    }
                }
            }
            #endregion
        }
    }
}
