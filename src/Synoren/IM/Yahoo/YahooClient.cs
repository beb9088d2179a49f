/*
 * Implements a Yahoo Messenger client on top of IMBase: public methods build YahooPacket objects
 * from numbered key/value payload fields and send them over the inherited socket, while
 * socketOnDataReceive buffers incoming bytes, cuts them into packets and dispatches each one by
 * service to a process method. Login runs as a chain across calls: Login picks a server and
 * session id, socketOnConnect sends a verify packet, and the server's replies drive sendAuth,
 * sendAuthResp and finally processServiceList15, which sets Logined and fires the login event. The
 * shared state is the buddy and group tables, the session id, the cookie strings and the
 * fileSessions table. File transfers advance through several service handlers that look sessions
 * up by transfer id and hand the data transfer to a worker thread. Most send methods return
 * silently when not logged in.
 */
using System;
using Synoren.IM;
using System.Collections;
using System.IO;
using System.Net;
using System.Threading;

namespace Synoren.IM.Yahoo
{
  /// <summary>
  /// Nearly every outgoing packet repeats the same steps: set Service, SessionId and Status, add
  /// payload items in a fixed key order, and pass ToBytes() to socket.Send. Values are encoded with
  /// Encoding.Default except message and status text, which use UTF-8.
  /// </summary>
  public class YahooClient : IMBase
  {
    #region EventHandle
    /// <summary>
    /// Raised with the buddy's account after a picture or picture-checksum packet stores a new
    /// DisplayImageUrl on that buddy.
    /// </summary>
    public event OnBuddyEventHandle OnBuddyDisplayImageUpdated = null;
    /// <summary>
    /// Raised by processNotify with the sender's account, and only for a notify whose key 49 is
    /// "TYPING".
    /// </summary>
    public event OnBuddyEventHandle OnBuddyTyping = null;
    /// <summary>
    /// Raised from processAddBuddy when the server confirms a buddy in a group that GroupList does
    /// not yet contain.
    /// </summary>
    public event OnGroupEventHandle OnAddGroup = null;
    /// <summary>
    /// Each fire helper checks for subscribers first, so raising an event with no handlers does
    /// nothing.
    /// </summary>
    protected void fireOnAddGroup(object sender, string group)
    {
      if (OnAddGroup != null) OnAddGroup(sender, group);
    }

    /// <summary>
    /// Handlers receive accept by ref and can set it; processYAHOO_SERVICE_AUTH_REQ_15 starts it at
    /// true, so a handler that leaves it untouched accepts the request.
    /// </summary>
    public event OnBuddyAddYouRequestYahooEventHandler OnBuddyAddYouRequest = null;
    protected void fireOnBuddyAddYouRequest(object sender, string buddy, string requestMessage, ref bool accept)
    {
      if (OnBuddyAddYouRequest != null) OnBuddyAddYouRequest(sender, buddy, requestMessage, ref accept);
    }

    /// <summary>
    /// Handlers can change accept by ref; for an incoming offer the flag starts false, so a
    /// transfer is declined unless some handler sets it to true.
    /// </summary>
    public event OnYAHOOFileSessionAcceptEventHandle OnFileSessionAccept = null;
    protected void fireOnFileSessionAccept(object sender, YMFileSession fs, ref bool accept)
    {
      if (OnFileSessionAccept != null) OnFileSessionAccept(sender, fs, ref accept);
    }

    /// <summary>
    /// Raised when a session is created, both for an outgoing SendFile and for an incoming offer
    /// from a known buddy.
    /// </summary>
    public event OnYAHOOFileSessionEventHandle OnFileSessionStart = null;
    protected void fireOnFileSessionStart(object sender, YMFileSession fs)
    {
      if (OnFileSessionStart != null) OnFileSessionStart(sender, fs);
    }

    /// <summary>
    /// Raised when a session is rejected or when its worker reports that it has finished; the
    /// session is then dropped from fileSessions.
    /// </summary>
    public event OnYAHOOFileSessionEventHandle OnFileSessionEnd = null;
    protected void fireOnFileSessionEnd(object sender, YMFileSession fs)
    {
      if (OnFileSessionEnd != null) OnFileSessionEnd(sender, fs);
    }
    #endregion

    /// <summary>
    /// These are only default connection settings: Login replaces IMServer with the address from
    /// the capacity response whenever that response contains one.
    /// </summary>
    public YahooClient() : base()//Constructor
    {
      this.IMServer = "scs.msg.yahoo.com";
      this.IMServerPort = 5050;
    }

    #region YAHOO_CONST_VAR
    private const string YAHOO_PROTCOL_KEY = "YMSG";
    /// <summary>
    /// Sent as key 244 in the authentication response; the program version below goes out as key
    /// 135 in the same packet.
    /// </summary>
    private const string YAHOO_CLIENT_VERSION_ID = "4194239";
    private const string YAHOO_IM_PROG_VER = "9.0.0.2162";
    #endregion

    #region YAHOO_VAR
    /// <summary>
    /// Copied into the header of most outgoing packets and updated by ChangeStatus. A logoff packet
    /// for this account sets it to offline.
    /// </summary>
    public int Status = YahooStatus.YAHOO_STATUS_AVAILABLE;   //the status of self
    /// <summary>
    /// Maps a transfer id string to its YMFileSession. Every file-transfer handler looks sessions
    /// up here, so a session missing from the table is ignored by those handlers. Login clears it.
    /// </summary>
    private Hashtable fileSessions = new Hashtable();   //file session hashtable
    /// <summary>
    /// Login sets a new random value on each call, and most outgoing packets carry it in their
    /// header.
    /// </summary>
    private int sessionId = 0;             //session id
    #endregion

    #region IM_ACTION_CODE

    /// <summary>
    /// The header status is the notify constant rather than the client's own Status. Key 5 names
    /// the buddy who should see the typing indicator, and key 49 carries the "TYPING" marker that
    /// processNotify checks for on incoming notifies.
    /// </summary>
    public void SendTypingMessage(string buddy)
    {
      if (!this.Logined) return;
      YahooPacket yp = new YahooPacket();
      yp.Service = YahooService.YAHOO_SERVICE_NOTIFY;
      yp.Status = YahooStatus.YAHOO_STATUS_NOTIFY;//type:notify
      yp.SessionId = sessionId;
      YahooPacketPayloadItem ypi = new YahooPacketPayloadItem();
      ypi.Key = "49";
      ypi.Value = System.Text.Encoding.Default.GetBytes("TYPING");
      yp.Payload.Add(ypi);
      ypi = new YahooPacketPayloadItem();
      ypi.Key = "1";
      ypi.Value = System.Text.Encoding.Default.GetBytes(this.Account);
      yp.Payload.Add(ypi);
      ypi = new YahooPacketPayloadItem();
      ypi.Key = "14";
      ypi.Value = System.Text.Encoding.Default.GetBytes(" ");
      yp.Payload.Add(ypi);
      ypi = new YahooPacketPayloadItem();
      ypi.Key = "13";
      ypi.Value = System.Text.Encoding.Default.GetBytes("1");
      yp.Payload.Add(ypi);
      ypi = new YahooPacketPayloadItem();
      ypi.Key = "5";
      ypi.Value = System.Text.Encoding.Default.GetBytes(buddy);
      yp.Payload.Add(ypi);
      ypi = new YahooPacketPayloadItem();
      ypi.Key = "1002";
      ypi.Value = System.Text.Encoding.Default.GetBytes("1");
      yp.Payload.Add(ypi);
      this.socket.Send(yp.ToBytes());
    }

    /// <summary>
    /// Sends an empty ping packet that carries only the session id and the current Status; nothing
    /// in this class calls it on a timer, so callers decide how often it runs.
    /// </summary>
    public void SendKeepAlive()
    {
      if (!this.Logined) return;
      YahooPacket yp = new YahooPacket();
      yp.Service = YahooService.YAHOO_SERVICE_PING;
      yp.SessionId = this.sessionId;
      yp.Status = this.Status;
      this.socket.Send(yp.ToBytes());
    }

    /// <summary>
    /// The removal is identified by the buddy's Account and Group. The local BuddyList entry is
    /// removed later, in processDeleteBuddy, when the server sends its REMBUDDY packet back.
    /// </summary>
    public void DeleteBuddy(YahooBuddy yb)
    {
      if (!this.Logined) return;
      YahooPacket yp = new YahooPacket();
      yp.Service = YahooService.YAHOO_SERVICE_REMBUDDY;
      yp.SessionId = this.sessionId;
      yp.Status = this.Status;
      YahooPacketPayloadItem ypi = new YahooPacketPayloadItem();
      ypi.Key = "1";
      ypi.Value = System.Text.Encoding.Default.GetBytes(this.Account);
      yp.Payload.Add(ypi);
      ypi = new YahooPacketPayloadItem();
      ypi.Key = "7";
      ypi.Value = System.Text.Encoding.Default.GetBytes(yb.Account);
      yp.Payload.Add(ypi);
      ypi = new YahooPacketPayloadItem();
      ypi.Key = "65";
      ypi.Value = System.Text.Encoding.Default.GetBytes(yb.Group);
      yp.Payload.Add(ypi);
      this.socket.Send(yp.ToBytes());
    }

    /// <summary>
    /// The buddy only enters BuddyList when the server echoes an ADDBUDDY packet, which
    /// processAddBuddy handles. processYAHOO_SERVICE_AUTH_REQ_15 builds the same packet, minus key
    /// 334, when it accepts a stranger.
    /// </summary>
    public void AddBuddy(string group, string buddy, string requestMessage)
    {
      if (!this.Logined) return;
      YahooPacket yp = new YahooPacket();
      yp.Service = YahooService.YAHOO_SERVICE_ADDBUDDY;
      yp.SessionId = this.sessionId;
      yp.Status = this.Status;
      YahooPacketPayloadItem ypi = new YahooPacketPayloadItem();
      ypi.Key = "14";
      ypi.Value = System.Text.Encoding.Default.GetBytes(requestMessage);
      yp.Payload.Add(ypi);
      ypi = new YahooPacketPayloadItem();
      ypi.Key = "65";
      ypi.Value = System.Text.Encoding.Default.GetBytes(group);
      yp.Payload.Add(ypi);
      ypi = new YahooPacketPayloadItem();
      ypi.Key = "97";
      ypi.Value = System.Text.Encoding.Default.GetBytes("1");
      yp.Payload.Add(ypi);
      ypi = new YahooPacketPayloadItem();
      ypi.Key = "1";
      ypi.Value = System.Text.Encoding.Default.GetBytes(this.Account);
      yp.Payload.Add(ypi);
      ypi = new YahooPacketPayloadItem();
      ypi.Key = "302";
      ypi.Value = System.Text.Encoding.Default.GetBytes("319");
      yp.Payload.Add(ypi);
      ypi = new YahooPacketPayloadItem();
      ypi.Key = "300";
      ypi.Value = System.Text.Encoding.Default.GetBytes("319");
      yp.Payload.Add(ypi);
      ypi = new YahooPacketPayloadItem();
      ypi.Key = "7";
      ypi.Value = System.Text.Encoding.Default.GetBytes(buddy);
      yp.Payload.Add(ypi);
      ypi = new YahooPacketPayloadItem();
      ypi.Key = "334";
      ypi.Value = System.Text.Encoding.Default.GetBytes("0");
      yp.Payload.Add(ypi);
      ypi = new YahooPacketPayloadItem();
      ypi.Key = "301";
      ypi.Value = System.Text.Encoding.Default.GetBytes("319");
      yp.Payload.Add(ypi);
      ypi = new YahooPacketPayloadItem();
      ypi.Key = "303";
      ypi.Value = System.Text.Encoding.Default.GetBytes("319");
      yp.Payload.Add(ypi);
      this.socket.Send(yp.ToBytes());
    }

