/*
 * Connects to Yahoo Messenger, using the MsgConstruct obtained in the constructor, to fetch the
 * account's buddy list or to deliver one message to the recipients in msg.To. Each public call
 * creates a new YahooClient and wires its log, error and buddy-list events to the base class
 * handlers. It clears Error and IsBuddyListReceived, then polls every 100 ms for login and then
 * the buddy list, throwing as soon as Error is non-empty. Sending picks online or offline delivery
 * from each buddy's status. Every path ends with a logout, and failures are rethrown as a new
 * Exception carrying only the message.
 */
using System;
using System.Collections;
using Synoren.IM.Yahoo;
using BelveNex.Plugins.Network.Constructs;

namespace BelveNex.Plugins.Network
{
    /// <summary>
    /// MessageClient is used to actually do the send and get buddy list processes
    /// </summary>
    public class YahooMessageClient : MessageClient
    {
        private YahooClient yahoo;
        private MsgConstruct msg;
        /// <summary>
        /// Each GetBuddyList call clears and refills this list, then returns this same instance.
        /// </summary>
        private ArrayList buddyList = new ArrayList();


        public YahooMessageClient(MsgConstruct data)
            : base(data)
        {
            msg = GetMessage();
        }

        public override ArrayList GetBuddyList()
        {
            try
            {
                yahoo = new YahooClient();
                yahoo.Account = msg.Account;
                yahoo.Password = msg.Password;

                yahoo.OnLog += new Synoren.OnLogEventHandler(Messanger_OnLog);
                yahoo.OnError += new Synoren.OnErrorEventHandler(Messanger_OnError);
                yahoo.OnReceiveBuddyList += new EventHandler(Messanger_OnReceiveBuddyList);


                // Reset before Login so that leftovers from a prior session cannot end the waits
                // early or skip the buddy-list wait.
                this.Error = string.Empty;
                this.IsBuddyListReceived = false;
                yahoo.Login();
                // Polls every 100 ms with no time limit; only Logined or a non-empty Error ends
                // it.
                while (!yahoo.Logined)
                {
                    if (this.Error != string.Empty)
                    {
                        throw new Exception(this.Error);
                    }

                    System.Threading.Thread.Sleep(100);
                }

                if (yahoo.Logined)
                {
                    // The buddy list must be in hand before its keys are copied or recipients are
                    // checked against it.
                    while (!this.IsBuddyListReceived)
                    {
                        if (this.Error != string.Empty)
                        {
                            throw new Exception(this.Error);
                        }

                        System.Threading.Thread.Sleep(100);
                    }

                    buddyList.Clear();
                    foreach (string buddy in yahoo.BuddyList.Keys)
                    {
                        buddyList.Add(buddy);
                    }


                    System.Threading.Thread.Sleep(msg.Delay);

                    yahoo.Logout();
                }

            }
            catch (Exception e)
            {
                if (yahoo != null) yahoo.Logout();
                // Only the message survives; the original exception type and stack trace are
                // dropped.
                throw new Exception(e.Message);
            }

            return buddyList;
        }

        public override void SendMessage()
        {
            try
            {
                yahoo = new YahooClient();
                yahoo.Account = msg.Account;
                yahoo.Password = msg.Password;

                yahoo.OnLog += new Synoren.OnLogEventHandler(Messanger_OnLog);
                yahoo.OnError += new Synoren.OnErrorEventHandler(Messanger_OnError);
                yahoo.OnReceiveBuddyList += new EventHandler(Messanger_OnReceiveBuddyList);

                this.Error = string.Empty;
                this.IsBuddyListReceived = false;

                yahoo.Login();

                while (!yahoo.Logined)
                {
                    if (this.Error != string.Empty)
                    {
                        throw new Exception(this.Error);
                    }

                    System.Threading.Thread.Sleep(100);
                }


                if (yahoo.Logined)
                {
                    while (!this.IsBuddyListReceived)
                    {
                        if (this.Error != string.Empty)
                        {
                            throw new Exception(this.Error);
                        }

                        System.Threading.Thread.Sleep(100);
                    }

                    // Unlike the other send paths, a msg.Delay wait also runs before sending, so
                    // one send call waits twice that long in addition to login time.
                    System.Threading.Thread.Sleep(msg.Delay);

                    string[] receiver;

                    // Both ',' and ';' separate recipients; entries are only trimmed, not
                    // lower-cased, before the buddy lookup.
                    receiver = msg.To.Split(new char[] { ',', ';' });
                    string messageTo;

                    //Lock the method
                    lock (this)
                    {
                        msg.RecipientNotMember = string.Empty;

                        foreach (string e in receiver)
                        {
                            messageTo = e.Trim();
                            if (yahoo.BuddyList.ContainsKey(messageTo))
                            {
                                YahooBuddy obj = yahoo.BuddyList[messageTo] as YahooBuddy;
                                // Buddies shown offline get an offline message and any other
                                // status a normal one. For To "amy;bob;cat" with amy online, bob
                                // offline and cat not a buddy, amy gets a live message, bob an
                                // offline one, and RecipientNotMember becomes "cat".
                                if (obj.Status != YahooStatus.YAHOO_STATUS_OFFLINE)
                                {
                                    yahoo.SendMessage(messageTo, msg.Message);
                                }
                                else
                                {
                                    yahoo.SendOfflineMessage(messageTo, msg.Message);
                                }
                            }
                            else
                            {
                                // Joins non-buddies with commas, with no leading comma before the
                                // first.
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

                    System.Threading.Thread.Sleep(msg.Delay);

                    // Logout follows the second msg.Delay wait.
                    yahoo.Logout();
                }


            }
            catch (Exception ex)
            {
                if (yahoo != null) yahoo.Logout();
                throw new Exception(ex.Message);
            }
        }
    }
}
