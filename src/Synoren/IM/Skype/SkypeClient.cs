/*
 * Runs a Skype session through the imo web service: Login fetches session cookies, then a queued
 * handshake obtains an ssid and signs the account on. Two background threads, started by the
 * constructor, share state. postDataWorker sends queued RequestItem posts one at a time, and
 * postAckWorker polls with an empty ack post once the login has been sent. Both threads hand each
 * response to processData, which raises login, message, buddy and group events and updates
 * BuddyList and GroupList. The public actions (SendMessage, AddBuddy, DeleteBuddy, the Status
 * setter, Logout) only build a JSON envelope and queue it, so their effect shows up later on the
 * worker thread.
 */
using System;
using System.Text;
using System.Net;
using System.Threading;
using System.Collections;
using System.Globalization;
using System.Web;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Synoren.IM.Skype
{
    /// <summary>
    /// Talks to the remote service only through the requestItems queue and the two worker threads.
    /// The counters ackId, _seqId and msg_request_id, plus the ssid and the xid/iat cookies, are
    /// shared by every request builder and by both threads.
    /// </summary>
    public class SkypeClient : IMBase
    {
        /// <summary>
        /// Filled from the alias in the signed_on account message, so it stays empty until the
        /// server confirms the login.
        /// </summary>
        public string Nickname = "";

        /// <summary>
        /// Sent as the User-Agent of every request: the home page GET, the queued posts and the ack
        /// polls.
        /// </summary>
        private const string UserAgent = "Mozilla/5.0 (Windows NT 5.1; rv:18.0) Gecko/20100101 Firefox/18.0";
        /// <summary>
        /// Holds the wanted status even while logged out. After signed_on it is pushed to the
        /// server again through the Status setter.
        /// </summary>
        public SkypeStatus mStatus;
        /// <summary>
        /// Setting this while logged out only stores the value. The same value is then sent when
        /// the server reports signed_on.
        /// </summary>
        public SkypeStatus Status
        {
            get
            {
                return mStatus;
            }
            // The value is stored first, so the signed_on handler can replay it later with Status
            // = mStatus.
            set
            {
                mStatus = value;

                // While logged in, the set_status request is only queued, so OnStatusChanged fires
                // before the server has seen the new status.
                if (Logined)
                {
                    // For example, Online is sent as "available" and Invisible as "invisible".
                    // Anything not listed in SkypeStatus2Str is sent as "offline".
                    set_status(SkypeStatus2Str(value));

                    FireOnStatusChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Backing delegate for the event below. It is changed only through the lock-free add and
        /// remove loops, so subscribing never takes a lock.
        /// </summary>
        private OnBuddyAddYouRequestSkypeEventHandler onBuddyAddYouRequest = null;
        public event OnBuddyAddYouRequestSkypeEventHandler OnBuddyAddYouRequest
        {
            add
            {
                OnBuddyAddYouRequestSkypeEventHandler handler = onBuddyAddYouRequest;
                OnBuddyAddYouRequestSkypeEventHandler handlerAssumed;
                do
                {
                    handlerAssumed = handler;

                    OnBuddyAddYouRequestSkypeEventHandler handlerAssign = (OnBuddyAddYouRequestSkypeEventHandler)Delegate.Combine(handlerAssumed, value);

                    // CompareExchange writes handlerAssign only if onBuddyAddYouRequest still equals
                    // handlerAssumed. If another thread changed onBuddyAddYouRequest first, the loop
                    // retries against the new list.
                    handler = System.Threading.Interlocked.CompareExchange<OnBuddyAddYouRequestSkypeEventHandler>(ref onBuddyAddYouRequest, handlerAssign, handlerAssumed);
                }
                while (handler != handlerAssumed);
            }
            // Mirrors the add loop. Delegate.Remove of a handler that is not in the list returns
            // the list unchanged, so the exchange succeeds and nothing is removed.
            remove
            {
                OnBuddyAddYouRequestSkypeEventHandler handler = onBuddyAddYouRequest;
                OnBuddyAddYouRequestSkypeEventHandler handlerAssumed;
                do
                {
                    handlerAssumed = handler;

                    OnBuddyAddYouRequestSkypeEventHandler handlerAssign = (OnBuddyAddYouRequestSkypeEventHandler)Delegate.Remove(handlerAssumed, value);

                    handler = System.Threading.Interlocked.CompareExchange<OnBuddyAddYouRequestSkypeEventHandler>(ref onBuddyAddYouRequest, handlerAssign, handlerAssumed);
                }
                while (handler != handlerAssumed);
            }
        }
        /// <summary>
        /// action is passed by ref through the whole multicast list. Each handler sees the value
        /// left by the previous one, and the last write decides what processData sends back.
        /// </summary>
        protected void fireOnBuddyAddYouRequest(object sender, string buddy, String requestMessage, ref SkypeBuddyAddYouRequestAction action)
        {
            // With no subscriber, action keeps the Accept value set by the caller, so the request
            // is answered with auth_add.
            if (onBuddyAddYouRequest != null) onBuddyAddYouRequest(sender, buddy, requestMessage, ref action);
        }






        
        /// <summary>
        /// A FIFO of RequestItem objects. postData appends under a lock, postDataWorker sends the
        /// head and removes it afterwards, and Logout clears it.
        /// </summary>
        private ArrayList requestItems = new ArrayList();
        /// <summary>
        /// Set by Exit. Both worker loops test it once per pass, and processData returns early once
        /// it is set.
        /// </summary>
        private bool threadTerminated = false;

        /// <summary>
        /// Becomes true after the account_login post has been sent and processed. Together with a
        /// non-empty ssid, it starts the ack polling in postAckWorker.
        /// </summary>
        private bool account_login_sent = false;
        /// <summary>
        /// Guards Login against starting a second handshake while one is still running.
        /// </summary>
        private bool account_logining = false;

        /// <summary>
        /// Holds the highest "seq" seen in server messages while logged in. postAckWorker
        /// acknowledges ackId + 1, and most request builders copy ackId into their "ack" field.
        /// </summary>
        private int ackId = 0;
        /// <summary>
        /// Reset to 0 by Login and Logout, so each session numbers its outgoing messages from 0.
        /// </summary>
        private int _seqId = 0;
        /// <summary>
        /// Each read returns the current value and then increments it. Reading it twice, as
        /// signoff_all does, gives two consecutive numbers, for example 4 and 5.
        /// </summary>
        private int seqId
        {
            get { return _seqId++; }
        }
        /// <summary>
        /// The request_id of the next send_im. It starts at 1 and is never reset.
        /// </summary>
        private int msg_request_id = 1;
        
        /// <summary>
        /// Cookie values taken from the home page GET and again from the rest_rpc response. Every
        /// POST sends them back as "xid=...; iat=...".
        /// </summary>
        private string xid = "";
        private string iat = "";

        /// <summary>
        /// Empty until the rest_rpc response supplies new_ssid. It is cleared again by Login and
        /// Logout, and postAckWorker does not poll while it is empty.
        /// </summary>
        private string ssid = "";

        /// <summary>
        /// Each instance starts its own pair of background threads. They run until Exit is called,
        /// whether or not Login is ever used.
        /// </summary>
        public SkypeClient()
        {
            // Drains requestItems, one request every half second.
            Thread postDataThread = new Thread(this.postDataWorker);
            postDataThread.Start();

            // Polls the server every second for incoming messages once a login has been sent.
            Thread postAckThread = new Thread(this.postAckWorker);
            postAckThread.Start();
        }

        /// <summary>
        /// Only raises the flag. Each worker finishes its current request and sleep before its loop
        /// test sees the flag, and no thread is joined.
        /// </summary>
        public void Exit()
        {
            threadTerminated = true;
        }

        /// <summary>
        /// Long-poll loop that delivers all incoming traffic after the login. Each pass posts an
        /// ack with an empty message list and hands the reply to processData under the name
        /// "send_ack", which falls into processData's default branch.
        /// </summary>
        private void postAckWorker()
        {
            string surl = "https://imo.im/imo";

            // Assigned once and not read anywhere else in the loop.
            DateTime lastPing = DateTime.Now;

            // A failed poll is only reported through OnError. The loop sleeps and tries again, so
            // network errors do not stop polling.
            while (!threadTerminated)
            {
                String responseStr;

                try
                {
                    // Polling waits for both the login post and a session id, so nothing is sent
                    // during the cookie and ssid handshake.
                    if (account_login_sent && ssid != "")
                    {
                        HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(surl);
                        // Cookies are sent as a raw header, not through a CookieContainer, so
                        // cookies set by these responses are not taken up.
                        httpRequest.Headers.Set("Cookie", "xid=" + xid + ";" + " iat=" + iat);
                        httpRequest.Accept = "text/*";
                        httpRequest.KeepAlive = false;
                        httpRequest.ContentType = "application/x-www-form-urlencoded";
                        httpRequest.UserAgent = UserAgent;
                        httpRequest.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                        httpRequest.Referer = "https://imo.im/";
                        httpRequest.Method = "POST";
                        httpRequest.ProtocolVersion = HttpVersion.Version11;


                        // The ack is one more than the highest seq seen. For example, after seq 7
                        // the server is asked for traffic from 8 on.
                        string ack_request_data = "{"
                            + "    \"ack\": " + (ackId + 1) + ","
                            + "    \"ssid\":\"" + ssid + "\","
                            + "    \"messages\":[]}";

                        // Same form layout as the queued posts: the service method as a form field
                        // and the JSON body URL-encoded as UTF-8.
                        string data = "method=forward_to_server&data=" + HttpUtility.UrlEncode(ack_request_data, Encoding.UTF8);

                        byte[] bs = Encoding.UTF8.GetBytes(data);

                        var reqStream = httpRequest.GetRequestStream();
                        reqStream.Write(bs, 0, bs.Length);
                        reqStream.Close();

                        // GetResponse throws for HTTP error statuses, and that lands in the catch
                        // below as a "send_ack:" error.
                        HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse();

                        var rspStream = new System.IO.StreamReader(httpResponse.GetResponseStream(), Encoding.UTF8);
                        responseStr = rspStream.ReadToEnd();

                        httpResponse.Close();

                        // Runs on this poller thread. processData's lock(this) keeps it from
                        // interleaving with the same call on the data thread.
                        processData("send_ack", responseStr);
                    }
                }
                catch (Exception ex)
                {
                    // Parse errors thrown by processData also end up here, prefixed with
                    // "send_ack".
                    FireOnError(this, "send_ack: " + ex.Message);
                }

                // Gives at most one poll a second, on top of however long the server holds the
                // request.
                Thread.Sleep(1000);
            }
        }


        /// <summary>
        /// Sends queued requests strictly in order, one per pass, and feeds each response to
        /// processData with the item's Method so the reply can be handled for that request.
        /// </summary>
        private void postDataWorker()
        {
            string method = "";

            string surl = "https://imo.im/imo";
            string postdata = "";

            byte[] bs;

            HttpWebRequest httpRequest = null;
            HttpWebResponse httpResponse = null;

            // A request object is built on every pass, even when the queue is empty. Nothing is
            // sent unless an item is waiting.
            while (!threadTerminated)
            {
                // Records whether the head item was taken on this pass, so the finally block
                // removes only an item that was attempted.
                bool messageSent = false;

                try
                {
                    // Create a request using a URL that can receive a post. 
                    httpRequest = (HttpWebRequest)WebRequest.Create(surl);
                    httpRequest.Accept = "text/*";
                    httpRequest.KeepAlive = false;
                    httpRequest.ContentType = "application/x-www-form-urlencoded";
                    httpRequest.UserAgent = UserAgent;
                    httpRequest.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                    httpRequest.Referer = "https://imo.im/";
                    httpRequest.Method = "POST";
                    httpRequest.ProtocolVersion = HttpVersion.Version11;

                    // The xid and iat values in effect when the item is sent are used, not those
                    // from when it was queued.
                    httpRequest.Headers.Set("Cookie", "xid=" + xid + ";" + " iat=" + iat);


                    // Count is read without the lock. Only this thread removes items, so a
                    // non-zero count still means item 0 is present when it is read.
                    if (requestItems.Count > 0)
                    {
                        messageSent = true;

                        // The item stays at the head during the request and is removed only in
                        // finally. A postData call made meanwhile appends behind it, and order is
                        // kept.
                        RequestItem req = (RequestItem)requestItems[0];
                        method = req.Method;

                        // A CookieContainer is needed for HttpWebResponse.Cookies to be filled.
                        // That is how the fresh xid and iat from the handshake are read below.
                        if (req.Method == "rest_rpc") httpRequest.CookieContainer = new CookieContainer();
                        

                        // Set POST data for the request.
                        postdata = "method=" + req.MethodSrv + "&data=" + HttpUtility.UrlEncode(req.RequestData, Encoding.UTF8);
                        // Convert POST data to a byte array. 
                        bs = Encoding.UTF8.GetBytes(postdata);
                        // Get Request Stream and write POST data. 
                        var reqStream = httpRequest.GetRequestStream();
                        // The body is the form string "method=<MethodSrv>&data=<url-encoded JSON>"
                        // in UTF-8.
                        reqStream.Write(bs, 0, bs.Length);
                        reqStream.Close();
                        // Post the request and get response. 
                        httpResponse = (HttpWebResponse)httpRequest.GetResponse();
                        // The reply is read as UTF-8 text and then parsed as JSON by processData.
                        var rspStream = new System.IO.StreamReader(httpResponse.GetResponseStream(), Encoding.UTF8);
                        String responseStr = rspStream.ReadToEnd();



                        // Only the handshake reply renews the session cookies. Later posts send
                        // back the values stored here.
                        if (req.Method == "rest_rpc")
                        {
                            foreach (Cookie cookie in httpResponse.Cookies)
                            {
                                if (cookie.Name == "xid") xid = cookie.Value;
                                if (cookie.Name == "iat") iat = cookie.Value;
                            }
                        }

                        // Closing before processData means a slow event handler does not hold the
                        // connection open.
                        httpResponse.Close();

                        // Events raised while handling this reply run synchronously on this worker
                        // thread, and the next queued item waits until they return.
                        processData(req.Method, responseStr);

                        // Reached only if processData did not throw. From then on postAckWorker
                        // starts polling, and Login may be called again.
                        if (req.Method == "account_login")
                        {
                            account_login_sent = true;
                            account_logining = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // method holds the name of the last item taken from the queue, which prefixes
                    // the message, for example "send_im: ...".
                    FireOnError(this, method + ": " + ex.Message);
                }
                finally
                {
                    // The head is removed even when sending or parsing threw, so a failed request
                    // is dropped and not retried. The count check covers Logout having cleared the
                    // queue meanwhile.
                    if (messageSent && requestItems.Count > 0) lock (requestItems) { requestItems.RemoveAt(0); }
                }

                // Spaces queued requests at least half a second apart.
                Thread.Sleep(500);
            }
        }


        /// <summary>
        /// Only queues the request; postDataWorker sends it later. method is the local name used
        /// for dispatch and error text, and methodSrv is the form "method" sent to the server.
        /// </summary>
        private void postData(string method, string methodSrv, string data)
        {
            RequestItem item = new RequestItem();

            item.Method = method;
            item.MethodSrv = methodSrv;
            item.RequestData = data;

            // The lock keeps this Add from running at the same time as RemoveAt in the worker or
            // Clear in Logout.
            lock (requestItems) { requestItems.Add(item); }
        }


        /// <summary>
        /// Central dispatcher for every server reply, called from both worker threads. method is
        /// the name of the request that produced responseStr, and it picks between the handshake
        /// step, the ignored account_login reply and the general message handling.
        /// </summary>
        private void processData(string method, string responseStr)
        {
            #region return, if terminated
            // Once Exit is called, replies still in flight are dropped without raising events.
            if (threadTerminated) return;
            #endregion

            #region return, if response is empty
            // An empty body is not parsed. Any other non-JSON text makes JObject.Parse throw, and
            // the calling worker reports that through OnError.
            if (responseStr == "") return;
            #endregion

            // Serializes the two worker threads, so counters, BuddyList and GroupList are changed
            // by one reply at a time.
            lock (this)
            {
                JObject jsonData = JObject.Parse(responseStr);

                switch (method)
                {
                    // Second step of the handshake, reached only for the reply to the rest_rpc
                    // request queued by Login.
                    case "rest_rpc":
                        {
                            // Takes the text between the marker "new_ssid": " and the next quote
                            // as the new session id, read from the raw reply text rather than from
                            // jsonData.
                            ssid = Global.GetValueByKey(responseStr, "\"new_ssid\": \"", "\"");

                            // Only a non-null result continues the login. The three requests are
                            // queued in this order, and account_login comes last.
                            if (ssid != default(string))
                            {
                                log_event();
                                set_remember_me();
                                account_login();
                            }

                            break;
                        }
                    // The account_login reply is not inspected. Its result arrives later through
                    // the ack poller as an account message.
                    case "account_login":
                        break;
                    default:
                        {
                            // Only "forward_to_client" replies carry messages. Other replies, and
                            // the bodies of most queued posts, are parsed and then ignored.
                            if (jsonData["method"] != null && jsonData["method"].ToString() == "forward_to_client")
                            {
                                if (jsonData["data"] != null && jsonData["data"]["messages"] != null && jsonData["data"]["messages"].ToString() != "")
                                {
                                    // The messages token is turned back into text and parsed again
                                    // as an array. If the token is not an array, JArray.Parse
                                    // throws and the worker reports it.
                                    JArray messages = JArray.Parse(jsonData["data"]["messages"].ToString());
                                    if (messages != null && messages.Count > 0)
                                    {
                                        # region Login
                                        // Before login is confirmed, only account messages are
                                        // examined. Any other traffic in the same batch is handled
                                        // by the logged-in block below, which then sees Logined
                                        // set.
                                        if (!Logined)
                                        {
                                            foreach (JToken item in messages)
                                            {
                                                JObject message = (JObject)item;

                                                # region Login OK
                                                // Only messages whose data.type is "account" can
                                                // change the login state.
                                                if (message["data"] != null && message["data"]["type"] != null && message["data"]["type"].ToString() == "account")
                                                {
                                                    // A signed_on message without edata.alias would
                                                    // throw here when the alias is read.
                                                    if (message["data"]["name"].ToString() == "signed_on")
                                                    {
                                                        // Setting Logined before the later loop means the
                                                        // rest of this same batch is also handled as
                                                        // logged-in traffic.
                                                        Logined = true;
                                                        Nickname = message["data"]["edata"]["alias"].ToString();
                                                        FireOnLogin(this, new EventArgs());
                                                        // Because Logined is now true, the Status assignment
                                                        // that follows does send set_status and raise
                                                        // OnStatusChanged.
                                                        FireOnLog(this, "Login OK.");
                                                        
                                                        // firstly status is offline
                                                        // let's change our status
                                                        Status = mStatus;

                                                        // These three requests are queued after the
                                                        // set_status queued just above, so the server gets
                                                        // the wanted status first.
                                                        get_alpha_for_user();
                                                        observed_user_activity();
                                                        get_unread_msgs();
                                                    }

                                                    // A disconnect during login stops the ack polling.
                                                    // Logined stays false, and the user has to call
                                                    // Login again.
                                                    if (message["data"]["name"].ToString() == "disconnect")
                                                    {
                                                        // account_logining is not touched here. It was
                                                        // already cleared when the account_login post
                                                        // completed.
                                                        account_login_sent = false;

                                                        string reason = message["data"]["edata"]["reason"].ToString();
                                                        // The reason string chooses the error text. Any
                                                        // value other than uidpassword or captcha gives the
                                                        // general message.
                                                        if (reason == "uidpassword") FireOnError(this, "Invalid Skype username/password.");
                                                        else if (reason == "captcha") FireOnError(this, "Your account is locked. You must go to https://imo.im/ to unlock your account.");
                                                        else FireOnError(this, "Unknow error. Please try your Skype username/password at https://imo.im/.");
                                                    }
                                                }
                                                #endregion
                                            }
                                        }
                                        #endregion

                                        #region Logined message processing
                                        // Also runs for the batch that carried signed_on, because
                                        // Logined was set in the loop above.
                                        if (Logined)
                                        {
                                            foreach (JToken item in messages)
                                            {
                                                JObject message = (JObject)item;

                                                // A message without "seq" leaves ackId unchanged.
                                                if (message["seq"] != null)
                                                {
                                                    // ackId only moves up. For example, seq 9 followed
                                                    // by seq 5 keeps 9, so the next poll acks 10.
                                                    if ((int)message["seq"] > ackId) ackId = (int)message["seq"];
                                                }

                                                if (message["data"] != null && message["data"]["type"] != null)
                                                {
                                                    #region New message
                                                    // "conv" messages are conversation traffic: live
                                                    // instant messages and the reply to get_unread_msgs.
                                                    if (message["data"]["type"].ToString() == "conv")
                                                    {
                                                        // Each live message is reported and then marked read
                                                        // on the server, up to its own index.
                                                        if (message["data"]["name"].ToString() == "recv_im")
                                                        {
                                                            // Handlers run on a worker thread while processData
                                                            // holds lock(this).
                                                            FireOnMessage(this, message["data"]["edata"]["buid"].ToString(), message["data"]["edata"]["msg"].ToString());

                                                            // The index is sent through JsonInteger, so a
                                                            // missing or non-numeric index is sent as null.
                                                            mark_msgs_as_read(message["data"]["edata"]["buid"].ToString(), message["data"]["edata"]["index"].ToString());
                                                        }

                                                        // Reply to get_unread_msgs, queued right after
                                                        // signed_on. edata is an object whose property names
                                                        // are buddy ids.
                                                        if (message["data"]["name"].ToString() == "recv_unread_msgs")
                                                        {
                                                            System.Diagnostics.Debug.WriteLine(message["data"]["edata"].ToString());
                                                            JToken buddies = message["data"]["edata"]; ;
                                                            // Walks the edata properties one by one. Each
                                                            // property value holds a "msgs" array for one buddy.
                                                            for (JToken buddy = buddies.First; buddy != null; buddy = buddy.Next)
                                                            {
                                                                // Each property value is turned back into text and
                                                                // parsed again as a JObject.
                                                                JObject buddyMessage = JObject.Parse(((JProperty)buddy).Value.ToString());
                                                                JArray buddyMessages = JArray.Parse(buddyMessage["msgs"].ToString());

                                                                // If the msgs array is empty, last_index stays ""
                                                                // and mark_msgs_as_read sends last_index null.
                                                                string last_index = "";
                                                                foreach (JObject m in buddyMessages)
                                                                {
                                                                    // timestamp is taken as whole seconds from the start
                                                                    // of 1970 and must fit an int. For example, 60 gives
                                                                    // one minute after midnight on the first day of
                                                                    // 1970, with DateTimeKind Unspecified.
                                                                    FireOnOfflineMessage(this, m["buid"].ToString(), m["msg"].ToString(), (new DateTime(1970, 1, 1)).AddSeconds(Convert.ToInt32(m["timestamp"].ToString())));
                                                                    // Overwritten on each pass, so the value kept is the
                                                                    // index of the last message in array order.
                                                                    last_index = m["index"].ToString();
                                                                }

                                                                // One mark_msgs_as_read request per buddy, not one
                                                                // per message, keyed by the property name.
                                                                mark_msgs_as_read(((JProperty)buddy).Name.ToString(), last_index);
                                                            }
                                                        }
                                                    }
                                                    #endregion

                                                    #region Buddy list

                                                    // "blist" messages change the buddy list: requests,
                                                    // status changes, removals and additions.
                                                    if (message["data"]["type"].ToString() == "blist")
                                                    {
                                                        // buddy add you request
                                                        if (message["data"]["name"].ToString() == "buddy_request" && method != "auth_add")
                                                        {
                                                            // Accept is the answer used when no handler changes
                                                            // it.
                                                            SkypeBuddyAddYouRequestAction action = SkypeBuddyAddYouRequestAction.Accept;
                                                            fireOnBuddyAddYouRequest(this,
                                                                message["data"]["edata"]["buid"].ToString(),
                                                                message["data"]["edata"]["msg"].ToString(),
                                                                ref action);

                                                            // Deny sends auth_deny and Ignore sends nothing.
                                                            // Accept, and any other value, sends auth_add.
                                                            switch (action)
                                                            {
                                                                // The reply to this request comes back through
                                                                // processData with method "auth_deny".
                                                                case SkypeBuddyAddYouRequestAction.Deny: SkypeBuddyAddYouRequestAction_auth(message["data"]["edata"]["buid"].ToString(), "auth_deny"); break;
                                                                case SkypeBuddyAddYouRequestAction.Ignore: break;
                                                                // The reply comes back with method "auth_add". The
                                                                // check above then keeps a buddy_request in that
                                                                // reply from prompting the user again.
                                                                default: SkypeBuddyAddYouRequestAction_auth(message["data"]["edata"]["buid"].ToString(), "auth_add"); break;
                                                            }
                                                        }

                                                        // buddy status changed
                                                        if (message["data"]["name"].ToString() == "buddy_status")
                                                        {
                                                            // edata is an array of status entries, possibly for
                                                            // several buddies at once.
                                                            JArray buddies = JArray.Parse(message["data"]["edata"].ToString());
                                                            foreach (JToken _buddy in buddies)
                                                            {
                                                                JObject buddy = (JObject)_buddy;

                                                                // Entries for ids not in BuddyList are skipped, and
                                                                // no buddy is added from a status update.
                                                                if (BuddyList.ContainsKey(buddy["buid"].ToString()))
                                                                {
                                                                    // The entry is replaced with new status and alias
                                                                    // values in place, so the same SkypeBuddy object
                                                                    // stays in the list.
                                                                    SkypeBuddy b = (SkypeBuddy)BuddyList[buddy["buid"].ToString()];
                                                                    // A primitive other than available, busy or away is
                                                                    // stored as Offline.
                                                                    b.Status = Str2SkypeStatus(buddy["primitive"].ToString());
                                                                    b.Nickname = buddy["alias"].ToString();

                                                                    FireOnBuddyStatusChanged(this, b.Account);
                                                                }
                                                            }
                                                        }

                                                        // buddy removed from your list
                                                        if (message["data"]["name"].ToString() == "buddy_removed")
                                                        {
                                                            // A removal for an id not in BuddyList is ignored.
                                                            // This includes a buddy already dropped by
                                                            // DeleteBuddy.
                                                            string buddy = message["data"]["edata"]["buid"].ToString();

                                                            if (BuddyList.ContainsKey(buddy))
                                                            {
                                                                // The event fires while the buddy is still in
                                                                // BuddyList, so handlers can still look it up.
                                                                FireOnDeleteBuddy(this, buddy);
                                                                BuddyList.Remove(buddy);
                                                            }
                                                        }

                                                        // buddy added you
                                                        if (message["data"]["name"].ToString() == "buddy_added")
                                                        {
                                                            // Records whether this batch added any buddy not
                                                            // already known.
                                                            bool addBuddy = false;
                                                            // Becomes true when BuddyList was empty at the first
                                                            // new buddy in the batch. The whole batch is then
                                                            // treated as the initial list.
                                                            bool firstBuddyList = false;
                                                            // Records whether any buddy brought a group name not
                                                            // seen before.
                                                            bool addGroup = false;

                                                            // edata is an array of buddy entries. Ids already in
                                                            // BuddyList are skipped, so repeated entries add
                                                            // nothing.
                                                            JArray buddies = JArray.Parse(message["data"]["edata"].ToString());
                                                            foreach (JToken _buddy in buddies)
                                                            {
                                                                JObject buddy = (JObject)_buddy;

                                                                if (!BuddyList.ContainsKey(buddy["buid"].ToString()))
                                                                {
                                                                    addBuddy = true;

                                                                    if (!firstBuddyList)
                                                                    {
                                                                        // Checked only until it becomes true. For example,
                                                                        // an empty list receiving three buddies sets it at
                                                                        // the first one, and it stays true for the other
                                                                        // two.
                                                                        firstBuddyList = (BuddyList.Count == 0);
                                                                    }

                                                                    // Reading buid, alias, primitive or group from an
                                                                    // entry that lacks them throws here, and the rest of
                                                                    // the batch is not handled.
                                                                    SkypeBuddy b = new SkypeBuddy();
                                                                    b.Account = buddy["buid"].ToString();
                                                                    b.Nickname = buddy["alias"].ToString();
                                                                    b.Status = Str2SkypeStatus(buddy["primitive"].ToString());
                                                                    b.Group = buddy["group"].ToString();
                                                                    // GroupList uses the group name as both key and
                                                                    // value, so each name is stored once.
                                                                    if (!GroupList.ContainsKey(b.Group))
                                                                    {
                                                                        addGroup = true;
                                                                        GroupList.Add(b.Group, b.Group);
                                                                    }

                                                                    // Add throws on a duplicate key. The ContainsKey
                                                                    // check above covers ids already present before this
                                                                    // entry.
                                                                    BuddyList.Add(b.Account, b);

                                                                    // Per-buddy events are suppressed for the initial
                                                                    // list. Example: three buddies into an empty list
                                                                    // raise no OnAddBuddy and one OnReceiveBuddyList.
                                                                    if (!firstBuddyList) FireOnAddBuddy(this, b.Account);
                                                                }
                                                            }

                                                            // Raised once per batch, however many new groups it
                                                            // brought.
                                                            if (addGroup) FireOnReceiveGroupList(this, new EventArgs());

                                                            // Raised only for a batch that started from an empty
                                                            // list and added at least one buddy.
                                                            if (addBuddy && firstBuddyList) FireOnReceiveBuddyList(this, new EventArgs());
                                                        }
                                                    }

                                                    #endregion
                                                }
                                            }
                                        }
                                        #endregion
                                    }
                                }
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Answers a buddy_request. action is both the local method name and the server "method",
        /// either "auth_add" or "auth_deny".
        /// </summary>
        private void SkypeBuddyAddYouRequestAction_auth(string buddy, string action)
        {
            // The buddy id is escaped with JsonConvert.ToString. The group is fixed as "Skype" and
            // the alias is empty.
            string data = "{"
                + "    \"ack\": " + (ackId) + ","
                + "    \"ssid\": \"" + ssid + "\","
                + "    \"messages\": ["
                + "        {"
                + "            \"to\": {"
                + "                \"system\": \"im\""
                + "            },"
                + "            \"from\": {"
                + "                \"system\": \"client\","
                + "                \"ssid\": \"" + ssid + "\""
                + "            },"
                + "            \"data\": {"
                + "                \"data\": {"
                + "                    \"buid\": " + JsonConvert.ToString(buddy) + ","
                + "                    \"group\": \"Skype\","
                + "                    \"alias\": \"\","
                + "                    \"uid\": \"" + Account + "\","
                + "                    \"proto\": \"prpl-skype\","
                + "                    \"ssid\": \"" + ssid + "\""
                + "                },"
                + "                \"method\": \"" + action + "\""
                + "            },"
                + "            \"seq\": " + (seqId)
                + "        }"
                + "    ]}";

            // The local name equals action, and processData compares it with "auth_add" to skip
            // re-prompting.
            postData(action, "forward_to_server", data);
        }


        /// <summary>
        /// Queues one post carrying two messages: a log_event click record and the session
        /// signoff_all. Logout calls it before clearing ssid.
        /// </summary>
        private void signoff_all()
        {
            // seqId is read twice, so the two messages get consecutive numbers, for example 3 and
            // 4.
            string data = "{"
                + "    \"ack\": " + (ackId) + ","
                + "    \"ssid\": \"" + ssid + "\","
                + "    \"messages\": ["
                + "        {"
                + "            \"to\": {"
                + "                \"system\": \"monitor\""
                + "            },"
                + "            \"from\": {"
                + "                \"system\": \"client\","
                + "                \"ssid\": \"" + ssid + "\""
                + "            },"
                + "            \"data\": {"
                + "                \"data\": {"
                + "                    \"uid\": null,"
                + "                    \"proto\": null,"
                + "                    \"events\": ["
                + "                        {"
                + "                            \"namespace\": \"reui.click_signoff\","
                + "                            \"data\": 1,"
                + "                            \"start_time\": 1359596831.126,"
                + "                            \"end_time\": 1359596831.126"
                + "                        }"
                + "                    ],"
                + "                    \"ssid\": \"" + ssid + "\""
                + "                },"
                + "                \"method\": \"log_event\""
                + "            },"
                + "            \"seq\": " + (seqId)
                + "        },"
                + "        {"
                + "            \"to\": {"
                + "                \"system\": \"session\""
                + "            },"
                + "            \"from\": {"
                + "                \"system\": \"client\","
                + "                \"ssid\": \"" + ssid + "\""
                + "            },"
                + "            \"data\": {"
                + "                \"data\": {"
                + "                    \"ssid\": \"" + ssid + "\""
                + "                },"
                + "                \"method\": \"signoff_all\""
                + "            },"
                + "            \"seq\": " + (seqId)
                + "        }"
                + "    ]}";

            // The body, with the current ssid, is built now. Logout clearing ssid afterwards does
            // not change what is sent.
            postData("signoff_all", "forward_to_server", data);
        }

        /// <summary>
        /// Tells the server that messages from buddy up to index have been read. It is used after
        /// live and offline messages.
        /// </summary>
        private void mark_msgs_as_read(string buddy, string index)
        {
            // buid is escaped as a JSON string. last_index goes through JsonInteger, so it is
            // either a bare integer or null.
            string data = "{"
                + "    \"ack\": " + (ackId) + ","
                + "    \"ssid\": \"" + ssid + "\","
                + "    \"messages\": ["
                + "        {"
                + "            \"to\": {"
                + "                \"system\": \"im\""
                + "            },"
                + "            \"from\": {"
                + "                \"system\": \"client\","
                + "                \"ssid\": \"" + ssid + "\""
                + "            },"
                + "            \"data\": {"
                + "                \"data\": {"
                + "                    \"buid\": " + JsonConvert.ToString(buddy) + ","
                + "                    \"last_index\": " + JsonInteger(index) + ","
                + "                    \"uid\": \"" + Account + "\","
                + "                    \"proto\": \"prpl-skype\","
                + "                    \"ssid\": \"" + ssid + "\""
                + "                },"
                + "                \"method\": \"mark_msgs_as_read\""
                + "            },"
                + "            \"seq\": " + (seqId)
                + "        }"
                + "    ]}";

            postData("mark_msgs_as_read", "forward_to_server", data);
        }

        /// <summary>
        /// Turns a string into a JSON integer literal, or into null when it does not parse as a
        /// long. Examples: "42" gives 42, " -7 " gives -7 (sign and surrounding spaces are
        /// allowed), and "" or "4x" give null.
        /// </summary>
        private static string JsonInteger(string value)
        {
            long number;
            // Invariant culture on both sides keeps the digits and minus sign the same on every
            // system locale.
            return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number)
                ? number.ToString(CultureInfo.InvariantCulture)
                : "null";
        }

        /// <summary>
        /// Asks for messages received while offline. The reply arrives through the ack poller as
        /// recv_unread_msgs.
        /// </summary>
        private void get_unread_msgs()
        {
            string data = "{"
                + "    \"ack\":6,"
                + "    \"ssid\":\"" + ssid + "\","
                + "    \"messages\":["
                + "{"
                + "            \"to\":{"
                + "                \"system\":\"im\""
                + "            },"
                + "            \"from\":{"
                + "                \"system\":\"client\","
                + "                \"ssid\":\"" + ssid + "\""
                + "            },"
                + "            \"data\":{"
                + "                \"data\":{"
                + "                    \"uid\":\"" + Account + "\","
                + "                    \"proto\":\"prpl-skype\","
                + "                    \"ssid\":\"" + ssid + "\""
                + "                },"
                + "                \"method\":\"get_unread_msgs\""
                + "            },"
                + "            \"seq\":" + (seqId)
                + "        }"
                + "    ]}";

            // Queued right after signed_on, behind get_alpha_for_user and observed_user_activity.
            postData("get_unread_msgs", "forward_to_server", data);
        }

        /// <summary>
        /// Session message with no parameters beyond the ssid, queued once right after signed_on.
        /// </summary>
        private void observed_user_activity()
        {
            string data = "{"
                + "    \"ack\":6,"
                + "    \"ssid\":\"" + ssid + "\","
                + "    \"messages\":["
                + "{"
                + "            \"to\":{"
                + "                \"system\":\"session\""
                + "            },"
                + "            \"from\":{"
                + "                \"system\":\"client\","
                + "                \"ssid\":\"" + ssid + "\""
                + "            },"
                + "            \"data\":{"
                + "                \"data\":{"
                + "                    \"ssid\":\"" + ssid + "\""
                + "                },"
                + "                \"method\":\"observed_user_activity\""
                + "            },"
                + "            \"seq\":" + (seqId)
                + "        }"
                + "    ]}";

            postData("observed_user_activity", "forward_to_server", data);
        }

        /// <summary>
        /// Queued first of the three requests sent after signed_on. Its reply does not match any
        /// case handled by processData.
        /// </summary>
        private void get_alpha_for_user()
        {
            string data = "{"
                + "    \"ack\":6,"
                + "    \"ssid\":\"" + ssid + "\","
                + "    \"messages\":["
                + "{"
                + "            \"to\":{"
                + "                \"system\":\"alpha\""
                + "            },"
                + "            \"from\":{"
                + "                \"system\":\"client\","
                + "                \"ssid\":\"" + ssid + "\""
                + "            },"
                + "            \"data\":{"
                + "                \"data\":{"
                + "                    \"uid\":\"" + Account + "\","
                + "                    \"proto\":\"prpl-skype\","
                + "                    \"ssid\":\"" + ssid + "\""
                + "                },"
                + "                \"method\":\"get_alpha_for_user\""
                + "            },"
                + "            \"seq\":" + (seqId)
                + "        }"
                + "    ]}";

            postData("get_alpha_for_user", "forward_to_server", data);
        }



        


        /// <summary>
        /// Sends a presence primitive such as "available" or "away". It is called only from the
        /// Status setter, and only while logged in.
        /// </summary>
        private void set_status(string status_str)
        {
            // status_str is inserted unescaped. It comes from SkypeStatus2Str, so it is one of
            // that method's fixed words.
            string data = "{"
                + "    \"ack\":" + (ackId) + ","
                + "    \"ssid\":\"" + ssid + "\","
                + "    \"messages\":["
                + "{"
                + "            \"to\":{"
                + "                \"system\":\"session\""
                + "            },"
                + "            \"from\":{"
                + "                \"system\":\"client\","
                + "                \"ssid\":\"" + ssid + "\""
                + "            },"
                + "            \"data\":{"
                + "                \"data\":{"
                + "                    \"primitive\":\"" + status_str + "\","
                + "                    \"status\":\"\","
                + "                    \"ad\":\"\","
                + "                    \"auto_away\":true,"
                + "                    \"ssid\":\"" + ssid + "\""
                + "                },"
                + "                \"method\":\"set_status\""
                + "            },"
                + "            \"seq\":" + (seqId)
                + "        }"
                + "    ]}";

            // The reply is not handled. OnStatusChanged was already raised by the setter.
            postData("set_status", "forward_to_server", data);
        }


        /// <summary>
        /// The password is escaped as a JSON string; the account is written into the body as it is.
        /// </summary>
        private void account_login()
        {
            // The last of the three requests queued by the handshake. When its post completes,
            // postDataWorker sets account_login_sent and the ack poller starts.
            FireOnLog(this, "Authenticate account...");

            string data = "{"
                + "    \"ack\":1,"
                + "    \"ssid\":\"" + ssid + "\","
                + "    \"messages\":["
                + "{"
                + "            \"to\":{"
                + "                \"system\":\"im\""
                + "            },"
                + "            \"from\":{"
                + "                \"system\":\"client\","
                + "                \"ssid\":\"" + ssid + "\""
                + "            },"
                + "            \"data\":{"
                + "                \"data\":{"
                + "                    \"passwd\":" + JsonConvert.ToString(Password) + ","
                + "                    \"captcha\":null,"
                + "                    \"edata\":{},"
                + "                    \"uid\":\"" + Account + "\","
                + "                    \"proto\":\"prpl-skype\","
                + "                    \"ssid\":\"" + ssid + "\""
                + "                },"
                + "                \"method\":\"account_login\""
                + "            },"
                + "            \"seq\":" + (seqId)
                + "        }"
                + "    ]}";

            // The local name "account_login" makes processData ignore the reply and makes
            // postDataWorker flip the login flags afterwards.
            postData("account_login", "forward_to_server", data);
        }


        /// <summary>
        /// Queued second by the handshake, after log_event and before account_login. It sends
        /// "remember": false for the session.
        /// </summary>
        private void set_remember_me()
        {
            string data = "{"
                + "    \"ack\":0,"
                + "    \"ssid\":\"" + ssid + "\","
                + "    \"messages\":["
                + "{"
                + "            \"to\":{"
                + "                \"system\":\"session\""
                + "            },"
                + "            \"from\":{"
                + "                \"system\":\"client\","
                + "                \"ssid\":\"" + ssid + "\""
                + "            },"
                + "            \"data\":{"
                + "                \"data\":{"
                + "                    \"remember\":false,"
                + "                    \"ssid\":\"" + ssid + "\""
                + "                },"
                + "                \"method\":\"set_remember_me\""
                + "            },"
                + "            \"seq\":" + (seqId)
                + "        }"
                + "    ]}";

            postData("set_remember_me", "forward_to_server", data);
        }

        /// <summary>
        /// Queued first after the ssid arrives. It sends a fixed page_load event record that
        /// contains the new ssid.
        /// </summary>
        private void log_event()
        {
            // The user agent text inside the record matches the UserAgent constant, but it is
            // written out here on its own.
            string data = "{"
                + "    \"ack\":0,"
                + "    \"ssid\":\"" + ssid + "\","
                + "    \"messages\":["
                + "{"
                + "            \"to\":{"
                + "                \"system\":\"monitor\""
                + "            },"
                + "            \"from\":{"
                + "                \"system\":\"client\","
                + "                \"ssid\":\"" + ssid + "\""
                + "            },"
                + "            \"data\":{"
                + "                \"data\":{"
                + "                    \"uid\":null,"
                + "                    \"proto\":null,"
                + "                    \"events\":["
                + "{"
                + "                            \"namespace\":\"reui.page_load\","
                + "                            \"data\":{"
                + "                                \"load_time\":17333,"
                + "                                \"page_loads\":1,"
                + "                                \"referrer\":\"\","
                + "                                \"winlocation\":\"https://imo.im/\","
                + "                                \"doclocation\":\"https://imo.im/\","
                + "                                \"version\":1359081848.57,"
                + "                                \"ssid\":\"" + ssid + "\","
                + "                                \"size\":["
                + "693,"
                + "                                    465"
                + "                                ],"
                + "                                \"ua\":\"Mozilla/5.0 (Windows NT 5.1; rv:18.0) Gecko/20100101 Firefox/18.0\""
                + "                            },"
                + "                            \"start_time\":1359350859.988,"
                + "                            \"end_time\":1359350859.988"
                + "                        }"
                + "                    ],"
                + "                    \"ssid\":\"" + ssid + "\""
                + "                },"
                + "                \"method\":\"log_event\""
                + "            },"
                + "            \"seq\":" + (seqId)
                + "        }"
                + "    ]}";

            postData("log_event", "forward_to_server", data);
        }

        /// <summary>
        /// First post of a login. It asks for get_cookie_and_ssid with ssid "0", because no session
        /// exists yet.
        /// </summary>
        private void rest_rpc()
        {
            string data = "{"
                + "    \"ack\":0,"
                + "    \"ssid\":\"0\","
                + "    \"messages\":[" 
                + "{"
                + "            \"seq\":0,"
                + "            \"from\":{"
                + "                \"system\":\"client\","
                + "                \"ssid\":\"0\""
                + "            },"
                + "            \"to\":{"
                + "                \"system\":\"session\""
                + "            },"
                + "            \"data\":{"
                + "                \"method\":\"get_cookie_and_ssid\","
                + "                \"data\":{"
                + "                    \"ssid\":\"0\","
                + "                    \"kind\":\"reui\","
                + "                    \"version\":1359081848.57"
                + "                }"
                + "            }"
                + "        }"
                + "    ]}";

            // Here both names are "rest_rpc". That makes postDataWorker post with form method
            // rest_rpc, read new cookies, and dispatch the reply to the ssid step.
            postData("rest_rpc", "rest_rpc", data);
        }


        /// <summary>
        /// Does nothing unless a login was confirmed. A login still in the handshake is not
        /// cancelled here.
        /// </summary>
        public override void Logout()
        {
            if (!Logined) return;

            // Cleared so a later Login call is not ignored.
            account_logining = false;

            // Cleared first, so replies still being handled no longer pass the logged-in branch of
            // processData.
            Logined = false;

            // Drops every pending request, including messages not yet sent, so signoff_all becomes
            // the only item.
            if (requestItems.Count > 0) lock (requestItems) { requestItems.Clear(); }

            // Built while ssid still holds the session id. Clearing ssid must come after this
            // call, or the signoff would name no session.
            signoff_all();

            // Stops the ack poller once its current pass ends.
            account_login_sent = false;
            // The next session numbers its messages from 0 again. ackId and msg_request_id are not
            // reset.
            _seqId = 0;
            ssid = "";

            // Cleared without per-buddy events. Only OnLogout below tells handlers that the lists
            // are gone.
            BuddyList.Clear();
            GroupList.Clear();

            // After Exit, the log and logout events are not raised.
            if (!threadTerminated)
            {
                FireOnLog(this, "Logout.");
                FireOnLogout(this, new EventArgs());
            }
        }

        /// <summary>
        /// Queues an add_buddy request only for an id not already in BuddyList. The local list
        /// changes only when the server later sends buddy_added.
        /// </summary>
        public void AddBuddy(string group, string buddy)
        {
            if (!BuddyList.ContainsKey(buddy))
            {
                // buddy and group are escaped with JsonConvert.ToString. Account is inserted as it
                // is.
                string data = "{"
                    + "    \"ack\": " + (ackId) + ","
                    + "    \"ssid\": \"" + ssid + "\","
                    + "    \"messages\": ["
                    + "        {"
                    + "            \"to\": {"
                    + "                \"system\": \"im\""
                    + "            },"
                    + "            \"from\": {"
                    + "                \"system\": \"client\","
                    + "                \"ssid\": \"" + ssid + "\""
                    + "            },"
                    + "            \"data\": {"
                    + "                \"data\": {"
                    + "                    \"buid\": " + JsonConvert.ToString(buddy) + ","
                    + "                    \"group\": " + JsonConvert.ToString(group) + ","
                    + "                    \"uid\": \"" + Account + "\","
                    + "                    \"proto\": \"prpl-skype\","
                    + "                    \"ssid\": \"" + ssid + "\""
                    + "                },"
                    + "                \"method\": \"add_buddy\""
                    + "            },"
                    + "            \"seq\": " + (seqId)
                    + "        }"
                    + "    ]}";

                postData("add_buddy", "forward_to_server", data);
            }
        }


        /// <summary>
        /// Removes a known buddy on the server and locally at once, without waiting for the server.
        /// For an unknown id it does nothing.
        /// </summary>
        public void DeleteBuddy(string buddy)
        {
            if (BuddyList.ContainsKey(buddy))
            {
                // The group is always sent as "Skype", whatever group the buddy was listed under.
                string data = "{"
                    + "    \"ack\": " + (ackId) + ","
                    + "    \"ssid\": \"" + ssid + "\","
                    + "    \"messages\": ["
                    + "        {"
                    + "            \"to\": {"
                    + "                \"system\": \"im\""
                    + "            },"
                    + "            \"from\": {"
                    + "                \"system\": \"client\","
                    + "                \"ssid\": \"" + ssid + "\""
                    + "            },"
                    + "            \"data\": {"
                    + "                \"data\": {"
                    + "                    \"buid\": " + JsonConvert.ToString(buddy) + ","
                    + "                    \"group\": \"Skype\","
                    + "                    \"uid\": \"" + Account + "\","
                    + "                    \"proto\": \"prpl-skype\","
                    + "                    \"ssid\": \"" + ssid + "\""
                    + "                },"
                    + "                \"method\": \"del_buddy\""
                    + "            },"
                    + "            \"seq\": " + (seqId)
                    + "        }"
                    + "    ]}";

                postData("del_buddy", "forward_to_server", data);

                // The event fires before the local removal, and before the server has handled the
                // request.
                FireOnDeleteBuddy(this, buddy);
                // A later buddy_removed for this id finds it gone, so OnDeleteBuddy is not raised
                // a second time.
                BuddyList.Remove(buddy);
            }
        }


        /// <summary>
        /// Queues an im_typing notice. Here the own account goes in buid and the buddy in uid.
        /// </summary>
        private void SendTypingMessage(string buddy)
        {
            // ackId++ sends the current value and then raises ackId by one. The next poll then
            // acks one higher than the highest seq seen.
            string data = "{"
                + "    \"ack\": " + (ackId++) + ","
                + "    \"ssid\": \"" + ssid + "\","
                + "    \"messages\": ["
                + "        {"
                + "            \"to\": {"
                + "                \"system\": \"im\""
                + "            },"
                + "            \"from\": {"
                + "                \"system\": \"client\","
                + "                \"ssid\": \"" + ssid + "\""
                + "            },"
                + "            \"data\": {"
                + "                \"data\": {"
                + "                    \"buid\": \"" + Account + "\","
                + "                    \"typing_state\": \"typing\","
                + "                    \"uid\": " + JsonConvert.ToString(buddy) + ","
                + "                    \"proto\": \"prpl-skype\","
                + "                    \"ssid\": \"" + ssid + "\""
                + "                },"
                + "                \"method\": \"im_typing\""
                + "            },"
                + "            \"seq\": " + (seqId)
                + "        }"
                + "    ]}";

            postData("im_typing", "forward_to_server", data);
        }


        /// <summary>
        /// Queues one send_im request. Its reply carries no message handling beyond the general
        /// branch of processData.
        /// </summary>
        public void SendMessage(string buddy, string message)
        {
            // Passing the text through UTF-8 bytes and back gives the same string for valid text.
            // Unpaired surrogates come back as U+FFFD.
            Byte[] bs = Encoding.UTF8.GetBytes(message);

            // Like SendTypingMessage, this reads ackId and then increments it. The text is escaped
            // with JsonConvert.ToString before it is inserted.
            string data = "{"
                + "    \"ack\": " + (ackId++) + ","
                + "    \"ssid\": \"" + ssid + "\","
                + "    \"messages\": ["
                + "        {"
                + "            \"to\": {"
                + "                \"system\": \"im\""
                + "            },"
                + "            \"from\": {"
                + "                \"system\": \"client\","
                + "                \"ssid\": \"" + ssid + "\""
                + "            },"
                + "            \"data\": {"
                + "                \"data\": {"
                + "                    \"buid\": " + JsonConvert.ToString(buddy) + ","
                + "                    \"msg\": " + JsonConvert.ToString(Encoding.UTF8.GetString(bs)) + ","
                + "                    \"uid\": \"" + Account + "\","
                + "                    \"proto\": \"prpl-skype\","
                + "                    \"ssid\": \"" + ssid + "\""
                + "                },"
                + "                \"method\": \"send_im\","
                + "                \"request_id\": " + (msg_request_id++)
                + "            },"
                + "            \"seq\": " + (seqId)
                + "        }"
                + "    ]}";

            postData("send_im", "forward_to_server", data);
        }

        
        /// <summary>
        /// Starts a login on the calling thread. It runs a blocking GET for the session cookies and
        /// then queues rest_rpc, so the rest of the login runs on the workers.
        /// </summary>
        public override void Login()
        {
            // A second call is ignored while a login is in progress. The flag is cleared once
            // account_login has been sent, when the home page request fails, or by Logout.
            if (account_logining) return;
            // Cleared once account_login has been posted, by Logout, or by the catch below.
            account_logining = true;

            FireOnLog(this, "Start logining...");

            // Resetting these stops the ack poller and puts processData back in the pre-login
            // branch until a new signed_on arrives.
            Logined = false;
            account_login_sent = false;
            _seqId = 0;
            ssid = "";

            HttpWebRequest httpRequest = null;
            HttpWebResponse httpResponse = null;

            string surl = "https://imo.im/";

            try
            {
                // Create a request using a URL that can receive a post. 
                httpRequest = (HttpWebRequest)WebRequest.Create(surl);
                // A CookieContainer is needed for HttpWebResponse.Cookies to list the xid and iat
                // cookies read below.
                httpRequest.CookieContainer = new CookieContainer();
                httpRequest.UserAgent = UserAgent;
                httpRequest.KeepAlive = false;
                httpRequest.Method = "GET";

                // Blocks the caller until the home page answers. An HTTP error status throws and
                // ends in the catch below.
                httpResponse = (HttpWebResponse)httpRequest.GetResponse();

                // A cookie missing from the response leaves the old xid or iat value in place.
                foreach (Cookie cookie in httpResponse.Cookies)
                {
                    if (cookie.Name == "xid") xid = cookie.Value;
                    if (cookie.Name == "iat") iat = cookie.Value;
                }

                // The page body is never read; only the cookies are used.
                httpResponse.Close();

                // Queued only after the cookies are stored, so the handshake post sends them.
                rest_rpc();    
            }
            catch (Exception e)
            {
                // The failure is reported through OnLog, not OnError, and the guard flag is
                // cleared so Login can be tried again.
                FireOnLog(this, "Login: " + e.Message);
                account_logining = false;
            }
        }



        #region Static Methods
        /// <summary>
        /// Maps a server presence word to SkypeStatus. Any unknown word, including "invisible" or
        /// "offline", gives Offline.
        /// </summary>
        public static SkypeStatus Str2SkypeStatus(string str)
        {
            switch (str)
            {
                case "available": return SkypeStatus.Online;
                case "busy": return SkypeStatus.Busy;
                case "away": return SkypeStatus.Away;
                default: return SkypeStatus.Offline;
            }
        }

        /// <summary>
        /// Inverse mapping used when setting our own status. It is not a full round trip: Invisible
        /// gives "invisible", which Str2SkypeStatus reads back as Offline.
        /// </summary>
        private static string SkypeStatus2Str(SkypeStatus status)
        {
            switch (status)
            {
                case SkypeStatus.Away: return "away";
                case SkypeStatus.Busy: return "busy";
                case SkypeStatus.Invisible: return "invisible";
                case SkypeStatus.Online: return "available";
                default: return "offline";
            }
        }
        #endregion
    }
}