    /// <summary>
    /// Uploads the avatar as an HTTP POST whose body is a serialized packet followed by the raw
    /// image bytes. The resulting picture URL comes back later over the socket as a PICTURE_UPLOAD
    /// packet and is stored by processYAHOO_SERVICE_PICTURE_UPLOAD.
    /// </summary>
    public void ChangeDisplayImage(string imageFile)//set display image
    {
      //upload
      MemoryStream ms = new MemoryStream();
      // The file is opened outside the try, so a missing or locked file throws to the caller
      // before any packet is built.
      FileStream fs = new FileStream(imageFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
      try
      {
        #region PacketBuild
        YahooPacket yp = new YahooPacket();
        yp.Service = YahooService.YAHOO_SERVICE_PICTURE_UPLOAD;
        yp.SessionId = this.sessionId;
        yp.Status = this.Status;
        YahooPacketPayloadItem ypi = new YahooPacketPayloadItem();
        ypi.Key = "1";
        ypi.Value = System.Text.Encoding.Default.GetBytes(this.Account);
        yp.Payload.Add(ypi);
        ypi = new YahooPacketPayloadItem();
        ypi.Key = "38";
        ypi.Value = System.Text.Encoding.Default.GetBytes("604800");
        yp.Payload.Add(ypi);
        ypi = new YahooPacketPayloadItem();
        ypi.Key = "0";
        ypi.Value = System.Text.Encoding.Default.GetBytes(this.Account);
        yp.Payload.Add(ypi);
        ypi = new YahooPacketPayloadItem();
        ypi.Key = "28";
        // The size is sent as decimal text; a 2048-byte image gives key 28 the value "2048".
        ypi.Value = System.Text.Encoding.Default.GetBytes(Convert.ToString(fs.Length));
        yp.Payload.Add(ypi);
        ypi = new YahooPacketPayloadItem();
        ypi.Key = "27";
        ypi.Value = System.Text.Encoding.Default.GetBytes(Path.GetFileName(imageFile));
        yp.Payload.Add(ypi);
        ypi = new YahooPacketPayloadItem();
        // Key 29 is written with no value; the image bytes appended after the packet follow it in
        // the request body.
        ypi.OnlyKey = true;
        ypi.Key = "29";
        yp.Payload.Add(ypi);
        // The packet is serialized with ToBytes2 rather than the ToBytes used for socket sends,
        // and the file content is then copied in right after it, so the whole body is built in
        // memory before the request is made.
        byte[] packetBytes = yp.ToBytes2();
        ms.Write(packetBytes, 0, packetBytes.Length);
        packetBytes = new byte[fs.Length];
        fs.Read(packetBytes, 0, packetBytes.Length);
        ms.Write(packetBytes, 0, packetBytes.Length);
        packetBytes = new byte[ms.Length];
        ms.Position = 0;
        ms.Read(packetBytes, 0, packetBytes.Length);
        #endregion

        // Any network or HTTP failure is swallowed here: the method returns normally and no
        // picture URL arrives.
        try
        {
          HttpWebRequest re = null;
          HttpWebResponse rs = null;

          re = (HttpWebRequest)WebRequest.Create("http://filetransfer.msg.yahoo.com:80/notifyft");
          // The cookies come from processServiceList or YahooAuth.Auth during login; before login
          // both are empty strings.
          re.Headers.Add("Cookie: T=" + this.cookie_t + "; Y=" + this.cookie_y);
          re.Accept = "*/*";
          re.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1); Windows Live Messenger 8.5.1302)";
          re.ContentLength = packetBytes.Length;
          re.Method = "POST";
          re.ProtocolVersion = HttpVersion.Version11;

          Stream st = re.GetRequestStream();
          st.Write(packetBytes, 0, packetBytes.Length);
          st.Close();
          // The response is closed without being read; only the later PICTURE_UPLOAD socket packet
          // carries a result.
          rs = (HttpWebResponse)re.GetResponse();
          rs.Close();
        }
        catch
        {
        }
      }
      finally
      {
        // Only the file stream is closed here.
        fs.Close();
      }
    }

    /// <summary>
    /// Messages to a buddy missing from BuddyList, or to one whose last known status is offline or
    /// invisible, are dropped without error; use SendOfflineMessage to send regardless of status.
    /// </summary>
    public void SendMessage(string buddy, string message)
    {
      if (!this.Logined) return;
      if (this.BuddyList.ContainsKey(buddy))
      {
        YahooBuddy yb = (YahooBuddy)this.BuddyList[buddy];
        if ((yb.Status != YahooStatus.YAHOO_STATUS_OFFLINE)
          && (yb.Status != YahooStatus.YAHOO_STATUS_INVISIBLE)) sendMessageInline(buddy, message);
      }
    }

    /// <summary>
    /// The invisible status uses a separate toggle service with key 13 set to "2"; every other
    /// status goes out as a status update. In both cases Status is then stored and OnStatusChanged
    /// fires without waiting for the server.
    /// </summary>
    public void ChangeStatus(int status, string statusMessage)
    {
      if (!this.Logined) return;
      YahooPacket yp = new YahooPacket();
      yp.SessionId = this.sessionId;
      YahooPacketPayloadItem ypi = null;
      if (status == YahooStatus.YAHOO_STATUS_INVISIBLE)
      {
        yp.Service = YahooService.YAHOO_SERVICE_Y6_VISIBLE_TOGGLE;
        yp.Status = YahooStatus.YAHOO_STATUS_AVAILABLE;
        ypi = new YahooPacketPayloadItem();
        ypi.Key = "13";
        ypi.Value = System.Text.Encoding.Default.GetBytes("2");
        yp.Payload.Add(ypi);
        this.socket.Send(yp.ToBytes());
      }
      else
      {
        yp.Service = YahooService.YAHOO_SERVICE_Y6_STATUS_UPDATE;
        yp.Status = YahooStatus.YAHOO_STATUS_AVAILABLE;
        ypi = new YahooPacketPayloadItem();
        ypi.Key = "10";
        // The status number is sent as decimal text, so a status value of 7 would be sent as "7".
        ypi.Value = System.Text.Encoding.Default.GetBytes(Convert.ToString(status));
        yp.Payload.Add(ypi);
        ypi = new YahooPacketPayloadItem();
        ypi.Key = "19";
        ypi.Value = System.Text.Encoding.UTF8.GetBytes(statusMessage);
        yp.Payload.Add(ypi);
        ypi = new YahooPacketPayloadItem();
        ypi.Key = "97";
        ypi.Value = System.Text.Encoding.UTF8.GetBytes("1");
        yp.Payload.Add(ypi);
        // Only the custom status carries the extra keys 47 and 187.
        if (status == YahooStatus.YAHOO_STATUS_CUSTOM)
        {
          ypi = new YahooPacketPayloadItem();
          ypi.Key = "47";
          ypi.Value = System.Text.Encoding.UTF8.GetBytes("0");
          yp.Payload.Add(ypi);
          ypi = new YahooPacketPayloadItem();
          ypi.Key = "187";
          ypi.Value = System.Text.Encoding.UTF8.GetBytes("0");
          yp.Payload.Add(ypi);
        }
        this.socket.Send(yp.ToBytes());
      }
      this.Status = status;
      FireOnStatusChanged(this, new EventArgs());
    }

    /// <summary>
    /// Unlike SendMessage, this skips the buddy list and status checks, so the message is sent even
    /// to an offline buddy or an account not in the list.
    /// </summary>
    public void SendOfflineMessage(string buddy, string message)
    {
      if (!this.Logined) return;
      sendMessageInline(buddy, message);
    }

    /// <summary>
    /// Called by both SendMessage and SendOfflineMessage. The header status is the recipient's last
    /// known status, or offline for an account not in BuddyList. OnMessageSent fires as soon as the
    /// bytes are handed to the socket; nothing here waits for delivery.
    /// </summary>
    public void sendMessageInline(string buddy, string message)
    {
      if (!this.Logined) return;
      YahooPacket yp = new YahooPacket();
      yp.Service = YahooService.YAHOO_SERVICE_MESSAGE;
      yp.SessionId = this.sessionId;
      YahooBuddy yb = null;
      if (this.BuddyList.ContainsKey(buddy))
      {
        yb = (YahooBuddy)this.BuddyList[buddy];
        yp.Status = yb.Status;//send it when buddy is online
      }
      else yp.Status = YahooStatus.YAHOO_STATUS_OFFLINE;
      YahooPacketPayloadItem ypi = new YahooPacketPayloadItem();
      ypi.Key = "1";
      ypi.Value = System.Text.Encoding.Default.GetBytes(this.Account);
      yp.Payload.Add(ypi);
      ypi = new YahooPacketPayloadItem();
      ypi.Key = "5";
      ypi.Value = System.Text.Encoding.Default.GetBytes(buddy);
      yp.Payload.Add(ypi);
      ypi = new YahooPacketPayloadItem();
      ypi.Key = "14";
      // The message body is UTF-8 while the account fields use the default encoding;
      // processMessage decodes incoming key 14 as UTF-8 to match.
      ypi.Value = System.Text.Encoding.UTF8.GetBytes(message);
      yp.Payload.Add(ypi);
      ypi = new YahooPacketPayloadItem();
      ypi.Key = "97";
      ypi.Value = System.Text.Encoding.Default.GetBytes("1");
      yp.Payload.Add(ypi);
      ypi = new YahooPacketPayloadItem();
      ypi.Key = "63";
      ypi.Value = System.Text.Encoding.Default.GetBytes(";0");
      yp.Payload.Add(ypi);
      ypi = new YahooPacketPayloadItem();
      ypi.Key = "64";
      ypi.Value = System.Text.Encoding.Default.GetBytes("0");
      yp.Payload.Add(ypi);
      ypi = new YahooPacketPayloadItem();
      ypi.Key = "206";
      ypi.Value = System.Text.Encoding.Default.GetBytes("0");
      yp.Payload.Add(ypi);
      this.socket.Send(yp.ToBytes());
      FireOnMessageSent(this, buddy, message);
    }

