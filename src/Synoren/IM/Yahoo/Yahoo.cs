/*
 * Models a client for a messaging protocol that frames key/value payloads in a 20-byte "YMSG"
 * header, together with buddy, status and file-transfer records. YahooPacket is the hub: callers
 * fill Service, Status, SessionId and Payload, then call ToBytes to get wire bytes, while
 * ReadPacketStream consumes one frame at a time from a receive buffer and splits its body into
 * YahooPacketPayloadItem entries. YahooService and YahooStatus hold the numeric codes that go into
 * the header's Service and Status fields. FileSessionProcessWorker moves one file over an HTTP
 * relay using a YMFileSession plus the login cookies and token.
 */
using System;
using System.Collections;
using System.Text; 
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Web;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Synoren.IM.Yahoo
{
    /// <summary>
    /// Describes one file transfer; FileSessionProcessWorker reads Filename as the local path,
    /// Buddy as the other party, and Method to choose between upload and download.
    /// </summary>
    public class YMFileSession
    {
		public string Host = null;
		public string Filename = null;
		public string Buddy = null;
		public string SessionId = null;

		public long Filesize = 0;

		/// <summary>
		/// Defaults to sending, so a receiving session must set this explicitly before the worker
		/// starts.
		/// </summary>
		public YMFileSessionMethod Method = YMFileSessionMethod.fstSend;
    }

    /// <summary>
    /// Message type.
    /// </summary>
    internal class YahooService
    {
	    /// <summary>
	    /// Service codes are plain ints rather than an enum, so unknown values from the server
	    /// still fit in YahooPacket.Service; note that STATUS_CHANGED and Y6_STATUS_UPDATE share
	    /// 198, so they cannot both be cases of one switch.
	    /// </summary>
	    public const int YAHOO_SERVICE_LOGON = 1;
	    public const int YAHOO_SERVICE_LOGOFF = 2;
	    public const int YAHOO_SERVICE_ISAWAY = 3;
	    public const int YAHOO_SERVICE_ISBACK = 4;
	    public const int YAHOO_SERVICE_IDLE = 5;
	    public const int YAHOO_SERVICE_MESSAGE = 6;
	    public const int YAHOO_SERVICE_IDACT = 7;
	    public const int YAHOO_SERVICE_IDDEACT = 8;
	    public const int YAHOO_SERVICE_MAILSTAT = 9;
	    public const int YAHOO_SERVICE_USERSTAT = 10;
	    public const int YAHOO_SERVICE_NEWMAIL = 11;
	    public const int YAHOO_SERVICE_CHATINVITE = 12;
	    public const int YAHOO_SERVICE_CALENDAR = 13;
	    public const int YAHOO_SERVICE_NEWPERSONALMAIL = 14;
	    public const int YAHOO_SERVICE_NEWCONTACT = 15;
	    public const int YAHOO_SERVICE_ADDIDENT = 16;
	    public const int YAHOO_SERVICE_ADDIGNORE = 17;
	    public const int YAHOO_SERVICE_PING = 18;
	    public const int YAHOO_SERVICE_GOTGROUPRENAME = 19;
	    public const int YAHOO_SERVICE_SYSMESSAGE = 20;
	    public const int YAHOO_SERVICE_PASSTHROUGH2 = 22;
	    public const int YAHOO_SERVICE_CONFINVITE = 24;
	    public const int YAHOO_SERVICE_CONFLOGON = 25;
	    public const int YAHOO_SERVICE_CONFDECLINE = 26;
	    public const int YAHOO_SERVICE_CONFLOGOFF = 27;
	    public const int YAHOO_SERVICE_CONFADDINVITE = 28;
	    public const int YAHOO_SERVICE_CONFMSG = 29;
	    public const int YAHOO_SERVICE_CHATLOGON = 30;
	    public const int YAHOO_SERVICE_CHATLOGOFF = 31;
	    public const int YAHOO_SERVICE_CHATMSG = 32;
	    public const int YAHOO_SERVICE_GAMELOGON = 40;
	    public const int YAHOO_SERVICE_GAMELOGOFF = 41;
	    public const int YAHOO_SERVICE_GAMEMSG = 42;
		public const int YAHOO_SERVICE_FILETRANSFER = 70;
		public const int YAHOO_SERVICE_VOICECHAT = 74;
		public const int YAHOO_SERVICE_NOTIFY = 75;
		public const int YAHOO_SERVICE_VERIFY = 76;
		public const int YAHOO_SERVICE_P2PFILEXFER = 77;
	    public const int YAHOO_SERVICE_PEERTOPEER = 79;
	    public const int YAHOO_SERVICE_WEBCAM = 80;
		public const int YAHOO_SERVICE_AUTHRESP = 84;
	    public const int YAHOO_SERVICE_LIST = 85;
	    public const int YAHOO_SERVICE_LIST_15 = 0xF1;
		public const int YAHOO_SERVICE_AUTH = 87;
		public const int YAHOO_SERVICE_ADDBUDDY = 131;
		public const int YAHOO_SERVICE_REMBUDDY = 132;
	    public const int YAHOO_SERVICE_IGNORECONTACT = 133;
	    public const int YAHOO_SERVICE_REJECTCONTACT = 134;
	    public const int YAHOO_SERVICE_GROUPRENAME = 137;
		public const int YAHOO_SERVICE_CHATONLINE = 150;
		public const int YAHOO_SERVICE_CHATGOTO = 151;
		public const int YAHOO_SERVICE_CHATJOIN = 152;
		public const int YAHOO_SERVICE_CHATLEAVE = 153;
	    public const int YAHOO_SERVICE_CHATEXIT = 155;
	    public const int YAHOO_SERVICE_CHATLOGOUT = 160;
	    public const int YAHOO_SERVICE_CHATPING = 161;
		public const int YAHOO_SERVICE_COMMENT = 168;
	    public const int YAHOO_SERVICE_Y6_VISIBLE_TOGGLE = 197;
	    public const int YAHOO_SERVICE_STATUS_CHANGED = 198;
        public const int YAHOO_SERVICE_AUTH_REQ_15 = 0xD6;
		public const int YAHOO_SERVICE_Y6_STATUS_UPDATE = 198;
	    public const int YAHOO_SERVICE_STATUS_15 = 0xF0;
		public const int YAHOO_SERVICE_FILETRANS_15 = 220;
		public const int YAHOO_SERVICE_FILETRANS_INFO_15 = 221;
		public const int YAHOO_SERVICE_FILETRANS_ACC_15 = 222;
		public const int YAHOO_SERVICE_PICTURE = 190;
		public const int YAHOO_SERVICE_PICTURE_UPDATE = 193;
		public const int YAHOO_SERVICE_PICTURE_UPLOAD = 194;
	    public const int YAHOO_SERVICE_PICTURE_CHECKSUM = 189;
        public const int YAHOO_SERVICE_MESSAGE_ACK = 0xFB;
    }

    /// <summary>
    /// Message status.
    /// </summary>
    public class YahooStatus
    {
	    /// <summary>
	    /// Values go into YahooPacket.Status and YahooBuddy.Status; they are not contiguous, so
	    /// code must compare against these names rather than ranges.
	    /// </summary>
	    public const int YAHOO_STATUS_AVAILABLE		= 0;	// Default status when you log on
	    public const int YAHOO_STATUS_BRB				      = 1;	// Be right back
	    public const int YAHOO_STATUS_BUSY				    = 2;	// Busy
	    public const int YAHOO_STATUS_NOTATHOME			  = 3;	// Not at home
	    public const int YAHOO_STATUS_NOTATDESK			  = 4;	// Not at desk
	    public const int YAHOO_STATUS_NOTINOFFICE		  = 5;	// Not at my office
	    public const int YAHOO_STATUS_ONPHONE			    = 6;	// On the Phone
	    public const int YAHOO_STATUS_ONVACATION		  = 7;	// On vacation
	    public const int YAHOO_STATUS_OUTTOLUNCH		  = 8;	// Out to lunch
	    public const int YAHOO_STATUS_STEPPEDOUT		  = 9;	// Stepped out
	    public const int YAHOO_STATUS_INVISIBLE			  = 12;	// Invisible
	    public const int YAHOO_STATUS_CUSTOM			    = 99;	// Custom
	    public const int YAHOO_STATUS_IDLE				    = 999;// Idle
	    public const int YAHOO_STATUS_WEBLOGIN			  = 1437226330;	// Web login
	    public const int YAHOO_STATUS_OFFLINE			  = 0x5A55AA56;	// Offline
	    public const int YAHOO_STATUS_NOTIFY = 0x16;

        /// <summary>
        /// Gets status as string.
        /// </summary>
        /// <param name="yahooStatus">Status.</param>
        /// <returns>Status</returns>
	    public static string YAHOOStatusAsString(int yahooStatus)
	    {
		    // Codes not listed here, such as WEBLOGIN and NOTIFY, fall through to "N/A".
		    switch(yahooStatus)
		    {
			    case YahooStatus.YAHOO_STATUS_AVAILABLE:
				    return "Available";
			    case YahooStatus.YAHOO_STATUS_BRB:
				    return "Be Right Back";
			    case YahooStatus.YAHOO_STATUS_BUSY:
				    return "Busy";
			    case YahooStatus.YAHOO_STATUS_NOTATHOME:
				    return "Not At Home";
			    case YahooStatus.YAHOO_STATUS_NOTATDESK:
				    return "Not At Desk";
			    case YahooStatus.YAHOO_STATUS_NOTINOFFICE:
				    return "Not At Office";
			    case YahooStatus.YAHOO_STATUS_ONPHONE:
				    return "On The Phone";
			    case YahooStatus.YAHOO_STATUS_ONVACATION:
				    return "On Vacation";
			    case YahooStatus.YAHOO_STATUS_OUTTOLUNCH:
				    return "Out to Lunch";
			    case YahooStatus.YAHOO_STATUS_STEPPEDOUT:
				    return "Stepped Out";
			    case YahooStatus.YAHOO_STATUS_INVISIBLE:
				    return "Invisible";
			    case YahooStatus.YAHOO_STATUS_CUSTOM:
				    return "Custom";
			    case YahooStatus.YAHOO_STATUS_IDLE:
				    return "Idle";
                case YahooStatus.YAHOO_STATUS_OFFLINE:
                    return "Offline";
		    }
		    return "N/A";
	    }
    }

    /// <summary>
    /// Information of buddy in contact list.
    /// </summary>
    public class YahooBuddy
    {
	    /// <summary>
	    /// Status is a property so that every assignment also refreshes StatusMessage through
	    /// YAHOOStatusAsString; text put into StatusMessage by hand is overwritten on the next
	    /// Status set.
	    /// </summary>
	    public string Account = "";
        public int Status
        {
            set
            {
                mStatus = value;

                this.StatusMessage = YahooStatus.YAHOOStatusAsString(mStatus);
            }
            get
            {
                return mStatus;
            }
        }
        /// <summary>
        /// Starts as offline, but StatusMessage stays empty until Status is first assigned, because
        /// the field initializer bypasses the setter.
        /// </summary>
        int mStatus = YahooStatus.YAHOO_STATUS_OFFLINE;
        public string StatusMessage = "";
	    public string Group = "";
	    public string DisplayImageUrl = "";
        public object Tag = null;
    }

    /// <summary>
    /// A worker object for file transfer between peers.
    /// </summary>
    class FileSessionProcessWorker
    {
	    /// <summary>
	    /// Both branches of Start place YahooId and FileSession.Buddy into the relay URL's sender
	    /// and recver slots, swapped according to direction; Token is URL-encoded but the two ids
	    /// are concatenated as given.
	    /// </summary>
	    public string YahooId = null;
	    public YMFileSession FileSession = null;
		public string CookieY = null;
		public string CookieT = null;
		public string Token = null;

        public event EventHandler OnEnd;
        public event OnErrorEventHandler OnError;

	    /// <summary>
	    /// Runs the whole transfer synchronously on the calling thread; with a null FileSession it
	    /// returns without raising either event.
	    /// </summary>
	    public void Start()
	    {
		    if(this.FileSession != null)
		    {
			    if(this.FileSession.Method == YMFileSessionMethod.fstSend)
			    {
				    try
				    {
					    HttpWebRequest httpWebRequest = null;
					    HttpWebResponse httpWebResponse = null;
					    // Upload: the local user is sender, and the file bytes are the POST body.
					    httpWebRequest = (HttpWebRequest)HttpWebRequest.Create("http://relay.msg.yahoo.com/relay?token="+Global.UrlEncode(this.Token, System.Text.Encoding.UTF8)+"&sender="+this.YahooId+"&recver="+FileSession.Buddy);
					    httpWebRequest.Headers.Add("Cookie: T="+CookieT+"; Y="+CookieY);
					    httpWebRequest.ContentType="text/xml; charset=utf-8";
					    httpWebRequest.Accept="*/*";
					    httpWebRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1); Windows Live Messenger 8.5.1302)";

					    // Reads the entire file into memory so ContentLength can be set before the
					    // request stream is opened, since HttpWebRequest requires ContentLength
					    // before GetRequestStream when buffering is not used.
					    byte[] fileData = Global.ReadFile(FileSession.Filename);

					    httpWebRequest.ContentLength = fileData.Length;
					    httpWebRequest.Method = "POST";
					    httpWebRequest.ProtocolVersion = HttpVersion.Version11;
					    System.IO.Stream stream = httpWebRequest.GetRequestStream();
					    stream.Write(fileData, 0, fileData.Length);
					    stream.Close();
					    httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
					    httpWebResponse.Close();
				    }
				    catch(Exception ex)
				    {
					    // Errors are reported with the session as sender and only the exception
					    // message; no rethrow follows, so OnEnd still fires below.
					    if(this.OnError != null) this.OnError(this.FileSession, ex.Message);
				    }
			    }
			    else
			    {
				    try
				    {
					    HttpWebRequest httpWebRequest = null;
					    HttpWebResponse httpWebResponse = null;
					    // Download: the buddy is sender and the local user recver; the response
					    // body is written to FileSession.Filename.
					    httpWebRequest = (HttpWebRequest)HttpWebRequest.Create("http://relay.msg.yahoo.com/relay?token="+Global.UrlEncode(this.Token, System.Text.Encoding.UTF8)+"&sender="+FileSession.Buddy+"&recver="+this.YahooId);
					    httpWebRequest.Headers.Add("Cookie: T="+CookieT+"; Y="+CookieY);
					    httpWebRequest.ContentType="text/xml; charset=utf-8";
					    httpWebRequest.Accept="*/*";
					    httpWebRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1); Windows Live Messenger 8.5.1302)";

					    httpWebRequest.Method = "GET";
					    httpWebRequest.ProtocolVersion = HttpVersion.Version11;
					    httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();

					    System.IO.Stream responseStream = httpWebResponse.GetResponseStream();

					    int length = 1024;
					    byte[] buffer = new byte[length];
					    // FileMode.Create truncates an existing file at that path, so a failed
					    // download can leave a partial or empty file behind.
					    FileStream fs = new FileStream(FileSession.Filename, FileMode.Create, FileAccess.Write);
					    // Copies in 1024-byte chunks until Read returns 0; Read can return fewer
					    // than 1024 bytes, so only "read" bytes are written each pass.
					    int read = responseStream.Read(buffer, 0, length);
					    while(read > 0)
					    {
						    fs.Write(buffer, 0, read);
						    read = responseStream.Read(buffer, 0, length);
					    }
					    responseStream.Close();
					    fs.Close();
				    }
				    catch(Exception ex)
				    {
					    if(this.OnError != null) this.OnError(this.FileSession, ex.Message);
				    }
			    }

                // Fires after both success and failure, so a listener that needs to tell them
                // apart must also watch OnError.
                if(this.OnEnd != null)
                {
                    this.OnEnd(this.FileSession, EventArgs.Empty);
                }
		    }
	    }
    }

    /// <summary>
    /// A component of packet.
    /// </summary>
    class YahooPacketPayloadItem
    {
	    /// <summary>
	    /// Key is the textual field number; Value holds raw bytes because payload values may be
	    /// text or binary.
	    /// </summary>
	    public string Key = null;
	    public byte[] Value = null;
	    /// <summary>
	    /// When true, ToBytes emits only the key and one separator, leaving out the value and its
	    /// trailing separator.
	    /// </summary>
	    public bool OnlyKey = false;
    }

    /// <summary>
    /// A packet to be sent to server.
    /// </summary>
    class YahooPacket
    {
	    const int YAHOO_PROTCOL_VER		= 16;
	    /// <summary>
	    /// 49280 is 0xC080, the two-byte separator written after every key and value;
	    /// BytesToPayload splits on the matching bytes 192 and 128.
	    /// </summary>
	    const int YAHOO_PROTCOL_DATADIV	= 49280;
	    public int Version;
	    public int Length;
	    public int Service;
	    public int Status;
	    public int SessionId;

	    /// <summary>
	    /// Holds YahooPacketPayloadItem objects in insertion order; the order is kept on the wire
	    /// and repeated keys are allowed.
	    /// </summary>
	    public ArrayList Payload = new ArrayList();
		
	    public YahooPacket()
	    {
		    // Only Version is preset; Service, Status and SessionId stay 0 until the caller sets
		    // them.
		    this.Version = YAHOO_PROTCOL_VER;
	    }

	    public byte[] GetPayloadValue(string key)
	    {
		    // Linear scan that returns the first item with an exactly equal key, or null if none
		    // matches; later duplicates are not reachable here.
		    foreach(YahooPacketPayloadItem item in this.Payload)
		    {
			    if(item.Key == key)
				    return item.Value;
		    }
		    return null;
	    }

	    public void AddPayLoadValue(string key, byte[] value)
	    {
		    YahooPacketPayloadItem item = new YahooPacketPayloadItem();
		    item.Key = key;
		    // Stores a copy, so later changes to the caller's array do not alter the packet; a
		    // null value throws on value.Length.
		    item.Value = new byte[value.Length];
		    Array.Copy(value, 0, item.Value, 0, value.Length);
		    this.Payload.Add(item);
	    }

        /// <summary>
        /// Builds the same frame as ToBytes except that the version comes from
        /// BitConverter.GetBytes, which follows the host's byte order, and only its first two bytes
        /// are written.
        /// </summary>
        public byte[] ToBytes2()
	    {
		    MemoryStream payload = new MemoryStream();
		    foreach(YahooPacketPayloadItem item in this.Payload)
		    {
			    byte[] key = System.Text.Encoding.Default.GetBytes(item.Key);
			    payload.Write(key, 0, key.Length);
			    payload.Write(Global.IntToBytes(YahooPacket.YAHOO_PROTCOL_DATADIV, 2), 0, 2);
			    if(item.OnlyKey == false)
			    {
				    payload.Write(item.Value, 0, item.Value.Length);
				    payload.Write(Global.IntToBytes(YahooPacket.YAHOO_PROTCOL_DATADIV, 2), 0, 2);
			    }
		    }

		    MemoryStream ms = new MemoryStream();
		    byte[] temp2 = new byte[1];
		    byte[] temp4 = new byte[4];

		    temp4 = System.Text.Encoding.Default.GetBytes("YMSG");
		    ms.Write(temp4, 0, 4);

            // BitConverter.GetBytes(int) returns four bytes, replacing the one-byte temp2 array
            // declared above.
            temp2 = BitConverter.GetBytes(Version);
            ms.Write(temp2, 0, 2);

            temp4 = Global.IntToBytes((int)payload.Length, 4);
            ms.Write(temp4, 0, 4);

            temp2 = Global.IntToBytes(this.Service, 2);
		    ms.Write(temp2, 0, 2);

            temp4 = Global.IntToBytes(this.Status, 4);
		    ms.Write(temp4, 0, 4);

            temp4 = Global.IntToBytes(this.SessionId, 4);
		    ms.Write(temp4, 0, 4);

		    payload.Position = 0;
		    ms.Write(payload.ToArray(), 0, (int)payload.Length);
		
		    return ms.ToArray();
	    }

        /// <summary>
        /// Convert packet to bytes.
        /// </summary>
        /// <returns>Raw packet.</returns>
	    public byte[] ToBytes()
	    {
		    // Payload first goes to its own stream because the header needs its byte length before
		    // the body is appended. Example: one item with key "1" and value "bob" gives 1+2+3+2 =
		    // 8 payload bytes and a 28-byte frame.
		    MemoryStream payload = new MemoryStream();
		    foreach(YahooPacketPayloadItem item in this.Payload)
		    {
			    // Encoding.Default depends on the platform, so non-ASCII keys may encode
			    // differently across machines; numeric keys are unaffected.
			    byte[] key = System.Text.Encoding.Default.GetBytes(item.Key);
			    payload.Write(key, 0, key.Length);
			    payload.Write(Global.IntToBytes(YahooPacket.YAHOO_PROTCOL_DATADIV, 2), 0, 2);
			    if(item.OnlyKey == false)
			    {
				    payload.Write(item.Value, 0, item.Value.Length);
				    payload.Write(Global.IntToBytes(YahooPacket.YAHOO_PROTCOL_DATADIV, 2), 0, 2);
			    }
		    }

		    MemoryStream ms = new MemoryStream();
		    byte[] temp2 = new byte[1];
		    byte[] temp4 = new byte[4];

		    // Header layout is magic(4), version(2), length(4), service(2), status(4), session(4),
		    // which totals the 20 bytes that ReadPacketStream checks for.
		    temp4 = System.Text.Encoding.Default.GetBytes("YMSG");
		    ms.Write(temp4, 0, 4);

		    temp2 = Global.IntToBytes(this.Version, 2);
		    ms.Write(temp2, 0, 2);

		    temp4 = Global.IntToBytes((int)payload.Length, 4);
		    ms.Write(temp4, 0, 4);

		    temp2 = Global.IntToBytes(this.Service, 2);
		    ms.Write(temp2, 0, 2);

		    temp4 = Global.IntToBytes(this.Status, 4);
		    ms.Write(temp4, 0, 4);

		    temp4 = Global.IntToBytes(this.SessionId, 4);
		    ms.Write(temp4, 0, 4);

		    payload.Position = 0;
		    ms.Write(payload.ToArray(), 0, (int)payload.Length);
		
            return ms.ToArray();
	    }

        /// <summary>
        /// Parses a packet stream.
        /// </summary>
        /// <param name="ms">Stream.</param>
        /// <returns>True if packet is valid, false otherwise.</returns>
	    public bool ReadPacketStream(MemoryStream ms)
	    {
		    // Returns false and leaves the stream position unchanged when fewer than 20 bytes
		    // remain, so the caller can append more received data and try again.
		    if((ms.Length-ms.Position) >= 20)
		    {
			    byte[] pktHeader = new byte[4];
			    ms.Read(pktHeader, 0, 4);
			    // If the magic does not match, the four bytes stay consumed and false is returned,
			    // so the caller's next attempt starts at the following byte.
			    if(System.Text.Encoding.Default.GetString(pktHeader, 0, 4) == "YMSG")
			    {
				    byte[] temp2 = new byte[2];
				    byte[] temp4 = new byte[4];

				    ms.Read(temp2, 0, 2);
				    // Array.Reverse before BitConverter turns the big-endian wire order into the
				    // host's little-endian order; the same pattern repeats for each field.
				    Array.Reverse(temp2);
				    this.Version = BitConverter.ToInt16(temp2, 0);

				    ms.Read(temp4, 0, 4);
				    if(temp4[1] == 1)
					    temp4[1] = 0;
				    Array.Reverse(temp4);
                    // Only the low 16 bits, the last two bytes of this four-byte field, become the
                    // body length, so Length ranges from 0 to 65535.
                    this.Length = (BitConverter.ToInt32(temp4, 0) & 0xFFFF);

				    ms.Read(temp2, 0, 2);
				    Array.Reverse(temp2);
				    this.Service = BitConverter.ToInt16(temp2, 0);

				    ms.Read(temp4, 0, 4);
				    Array.Reverse(temp4);
				    this.Status = BitConverter.ToInt32(temp4, 0);

				    ms.Read(temp4, 0, 4);
				    Array.Reverse(temp4);
				    this.SessionId = BitConverter.ToInt32(temp4, 0);

				    byte[] data = new byte[this.Length];
				    // A frame is accepted only once its whole body is buffered; on success the
				    // stream sits at the start of the next frame, ready for another call.
				    if((ms.Length-ms.Position) >= this.Length)
				    {
					    ms.Read(data, 0, this.Length);
					    this.BytesToPayload(data, this.Payload);
					    return true;
				    }
				    else
				    {
					    // Rewinds past the 20 header bytes just read, so a partial frame is
					    // reparsed from its magic once more data arrives; the header fields set
					    // above stay on this object.
					    ms.Seek(-20, SeekOrigin.Current);
				    }
			    }
		    }
		    return false;
	    }

        /// <summary>
        /// Converts bytes to payload.
        /// </summary>
        /// <param name="bb">Data.</param>
        /// <param name="payload">Output payload.</param>
	    private void BytesToPayload(byte[] bb, ArrayList payload)
	    {
		    // Text between separators alternates roles: the first chunk is a key, the next its
		    // value. Example: "1",C0,80,"bob",C0,80 yields one item with Key "1" and Value "bob".
		    int index = 0;
		    bool isKey = false;
		    YahooPacketPayloadItem payloadItem = null;

		    MemoryStream bs = new MemoryStream();

		    // Stops one byte early so bb[index+1] stays in range; bytes after the last separator
		    // are discarded, as is a key with no closing value separator.
		    while(index < (bb.Length-1))
		    {
			    if((bb[index] == 192)
				    && (bb[index+1] == 128))
			    {
				    if(!isKey)
				    {
					    payloadItem = new YahooPacketPayloadItem();
					    // The key is built but not added yet; it enters the list only when its
					    // value's closing separator is found.
					    payloadItem.Key = System.Text.Encoding.Default.GetString(bs.ToArray(), 0, bs.ToArray().Length);
					    isKey = true;
				    }
				    else
				    {
					    payloadItem.Value = bs.ToArray();
					    payload.Add(payloadItem);
					    isKey = false;
				    }

				    bs = new MemoryStream();
				    // Together with the index++ below, this skips both separator bytes.
				    index++;
			    }
			    else
			    {
				    bs.WriteByte(bb[index]);
			    }
			    index++;
		    }
	    }
    }
}
