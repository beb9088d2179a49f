/*
 * Implements an XMPP chat client on top of IMBase: it opens a TCP socket, feeds received bytes to
 * an AsynchElementStream, and reacts to each parsed top-level element in aesOnElement. Login is a
 * chain driven by server replies: the stream header, stream:features with SASL mechanisms, the
 * chosen auth exchange, success and a restarted stream, resource bind, session, and then a roster
 * request. The first roster result marks the client logged in and sends online presence.
 * BuddyList, keyed by lowercased roster JID, and GroupList are filled from roster results; the
 * send methods and incoming message and presence handling consult them and raise events for
 * callers. transId numbers outgoing stanzas, and challengeOrder tracks DIGEST-MD5 steps.
 */
using System;
using System.Net;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using Synoren.net;
using System.Xml.XPath;
using System.Xml;
using jabber.protocol;

namespace Synoren.IM.Jabber
{
    //--------------------------------------------------------

    public class JabberBuddy
    {
        /// <summary>
        /// Lowercased JID from the roster item; it is also the key under which the buddy is stored
        /// in BuddyList.
        /// </summary>
        public String Account = "";
        /// <summary>
        /// Roster item name, or Account when the item has no name attribute.
        /// </summary>
        public String Nickname = "";
        /// <summary>
        /// Updated from incoming presence; FireOnBuddyStatusChanged is raised only when this or
        /// StatusMessage actually changes.
        /// </summary>
        public JabberStatus Status = JabberStatus.jsOffline;
        /// <summary>
        /// URL-decoded text of the last presence status element seen for this buddy.
        /// </summary>
        public String StatusMessage = "";
        /// <summary>
        /// Text of the roster item's group child, if any; the same name is also added to the
        /// client's GroupList.
        /// </summary>
        public String Group = "";
        /// <summary>
        /// False for roster subscription none and true for both, to or from; it is also set true
        /// when a subscribed presence arrives.
        /// </summary>
        public bool Subscribe = false;
        public object Tag = null; // Custom data
    }
    
    //--------------------------------------------------------

    public class JabberClient : IMBase
    {
        /// <summary>
        /// Own status text, sent URL-encoded in the presence for online and custom status, with
        /// spaces as %20 rather than '+'; incoming buddy status text is URL-decoded the same way.
        /// </summary>
        public String       StatusMessage = "";
        /// <summary>
        /// Backing value of Status; Logout resets it to offline without sending any presence.
        /// </summary>
        JabberStatus        mStatus = JabberStatus.jsOffline;
        public String       Server
        {
            get { return IMServer; }
            set { IMServer = value; }
        }
        /// <summary>
        /// Host name resolved by DNS for the TCP connection, while Server is used as the stream's
        /// to address; when this is empty, Login falls back to base.Login.
        /// </summary>
        public String       ConnectServer = "";
        public int          ServerPort
        {
            get { return IMServerPort; }
            set { IMServerPort = value; }
        }
        /// <summary>
        /// Chooses which SASL exchange the stream:features handler starts; NTLM has a caption but
        /// no exchange, so choosing it only yields an error.
        /// </summary>
        public JabberAuthMethod ClientAuthMetod = JabberAuthMethod.jamPlain;
        /// <summary>
        /// Raised on an incoming subscribe presence; the handler sets the ref flag to accept, and
        /// if no handler is attached, no reply is sent.
        /// </summary>
        public event OnBuddyAddYouRequestEventHandler OnBuddyAddYouRequest = null;
        /// <summary>
        /// Raised for a known buddy's message that has no body but has a composing chat-state
        /// element.
        /// </summary>
        public event OnBuddyEventHandle OnBuddyTyping = null;
        public event OnBuddyEventHandle OnBuddyTypingPaused = null;


