using System;
using System.Collections;

namespace Synoren.IM
{
    /// <summary>
    /// Base for the instant-messaging backends: it holds contacts, groups, sign-in state and
    /// credentials, and it exposes the events that the host subscribes to. Subclasses override
    /// Login and Logout and raise the Fire* helpers.
    /// </summary>
    public class IMBase
    {
        #region Public member variables
        /// <summary>
        /// Contacts keyed by account id. Subclasses store their own buddy type as the value and
        /// cast it back on read.
        /// </summary>
        public Hashtable BuddyList;

        /// <summary>
        /// Group names, each stored as both key and value, so ContainsKey is the only lookup
        /// needed.
        /// </summary>
        public Hashtable GroupList;

        /// <summary>
        /// Set by the subclass once the server confirms sign-in. It only gates behaviour and does
        /// not track the connection.
        /// </summary>
        public bool Logined;

        public bool auto_login;

        public string Account;

        public string Password;


        public IMPlugin Tag;

        #endregion


        #region Constructors
        public IMBase()
        {
            
            BuddyList = new Hashtable();

            GroupList = new Hashtable();


            Logined = false;
            auto_login = false;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// The base version only logs and clears Logined. An override has to clear its own session
        /// state and raise OnLogout itself.
        /// </summary>
        public virtual void Logout()
        {
            BelveNex.Diagnostics.Log.AddEntry(BelveNex.Diagnostics.EntrySeverity.Info, "Page BackEnd Logout", Extensions.GetCallingMethod());

            Logined = false;
        }

        /// <summary>
        /// The base version only logs. All of the real sign-in work is done in the override.
        /// </summary>
        public virtual void Login()
        {
            BelveNex.Diagnostics.Log.AddEntry(BelveNex.Diagnostics.EntrySeverity.Info, "Page BackEnd Login", Extensions.GetCallingMethod());
        }

        #endregion

        /* 
         * here are some events for 
         * new messages and so on
        */
        #region Events
        public event OnMessageEventHandler OnMessage;
        /// <summary>
        /// Each Fire* helper reads the event field and invokes it only when someone is subscribed,
        /// so raising an event with no handlers does nothing.
        /// </summary>
        protected void FireOnMessage(object sender, string buddy, string message)
        {
            if (OnMessage != null) OnMessage(sender, buddy, message);
        }


        public event OnOfflineMessageEventHandler OnOfflineMessage;
        protected void FireOnOfflineMessage(object sender, string buddy, string message, DateTime message_time)
        {
            if (OnOfflineMessage != null) OnOfflineMessage(sender, buddy, message, message_time);
        }


        public event EventHandler OnReceiveBuddyList;
        protected void FireOnReceiveBuddyList(object sender, EventArgs e)
        {
            if (OnReceiveBuddyList != null) OnReceiveBuddyList(sender, e);
        }

        public event EventHandler OnReceiveGroupList;
        protected void FireOnReceiveGroupList(object sender, EventArgs e)
        {
            if (OnReceiveGroupList != null) OnReceiveGroupList(sender, e);
        }


        public event EventHandler OnLogin;
        protected void FireOnLogin(object sender, EventArgs e)
        {
            if (OnLogin != null) OnLogin(sender, e);
        }
        public event EventHandler OnLogout;
        protected void FireOnLogout(object sender, EventArgs e)
        {
            if (OnLogout != null) OnLogout(sender, e);
        }


        public event OnStatusChangedEventHandler OnStatusChanged;
        protected void FireOnStatusChanged(object sender, EventArgs e)
        {
            if (OnStatusChanged != null) OnStatusChanged(sender, e);
        }


        public event OnBuddyStatusChangedEventHandler OnBuddyStatusChanged;
        protected void FireOnBuddyStatusChanged(object sender, string buddy)
        {
            if (OnBuddyStatusChanged != null) OnBuddyStatusChanged(sender, buddy);
        }
        

        public event OnAddBuddyEventHandler OnAddBuddy;
        protected void FireOnAddBuddy(object sender, string buddy)
        {
            if (OnAddBuddy != null) OnAddBuddy(sender, buddy);
        }

        public event OnDeleteBuddyEventHandler OnDeleteBuddy;
        protected void FireOnDeleteBuddy(object sender, string buddy)
        {
            if (OnDeleteBuddy != null) OnDeleteBuddy(sender, buddy);
        }



        public event OnErrorEventHandler OnError;
        protected void FireOnError(object sender, string message)
        {
            if (OnError != null) OnError(sender, message);
        }



        
        public event OnLogEventHandler OnLog;
        protected void FireOnLog(object sender, string message)
        {
            if (OnLog != null) OnLog(sender, message);
        }


        #endregion
    }

}