    /// <summary>
    /// Starts the sending side of a transfer. Nothing happens unless the client is logged in, the
    /// buddy is in BuddyList, the file exists and the buddy is not offline. The request packet is
    /// sent and the session registered; the buddy's answer arrives in
    /// processYAHOO_SERVICE_FILETRANS_15.
    /// </summary>
    public void SendFile(string buddy, string filename)
    {
      if ((this.Logined) && (this.BuddyList.ContainsKey(buddy)) && (File.Exists(filename)))
      {
        YMFileSession fs = new YMFileSession();
        YahooBuddy yb = (YahooBuddy)this.BuddyList[buddy];
        if (yb.Status != YahooStatus.YAHOO_STATUS_OFFLINE)
        {
          // The new 24-character id is the key shared by every later packet and fileSessions
          // lookup for this transfer.
          fs.SessionId = yahoo_xfer_new_xfer_id();
          fs.Filename = filename;
          fs.Buddy = buddy;
          fs.Method = YMFileSessionMethod.fstSend;
          // The fixed address is kept only if the DNS lookup below returns no addresses; otherwise
          // the first resolved address replaces it. This host is sent to the receiver as key 250.
          fs.Host = "66.94.230.122";
          IPHostEntry iphe = Dns.GetHostEntry("relay.msg.yahoo.com");
          if ((iphe.AddressList != null) && (iphe.AddressList.Length > 0))
          {
            fs.Host = iphe.AddressList[0].ToString();
          }
          // The size is taken from the file at request time and sent as decimal text in key 28.
          fs.Filesize = new FileInfo(filename).Length;

          YahooPacket yp = new YahooPacket();
          yp.Service = YahooService.YAHOO_SERVICE_FILETRANS_15;
          yp.SessionId = this.sessionId;
          if (this.BuddyList.ContainsKey(buddy))
          {
            yp.Status = yb.Status;//send it when buddy is online
          }
          else yp.Status = YahooStatus.YAHOO_STATUS_OFFLINE;
          YahooPacketPayloadItem ypi = new YahooPacketPayloadItem();
          ypi.Key = "1";
          ypi.Value = System.Text.Encoding.UTF8.GetBytes(this.Account);
          yp.Payload.Add(ypi);
          ypi = new YahooPacketPayloadItem();
          ypi.Key = "5";
          ypi.Value = System.Text.Encoding.UTF8.GetBytes(buddy);
          yp.Payload.Add(ypi);
          ypi = new YahooPacketPayloadItem();
          ypi.Key = "265";
          ypi.Value = System.Text.Encoding.UTF8.GetBytes(fs.SessionId);
          yp.Payload.Add(ypi);
          ypi = new YahooPacketPayloadItem();
          ypi.Key = "222";
          ypi.Value = System.Text.Encoding.UTF8.GetBytes("1"); //0x1 for request or 0x2 for cancel 0x3 for accept 0x4 for reject
          yp.Payload.Add(ypi);
          ypi = new YahooPacketPayloadItem();
          ypi.Key = "266";
          ypi.Value = System.Text.Encoding.UTF8.GetBytes("1");
          yp.Payload.Add(ypi);
          ypi = new YahooPacketPayloadItem();
          ypi.Key = "302";
          ypi.Value = System.Text.Encoding.UTF8.GetBytes("268");
          yp.Payload.Add(ypi);
          ypi = new YahooPacketPayloadItem();
          ypi.Key = "300";
          ypi.Value = System.Text.Encoding.UTF8.GetBytes("268");
          yp.Payload.Add(ypi);
          ypi = new YahooPacketPayloadItem();
          ypi.Key = "27";
          ypi.Value = System.Text.Encoding.UTF8.GetBytes(Path.GetFileName(fs.Filename));
          yp.Payload.Add(ypi);
          ypi = new YahooPacketPayloadItem();
          ypi.Key = "28";
          ypi.Value = System.Text.Encoding.UTF8.GetBytes(Convert.ToString(fs.Filesize));
          yp.Payload.Add(ypi);
          ypi = new YahooPacketPayloadItem();
          ypi.Key = "301";
          ypi.Value = System.Text.Encoding.UTF8.GetBytes("268");
          yp.Payload.Add(ypi);
          ypi = new YahooPacketPayloadItem();
          ypi.Key = "303";
          ypi.Value = System.Text.Encoding.UTF8.GetBytes("268");
          yp.Payload.Add(ypi);
          this.socket.Send(yp.ToBytes());
          // The session is registered only after the request has been sent; Hashtable.Add throws
          // if the generated id is already a key.
          fileSessions.Add(fs.SessionId, fs);
          if (OnFileSessionStart != null) OnFileSessionStart(this, fs);
        }
      }
    }
    #endregion

    #region IM_CONTROL_EVENT
    /// <summary>
    /// Login clears old transfer sessions and picks a new session id. It then asks a capacity
    /// service over HTTP for a chat server address before handing off to base.Login, so any HTTP
    /// failure throws out of Login before the base class runs.
    /// </summary>
    public override void Login()
    {
      fileSessions.Clear();
      // Random.Next(0, int.MaxValue) returns a value from 0 up to int.MaxValue - 1.
      sessionId = new Random().Next(0, int.MaxValue);
      //Check Avaliable Connetion
      HttpWebRequest req = null;
      HttpWebResponse res = null;
      string url = "http://vcs.msg.yahoo.com/capacity";

      req = (HttpWebRequest)WebRequest.Create(url);
      req.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0)";
      req.KeepAlive = true;
      req.Method = "GET";

      res = (HttpWebResponse)req.GetResponse();
      StreamReader sr = new StreamReader(res.GetResponseStream(), System.Text.Encoding.UTF8);
      string result = sr.ReadToEnd();
      sr.Close();
      // The response is split on both CR and LF, which yields empty entries between CRLF pairs;
      // those never match the token and are skipped.
      string[] lines = result.Split(new char[] { '\r', '\n' });