        public JabberStatus Status
        {
            get { return mStatus; }
            set
            {
                // Presence is sent only when the value changes; for example, setting jsAway while
                // online sends show away with no status text. A value with no case, such as
                // jsOffline, disconnects the socket instead. The new value is then stored and
                // OnStatusChanged is raised in every case.
                if (mStatus != value)
                {
                    switch (value) {
                        case JabberStatus.jsOnline:
                            // Online presence: priority 5, a capabilities element and the
                            // URL-encoded StatusMessage; the '+' that UrlEncode produces for a
                            // space is turned into %20.
                            socket.Send(@"<presence><priority>5</priority>" + "<c xmlns=\"http://jabber.org/protocol/caps\" node=\"http://miranda-im.org/caps\" ver=\"0.8.0.8\" ext=\"mood\"/>" + "<status>" + Global.UrlEncode(StatusMessage, Encoding.UTF8).Replace("+", "%20") + "</status></presence>");
                            break;
                        case JabberStatus.jsInvisible:
                            // Invisible presence carries no status text.
                            socket.Send(@"<presence type=""invisible""><priority>5</priority>" + "<c xmlns=\"http://jabber.org/protocol/caps\" node=\"http://miranda-im.org/caps\" ver=\"0.8.0.8\" ext=\"mood\"/></presence>");
                            break;
                        case JabberStatus.jsCustom:
                            // Custom status is sent as show away plus the status text.
                            socket.Send(@"<presence><priority>5</priority>" + "<c xmlns=\"http://jabber.org/protocol/caps\" node=\"http://miranda-im.org/caps\" ver=\"0.8.0.8\" ext=\"mood\"/>" + "<show>away</show>" + "<status>" + Global.UrlEncode(StatusMessage, Encoding.UTF8).Replace("+", "%20") + "</status></presence>");
                            break;
                        case JabberStatus.jsAway:
                            socket.Send(@"<presence><priority>5</priority>" + "<c xmlns=\"http://jabber.org/protocol/caps\" node=\"http://miranda-im.org/caps\" ver=\"0.8.0.8\" ext=\"mood\"/>" + "<show>away</show></presence>");
                            break;
                        default:
                            socket.Disconnect();
                            break;
                    }
                    mStatus = value;
                    FireOnStatusChanged(this, new EventArgs());
                }
            }
        }

        //--------------------------------------------------------

        public static string JabberAuthMethodAsCaption(JabberAuthMethod v)
        {
            // Maps the method to its SASL mechanism name, which is passed to
            // JabberAuth.JabberAuthString and used in error text; values with no case give null.
            switch (v)
            {
                case JabberAuthMethod.jamPlain: { return "PLAIN"; }
                case JabberAuthMethod.jamMD5: { return "DIGEST-MD5"; }
                case JabberAuthMethod.jamXGoogleToken: { return "X-GOOGLE-TOKEN"; }
                case JabberAuthMethod.jamNTLM: { return "NTLM"; }
                default:
                    return null;
            }
        }

        //--------------------------------------------------------

        public override void Logout()
        {
            // The base logout runs first, then per-session state is reset, so a later Login starts
            // a fresh DIGEST-MD5 exchange with empty buddy and group lists.
            base.Logout();
            mStatus = JabberStatus.jsOffline;
            challengeOrder = 1;
            BuddyList.Clear();
            GroupList.Clear();
            // OnLogout is raised only if login had completed, so calling Logout twice fires it
            // once.
            if (Logined)
            {
                Logined = false;
                FireOnLogout(this, new EventArgs());
            }
        }
        
        //--------------------------------------------------------

        private int challengeOrder = 1;
        /// <summary>
        /// Id counter for outgoing iq and message stanzas; it is incremented after each use and not
        /// reset by Logout.
        /// </summary>
        private int transId = 1;

