/*
 * Connects to Google Talk through a Jabber client, using the MsgConstruct obtained in the
 * constructor, either to fetch the account's buddy list or to send one message to a list of
 * recipients. Both public methods build a fresh client and wire its log, error and buddy-list
 * events to the base class handlers. They reset the shared Error and IsBuddyListReceived flags,
 * then poll every 100 ms until login and the buddy list arrive or Error turns non-empty. After
 * their work they wait msg.Delay and log out. Any exception logs the client out and is rethrown as
 * a plain Exception carrying only the message.
 */
using System;
using System.Collections;
using Synoren.IM.Jabber;
using BelveNex.Plugins.Network.Constructs;
using BelveNex.Plugins.Network.Actions;

namespace BelveNex.Plugins.Network
{
    public class GoogleTalkMessageClient : MessageClient
    {
        /// <summary>
        /// Replaced by a new client at the start of each public call, so it only ever holds the
        /// most recent session.
        /// </summary>
        private JabberClient googleTalk;
        private MsgConstruct msg;
        /// <summary>
        /// Handed back by GetBuddyList; the same instance is cleared and refilled on every call, so
        /// a reference returned earlier changes too.
        /// </summary>
        private ArrayList buddyList = new ArrayList();

        public GoogleTalkMessageClient(MsgConstruct data)
            : base(data)
        {
            // The send path writes RecipientNotMember into the object obtained here.
            msg = GetMessage();
        }

        public override ArrayList GetBuddyList()
        {
            try
            {
                googleTalk = new JabberClient();
                googleTalk.Account = msg.Account;
                googleTalk.Password = msg.Password;
                googleTalk.Server = "gmail.com";
                googleTalk.ConnectServer = "talk.google.com";
                googleTalk.ServerPort = Parameters.Default_GTalkPort1;
                googleTalk.ClientAuthMetod = JabberAuthMethod.jamXGoogleToken;

                googleTalk.OnLog += new Synoren.OnLogEventHandler(Messanger_OnLog);
                googleTalk.OnError += new Synoren.OnErrorEventHandler(Messanger_OnError);
                googleTalk.OnReceiveBuddyList += new EventHandler(Messanger_OnReceiveBuddyList);


                // Error is cleared before Login so that error text left from an earlier call does
                // not end the wait at once. The flag is reset so the wait below is for this
                // session's list.
                this.Error = string.Empty;
                this.IsBuddyListReceived = false;
                googleTalk.Login();
                // Polls every 100 ms with no time limit; only Logined turning true or a non-empty
                // Error ends the wait.
                while (!googleTalk.Logined)
                {
                    if (this.Error != string.Empty)
                    {
                        throw new Exception(this.Error);
                    }
                    System.Threading.Thread.Sleep(100);
                }

                if (googleTalk.Logined)
                {
                    // The buddy list is awaited before its keys are copied, and an error during
                    // this wait aborts the same way as one during login.
                    while (!this.IsBuddyListReceived)
                    {
                        if (this.Error != string.Empty)
                        {
                            throw new Exception(this.Error);
                        }

                        System.Threading.Thread.Sleep(100);
                    }

                    buddyList.Clear();
                    // Each key is cast to string, so callers receive plain address strings rather
                    // than buddy objects.
                    foreach (string buddy in googleTalk.BuddyList.Keys)
                    {
                        buddyList.Add(buddy);
                    }


                    System.Threading.Thread.Sleep(msg.Delay);

                    googleTalk.Logout();
                }

            }
            catch (Exception e)
            {
                if (googleTalk != null) googleTalk.Logout();
                // Only the message is kept; the original exception type and stack trace are not
                // passed on.
                throw new Exception(e.Message);
            }

            return buddyList;
        }

        public override void SendMessage()
        {
            try
            {
                googleTalk = new JabberClient();
                googleTalk.Account = msg.Account;
                googleTalk.Password = msg.Password;
                googleTalk.Server = "gmail.com";
                googleTalk.ConnectServer = "talk.google.com";
                googleTalk.ServerPort = Parameters.Default_GTalkPort1;
                googleTalk.ClientAuthMetod = JabberAuthMethod.jamXGoogleToken;

                googleTalk.OnLog += new Synoren.OnLogEventHandler(Messanger_OnLog);
                googleTalk.OnError += new Synoren.OnErrorEventHandler(Messanger_OnError);
                googleTalk.OnReceiveBuddyList += new EventHandler(Messanger_OnReceiveBuddyList);

                this.Error = string.Empty;
                this.IsBuddyListReceived = false;
                googleTalk.Login();
                while (!googleTalk.Logined)
                {
                    if (this.Error != string.Empty)
                    {
                        throw new Exception(this.Error);
                    }

                    System.Threading.Thread.Sleep(100);
                }


                if (googleTalk.Logined)
                {
                    while (!this.IsBuddyListReceived)
                    {
                        if (this.Error != string.Empty)
                        {
                            throw new Exception(this.Error);
                        }

                        System.Threading.Thread.Sleep(100);
                    }



                    string[] receiver;

                    receiver = msg.To.Split(new char[] { ',', ';' });
                    string messageTo;

                    // Held while RecipientNotMember is cleared and rebuilt, excluding any other
                    // code that locks this same client instance.
                    lock (this)
                    {
                        msg.RecipientNotMember = string.Empty;

                        foreach (string e in receiver)
                        {
                            // Buddy list keys are lower-cased addresses.
                            messageTo = e.Trim().ToLower();
                            if (googleTalk.BuddyList.ContainsKey(messageTo))
                            {
                                googleTalk.SendMessage(messageTo, msg.Message);
                            }
                            else
                            {
                                if (msg.RecipientNotMember != string.Empty)
                                {
                                    msg.RecipientNotMember += "," + messageTo;
                                }
                                else
                                {
                                    msg.RecipientNotMember += messageTo;
                                }
                            }
                        }
                    }

                    // Waits msg.Delay after all sends were issued and before Logout.
                    System.Threading.Thread.Sleep(msg.Delay);

                    googleTalk.Logout();
                }


            }
            catch (Exception ex)
            {
                if (googleTalk != null) googleTalk.Logout();
                throw new Exception(ex.Message);
            }
        }

    }
}