      string token = "CS_IP_ADDRESS=";
      foreach (string line in lines)
      {
        if (line.IndexOf(token) == 0)
        {
          IMServer = line.Substring(token.Length, line.Length - token.Length);
          break;
        }
      }
      base.Login();
    }

    /// <summary>
    /// The buddy and group tables are cleared on every call, but OnLogout fires only when Logined
    /// was true, so repeated calls raise it once.
    /// </summary>
    public override void Logout()
    {
      base.Logout();
      this.BuddyList.Clear();
      this.GroupList.Clear();
      if (this.Logined)
      {
        this.Logined = false;
        FireOnLogout(this, new System.EventArgs());
      }
    }
    #endregion

    #region IM_EVENT

    /// <summary>
    /// Sends the first packet of the login chain. The server's VERIFY reply is routed to sendAuth
    /// by socketOnDataReceive, the AUTH challenge that follows goes to sendAuthResp, and the buddy
    /// list packets then complete the login.
    /// </summary>
    protected override void socketOnConnect(object sender)
    {
      //try to access YAHOO servers
      YahooPacket yp = new YahooPacket();
      yp.Service = YahooService.YAHOO_SERVICE_VERIFY;
      yp.Status = this.Status;
      yp.SessionId = this.sessionId;
      this.socket.Send(yp.ToBytes());
      FireOnLog(this, "Verify protocol...");
    }

    /// <summary>
    /// Holds received bytes that have not yet formed a whole packet; its Position marks where
    /// parsing should resume.
    /// </summary>
    private MemoryStream packetStream = new MemoryStream();
    /// <summary>
    /// Socket reads can end mid-packet or hold several packets. New bytes are appended at the end
    /// and the read position is restored, so parsing continues with the first unparsed byte.
    /// Packets are then decoded one after another until ReadPacketStream fails. At that point the
    /// method returns and the leftover bytes wait for the next chunk.
    /// </summary>
    protected override void socketOnDataReceive(object sender, byte[] socketBuffer, int socketBufferSize)
    {
      // Seeking to the end for the append moves Position, so the old value is saved first and
      // restored afterwards.
      long posBeforeAdd = packetStream.Position;
      packetStream.Seek(0, SeekOrigin.End);
      packetStream.Write(socketBuffer, 0, socketBufferSize);
      packetStream.Seek(posBeforeAdd, SeekOrigin.Begin);
      while (packetStream.Position < packetStream.Length)
      {
        YahooPacket yp = new YahooPacket();
        if (yp.ReadPacketStream(packetStream))
        {
          //新包到达, 初始化buffer
          if (packetStream.Position == packetStream.Length) packetStream = new MemoryStream();
          switch (yp.Service)
          {
            // All of these presence-related services share processStatus15, which branches only on
            // LOGOFF versus everything else.
            case YahooService.YAHOO_SERVICE_LOGON:
            case YahooService.YAHOO_SERVICE_LOGOFF:
            case YahooService.YAHOO_SERVICE_ISAWAY:
            case YahooService.YAHOO_SERVICE_ISBACK:
            case YahooService.YAHOO_SERVICE_IDACT:
            case YahooService.YAHOO_SERVICE_IDDEACT:
            case YahooService.YAHOO_SERVICE_USERSTAT:
            case YahooService.YAHOO_SERVICE_GAMELOGON:
            case YahooService.YAHOO_SERVICE_Y6_STATUS_UPDATE:
            case YahooService.YAHOO_SERVICE_STATUS_15:
              this.processStatus15(yp);
              break;
            // The server's VERIFY reply triggers sendAuth, the second step of the login chain.
            case YahooService.YAHOO_SERVICE_VERIFY:
              this.sendAuth();
              break;
            case YahooService.YAHOO_SERVICE_AUTHRESP:
              this.processAuthResponse(yp);
              break;
            case YahooService.YAHOO_SERVICE_LIST:
              this.processServiceList(yp);
              break;
            // An AUTH packet from the server carries the challenge, and sendAuthResp answers it
            // with an AUTHRESP; an AUTHRESP received from the server is handled above as a login
            // error.
            case YahooService.YAHOO_SERVICE_AUTH:
              this.sendAuthResp(yp);
              break;
            case YahooService.YAHOO_SERVICE_MESSAGE:
            case YahooService.YAHOO_SERVICE_SYSMESSAGE:
            case YahooService.YAHOO_SERVICE_GAMEMSG:
              this.processMessage(yp);
              break;
            case YahooService.YAHOO_SERVICE_NOTIFY:
              processNotify(yp);
              break;
            case YahooService.YAHOO_SERVICE_ADDBUDDY:
              this.processAddBuddy(yp);
              break;
            case YahooService.YAHOO_SERVICE_REMBUDDY:
              this.processDeleteBuddy(yp);
              break;
            case YahooService.YAHOO_SERVICE_FILETRANS_15:
              this.processYAHOO_SERVICE_FILETRANS_15(yp);
              break;
            case YahooService.YAHOO_SERVICE_FILETRANS_INFO_15:
              this.processYAHOO_SERVICE_FILETRANS_INFO_15(yp);
              break;
            case YahooService.YAHOO_SERVICE_FILETRANS_ACC_15:
              this.processYAHOO_SERVICE_FILETRANS_ACC_15(yp);
              break;
            case YahooService.YAHOO_SERVICE_PICTURE_CHECKSUM:
              this.processYAHOO_SERVICE_PICTURE_CHECKSUM(yp);
              break;
            case YahooService.YAHOO_SERVICE_PICTURE:
              this.processYAHOO_SERVICE_PICTURE(yp);
              break;
            case YahooService.YAHOO_SERVICE_PICTURE_UPLOAD:
              this.processYAHOO_SERVICE_PICTURE_UPLOAD(yp);
              break;
            case YahooService.YAHOO_SERVICE_AUTH_REQ_15:
              this.processYAHOO_SERVICE_AUTH_REQ_15(yp);
              break;
            case YahooService.YAHOO_SERVICE_LIST_15:
              this.processServiceList15(yp);
              break;
            // Services without a handler are read and discarded, which keeps the stream aligned
            // for the packets that follow.
            default:
              break;
          }

        }
        else return;
      }
    }
    #endregion

    #region YAHOO_FILETRANSFER
    /// <summary>
    /// Computes the avatar checksum over the first len bytes. Each byte is added into the sum after
    /// a 4-bit left shift, and any bits that reach the top nibble are folded back in and cleared.
    /// For bytes {1, 2} the sum is 1, then 1 &lt;&lt; 4 + 2 = 18, so the result is 18.
    /// </summary>
    private int yahoo_buddy_icon_calculate_checksum(byte[] data, int len)
    {
      int sum = 0;
      int check;
      int a = len;
      int i = 0;
      while (a-- > 0)
      {
        sum = (sum << 4) + data[i++];
        // The mask picks out the top four bits; when any are set they are XORed back into lower
        // bits by the shift of 23, and the next line clears them.
        if ((check = (int)(sum & 0xf0000000)) != 0)
        {
          sum = sum ^ (check >> 23);
        }
        sum = sum & ~check;
      }
      return sum;
    }

    /// <summary>
    /// recv1(YAHOO_SERVICE_FILETRANS_15)
    /// </summary>
    private void processYAHOO_SERVICE_FILETRANS_15(YahooPacket yp)
    {
      // Handles a FILETRANS_15 packet. When the id in key 265 is a known session, the packet is
      // the peer's answer to our SendFile request. Otherwise it is a new offer from a buddy, which
      // the client accepts or declines through OnFileSessionAccept.
      if (!this.Logined) return;
      byte[] bid = yp.GetPayloadValue("265");
      if (bid == null) return;
      string id = System.Text.Encoding.UTF8.GetString(bid, 0, bid.Length);
      if (this.fileSessions.ContainsKey(id))//yes
      {
        //accept or reject
        bid = yp.GetPayloadValue("222");
        if (bid != null)
        {
          // accept starts as whether key 222 is "3", the accept code in the existing key comment,
          // and handlers may change it by ref.
          bool accept = System.Text.Encoding.UTF8.GetString(bid, 0, bid.Length) == "3";
          YMFileSession fs = (YMFileSession)this.fileSessions[id];
          if (this.OnFileSessionAccept != null) this.OnFileSessionAccept(this, fs, ref accept);
          // Only a "3" reply moves on to the next step, sending FILETRANS_INFO_15 with the relay
          // host from SendFile in key 250. Any other value ends the session.
          if (System.Text.Encoding.UTF8.GetString(bid, 0, bid.Length) == "3")
          {
            YahooPacket typ = new YahooPacket();
            typ.Service = YahooService.YAHOO_SERVICE_FILETRANS_INFO_15;
            if (this.BuddyList.ContainsKey(fs.Buddy))
            {
              YahooBuddy yb = (YahooBuddy)this.BuddyList[fs.Buddy];
              typ.Status = yb.Status;//send it when buddy is online
            }
            else typ.Status = YahooStatus.YAHOO_STATUS_OFFLINE;
            YahooPacketPayloadItem typi = new YahooPacketPayloadItem();
            typi.Key = "1";
            typi.Value = System.Text.Encoding.UTF8.GetBytes(this.Account);
            typ.Payload.Add(typi);
            typi = new YahooPacketPayloadItem();
            typi.Key = "5";
            typi.Value = System.Text.Encoding.UTF8.GetBytes(fs.Buddy);
            typ.Payload.Add(typi);
            typi = new YahooPacketPayloadItem();
            typi.Key = "265";
            typi.Value = System.Text.Encoding.UTF8.GetBytes(fs.SessionId);
            typ.Payload.Add(typi);
            typi = new YahooPacketPayloadItem();
            typi.Key = "27";
            typi.Value = System.Text.Encoding.UTF8.GetBytes(Path.GetFileName(fs.Filename));
            typ.Payload.Add(typi);
            typi = new YahooPacketPayloadItem();
            typi.Key = "249";
            typi.Value = System.Text.Encoding.UTF8.GetBytes("3");
            typ.Payload.Add(typi);
            typi = new YahooPacketPayloadItem();
            typi.Key = "250";
            typi.Value = System.Text.Encoding.UTF8.GetBytes(fs.Host);
            typ.Payload.Add(typi);
            this.socket.Send(typ.ToBytes());
          }
          else//reject
          {
            if (this.OnFileSessionEnd != null) this.OnFileSessionEnd(this, fs);
            // Removing the session means later packets with this id fall through to the new-offer
            // branch.
            fileSessions.Remove(fs.SessionId);
          }
        }
      }
      else//no, this is the beginning of a new file transfer
      {
        // Offers are only considered when key 4 names an account already in BuddyList; an offer
        // from anyone else is ignored without a reply.
        bid = yp.GetPayloadValue("4");//partner id
        if (bid != null)
        {
          string pid = System.Text.Encoding.UTF8.GetString(bid, 0, bid.Length);
          if (this.BuddyList.ContainsKey(pid))
          {
            YMFileSession fs = new YMFileSession();
            fs.Method = YMFileSessionMethod.fstReceive;
            fs.Buddy = pid;
            fs.SessionId = id;
            bid = yp.GetPayloadValue("27");
            if (bid == null) return;
            fs.Filename = System.Text.Encoding.UTF8.GetString(bid, 0, bid.Length);
            bid = yp.GetPayloadValue("28");
            int filesize;
            // A missing name, or a size that does not parse as an int, drops the offer silently;
            // the session never reaches the start event. For example, size "1048576" parses, while
            // "1.5MB" does not.
            if ((bid == null) || !int.TryParse(System.Text.Encoding.UTF8.GetString(bid, 0, bid.Length), out filesize)) return;
            fs.Filesize = filesize;
            if (this.OnFileSessionStart != null) this.OnFileSessionStart(this, fs);
            // Declining is the default, so an offer is refused unless a handler sets accept.
            bool accept = false;
            if (this.OnFileSessionAccept != null) this.OnFileSessionAccept(this, fs, ref accept);
            if (accept)//accept
            {
              // Only accepted offers are stored, so the FILETRANS_INFO_15 packet that follows can
              // find the session by id.
              fileSessions.Add(fs.SessionId, fs);
              //send accept response packet
              YahooPacket typ = new YahooPacket();
              typ.Service = YahooService.YAHOO_SERVICE_FILETRANS_15;
              if (this.BuddyList.ContainsKey(fs.Buddy))
              {
                YahooBuddy yb = (YahooBuddy)this.BuddyList[fs.Buddy];
                typ.Status = yb.Status;//send it when buddy is online
              }
              else typ.Status = YahooStatus.YAHOO_STATUS_OFFLINE;
              YahooPacketPayloadItem tix = new YahooPacketPayloadItem();
              tix.Key = "1";
              tix.Value = System.Text.Encoding.UTF8.GetBytes(this.Account);
              typ.Payload.Add(tix);
              tix = new YahooPacketPayloadItem();
              tix.Key = "5";
              tix.Value = System.Text.Encoding.UTF8.GetBytes(fs.Buddy);
              typ.Payload.Add(tix);
              tix = new YahooPacketPayloadItem();
              tix.Key = "265";
              tix.Value = System.Text.Encoding.UTF8.GetBytes(fs.SessionId);
              typ.Payload.Add(tix);
              tix = new YahooPacketPayloadItem();
              tix.Key = "222";
              tix.Value = System.Text.Encoding.UTF8.GetBytes("3"); //0x1 for request or 0x2 for cancel 0x3 for accept 0x4 for reject
              typ.Payload.Add(tix);
              this.socket.Send(typ.ToBytes());
            }
            else
            {
              YahooPacket typ = new YahooPacket();
              typ.Service = YahooService.YAHOO_SERVICE_FILETRANS_15;
              if (this.BuddyList.ContainsKey(fs.Buddy))
              {
                YahooBuddy yb = (YahooBuddy)this.BuddyList[fs.Buddy];
                typ.Status = yb.Status;//send it when buddy is online
              }
              else typ.Status = YahooStatus.YAHOO_STATUS_OFFLINE;
              YahooPacketPayloadItem tix = new YahooPacketPayloadItem();
              tix.Key = "1";
              tix.Value = System.Text.Encoding.UTF8.GetBytes(this.Account);
              typ.Payload.Add(tix);
              tix = new YahooPacketPayloadItem();
              tix.Key = "5";
              tix.Value = System.Text.Encoding.UTF8.GetBytes(fs.Buddy);
              typ.Payload.Add(tix);
              tix = new YahooPacketPayloadItem();
              tix.Key = "265";
              tix.Value = System.Text.Encoding.UTF8.GetBytes(fs.SessionId);
              typ.Payload.Add(tix);
              tix = new YahooPacketPayloadItem();
              tix.Key = "222";
              tix.Value = System.Text.Encoding.UTF8.GetBytes("4"); //0x1 for request or 0x2 for cancel 0x3 for accept 0x4 for reject
              typ.Payload.Add(tix);
              this.socket.Send(typ.ToBytes());
              if (this.OnFileSessionEnd != null) this.OnFileSessionEnd(this, fs);
            }
          }
        }
      }
    }

    /// <summary>
    /// Handles a worker's OnEnd, where sender is the finished YMFileSession. It raises
    /// OnFileSessionEnd and then drops the session from fileSessions if it is still there.
    /// </summary>
    private void FileSessionProcessWorkerOnEnd(object sender, System.EventArgs e)
    {
      if (sender != null)
      {
        YMFileSession fs = (YMFileSession)sender;
        if (this.OnFileSessionEnd != null) this.OnFileSessionEnd(this, fs);
        if (this.fileSessions.ContainsKey(fs.SessionId)) this.fileSessions.Remove(fs.SessionId);
      }
    }

    /// <summary>
    /// recv2(YAHOO_SERVICE_FILETRANS_ACC_15)
    /// </summary>
    private void processYAHOO_SERVICE_FILETRANS_ACC_15(YahooPacket yp)
    {
      // Handles the sending side's last step: the peer's acknowledgement of our transfer info.
      // With no key 66 status and a key 251 token present, a worker thread is started to push the
      // file; a packet carrying key 66 ends the session.
      if (!this.Logined) return;
      byte[] bid = yp.GetPayloadValue("265");
      if (bid == null) return;
      string id = System.Text.Encoding.UTF8.GetString(bid, 0, bid.Length);
      bid = yp.GetPayloadValue("66");//status
      if (this.fileSessions.ContainsKey(id))
      {
        YMFileSession fs = (YMFileSession)this.fileSessions[id];
        if (bid == null)
        {//accept
          bid = yp.GetPayloadValue("251");//token
          if (bid != null)
          {
            String token = System.Text.Encoding.UTF8.GetString(bid, 0, bid.Length);
            //do with file transfer
            if (fs.Method == YMFileSessionMethod.fstSend)
            {
              FileSessionProcessWorker fsp = new FileSessionProcessWorker();
              fsp.YahooId = this.Account;
              fsp.CookieT = this.cookie_t;
              fsp.CookieY = this.cookie_y;
              fsp.Token = token;
              fsp.FileSession = fs;
              fsp.OnEnd += new EventHandler(FileSessionProcessWorkerOnEnd);
              fsp.OnError += new OnErrorEventHandler(FireOnError);
              // The transfer runs on its own thread, so the socket receive path is not blocked;
              // completion comes back through FileSessionProcessWorkerOnEnd and failures through
              // FireOnError.
              Thread t = new Thread(new ThreadStart(fsp.Start));
              t.Start();
            }
          }
        }
        else//reject
        {
          if (this.OnFileSessionEnd != null) this.OnFileSessionEnd(this, fs);
          fileSessions.Remove(id);
        }
      }
    }

    /// <summary>
    /// recv3(YAHOO_SERVICE_FILETRANS_INFO_15)
    /// </summary>
    private void processYAHOO_SERVICE_FILETRANS_INFO_15(YahooPacket yp)
    {
      // Handles the receiving side's transfer info: for a known session with no key 66 status, it
      // needs the partner (4), relay address (250) and token (251), and returns silently if any is
      // missing. It echoes the token in a FILETRANS_ACC_15 packet and then starts the worker that
      // fetches the file.
      byte[] bid = yp.GetPayloadValue("265");
      byte[] status = yp.GetPayloadValue("66");
      if (bid == null) return;
      string id = System.Text.Encoding.UTF8.GetString(bid, 0, bid.Length);
      if ((this.fileSessions.ContainsKey(id)) && (status == null))
      {
        bid = yp.GetPayloadValue("4");
        if (bid == null) return;
        string pid = System.Text.Encoding.UTF8.GetString(bid, 0, bid.Length);
        bid = yp.GetPayloadValue("250");
        if (bid == null) return;
        // The relay address is read to make sure it is present, but the worker is given only the
        // token and session.
        string relayip = System.Text.Encoding.UTF8.GetString(bid, 0, bid.Length);
        bid = yp.GetPayloadValue("251");
        if (bid == null) return;
        string token = System.Text.Encoding.UTF8.GetString(bid, 0, bid.Length);
        YMFileSession fs = (YMFileSession)this.fileSessions[id];

        YahooPacket typi = new YahooPacket();
        typi.Service = YahooService.YAHOO_SERVICE_FILETRANS_ACC_15;
        if (this.BuddyList.ContainsKey(fs.Buddy))
        {
          YahooBuddy yb = (YahooBuddy)this.BuddyList[fs.Buddy];
          typi.Status = yb.Status;//send it when buddy is online
        }
        else typi.Status = YahooStatus.YAHOO_STATUS_OFFLINE;

        YahooPacketPayloadItem ypi = new YahooPacketPayloadItem();
        ypi.Key = "1";
        ypi.Value = System.Text.Encoding.UTF8.GetBytes(this.Account);
        typi.Payload.Add(ypi);
        ypi = new YahooPacketPayloadItem();
        ypi.Key = "5";
        ypi.Value = System.Text.Encoding.UTF8.GetBytes(fs.Buddy);
        typi.Payload.Add(ypi);
        ypi = new YahooPacketPayloadItem();
        ypi.Key = "265";
        ypi.Value = System.Text.Encoding.UTF8.GetBytes(fs.SessionId);
        typi.Payload.Add(ypi);
        ypi = new YahooPacketPayloadItem();
        ypi.Key = "27";
        ypi.Value = System.Text.Encoding.UTF8.GetBytes(Path.GetFileName(fs.Filename));
        typi.Payload.Add(ypi);
        ypi = new YahooPacketPayloadItem();
        ypi.Key = "249";
        ypi.Value = System.Text.Encoding.UTF8.GetBytes("3");
        typi.Payload.Add(ypi);
        ypi = new YahooPacketPayloadItem();
        ypi.Key = "251";
        ypi.Value = System.Text.Encoding.UTF8.GetBytes(token);
        typi.Payload.Add(ypi);
        this.socket.Send(typi.ToBytes());

        // The acknowledgement is sent before the worker starts, so the peer learns of the
        // acceptance before this side begins its download.
        FileSessionProcessWorker fsp = new FileSessionProcessWorker();
        fsp.YahooId = this.Account;
        fsp.CookieT = this.cookie_t;
        fsp.CookieY = this.cookie_y;
        fsp.Token = token;
        fsp.FileSession = fs;
        fsp.OnEnd += new EventHandler(FileSessionProcessWorkerOnEnd);
        fsp.OnError += new OnErrorEventHandler(FireOnError);
        Thread t = new Thread(new ThreadStart(fsp.Start));
        t.Start();
      }
    }

    //Generated X-Id
    private string yahoo_xfer_new_xfer_id()
    {
      // Builds a transfer id of 22 random letters or digits followed by "$$", 24 characters in
      // all, from a generator seeded with the current millisecond (0 to 999).
      char[] str = new char[24];
      str[23] = '$';
      str[22] = '$';
      int i, j;
      int add = DateTime.Now.Millisecond;
      Random r = new Random(add);
      for (i = 0; i < 22; i++)
      {
        // j ranges over 0 to 60: 0 to 25 map to 'a' to 'z', 26 to 51 map to 'A' to 'Z', and 52 to
        // 60 map to '0' to '8'. For example, j = 27 gives 'B' and j = 53 gives '1'.
        j = r.Next(0, 61);
        // Each generated value and character is also written to the console.
        Console.WriteLine("j = " + j);
        if (j < 26)
          str[i] = Convert.ToChar(j + 97);
        else if (j < 52)
          str[i] = Convert.ToChar(j - 26 + 65);
        else
          str[i] = Convert.ToChar(j - 52 + 48);
        Console.WriteLine(str[i]);
      }
      return new string(str);
    }
    #endregion

    #region YAHOO_BUDDYLIST

    /// <summary>
    /// Takes the first key 7 as the removed account and ignores the packet if that account is not
    /// in BuddyList.
    /// </summary>
    private void processDeleteBuddy(YahooPacket yp)
    {
      string account = null;
      foreach (YahooPacketPayloadItem ypi in yp.Payload)
      {
        if (ypi.Key == "7")
        {
          account = System.Text.Encoding.Default.GetString(ypi.Value, 0, ypi.Value.Length);
          break;
        }
      }
      if ((account != null) && (this.BuddyList.ContainsKey(account)))
      {
        // The event fires before removal, so handlers can still read the buddy's entry.
        FireOnDeleteBuddy(this, account);
        this.BuddyList.Remove(account);
      }
    }

    /// <summary>
    /// Handles the server's confirmation of an added buddy. A later key 7 or 65 overrides an
    /// earlier one, and nothing happens unless both are present.
    /// </summary>
    private void processAddBuddy(YahooPacket yp)
    {
      string account = null;
      string group = null;
      foreach (YahooPacketPayloadItem ypi in yp.Payload)
      {
        if (ypi.Key == "7") account = System.Text.Encoding.Default.GetString(ypi.Value, 0, ypi.Value.Length);
        if (ypi.Key == "65") group = System.Text.Encoding.Default.GetString(ypi.Value, 0, ypi.Value.Length);
      }
      if ((account != null) && (group != null))
      {
        // GroupList is only read here, not changed; the event lets the host application react to
        // the new group.
        if (!this.GroupList.ContainsKey(group))
        {
          if (OnAddGroup != null) OnAddGroup(this, group);
        }
        YahooBuddy yb = new YahooBuddy();
        yb.Account = account;
        yb.Group = group;
        // An account already in the list keeps its existing entry and status, but OnAddBuddy is
        // raised in either case.
        if (!this.BuddyList.ContainsKey(yb.Account)) this.BuddyList.Add(yb.Account, yb);
        FireOnAddBuddy(this, account);
      }
    }
    #endregion

    #region YAHOO_AVATAR

    /// <summary>
    /// Key 13 selects the direction. "1" means a buddy asks for our avatar and gets a reply
    /// carrying our URL and checksum; "2" means a buddy sends their own avatar URL in key 20.
    /// </summary>
    private void processYAHOO_SERVICE_PICTURE(YahooPacket yp)
    {
      YahooPacketPayloadItem iURL = null;
      YahooPacketPayloadItem iType = null;
      YahooPacketPayloadItem iWho = null;
      //get url
      foreach (YahooPacketPayloadItem ypi in yp.Payload)
      {
        switch (ypi.Key)
        {
          case "13": iType = ypi; break;
          case "4": iWho = ypi; break;
          case "20": iURL = ypi; break;
        }
      }
      if ((iType != null) && (iWho != null))
      {
        String iTypeInfo = System.Text.Encoding.Default.GetString(iType.Value, 0, iType.Value.Length);
        String iWhoInfo = System.Text.Encoding.Default.GetString(iWho.Value, 0, iWho.Value.Length);
        if (iTypeInfo == "1")//other buddy request my avatar, response
        {
          YahooPacket typ = new YahooPacket();
          typ.SessionId = this.sessionId;
          typ.Service = YahooService.YAHOO_SERVICE_PICTURE;
          typ.Status = this.Status;
          YahooPacketPayloadItem typi = null;

          typi = new YahooPacketPayloadItem();
          typi.Key = "1";
          typi.Value = System.Text.Encoding.Default.GetBytes(this.Account);
          typ.Payload.Add(typi);

          typi = new YahooPacketPayloadItem();
          typi.Key = "5";
          typi.Value = System.Text.Encoding.Default.GetBytes(iWhoInfo);//request who
          typ.Payload.Add(typi);

          typi = new YahooPacketPayloadItem();
          typi.Key = "13";
          typi.Value = System.Text.Encoding.Default.GetBytes("2");
          typ.Payload.Add(typi);

          typi = new YahooPacketPayloadItem();
          typi.Key = "20";
          // Both values stay empty strings until a PICTURE_UPLOAD reply has been processed, so
          // requests received before then are answered with empty fields.
          typi.Value = System.Text.Encoding.Default.GetBytes(this.mDisplayImageFileUrl);
          typ.Payload.Add(typi);

          typi = new YahooPacketPayloadItem();
          typi.Key = "192";
          typi.Value = System.Text.Encoding.Default.GetBytes(this.mDisplayImageFileCheckSum);
          typ.Payload.Add(typi);

          this.socket.Send(typ.ToBytes());
        }
        else if ((iTypeInfo == "2") && (iURL != null))//other buddy send me his avatar
        {
          String sURL = System.Text.Encoding.Default.GetString(iURL.Value, 0, iURL.Value.Length);
          string sWho = System.Text.Encoding.Default.GetString(iWho.Value, 0, iWho.Value.Length);
          // Avatars from accounts not in BuddyList are ignored.
          if (!this.BuddyList.ContainsKey(sWho)) return;
          YahooBuddy yb = (YahooBuddy)this.BuddyList[sWho];
          yb.DisplayImageUrl = sURL;
          if (this.OnBuddyDisplayImageUpdated != null) this.OnBuddyDisplayImageUpdated(this, yb.Account);
        }
      }
    }

    /// <summary>
    /// Handles the server's reply to ChangeDisplayImage. It stores the avatar URL from key 20, then
    /// downloads the image from that URL and saves its checksum, and processYAHOO_SERVICE_PICTURE
    /// later sends both to buddies who ask.
    /// </summary>
    private void processYAHOO_SERVICE_PICTURE_UPLOAD(YahooPacket yp)
    {
      YahooPacketPayloadItem iURL = null;
      //get url
      foreach (YahooPacketPayloadItem ypi in yp.Payload)
      {
        switch (ypi.Key)
        {
          case "20": iURL = ypi; break;
        }
      }
      if (iURL != null)
      {
        //get avatar url
        this.mDisplayImageFileUrl = System.Text.Encoding.Default.GetString(iURL.Value, 0, iURL.Value.Length);
        // An empty URL skips the download, leaving the previous checksum in place.
        if (this.mDisplayImageFileUrl != "")
        {
          //calculate checksum
          try
          {
            HttpWebRequest re = null;
            HttpWebResponse rs = null;
            re = (HttpWebRequest)WebRequest.Create(this.mDisplayImageFileUrl);
            re.Accept = "*/*";
            re.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1); Windows Live Messenger 8.5.1302)";
            re.Method = "GET";
            re.ProtocolVersion = HttpVersion.Version11;
            rs = (HttpWebResponse)re.GetResponse();
            Stream ReceiveStream = rs.GetResponseStream();
            // The body is read in 1 KB chunks until Read returns 0. A 2500-byte image arrives as
            // reads of 1024, 1024 and 452 bytes, all copied into the memory stream.
            int BUFFER_SIZE = 1024;
            byte[] bytes = new byte[BUFFER_SIZE];
            MemoryStream ms = new MemoryStream();
            int readBytes = ReceiveStream.Read(bytes, 0, BUFFER_SIZE);
            while (readBytes > 0)
            {
              ms.Write(bytes, 0, readBytes);
              readBytes = ReceiveStream.Read(bytes, 0, BUFFER_SIZE);
            }
            bytes = new byte[ms.Length];
            ms.Position = 0;
            ms.Read(bytes, 0, bytes.Length);
            // The checksum is stored as decimal text; a download error jumps to the empty catch
            // and leaves the old checksum.
            this.mDisplayImageFileCheckSum = Convert.ToString(yahoo_buddy_icon_calculate_checksum(bytes, bytes.Length));
            ms.Close();
            ReceiveStream.Close();
          }
          catch
          {
          }
        }
      }
    }

    /// <summary>
    /// Updates a known buddy's avatar URL from key 20 and raises OnBuddyDisplayImageUpdated;
    /// packets from unknown accounts, or without both keys, are ignored.
    /// </summary>
    private void processYAHOO_SERVICE_PICTURE_CHECKSUM(YahooPacket yp)
    {
      YahooPacketPayloadItem iURL = null;
      YahooPacketPayloadItem iWho = null;
      //get url
      foreach (YahooPacketPayloadItem ypi in yp.Payload)
      {
        switch (ypi.Key)
        {
          case "4": iWho = ypi; break;
          case "20": iURL = ypi; break;
        }
      }
      if ((iWho != null) && (iURL != null))
      {
        string sWho = System.Text.Encoding.Default.GetString(iWho.Value, 0, iWho.Value.Length);
        if (this.BuddyList.ContainsKey(sWho))
        {
          YahooBuddy yb = (YahooBuddy)this.BuddyList[sWho];
          yb.DisplayImageUrl = System.Text.Encoding.Default.GetString(iURL.Value, 0, iURL.Value.Length);
          if (this.OnBuddyDisplayImageUpdated != null) this.OnBuddyDisplayImageUpdated(this, yb.Account);
        }
      }
    }

    /// <summary>
    /// Asks a buddy for their avatar using key 13 = "1", the same value
    /// processYAHOO_SERVICE_PICTURE treats as an incoming request. processStatus15 sends it on each
    /// buddy status update.
    /// </summary>
    private void Send_Yahoo_Buddy_PICTURE_REQUEST(string buddy)
    {
      YahooPacket typ = new YahooPacket();
      typ.SessionId = this.sessionId;
      typ.Service = YahooService.YAHOO_SERVICE_PICTURE;
      typ.Status = this.Status;
      YahooPacketPayloadItem typi = null;
      typi = new YahooPacketPayloadItem();
      typi.Key = "1";
      typi.Value = System.Text.Encoding.Default.GetBytes(this.Account);
      typ.Payload.Add(typi);
      typi = new YahooPacketPayloadItem();
      typi.Key = "5";
      typi.Value = System.Text.Encoding.Default.GetBytes(buddy);
      typ.Payload.Add(typi);
      typi = new YahooPacketPayloadItem();
      typi.Key = "13";
      typi.Value = System.Text.Encoding.Default.GetBytes("1");
      typ.Payload.Add(typi);
      this.socket.Send(typ.ToBytes());
    }

    #endregion

    /// <summary>
    /// Handles a request from another user to add this account. Key 13 is parsed as stat, key 4
    /// gives the sender and key 14 the request text. A key 13 that is not a number discards the
    /// whole packet.
    /// </summary>
    private void processYAHOO_SERVICE_AUTH_REQ_15(YahooPacket yp)
    {
      int stat = 0;
      string msgsender = null;
      string message = "";
      // Starts at true, so the request is accepted unless a handler sets it to false.
      bool accept = true;
      foreach (YahooPacketPayloadItem ypi2 in yp.Payload)
      {
        if (ypi2.Key == "13")
        {
          if (!int.TryParse(System.Text.Encoding.Default.GetString(ypi2.Value, 0, ypi2.Value.Length), out stat)) return;
        }
        if (ypi2.Key == "4") msgsender = System.Text.Encoding.Default.GetString(ypi2.Value, 0, ypi2.Value.Length);
        if (ypi2.Key == "14") message = System.Text.Encoding.Default.GetString(ypi2.Value, 0, ypi2.Value.Length);
      }
      // A stat of 2, a missing sender or no subscribed handler means no reply at all. A packet
      // without key 13 leaves stat at 0 and still passes this test.
      if ((stat != 2) && (msgsender != null) && (this.OnBuddyAddYouRequest != null))
      {
        if (this.BuddyList.ContainsKey(msgsender))
        {
          // For someone already in BuddyList, only stat 1 is answered; with stat 0 nothing is
          // sent.
          if (stat == 1)
          {
            this.OnBuddyAddYouRequest(this, msgsender, message, ref accept);
            YahooPacket typ = new YahooPacket();
            typ.Service = YahooService.YAHOO_SERVICE_AUTH_REQ_15;
            typ.Status = this.Status;
            typ.SessionId = this.sessionId;
            YahooPacketPayloadItem typi = new YahooPacketPayloadItem();
            typi.Key = "1";
            typi.Value = System.Text.Encoding.Default.GetBytes(this.Account);
            typ.Payload.Add(typi);
            typi = new YahooPacketPayloadItem();
            typi.Key = "5";
            typi.Value = System.Text.Encoding.Default.GetBytes(msgsender);
            typ.Payload.Add(typi);
            typi = new YahooPacketPayloadItem();
            typi.Key = "13";
            // The reply code in key 13 is "1" when accepted and "2" when declined.
            if (accept) typi.Value = System.Text.Encoding.Default.GetBytes("1");
            else typi.Value = System.Text.Encoding.Default.GetBytes("2");
            typ.Payload.Add(typi);
            this.socket.Send(typ.ToBytes());
          }
        }
        else
        {
          // A request from someone not yet in the list is always passed to the handler and
          // answered, whatever its stat apart from 2.
          this.OnBuddyAddYouRequest(this, msgsender, message, ref accept);
          YahooPacket typ = new YahooPacket();
          typ.Service = YahooService.YAHOO_SERVICE_AUTH_REQ_15;
          typ.Status = this.Status;
          typ.SessionId = this.sessionId;
          YahooPacketPayloadItem typi = new YahooPacketPayloadItem();
          typi.Key = "1";
          typi.Value = System.Text.Encoding.Default.GetBytes(this.Account);
          typ.Payload.Add(typi);
          typi = new YahooPacketPayloadItem();
          typi.Key = "5";
          typi.Value = System.Text.Encoding.Default.GetBytes(msgsender);
          typ.Payload.Add(typi);
          typi = new YahooPacketPayloadItem();
          typi.Key = "13";
          if (accept) typi.Value = System.Text.Encoding.Default.GetBytes("1");
          else typi.Value = System.Text.Encoding.Default.GetBytes("2");
          typ.Payload.Add(typi);
          this.socket.Send(typ.ToBytes());
          // Accepting a stranger also adds them back, using the same fields as AddBuddy without
          // key 334, and their request text is reused as key 14.
          if (accept)
          {
            typ = new YahooPacket();
            typ.Service = YahooService.YAHOO_SERVICE_ADDBUDDY;
            typ.SessionId = this.sessionId;
            typ.Status = this.Status;
            typi = new YahooPacketPayloadItem();
            typi.Key = "14";
            typi.Value = System.Text.Encoding.Default.GetBytes(message);
            typ.Payload.Add(typi);
            typi = new YahooPacketPayloadItem();
            typi.Key = "65";
            // Buddies added this way always go into a group named "Friends".
            typi.Value = System.Text.Encoding.Default.GetBytes("Friends");
            typ.Payload.Add(typi);
            typi = new YahooPacketPayloadItem();
            typi.Key = "97";
            typi.Value = System.Text.Encoding.Default.GetBytes("1");
            typ.Payload.Add(typi);
            typi = new YahooPacketPayloadItem();
            typi.Key = "1";
            typi.Value = System.Text.Encoding.Default.GetBytes(this.Account);
            typ.Payload.Add(typi);
            typi = new YahooPacketPayloadItem();
            typi.Key = "302";
            typi.Value = System.Text.Encoding.Default.GetBytes("319");
            typ.Payload.Add(typi);
            typi = new YahooPacketPayloadItem();
            typi.Key = "300";
            typi.Value = System.Text.Encoding.Default.GetBytes("319");
            typ.Payload.Add(typi);
            typi = new YahooPacketPayloadItem();
            typi.Key = "7";
            typi.Value = System.Text.Encoding.Default.GetBytes(msgsender);
            typ.Payload.Add(typi);
            typi = new YahooPacketPayloadItem();
            typi.Key = "301";
            typi.Value = System.Text.Encoding.Default.GetBytes("319");
            typ.Payload.Add(typi);
            typi = new YahooPacketPayloadItem();
            typi.Key = "303";
            typi.Value = System.Text.Encoding.Default.GetBytes("319");
            typ.Payload.Add(typi);
            this.socket.Send(typ.ToBytes());
          }
        }
      }
    }

    /// <summary>
    /// The last key 49 and key 4 in the payload win; any notify type other than "TYPING" is
    /// ignored.
    /// </summary>
    private void processNotify(YahooPacket yp)
    {
      string sender = null;
      string status = null;
      foreach (YahooPacketPayloadItem ypi2 in yp.Payload)
      {
        if (ypi2.Key == "49") status = System.Text.Encoding.Default.GetString(ypi2.Value, 0, ypi2.Value.Length);
        if (ypi2.Key == "4") sender = System.Text.Encoding.Default.GetString(ypi2.Value, 0, ypi2.Value.Length);
      }
      if ((status != null) && (sender != null) && (status == "TYPING")
        && (this.OnBuddyTyping != null)) OnBuddyTyping(this, sender);
    }

    /// <summary>
    /// A header status of 5 makes the payload a batch of stored messages reported through
    /// FireOnOfflineMessage; any other status is a live message reported through FireOnMessage.
    /// </summary>
    private void processMessage(YahooPacket yp)
    {
      if (yp.Status == 5)
      {
        for (int i = 0; i < yp.Payload.Count; i++)
        {
          YahooPacketPayloadItem ypi = (YahooPacketPayloadItem)yp.Payload[i];
          // Each key 31 starts one stored message, and its sender (4), text (14) and time (15) are
          // the first such keys found from that position onward.
          if (ypi.Key == "31")
          {
            string account = null;
            string message = null;
            DateTime date = DateTime.Now;
            for (int j = i; j < yp.Payload.Count; j++)
            {
              YahooPacketPayloadItem ypi2 = (YahooPacketPayloadItem)yp.Payload[j];
              if (ypi2.Key == "4")
              {
                account = System.Text.Encoding.Default.GetString(ypi2.Value, 0, ypi2.Value.Length);
                break;
              }
            }
            for (int j = i; j < yp.Payload.Count; j++)
            {
              YahooPacketPayloadItem ypi2 = (YahooPacketPayloadItem)yp.Payload[j];
              if (ypi2.Key == "14")
              {
                message = System.Text.Encoding.UTF8.GetString(ypi2.Value, 0, ypi2.Value.Length);
                break;
              }
            }
            for (int j = i; j < yp.Payload.Count; j++)
            {
              YahooPacketPayloadItem ypi2 = (YahooPacketPayloadItem)yp.Payload[j];
              if (ypi2.Key == "15")
              {
                long ctime;
                // Key 15 is converted with Global.CTimeToDate; when it is missing or not a number,
                // the message keeps the local time at which it was processed.
                if (long.TryParse(System.Text.Encoding.Default.GetString(ypi2.Value, 0, ypi2.Value.Length), out ctime))
                  date = Global.CTimeToDate(ctime);
                break;
              }
            }
            // Entries missing the sender or the text are skipped, while the others in the batch
            // are still reported.
            if ((account != null) && (message != null))
            {
              FireOnOfflineMessage(this, account, message, date);
            }
          }
        }
      }
      else
      {
        string sender = null;
        string message = null;
        string id = null;
        foreach (YahooPacketPayloadItem ypi2 in yp.Payload)
        {
          if (ypi2.Key == "4") sender = System.Text.Encoding.Default.GetString(ypi2.Value, 0, ypi2.Value.Length);
          if (ypi2.Key == "14") message = System.Text.Encoding.UTF8.GetString(ypi2.Value, 0, ypi2.Value.Length);
          // When the message carries an id in key 429, it is echoed back as key 430 in a
          // MESSAGE_ACK before the message is reported.
          if (ypi2.Key == "429") id = System.Text.Encoding.UTF8.GetString(ypi2.Value, 0, ypi2.Value.Length);
        }
        // With several key 4 or 14 items, the last of each wins; without both, the packet is
        // dropped and no acknowledgement is sent.
        if ((sender != null) && (message != null))
        {
          if (id != null)
          {
            //send reply
            YahooPacket typ = new YahooPacket();
            typ.Service = YahooService.YAHOO_SERVICE_MESSAGE_ACK;
            typ.SessionId = this.sessionId;
            typ.Status = this.Status;
            YahooPacketPayloadItem typi = new YahooPacketPayloadItem();
            typi.Key = "1";
            typi.Value = System.Text.Encoding.Default.GetBytes(Account);
            typ.Payload.Add(typi);
            typi = new YahooPacketPayloadItem();
            typi.Key = "5";
            typi.Value = System.Text.Encoding.Default.GetBytes(sender);
            typ.Payload.Add(typi);
            typi = new YahooPacketPayloadItem();
            typi.Key = "302";
            typi.Value = System.Text.Encoding.Default.GetBytes("430");
            typ.Payload.Add(typi);
            typi = new YahooPacketPayloadItem();
            typi.Key = "430";
            typi.Value = System.Text.Encoding.Default.GetBytes(id);
            typ.Payload.Add(typi);
            typi = new YahooPacketPayloadItem();
            typi.Key = "303";
            typi.Value = System.Text.Encoding.Default.GetBytes("430");
            typ.Payload.Add(typi);
            typi = new YahooPacketPayloadItem();
            typi.Key = "450";
            typi.Value = System.Text.Encoding.Default.GetBytes("0");
            typ.Payload.Add(typi);
            this.socket.Send(typ.ToBytes());
          }
          FireOnMessage(this, sender, message);
        }
      }
    }

    /// <summary>
    /// Updates presence from status packets. A LOGOFF packet is read only for its first key 7: this
    /// account logging off ends the session locally, and a known buddy is marked offline. Every
    /// other service is read as a list of key 7 accounts, each followed by its key 10 status.
    /// </summary>
    private void processStatus15(YahooPacket yp)
    {
      if (yp.Service == YahooService.YAHOO_SERVICE_LOGOFF)
      {
        foreach (YahooPacketPayloadItem ypi in yp.Payload)
        {
          if (ypi.Key == "7")
          {
            // When the logoff names this account, the lists are cleared and the status set to
            // offline. OnStatusChanged fires before OnLogout, and only if the client was logged
            // in.
            if (System.Text.Encoding.Default.GetString(ypi.Value, 0, ypi.Value.Length) == this.Account)
            {
              //im himself
              if (this.Logined)
              {
                this.GroupList.Clear();
                this.BuddyList.Clear();
                this.Logined = false;
                this.Status = YahooStatus.YAHOO_STATUS_OFFLINE;
                this.FireOnStatusChanged(this, new EventArgs());
                this.FireOnLogout(this, new EventArgs());
              }
            }
            else
            {
              if (this.BuddyList.ContainsKey(System.Text.Encoding.Default.GetString(ypi.Value, 0, ypi.Value.Length)))
              {
                YahooBuddy yb = (YahooBuddy)this.BuddyList[System.Text.Encoding.Default.GetString(ypi.Value, 0, ypi.Value.Length)];
                yb.Status = YahooStatus.YAHOO_STATUS_OFFLINE;
                this.FireOnBuddyStatusChanged(this, yb.Account);
              }
            }
            break;
          }
        }
      }
      else
      {
        // Each key 7 account already in BuddyList takes the first key 10 found at or after its own
        // position. For example, 7=a, 10=2, 7=b, 10=0 gives a status 2 and b status 0.
        for (int i = 0; i < yp.Payload.Count; i++)
        {
          YahooPacketPayloadItem ypi = (YahooPacketPayloadItem)yp.Payload[i];
          if (ypi.Key == "7")
          {
            string account = System.Text.Encoding.Default.GetString(ypi.Value, 0, ypi.Value.Length);
            if (this.BuddyList.ContainsKey(account))
            {
              for (int j = i; j < yp.Payload.Count; j++)
              {
                YahooPacketPayloadItem ypi2 = (YahooPacketPayloadItem)yp.Payload[j];
                if (ypi2.Key == "10")
                {
                  YahooBuddy yb = (YahooBuddy)this.BuddyList[account];

                  int buddyStatus;
                  // A key 10 that is not a number leaves that buddy's status unchanged and moves
                  // on to the next key 7.
                  if (!int.TryParse(System.Text.Encoding.Default.GetString(ypi2.Value, 0, ypi2.Value.Length), out buddyStatus)) break;
                  yb.Status = buddyStatus;
                  // Only the custom status reads a message; it takes the first key 19 after the
                  // status key and decodes it as UTF-8.
                  if (yb.Status == YahooStatus.YAHOO_STATUS_CUSTOM)
                  {
                    for (int k = j; k < yp.Payload.Count; k++)
                    {
                      YahooPacketPayloadItem ypi3 = (YahooPacketPayloadItem)yp.Payload[k];
                      if (ypi3.Key == "19")
                      {
                        yb.StatusMessage = System.Text.Encoding.UTF8.GetString(ypi3.Value, 0, ypi3.Value.Length);
                        break;
                      }
                    }
                  }
                  FireOnBuddyStatusChanged(this, account);
                  // Every status update also asks the buddy for their avatar, whose reply updates
                  // the display image through processYAHOO_SERVICE_PICTURE.
                  Send_Yahoo_Buddy_PICTURE_REQUEST(account);
                  break;
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Fills cookie_y and cookie_t from key 59 items. The first character picks which cookie to
    /// set, and the value is everything from index 2 on, so "Yxabc" sets cookie_y to "abc".
    /// </summary>
    private void processServiceList(YahooPacket yp)
    {
      foreach (YahooPacketPayloadItem ypi in yp.Payload)
      {
        if (ypi.Key == "59")//cookie
        {
          string cookie = System.Text.Encoding.UTF8.GetString(ypi.Value, 0, ypi.Value.Length);
          // Items shorter than two characters are skipped, because they have no room for the
          // prefix.
          if (cookie.Length < 2) continue;
          if (cookie.Substring(0, 1) == "Y") this.cookie_y = cookie.Substring(2, cookie.Length - 2);
          if (cookie.Substring(0, 1) == "T") this.cookie_t = cookie.Substring(2, cookie.Length - 2);
        }
      }
    }

    /// <summary>
    /// Builds the buddy and group lists. The first such packet, received before login, clears the
    /// lists and then marks the client as logged in, which completes the login chain.
    /// </summary>
    private void processServiceList15(YahooPacket yp)
    {
      bool isAddGroup = false;
      if (!this.Logined)
      {
        FireOnLog(this, "Received buddy list.");
        this.BuddyList.Clear();
        this.GroupList.Clear();
      }

      // The group carries over between items: each key 65 sets the group for the key 7 buddies
      // after it. For 65=A, 7=x, 7=y, 65=B, 7=z, x and y go to A and z to B; a buddy listed before
      // any group gets a null Group.
      String group = null;
      foreach (YahooPacketPayloadItem ypi in yp.Payload)
      {
        if (ypi.Key == "65")
        {
          group = System.Text.Encoding.UTF8.GetString(ypi.Value, 0, ypi.Value.Length);
          if (!this.GroupList.ContainsKey(group))
          {
            isAddGroup = true;
            this.GroupList.Add(group, group);
          }
        }
        if (ypi.Key == "7")
        {
          YahooBuddy yb = new YahooBuddy();
          yb.Group = group;
          yb.Account = System.Text.Encoding.Default.GetString(ypi.Value, 0, ypi.Value.Length);
          // An account already present keeps its existing entry, so a repeated list does not reset
          // statuses.
          if (!this.BuddyList.ContainsKey(yb.Account)) this.BuddyList.Add(yb.Account, yb);
        }
      }
      // Logined is set only after the whole list has been read, so OnLogin handlers see the full
      // buddy list.
      if (!this.Logined)
      {
        this.Logined = true;
        FireOnLogin(this, new System.EventArgs());
        this.FireOnStatusChanged(this, new System.EventArgs());
      }
      // The group list event fires only when this packet added a new group; the buddy list event
      // fires for every packet.
      if (isAddGroup) FireOnReceiveGroupList(this, new System.EventArgs());
      FireOnReceiveBuddyList(this, new System.EventArgs());
    }

    /// <summary>
    /// Second step of login, sent in reply to VERIFY. Only the account in key 1 is sent, and unlike
    /// most packets here SessionId is not assigned.
    /// </summary>
    private void sendAuth()
    {
      YahooPacket yp = new YahooPacket();
      yp.Service = YahooService.YAHOO_SERVICE_AUTH;
      yp.Status = this.Status;

      YahooPacketPayloadItem ypi = new YahooPacketPayloadItem();
      ypi.Key = "1";
      ypi.Value = System.Text.Encoding.Default.GetBytes(Account);
      yp.Payload.Add(ypi);

      this.socket.Send(yp.ToBytes());
    }

    /// <summary>
    /// Turns the key 66 code of a server AUTHRESP into an error message. A missing or non-numeric
    /// code leaves status at 0, which gives "Unknown error number 0".
    /// </summary>
    private void processAuthResponse(YahooPacket yp)
    {
      int status = 0;
      foreach (YahooPacketPayloadItem ypi in yp.Payload)
      {
        if (ypi.Key == "66")
        {
          int.TryParse(System.Text.Encoding.Default.GetString(ypi.Value, 0, ypi.Value.Length), out status);
          break;
        }
      }
      switch (status)
      {
        case 3:
          FireOnError(this, "Invalid screen name.");
          break;
        case 14:
          FireOnError(this, "Your account is locked, please log in to the Yahoo! website.");
          break;
        default:
          FireOnError(this, "Unknown error number " + status + ". Logging into the Yahoo! website may fix this.");
          break;
      }
    }

    /*Client Auth*/
    private string cookie_y = "";
    /// <summary>
    /// Filled during login from LIST packets or by YahooAuth.Auth. Sent back as key 278, and used
    /// as the T cookie on HTTP uploads and by transfer workers.
    /// </summary>
    private string cookie_t = "";
    /// <summary>
    /// Decimal checksum of the uploaded avatar, set by processYAHOO_SERVICE_PICTURE_UPLOAD and sent
    /// as key 192 to buddies who ask for our picture.
    /// </summary>
    private string mDisplayImageFileCheckSum = "";
    /// <summary>
    /// Avatar URL returned by the upload service and sent as key 20 when a buddy requests our
    /// picture.
    /// </summary>
    private string mDisplayImageFileUrl = "";
    private CookieCollection authCookie = new CookieCollection();
    /// <summary>
    /// Answers the server's AUTH challenge in key 94. A packet without a challenge is ignored after
    /// the log message. YahooAuth.Auth computes the response and may update both cookie fields by
    /// ref. An empty response sends nothing, and any exception is reported through FireOnError.
    /// </summary>
    private void sendAuthResp(YahooPacket yp)
    {
      FireOnLog(this, "Authentification account...");
      YahooPacket typ = new YahooPacket();
      typ.Service = YahooService.YAHOO_SERVICE_AUTHRESP;
      typ.Status = this.Status;
      typ.SessionId = this.sessionId;
      byte[] challenge = yp.GetPayloadValue("94");
      if (challenge == null) return;
      string sChallenge = System.Text.Encoding.Default.GetString(challenge,
        0, challenge.Length);

      //	"challenge" hash
      try
      {
        string lastResponse = "";
        // The cookies are passed by ref, so the values written into keys 277 and 278 below are the
        // ones after this call.
        lastResponse = YahooAuth.Auth(
          this,
          sChallenge,
          this.sessionId,
          ref cookie_y,
          ref cookie_t);
        //' send authentication
        if (lastResponse != "")
        {
          YahooPacketPayloadItem ypi = new YahooPacketPayloadItem();
          ypi.Key = "1";
          ypi.Value = System.Text.Encoding.Default.GetBytes(Account);
          typ.Payload.Add(ypi);

          ypi = new YahooPacketPayloadItem();
          ypi.Key = "0";
          ypi.Value = System.Text.Encoding.Default.GetBytes(Account);
          typ.Payload.Add(ypi);

          ypi = new YahooPacketPayloadItem();
          ypi.Key = "277";
          ypi.Value = System.Text.Encoding.Default.GetBytes(cookie_y);
          typ.Payload.Add(ypi);

          ypi = new YahooPacketPayloadItem();
          ypi.Key = "278";
          ypi.Value = System.Text.Encoding.Default.GetBytes(cookie_t);
          typ.Payload.Add(ypi);

          ypi = new YahooPacketPayloadItem();
          ypi.Key = "307";
          ypi.Value = System.Text.Encoding.Default.GetBytes(lastResponse);
          typ.Payload.Add(ypi);

          ypi = new YahooPacketPayloadItem();
          ypi.Key = "244";
          ypi.Value = System.Text.Encoding.Default.GetBytes(YAHOO_CLIENT_VERSION_ID);
          typ.Payload.Add(ypi);

          ypi = new YahooPacketPayloadItem();
          ypi.Key = "2";
          ypi.Value = System.Text.Encoding.Default.GetBytes(this.Account);
          typ.Payload.Add(ypi);

          // Key 2 appears twice in this packet, first with the account and then with "1", and both
          // items are sent in this order.
          ypi = new YahooPacketPayloadItem();
          ypi.Key = "2";
          ypi.Value = System.Text.Encoding.Default.GetBytes("1");
          typ.Payload.Add(ypi);

          ypi = new YahooPacketPayloadItem();
          ypi.Key = "135";
          ypi.Value = System.Text.Encoding.Default.GetBytes(YAHOO_IM_PROG_VER);
          typ.Payload.Add(ypi);

          byte[] packetBytes = typ.ToBytes();

          // The bytes are copied through a memory stream before sending; the socket receives the
          // same bytes ToBytes produced.
          MemoryStream ms = new MemoryStream();
          ms.Write(packetBytes, 0, packetBytes.Length);
          this.socket.Send(ms.ToArray());
        }
      }
      catch (Exception exp)
      {
        // Only the exception message is passed on to OnError, and the login chain stops here
        // because no AUTHRESP is sent.
        FireOnError(this, exp.Message);
      }
    }
  }
}