        /// <summary>
        /// Sends a roster set whose item name equals the escaped JID, then a subscribe presence.
        /// BuddyList is not changed here; the buddy is added, with OnAddBuddy, when the server's
        /// roster push comes back through aesOnElement.
        /// </summary>
        public void AddBuddy(string buddy)
        {
            string jid = SecurityElement.Escape(buddy);
            socket.Send(@"<iq type=""set""><query xmlns=""jabber:iq:roster""><item name=""" + jid + @""" jid=""" + jid + @""" subscription=""none""/></query></iq>");
            socket.Send(@"<presence to=""" + jid + @""" type=""subscribe""/>");
        }
        
        /// <summary>
        /// Asks the server to remove the roster item; the buddy leaves BuddyList, with
        /// OnDeleteBuddy, only when a roster push with subscription remove arrives.
        /// </summary>
        public void DeleteBuddy(string buddy)
        {
            socket.Send(@"<iq type=""set""><query xmlns=""jabber:iq:roster""><item jid=""" + SecurityElement.Escape(buddy) + @""" subscription=""remove""/></query></iq>");
        }

        /// <summary>
        /// XMPP ping iq used as a keep-alive; it does nothing before login completes.
        /// </summary>
        public void SendKeepAlive()
        {
            if (!Logined) return;
            socket.Send(@"<iq type=""get"" id=""" + (transId++) + @"""><ping xmlns=""urn:xmpp:ping""/></iq>");
        }
        
        public void SendMessage(string buddy, string message)
        {
            if (!Logined) return;
            // Only keys already in BuddyList are sent to, so the caller must pass the lowercased
            // JID as stored; any other name is dropped silently, with no event.
            if (BuddyList.ContainsKey(buddy))
            {
                // Body text is converted with UnicodeToUtf8 and then XML-escaped; incoming bodies
                // go through Utf8ToUnicode, the matching step.
                socket.Send(@"<message type=""chat"" to=""" + SecurityElement.Escape(buddy) + @""" id=""" + (transId++) + @"""><body>" + Global.XmlEncode(Global.UnicodeToUtf8(message)) + @"</body></message>");
                // OnMessageSent is raised after the send, carrying the original unconverted text.
                FireOnMessageSent(this, buddy, message);
            }
        }

        /// <summary>
        /// Composing chat-state notification, with the same login and BuddyList checks as
        /// SendMessage.
        /// </summary>
        public void SendTypingMessage(string buddy)
        {
            if (!Logined) return;
            if (BuddyList.ContainsKey(buddy))
            {
                socket.Send(@"<message type=""chat"" to=""" + SecurityElement.Escape(buddy) + @""" id=""" + (transId++) + @"""><composing xmlns=""http://jabber.org/protocol/chatstates""/></message>");
            }
        }

        /// <summary>
        /// Paused chat-state notification, sent under the same checks.
        /// </summary>
        public void SendTypingPausedMessage(string buddy)
        {
            if (!Logined) return;
            if (BuddyList.ContainsKey(buddy))
            {
                socket.Send(@"<message type=""chat"" to=""" + SecurityElement.Escape(buddy) + @""" id=""" + (transId++) + @"""><paused xmlns=""http://jabber.org/protocol/chatstates""/></message>");
            }
        }

        public override void Login()
        {
            if (Logined) return;
            // Login is ignored once logged in; challengeOrder is reset so that the first
            // DIGEST-MD5 challenge gets the full digest response.
            challengeOrder = 1;
            if (ConnectServer != "")
            {
                // Any earlier socket is disconnected and replaced, and the four handlers are
                // attached to the new socket before Connect is called.
                if (socket != null) socket.Disconnect();
                socket = new ClientSocket();
                socket.OnConnect += new OnConnectEventHandle(socketOnConnect);
                socket.OnDisconnect += new OnDisconnectEventHandle(socketOnDisconnect);
                socket.OnError += new OnErrorEventHandle(socketOnError);
                socket.OnDataReceive += new OnDataReceiveEventHandle(socketOnDataReceive);
                // Connects to the first address DNS returns for ConnectServer, on ServerPort;
                // socketOnConnect then opens the XML stream.
                socket.Connect(new IPEndPoint(Dns.GetHostEntry(ConnectServer).AddressList[0], IMServerPort));
                FireOnLog(this, "Start login...");
            }
            else
            {
                base.Login();
            }
        }

        protected override void socketOnConnect(object sender)
        {
            FireOnLog(this, "Initialize...");
            // The server answers the stream header with stream:features, which drives
            // authentication.
            sayHello();
        }


        /// <summary>
        /// Incremental XML parser; its OnElement callback delivers each complete top-level stanza
        /// to aesOnElement.
        /// </summary>
        AsynchElementStream aes = new AsynchElementStream();

        public JabberClient()
        {
            // The parser is wired once per client and is not recreated by Login.
            aes.OnElement += new ProtocolHandler(aesOnElement);
        }

        protected override void socketOnDataReceive(object sender, byte[] socketBuffer, int socketBufferSize)
        {
            // The received bytes go to the parser undecoded, so a UTF-8 character split across two
            // reads is kept whole; a parse or handler error is reported.
            byte[] b = new byte[socketBufferSize];
            // Only the first socketBufferSize bytes are valid, so they are copied out before being
            // pushed.
            Array.Copy(socketBuffer, b, socketBufferSize);
            try
            {
                aes.Push(b);
            }
            catch (System.Exception e)
            {
                // Parse failures are reported as an error event instead of propagating into the
                // socket's receive path.
                FireOnError(this, e.Message);
            }
        }

        /// <summary>
        /// Returns the first direct child of root whose Name, including any prefix, equals
        /// nodeName, or null if none does.
        /// </summary>
        private static XmlNode FindSingleNode(XmlNode root, string nodeName)
        {
            foreach (XmlNode child in root.ChildNodes)
            {
                if (child.Name == nodeName) return child;
                foreach (XmlNode grandChild in child.ChildNodes)
                    FindSingleNode(grandChild, nodeName);
            }
            return null;
        }

        /// <summary>
        /// Appends each direct child of root named nodeName to found, in document order; it is used
        /// to collect the mechanism entries of a mechanisms element.
        /// </summary>
        private void FindNodes(XmlNode root, string nodeName, ArrayList found)
        {
            foreach (XmlNode child in root.ChildNodes)
            {
                if (child.Name == nodeName) found.Add(child);
                else
                {
                    foreach (XmlNode grandChild in child.ChildNodes)
                        FindNodes(grandChild, nodeName, found);
                }
            }
        }

        void aesOnElement(Object sender, System.Xml.XmlElement rp)
        {
            // Dispatches each parsed stanza by element name; names not listed are ignored.
            switch (rp.Name)
            {
                case "challenge":// MD5-DIGEST  need responce
                    // Challenges are answered only when DIGEST-MD5 was chosen.
                    if (ClientAuthMetod == JabberAuthMethod.jamMD5)
                    {
                        if (challengeOrder == 1)
                        {
                            // Decodes the base64 challenge and cuts out the quoted nonce and qop
                            // values by string search. For
                            // realm="x",nonce="abc",qop="auth",charset=utf-8, the first cut leaves
                            // abc",qop=..., which gives nonce abc; the second cut gives qop auth.
                            // Each value is expected to be followed by a quote and a comma.
                            byte[] b = Convert.FromBase64String(rp.InnerXml);
                            string a = Encoding.UTF8.GetString(b, 0, b.Length);
                            int pos = a.IndexOf("nonce=\"");
                            a = a.Substring(pos + "nonce=\"".Length, a.Length - "nonce=\"".Length - pos);
                            pos = a.IndexOf("\",");
                            string nonce = a.Substring(0, pos);
                            a = a.Substring(pos + 2, a.Length - 2 - pos);
                            pos = a.IndexOf("qop=\"");
                            a = a.Substring(pos + "qop=\"".Length, a.Length - "qop=\"".Length - pos);
                            pos = a.IndexOf("\",");
                            string qop = a.Substring(0, pos);

                            string mess = "";

                            // The computed digest response is sent, and challengeOrder moves past
                            // 1 so that it is not sent again.
                            mess = JabberAuth.JabberAuthString(JabberAuthMethodAsCaption(ClientAuthMetod), Account, Password, Server, nonce, qop);
                            socket.Send(@"<response xmlns=""urn:ietf:params:xml:ns:xmpp-sasl"">" + mess + @"</response>");
                            challengeOrder++;
                        }
                        else
                        {
                            // Any later challenge is answered with an empty response.
                            socket.Send(@"<response xmlns=""urn:ietf:params:xml:ns:xmpp-sasl""/>");
                        }
                    }

                    break;
                case "failure":
                    // SASL failure: the inner XML, which names the failure condition, is passed on
                    // as the error text.
                    FireOnError(this, rp.InnerXml);

                    break;
                case "message":

                    if (rp.Attributes["from"] != null)
                    {
                        // The sender is lowercased and the resource after '/' is dropped to match
                        // BuddyList keys; for example, Ann@Host/Res becomes ann@host. Messages
                        // from anyone not in BuddyList are ignored.
                        string buddy = rp.Attributes["from"].InnerText.ToLower();
                        if (buddy.IndexOf("/") >= 0) buddy = buddy.Substring(0, buddy.IndexOf("/"));
                        if (BuddyList.ContainsKey(buddy))
                        {
                            XmlNode b = FindSingleNode(rp, "body");
                            // A body takes precedence over chat states. Otherwise composing is
                            // checked both with and without a prefix, because FindSingleNode
                            // compares the qualified Name.
                            if (b != null) FireOnMessage(this, buddy, Global.Utf8ToUnicode(b.InnerText));
                            else
                            {
                                if (FindSingleNode(rp, "cha:composing") != null || FindSingleNode(rp, "composing") != null)
                                {
                                    if (OnBuddyTyping != null) OnBuddyTyping(this, buddy);
                                }
                                else if (FindSingleNode(rp, "paused") != null)
                                {
                                    if (OnBuddyTypingPaused != null) OnBuddyTypingPaused(this, buddy);
                                }
                            }
                        }
                    }
                    break;
                case "presence":
                    // Same lowercase-and-strip-resource step as for messages.
                    string buddy1 = rp.Attributes["from"].InnerText.ToLower();
                    if (buddy1.IndexOf("/") >= 0) buddy1 = buddy1.Substring(0, buddy1.IndexOf("/"));
                    // A subscribe request goes to OnBuddyAddYouRequest; accepting sends subscribed
                    // and a reciprocal subscribe, and rejecting sends unsubscribed.
                    if (rp.Attributes["type"] != null && rp.Attributes["type"].InnerText == "subscribe")
                    {
                        bool IsAccept = false;
                        if (OnBuddyAddYouRequest != null)
                        {
                            OnBuddyAddYouRequest(this, buddy1, ref IsAccept);
                            if (IsAccept)
                            {
                                socket.Send(@"<presence to=""" + SecurityElement.Escape(buddy1) + @""" type=""subscribed""/>");
                                socket.Send(@"<presence to=""" + SecurityElement.Escape(buddy1) + @""" type=""subscribe""/>");
                            }
                            else
                            {
                                socket.Send(@"<presence to=""" + SecurityElement.Escape(buddy1) + @""" type=""unsubscribed""/>");
                            }
                        }
                    }
                    else if (BuddyList.ContainsKey(buddy1))
                    {
                        // Starts from the buddy's current status and text, so a presence that
                        // carries neither leaves them unchanged.
                        JabberBuddy b = (JabberBuddy)BuddyList[buddy1];
                        JabberStatus status = b.Status;
                        string smsg = b.StatusMessage;
                        // A subscribed presence only sets the flag; the status stays as it was.
                        if (rp.Attributes["type"] != null && rp.Attributes["type"].InnerText == "subscribed")
                        {
                            b.Subscribe = true;
                        }
                        else if (rp.Attributes["type"] != null && rp.Attributes["type"].InnerText == "unavailable")
                        {
                            status = JabberStatus.jsOffline;
                        }
                        else
                        {
                            // With a priority child: an error child means offline, show away or
                            // dnd means away, any other show leaves the status as is, and no show
                            // means online. Without priority, a status child alone marks online,
                            // and show away or dnd then overrides that to away.
                            XmlNode node = FindSingleNode(rp, "priority");
                            if (node != null)
                            {
                                if (FindSingleNode(rp, "error") != null) status = JabberStatus.jsOffline;
                                else
                                {
                                    XmlNode node2 = FindSingleNode(rp, "show");
                                    if (node2 != null)
                                    {
                                        if (node2.InnerText == "away" || node2.InnerText == "dnd")
                                            status = JabberStatus.jsAway;
                                    }
                                    else status = JabberStatus.jsOnline;
                                }
                            }
                            else
                            {
                                XmlNode node1 = FindSingleNode(rp, "status");
                                if (node1 != null) status = JabberStatus.jsOnline;
                                XmlNode node2 = FindSingleNode(rp, "show");
                                if (node2 != null)
                                {
                                    if (node2.InnerText == "away" || node2.InnerText == "dnd")
                                        status = JabberStatus.jsAway;
                                }
                            }
                        }
                        XmlNode sNode = FindSingleNode(rp, "status");
                        // Status text is URL-decoded, matching how StatusMessage is encoded in
                        // outgoing presence.
                        if (sNode != null) smsg = Global.UrlDecode(sNode.InnerText, Encoding.UTF8);
                        // OnBuddyStatusChanged fires only when the status or its text differs from
                        // what was stored.
                        if (b.Status != status || b.StatusMessage != smsg)
                        {
                            b.StatusMessage = smsg;
                            b.Status = status;
                            FireOnBuddyStatusChanged(this, buddy1);
                        }
                    }
                    break;
                case "iq":
                    // Reply to the stanza with id auth_0; only an error child is acted on.
                    if (rp.Attributes["id"] != null && rp.Attributes["id"].InnerText == "auth_0")
                    {
                        //Authorisation
                        //If we have incorrect password we have error
                        XmlNode node = FindSingleNode(rp, "error");
                        if (node != null)
                        {
                            FireOnError(this, "Authentication Error: " + node.InnerXml);
                        }
                    }

                    else if (rp.Attributes["type"] != null && rp.Attributes["type"].InnerText == "result" && FindSingleNode(rp, "bind") != null)
                    {
                        // Bind succeeded: the session is started, then the roster is requested,
                        // and its result completes login.
                        socket.Send(@"<iq type=""set"" id=""" + (transId++) + @"""><session xmlns=""urn:ietf:params:xml:ns:xmpp-session""/></iq>");
                        FireOnLog(this, "Request contacts...");
                        socket.Send(@"<iq type=""get"" id=""" + (transId++) + @"""><query xmlns=""jabber:iq:roster""/></iq>");
                    }
                    else
                    {
                        XmlNode node1 = FindSingleNode(rp, "query");
                        // Any other iq carrying a jabber:iq:roster query is treated as either the
                        // roster result or a roster push.
                        if (node1 != null && node1.NamespaceURI == "jabber:iq:roster")
                        {
                            // Holds the last buddy created in this stanza; after the loop, only
                            // that one is reported through OnAddBuddy.
                            JabberBuddy b = null;
                            //message from server
                            foreach (XmlNode child in node1.ChildNodes)
                            {
                                //delete change
                                if (Logined && child.Attributes["subscription"].InnerText == "remove" && BuddyList.ContainsKey(child.Attributes["jid"].InnerText))
                                {
                                    if (BuddyList.ContainsKey(child.Attributes["jid"].InnerText))
                                    {
                                        FireOnDeleteBuddy(this, child.Attributes["jid"].InnerText);
                                        BuddyList.Remove(child.Attributes["jid"].InnerText);
                                    }
                                }
                                else if ((child.Attributes["subscription"].InnerText == "none"
                                       || child.Attributes["subscription"].InnerText == "both"
                                       || child.Attributes["subscription"].InnerText == "to"
                                       || child.Attributes["subscription"].InnerText == "from") && !BuddyList.ContainsKey(child.Attributes["jid"].InnerText.ToLower()))
                                {
                                    // A new entry needs a subscription of none, both, to or from
                                    // and a JID not already present in lowercase form; the
                                    // nickname falls back to the account.
                                    b = new JabberBuddy();
                                    b.Account = child.Attributes["jid"].InnerText.ToLower();
                                    if (child.Attributes["name"] != null)
                                        b.Nickname = child.Attributes["name"].InnerText;
                                    else b.Nickname = b.Account;
                                    if (child.Attributes["subscription"].InnerText == "none")
                                        b.Subscribe = false;
                                    else b.Subscribe = true;
                                    XmlNode gnode = FindSingleNode(child, "group");
                                    if (gnode != null)
                                    {
                                        b.Group = gnode.InnerText;
                                        // GroupList uses the group name as both key and value and
                                        // adds each distinct name once.
                                        if (!GroupList.ContainsKey(gnode.InnerText)) GroupList.Add(gnode.InnerText, gnode.InnerText);
                                    }
                                    BuddyList.Add(b.Account, b);
                                }

                            }
                            // The first roster result finishes login. Events fire in the order
                            // login, group list, buddy list; then setting Status to online sends
                            // the initial presence through the Status setter.
                            if (!Logined)
                            {
                                Logined = true;
                                FireOnLogin(this, new EventArgs());
                                FireOnReceiveGroupList(this, new EventArgs());
                                FireOnReceiveBuddyList(this, new EventArgs());
                                Status = JabberStatus.jsOnline;
                            }
                            else if (b != null)
                            {
                                // On later pushes the newly added buddy is announced; removals
                                // were already announced inside the loop.
                                FireOnAddBuddy(this, b.Account);
                            }
                        }
                    }
                    break;
                case "success":
                    // Authentication is done; the stream header is sent again, and the features
                    // that follow are handled by the case below.
                    FireOnLog(this, "Authentication OK.");
                    sayHello();
                    break;
                case "stream:features":
                    #region sasl-Auth
                    // A session child among the features triggers a resource bind request, whose
                    // result the iq case handles.
                    XmlNode session = FindSingleNode(rp, "session");
                    if (session != null)
                    {
                        socket.Send(@"<iq type=""set"" id=""" + (transId++) + @"""><bind xmlns=""urn:ietf:params:xml:ns:xmpp-bind""/></iq>");
                    }
                    // The offered mechanisms are logged. The mechanism set in ClientAuthMetod is
                    // then used whether or not it appears in that list, and only if at least one
                    // mechanism was offered.
                    XmlNode node3 = FindSingleNode(rp, "mechanisms");
                    if (node3 != null)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append("Server support authentication method: ");
                        ArrayList al = new ArrayList();
                        FindNodes(node3, "mechanism", al);
                        foreach (XmlNode n in al)
                            sb.Append(n.InnerText + ",");
                        if (al.Count > 0)
                        {
                            FireOnLog(this, sb.ToString());
                            if (ClientAuthMetod == JabberAuthMethod.jamXGoogleToken)
                            {
                                string response = "";
                                response = JabberAuth.JabberAuthString(JabberAuthMethodAsCaption(ClientAuthMetod), Account, Password, Server, "", "");
                                
                                // An empty token from JabberAuthString is reported as a failure,
                                // and no auth is sent.
                                if (response == "")
                                {
                                    FireOnError(this, "Authentication(X-GOOGLE-TOKEN) fail.");
                                }
                                else
                                {
                                    socket.Send(@"<auth xmlns=""urn:ietf:params:xml:ns:xmpp-sasl"" mechanism=""X-GOOGLE-TOKEN"">" + response + @"</auth>");
                                }
                            }
                            else if (ClientAuthMetod == JabberAuthMethod.jamMD5)
                            {
                                // DIGEST-MD5 starts with an empty auth element; the credentials go
                                // in the answer to the challenge case above.
                                socket.Send(@"<auth xmlns=""urn:ietf:params:xml:ns:xmpp-sasl"" mechanism=""DIGEST-MD5""/>");
                            }
                            else if (ClientAuthMetod == JabberAuthMethod.jamPlain)
                            {
                                // PLAIN sends the credentials string built by JabberAuthString
                                // directly inside the auth element.
                                socket.Send(@"<auth mechanism=""PLAIN"" xmlns=""urn:ietf:params:xml:ns:xmpp-sasl"">" + JabberAuth.JabberAuthString(JabberAuthMethodAsCaption(ClientAuthMetod), Account, Password, Server, "", "") + "</auth>");
                            }
                            else
                            {
                                // Remaining methods, such as NTLM, only raise an error.
                                FireOnError(this, JabberAuthMethodAsCaption(ClientAuthMetod) + " do not implemement.");
                            }
                        }
                    }
                    #endregion
                    break;
            }
        }

        void sayHello()
        {

            // Opens a version 1.0 client XML stream addressed to IMServer; it is called on connect
            // and again after SASL success, because the stream restarts at that point.
            string sent = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><stream:stream to=\"" + SecurityElement.Escape(IMServer) + "\" xmlns=\"jabber:client\" xmlns:stream=\"http://etherx.jabber.org/streams\" xml:lang=\"en\" version=\"1.0\">";
            socket.Send(sent);
        }
    }
}
