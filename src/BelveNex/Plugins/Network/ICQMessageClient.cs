/*
 * Connects to ICQ, using the MsgConstruct obtained in the constructor, to fetch the account's
 * buddy list or to send one message to the recipients in msg.To. Each public call creates a new
 * ICQClient with only account and password set and wires its events to the base class handlers. It
 * then clears Error and IsBuddyListReceived and polls every 100 ms, first for login and then for
 * the buddy list, aborting as soon as Error is non-empty. The work is followed by a wait of
 * msg.Delay and a logout. On any exception the client is logged out and a new Exception with just
 * the message is thrown.
 */
using System;
using System.Collections;
using Synoren.IM.ICQ;
using BelveNex.Plugins.Network.Constructs;

namespace BelveNex.Plugins.Network
{
    /// <summary>
    /// MessageClient is used to actually do the send and get buddy list processes
    /// </summary>
    public class ICQMessageClient : MessageClient
    {
        private ICQClient icq;
        private MsgConstruct msg;
        /// <summary>
        /// Cleared and refilled by each GetBuddyList call, and this same instance is handed back to
        /// the caller.
        /// </summary>
        private ArrayList buddyList = new ArrayList();

        public ICQMessageClient(MsgConstruct data)
            : base(data)
        {
            msg = GetMessage();
        }

        public override ArrayList GetBuddyList()
        {
            try
            {
                icq = new ICQClient();
                icq.Account = msg.Account;
                icq.Password = msg.Password;

                icq.OnLog += new Synoren.OnLogEventHandler(Messanger_OnLog);
                icq.OnError += new Synoren.OnErrorEventHandler(Messanger_OnError);
                icq.OnReceiveBuddyList += new EventHandler(Messanger_OnReceiveBuddyList);


                // Reset before Login so that a stale error or flag from a prior session cannot end
                // the waits below early.
                this.Error = string.Empty;
                this.IsBuddyListReceived = false;
                icq.Login();
                // Waits with no time limit; only a successful login or an error report stops it.
                while (!icq.Logined)
                {
                    if (this.Error != string.Empty)
                    {
                        throw new Exception(this.Error);
                    }

                    System.Threading.Thread.Sleep(100);
                }

                if (icq.Logined)
                {
                    while (!this.IsBuddyListReceived)
                    {
                        if (this.Error != string.Empty)
                        {
                            throw new Exception(this.Error);
                        }

                        System.Threading.Thread.Sleep(100);
                    }

                    // Cleared first so that a repeated call does not keep addresses from the
                    // previous one.
                    buddyList.Clear();
                    foreach (string buddy in icq.BuddyList.Keys)
                    {
                        buddyList.Add(buddy);
                    }


                    System.Threading.Thread.Sleep(msg.Delay);

                    icq.Logout();
                }

            }
            catch (Exception e)
            {
                if (icq != null) icq.Logout();
                // Callers receive only the message text, not the original exception type or stack
                // trace.
                throw new Exception(e.Message);
            }

            return buddyList;
        }

        public override void SendMessage()
        {
            try
            {
                icq = new ICQClient();
                icq.Account = msg.Account;
                icq.Password = msg.Password;

                icq.OnLog += new Synoren.OnLogEventHandler(Messanger_OnLog);
                icq.OnError += new Synoren.OnErrorEventHandler(Messanger_OnError);
                icq.OnReceiveBuddyList += new EventHandler(Messanger_OnReceiveBuddyList);

                this.Error = string.Empty;
                this.IsBuddyListReceived = false;
                icq.Login();
                while (!icq.Logined)
                {
                    if (this.Error != string.Empty)
                    {
                        throw new Exception(this.Error);
                    }

                    System.Threading.Thread.Sleep(100);
                }


                if (icq.Logined)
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

                    // Both ',' and ';' split recipients, and an entry such as " 123 " is trimmed
                    // to "123" before lookup.
                    receiver = msg.To.Split(new char[] { ',', ';' });
                    string messageTo;

                    lock (this)
                    {
                        msg.RecipientNotMember = string.Empty;

                        foreach (string e in receiver)
                        {
                            // Unlike the Google Talk client, no lower-casing is applied, so the
                            // entry is looked up as written.
                            messageTo = e.Trim();
                            if (icq.BuddyList.ContainsKey(messageTo))
                            {
                                icq.SendMessage(messageTo, msg.Message);
                            }
                            else
                            {
                                // Non-buddies are gathered comma-separated. For To "1;2;3" with
                                // only 2 a buddy, the message goes to 2 and RecipientNotMember
                                // becomes "1,3".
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

                    // Waits msg.Delay after the sends and before Logout.
                    System.Threading.Thread.Sleep(msg.Delay);

                    icq.Logout();
                }


            }
            catch (Exception ex)
            {
                if (icq != null) icq.Logout();
                throw new Exception(ex.Message);
            }
        }

    }
}
