/*
 * Binds settings for sending an instant message: the service, account, recipient, message, a delay
 * and a port-check flag. Load and Save map each property to its key, decrypting and encrypting the
 * password through the context. The R-prefixed properties validate on read, throwing for a blank
 * user name or recipient or a non-numeric delay.
 */
using System;
using BelveNex.Common;
using BelveNex.Plugins.Network.Actions;
using System.Net.Sockets;

namespace BelveNex.Plugins.Network.Binders.SendIM
{
    public class SendIMBinder : GenericBinder
    {
        #region Parameters
        public const string PServiceType = "SERVICE";
        public const string PUsername = "USERNAME";
        public const string PPassword = "PASSWORD";
        public const string PTo = "TO";
        public const string PDelay = "DELAY";
        public const string PMessage = "MESSAGE";
        public const string PCheckPort = "CHECKPORT";
        /// <summary>
        /// Default delay in seconds, as text; Save omits DELAY when it equals this value.
        /// </summary>
        public const string DDelay = "5";
        #endregion

        #region Variables

        private IMServiceType _ServiceType;
        private string _Username;
        private string _Password;
        private string _To;
        private string _Message;
        private string _Delay;
 	private bool _IsCheckPort;

        #endregion

        #region Properties

         public IMServiceType ServiceType
        {
            get { return _ServiceType; }
            set { _ServiceType = value; RaisePropertyChanged("ServiceType"); }
        }

         public string Username
         {
             get { return _Username; }
             set { _Username = value; RaisePropertyChanged("Username"); }
         }

         /// <summary>
         /// Password and To raise no change notification, unlike the other properties.
         /// </summary>
         public string Password
         {
             get { return _Password; }
             set { _Password = value; }
         }

         public string To
         {
             get { return _To; }
             set { _To = value; }
         }

         public string Message
         {
             get { return _Message; }
             set { _Message = value; RaisePropertyChanged("Message"); }
         }

         public string Delay
         {
             get { return _Delay; }
             set { _Delay = value; RaisePropertyChanged("Delay"); }
         }

         public bool IsCheckPort
         {
             get { return _IsCheckPort; }
             set { _IsCheckPort = value; RaisePropertyChanged("IsCheckPort"); }
         }

        #region Required Properties
        

        public string RUsername
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Username))
                    throw new MissingRequiredParameterException(PUsername);
                return Username;
            }
        }

        public string RTo
        {
            get
            {
                if (string.IsNullOrWhiteSpace(To))
                    throw new MissingRequiredParameterException(PTo);
                return To;
            }
        }

        /// <summary>
        /// Parses Delay as whole seconds and returns milliseconds, so the default 5 gives 5000. A
        /// non-integer or null Delay throws FormatException carrying DELAY.
        /// </summary>
        public int RDelay
        {
            get
            {
                int result;
                if (!int.TryParse(Delay, out result))
                    throw new FormatException(PDelay);
                return result*1000;
            }
        }
        #endregion

        #endregion

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // The service defaults to YahooMessenger when SERVICE is absent.
            ServiceType = p.GetEnum(PServiceType, IMServiceType.YahooMessenger, false);
 
            Username = p.GetString(PUsername);
            // PASSWORD is decrypted only when present; otherwise Password keeps its previous
            // value.
            if (p.Has(PPassword))
            {
                Password = context.Decrypt(p.GetString(PPassword));
            }
            To = p.GetString(PTo);
            Delay = p.GetString(PDelay, DDelay);

            Message = p.GetString(PMessage);

            // The port check is on unless CHECKPORT says otherwise.
            IsCheckPort = p.GetBoolean(PCheckPort, true);
        }
        
        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set(PServiceType, ServiceType);
            p.Set(PUsername, Username);
            // PASSWORD is written on every save, passed through the context's encryption.
            p.Set(PPassword, context.Encrypt(Password));
            p.Set(PTo, To);
            // A blank delay or one equal to the default is left out, and Load restores it as 5.
            if (!string.IsNullOrWhiteSpace(Delay) && !Delay.Equals(DDelay))
            {
                p.Set(PDelay, Delay);
            }
            p.Set(PMessage, Message);
            p.Set(PCheckPort, IsCheckPort, true);
        }
    }
}
