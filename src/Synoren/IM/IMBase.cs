/*
 * Base for instant-messaging clients. It holds account details, buddy and group tables and a
 * ClientSocket, and exposes events that subclasses raise through the protected Fire methods, each
 * of which does nothing when no handler is attached. Login builds a fresh socket, wires its
 * connect, disconnect, error and data callbacks to the overridable socketOn methods, then connects
 * to IMServer and IMServerPort, which stay empty and zero unless a subclass sets them.
 * socketOnConnect and socketOnDataReceive are empty here, so the protocol itself lives in
 * overrides. OSCARBuddy holds one buddy's group and buddy IDs, account and an arbitrary tag.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Collections;
using Synoren.net;
using System.Security.Cryptography.X509Certificates;

namespace Synoren.IM
{
    public class IMBase
    {
        public bool Logined = false;
        public bool auto_login = false;
        public Hashtable BuddyList = new Hashtable();
        public Hashtable GroupList = new Hashtable();
        /// <summary>
        /// Replaced on each Login; this initial socket is only disconnected there and is never
        /// connected.
        /// </summary>
        protected ClientSocket socket = new ClientSocket();
        protected string IMServer = "";
        protected int IMServerPort = 0;
        private string mAccount;


        public event OnBuddyEventHandle OnBuddyStatusChanged;
        public event OnBuddyEventHandle OnDeleteBuddy;
        public event OnBuddyEventHandle OnAddBuddy;

        public event OnMessageEventHandler OnMessageSent;
        protected void FireOnMessageSent(object sender, string buddy, string message)
        {
            if (OnMessageSent != null)
                OnMessageSent(sender, buddy, message);
        }

        public event OnMessageEventHandler OnMessage;
        protected void FireOnMessage(object sender, string buddy, string message)
        {
            if (OnMessage != null)
                OnMessage(sender, buddy, message);
        }

        public event OnOfflineMessageEventHandler OnOfflineMessage;
        protected void FireOnOfflineMessage(object sender, string buddy, string message, DateTime receivedDateTime)
        {
            if (OnOfflineMessage != null)
                OnOfflineMessage(sender, buddy, message, receivedDateTime);
        }

        public event OnOfflineMessageEventHandler OnOfflineMessageSent;
        protected void FireOnOfflineMessageSent(object sender, string buddy, string message, DateTime receivedDateTime)
        {
            if (OnOfflineMessageSent != null)
                OnOfflineMessageSent(sender, buddy, message, receivedDateTime);
        }

        public event OnLogEventHandler OnLog;


        public event OnErrorEventHandler OnError;

        public event EventHandler OnLogout;
        public event EventHandler OnStatusChanged;
        public event EventHandler OnLogin;
        public event EventHandler OnNicknameChanged;
        public event EventHandler OnReceiveBuddyList;
        public event EventHandler OnReceiveGroupList;

        public string Account
        {
            // Stores the account lower-cased, so "User@Host" reads back as "user@host".
            set { mAccount = value.ToLower(); }
            get { return mAccount; }
        }


        public string Password;


        protected void FireOnBuddyStatusChanged(object sender, string buddy)
        {
            if (OnBuddyStatusChanged != null) OnBuddyStatusChanged(sender, buddy);
        }

        protected void FireOnDeleteBuddy(object sender, string buddy)
        {
            if (OnDeleteBuddy != null) OnDeleteBuddy(sender, buddy);
        }

        protected void FireOnAddBuddy(object sender, string buddy)
        {
            if (OnAddBuddy != null) OnAddBuddy(sender, buddy);
        }

        protected void FireOnLog(object sender, string log)
        {
            if (OnLog != null) OnLog(sender, log);
        }

        /// <summary>
        /// Unlike the other Fire methods this one is public, so outside code can raise OnError too.
        /// </summary>
        public void FireOnError(object sender, string error)
        {
            if (OnError != null) OnError(sender, error);
        }

        protected void FireOnLogout(object sender, EventArgs e)
        {
            if (OnLogout != null)
                OnLogout(sender, e);
        }

        protected void FireOnLogin(object sender, EventArgs e)
        {
            if (OnLogin != null)
                OnLogin(sender, e);
        }

        protected void FireOnStatusChanged(object sender, EventArgs e)
        {
            if (OnStatusChanged != null)
                OnStatusChanged(sender, e);
        }
        protected void FireOnNicknameChanged(object sender, EventArgs e)
        {
            if (OnNicknameChanged != null)
                OnNicknameChanged(sender, e);
        }

        protected void FireOnReceiveGroupList(object sender, EventArgs e)
        {
            if (OnReceiveGroupList != null)
                OnReceiveGroupList(sender, e);
        }

        protected void FireOnReceiveBuddyList(object sender, EventArgs e)
        {
            if (OnReceiveBuddyList != null)
                OnReceiveBuddyList(sender, e);
        }

        /// <summary>
        /// Does nothing once Logined is true. Any existing socket is disconnected and replaced, and
        /// the handlers are attached before Connect so the new connection's callbacks reach this
        /// object. The server name is resolved through DNS and only the first address returned is
        /// used. The log entry is raised after Connect returns.
        /// </summary>
        public virtual void Login()
        {
            if (Logined) return;
            if (socket != null) socket.Disconnect();
            socket = new ClientSocket();
            socket.OnConnect = new OnConnectEventHandle(this.socketOnConnect);
            socket.OnDisconnect = new OnDisconnectEventHandle(this.socketOnDisconnect);
            socket.OnError = new OnErrorEventHandle(this.socketOnError);
            socket.OnDataReceive = new OnDataReceiveEventHandle(this.socketOnDataReceive);

            socket.Connect(new IPEndPoint(
                System.Net.Dns.GetHostEntry(this.IMServer).AddressList[0],
                this.IMServerPort
                ));
            FireOnLog(this, "Start login...");
        }

        public IMBase()
        {
            // Both settings are static on ServicePointManager, so they apply to the whole process:
            // requests skip the Expect: 100-continue handshake, and a server certificate is
            // accepted only when the policy check reports no errors.
            System.Net.ServicePointManager.Expect100Continue = false;
            System.Net.ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Disconnects only when a socket exists and is connected; Logined is not changed here.
        /// </summary>
        public virtual void Logout()
        {
            if (socket != null && socket.Connected) socket.Disconnect();
        }

        protected virtual void socketOnConnect(object sender)
        {
        }
        /// <summary>
        /// A dropped connection runs Logout, so an override of Logout also runs on disconnect.
        /// </summary>
        protected virtual void socketOnDisconnect(object sender)
        {
            Logout();
        }

        /// <summary>
        /// Forwards socket errors to OnError with this client, not the socket, as sender.
        /// </summary>
        protected virtual void socketOnError(object sender, string ex)
        {
            if (OnError != null) OnError(this, ex);
        }

        protected virtual void socketOnDataReceive(object sender, byte[] socketBuffer, int socketBufferSize)
        {
        }
    }
}

namespace Synoren
{
    public class OSCARBuddy
    {
        /// <summary>
        /// IDs default to zero and Account to empty until they are set.
        /// </summary>
        public int BuddyID = 0;
        public int GroupID = 0;
        public string Account = "";
        public object Tag = null;
        public OSCARBuddy()
        {
        }
    }
}
