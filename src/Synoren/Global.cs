/*
 * Holds shared helpers and OSCAR protocol numbers for the rest of the program. OSCARTLV builds and
 * parses type-length-value records carried inside SNAC payloads. It writes big-endian fields
 * through Global.IntToBytes and reads them back by reversing byte pairs. Global gathers SNAC
 * family and subtype numbers, TLV type codes and FLAP frame types, plus string, file, encoding,
 * XML and hashing helpers. The helpers are static and keep nothing between calls.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Xml;

namespace Synoren {
	public class OSCARGroup {
		public int GroupID = 0;
		public string GroupName = "";
		public object Tag = null;
	}

	public class OSCARTLV {
		#region TLV
		public int Type = 0;
		public byte[] Payload = new byte[0];
		#endregion

		/// <summary>
		/// Writes a 2-byte type, a 2-byte length and the payload, all big-endian. Only the low 16
		/// bits of Payload.Length reach the header. Example: Type 1 with payload bytes 61 62 gives
		/// 00 01 00 02 61 62.
		/// </summary>
		public byte[] ToBytes() {
			byte[] buf = new byte[2];
			MemoryStream ms = new MemoryStream();

			buf = Global.IntToBytes(Type, 2);
			ms.Write(buf, 0, 2);

			buf = Global.IntToBytes(Payload.Length, 2);
			ms.Write(buf, 0, 2);

			ms.Write(Payload, 0, Payload.Length);

			return ms.ToArray();
		}

		/// <summary>
		/// Reads one TLV starting at the stream's current position and leaves the stream just past
		/// it, so repeated calls walk a run of TLVs. Returns null once the position has reached the
		/// end.
		/// </summary>
		public static OSCARTLV ReadTLV(MemoryStream ms) {
			if (ms.Position >= ms.Length)
				return null;

			OSCARTLV tlv = new OSCARTLV();

			byte[] buf = new byte[2];

			ms.Read(buf, 0, 2);
			// Array.Reverse turns big-endian wire order into the order BitConverter uses on
			// little-endian hosts. Type is read as signed 16-bit, so codes above 0x7FFF come out
			// negative.
			Array.Reverse(buf);
			tlv.Type = BitConverter.ToInt16(buf, 0);
			ms.Read(buf, 0, 2);
			Array.Reverse(buf);
			int nLen = BitConverter.ToUInt16(buf, 0);
			// A declared length larger than the bytes left is cut down to what remains, so a
			// truncated record gives a payload only as long as the bytes actually present.
			long remaining = ms.Length - ms.Position;
			if (remaining < 0)
				remaining = 0;
			if (nLen > remaining)
				nLen = (int)remaining;

			tlv.Payload = new byte[nLen];
			ms.Read(tlv.Payload, 0, tlv.Payload.Length);

			return tlv;
		}
	}

	public class Global {

		#region constants
		/// <summary>
		/// Each SNAC_FAMILY_X constant is a family number, and the constants after it are subtypes
		/// within that family, so the same small numbers recur across families.
		/// </summary>
		public const int SNAC_FAMILY_AUTH = 0x17;
		public const int SNAC_FAMILY_AUTH_KEY_REQUEST = 0x6;
		public const int SNAC_FAMILY_AUTH_KEY_RESPONSE = 0x7;
		public const int SNAC_FAMILY_AUTH_REQUEST = 0x2;
		public const int SNAC_FAMILY_AUTH_RESPONSE = 0x3;
		public const int SNAC_FAMILY_AUTH_SLR = 0x3;

		public const int SNAC_FAMILY_GSC = 0x1;
		public const int SNAC_FAMILY_GSC_CLIENTREADY = 0x2;
		public const int SNAC_FAMILY_GSC_SETIDLETIME = 0x11;
		public const int SNAC_FAMILY_GSC_SERVER_SNAC_LIST = 0x3;
		public const int SNAC_FAMILY_GSC_RATE_INFO = 0x6;
		public const int SNAC_FAMILY_GSC_RATE_INFO_RESPONSE = 0x7;
		public const int SNAC_FAMILY_GSC_ACK = 0x8;
		public const int SNAC_FAMILY_GSC_REQUEST_SERVER_VER = 0x17;
		public const int SNAC_FAMILY_GSC_SERVER_SERVICES_VER = 0x18;
		public const int SNAC_FAMILY_GSC_REQUEST_OWN_ONLINE_INFO = 0x0e;
		public const int SNAC_FAMILY_GSC_REQUEST_ONLINE_INFO_RESPONSE = 0x0f;

		public const int SNAC_FAMILY_SSIS = 0x13;
		public const int SNAC_FAMILY_SSIS_SSIR = 0x2;
		public const int SNAC_FAMILY_SSIS_SSIRR = 0x3;
		public const int SNAC_FAMILY_SSIS_RCL = 0x4;
		public const int SNAC_FAMILY_SSIS_SSII = 0x5;
		public const int SNAC_FAMILY_SSIS_SCLR = 0x6;
		public const int SNAC_FAMILY_SSIS_ASSI = 0x7;
		public const int SNAC_FAMILY_SSIS_ADD_ITEM = 0x8;
		public const int SNAC_FAMILY_SSIS_UPDATE_GROUP_HEADER = 0x9;
		public const int SNAC_FAMILY_SSIS_DELETE_ITEM = 0x0A; // 10
		public const int SNAC_FAMILY_SSIS_ACK = 0x0E; // 14
		public const int SNAC_FAMILY_SSIS_CONTACT_EDIT_START = 0x11; // 17
		public const int SNAC_FAMILY_SSIS_CONTACT_EDIT_END = 0x12; // 18
		public const int SNAC_FAMILY_SSIS_FUTURExAUTHxGRANT = 0x14; // 20
		public const int SNAC_FAMILY_SSIS_AUTH_REPLY = 0x1b; // 27
		
		public const int SNAC_FAMILY_CLI = 0x2;
		public const int SNAC_FAMILY_CLI_REQUEST_LIMIT = 0x2;
		public const int SNAC_FAMILY_CLI_REQUEST_LIMIT_RESPONSE = 0x3;
		public const int SNAC_FAMILY_CLI_SETUSERINFO = 0x4;

		public const int SNAC_FAMILY_ICBM = 0x4;
		public const int SNAC_FAMILY_ICBM_SETICBM = 0x2;
		public const int SNAC_FAMILY_ICBM_LR = 0x4;
		public const int SNAC_FAMILY_ICBM_SENDIM = 0x6;
		public const int SNAC_FAMILY_ICBM_RECEIVEIM = 0x7;
		public const int SNAC_FAMILY_ICBM_REQUEST_PARAM_INFO_RESPONSE = 0x5;

		public const int SNAC_FAMILY_LS = 0x2;
		public const int SNAC_FAMILY_LS_LR = 0x2;

		public const int SNAC_FAMILY_BLMS = 0x3;
		public const int SNAC_FAMILY_BLMS_LR = 0x2;
		public const int SNAC_FAMILY_BLMS_ADD_BUDDY = 0x4;
		public const int SNAC_FAMILY_BLMS_DEL_BUDDY = 0x5;
		public const int SNAC_FAMILY_BLMS_USERONLINE = 0x0b;
		public const int SNAC_FAMILY_BLMS_USEROFFLINE = 0x0c;

		public const int SNAC_FAMILY_BOS = 0x9;
		public const int SNAC_FAMILY_BOS_LR = 0x2;
		public const int SNAC_FAMILY_BOS_SR = 0x3;

		/// <summary>
		/// Type codes compared against or assigned to OSCARTLV.Type.
		/// </summary>
		public const int TLV_SCREEN_NAME = 0x1;
		public const int TLV_NEW_PASSWORD = 0x2;
		public const int TLV_CLIENT_ID_STRING = 0x3;
		public const int TLV_ERROR_DESC_URL = 0x4;
		public const int TLV_RECONNECT = 0x5;
		public const int TLV_AUTH_COOKIE = 0x6;
		public const int TLV_SNC_VER = 0x7;
		public const int TLV_ERROR_SUBCODE = 0x8;
		public const int TLV_DISCONNECT_REASON = 0x9;
		public const int TLV_RECONNECT_HOSTNAME = 0xA;
		public const int TLV_URL = 0xB;
		public const int TLV_DEBUG_DATA = 0xC;
		public const int TLV_SERVICE_ID = 0xD;
		public const int TLV_CLIENT_COUNTRY = 0xE;
		public const int TLV_CLIENT_LANGUAGE = 0xF;
		public const int TLV_SCRIPT = 0x10;
		public const int TLV_USER_EMAIL = 0x11;
		public const int TLV_OLD_PASSWORD = 0x12;
		public const int TLV_REGISTRATION_STATUS = 0x13;
		public const int TLV_DISTRIBUTION_NUMBER = 0x14;
		public const int TLV_PERSON_TEXT = 0x15;
		public const int TLV_CLIENT_ID = 0x16;
		public const int TLV_CLIENT_MAJOR_VER = 0x17;
		public const int TLV_CLIENT_MINOR_VER = 0x18;
		public const int TLV_CLIENT_LESSER_VER = 0x19;
		public const int TLV_CLIENT_BUILD_NUMBER = 0x1a;
		public const int TLV_PASS_HASH_MD5 = 0x25;
		public const int TLV_LAST_BETA_BUILD_NUMBER = 0x40;

		public const string OSCAR_CLIENTIDSTRING = @"ICQ Client";
		public const string OSCAR_SERVER = @"login.oscar.aol.com";
		public const int OSCAR_SERVER_PORT = 5190;

		public const int OSCAR_SM_AUTH = 0;
		public const int OSCAR_SM_BOS = 1;

		/// <summary>
		/// Values of FLAP.FrameType; SNAC.Read checks for FLAP_TYPE_DATA to decide whether flag and
		/// request id are present.
		/// </summary>
		public const int FLAP_TYPE_SIGNON = 0x1;
		public const int FLAP_TYPE_DATA = 0x2;
		public const int FLAP_TYPE_ERROR = 0x3;
		public const int FLAP_TYPE_SIGNOFF = 0x4;
		public const int FLAP_TYPE_KEEPALIVE = 0x5;

		public const string MSNClientAbility = "2751496224:169008";
		public const string MSNP15PRODUCTID = "YOUR_PRODUCT_ID";
		public const string MSNP15CHALLENGE = "YOUR_CHALLENGE_KEY";
		#endregion

		/// <summary>
		/// Treats CTime as whole seconds since 1970-01-01. The DateTime built has unspecified kind,
		/// which ToLocalTime treats as UTC before shifting to the local zone. Example: 86400 gives
		/// 1970-01-02 00:00 UTC in local time.
		/// </summary>
		public static DateTime CTimeToDate(long CTime) {
			TimeSpan DayTS = TimeSpan.FromTicks(CTime * TimeSpan.TicksPerSecond);
			DateTime LocTime = new DateTime(1970, 1, 1).Add(DayTS);

			return TimeZone.CurrentTimeZone.ToLocalTime(LocTime);
		}

		/// <summary>
		/// Counts the non-empty entries first so the result can be sized exactly, then copies them
		/// in order. Null entries are not equal to "" and are kept.
		/// </summary>
		public static string[] StringRemoveEmptyEntries(string[] ss) {
			int cnt = 0;
			for (int i = 0; i < ss.Length; i++)
				if (ss[i] != "")
					cnt++;
			string[] r = new string[cnt];
			cnt = 0;
			for (int i = 0; i<ss.Length; i++)
				if (ss[i] != "")
					r[cnt++] = ss[i];
			return r;
		}

		#region http_club

		// get sub string
		public static string GetValueByKey(string src, string b, string e) {
			// Returns the text between the first b and the next e after it. Example: src
			// "a=1;b=2;", b "b=", e ";" gives "2". An empty b gives everything before the first e,
			// and an empty e gives everything after b. A b that is not found gives "".
			int begin = src.IndexOf(b);
			int end = src.IndexOf(e);

			if (b == "" && end >= 0) {
				return src.Substring(0, end);
			}
			else if (begin >= 0 && e == "") {
				return src.Substring(begin + b.Length, src.Length - (begin + b.Length));
			}
			else if (begin >= 0) {
				string tt = src.Substring(begin + b.Length, src.Length - (begin + b.Length));
				// e is searched again only in the text after b, so an e appearing earlier in src
				// is ignored.
				end = tt.IndexOf(e);
				if (end > 0) return tt.Substring(0, end);
				else return "";
			}
			return "";
		}

		// read file as binary
		public static byte[] ReadFile(string filePath) {
			// Sizes one array from the file length and fills it. The loop is needed because
			// FileStream.Read may return fewer bytes than asked, and it stops when a read returns
			// 0. The stream is closed in finally even if a read throws.
			byte[] buffer;
			FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
			try {
				int length = (int)fileStream.Length;
				buffer = new byte[length];
				int count;
				int sum = 0;
				while ((count = fileStream.Read(buffer, sum, length - sum)) > 0)
					sum += count;
			}
			finally {
				fileStream.Close();
			}
			return buffer;
		}

		// remove html tags
		public static byte[] ExtractNonHTML(byte[] bb) {
			// Drops every byte from a '<' through the next '>' inclusive and keeps the rest, so
			// "a<b>c" gives "ac". A '<' with no closing '>' drops everything after it.
			int i = 0;
			bool inSideTag = false;
			MemoryStream ms = new MemoryStream();
			for (i = 0; i<bb.Length; i++) {
				if (bb[i] == '<') inSideTag = true;
				if (inSideTag) {
					if (bb[i] == '>') inSideTag = false;
				}
				else
					ms.Write(bb, i, 1);
			}
			return ms.ToArray();
		}

		/// <summary>
		/// Swaps each pair of bytes, which moves UTF-16 text between little- and big-endian order:
		/// 41 00 becomes 00 41.
		/// </summary>
		public static byte[] UnicodeReverse(byte[] bb) {
			byte[] result = new byte[bb.Length];
			int i = 0;
			while (i < bb.Length) {
				result[i] = bb[i + 1];
				result[i + 1] = bb[i];
				i += 2;
			}
			return result;
		}

		/// <summary>
		/// True only when the whole string is one or more digits, so "12" passes while "", "-1" and
		/// "1.5" fail.
		/// </summary>
		public static bool IsInteger(string theValue) {
			System.Text.RegularExpressions.Regex _isNumber = new System.Text.RegularExpressions.Regex(@"^\d+$");
			System.Text.RegularExpressions.Match m = _isNumber.Match(theValue);
			return m.Success;
		}

		/// <summary>
		/// This function takes a UTF-8 encoded string
		/// and converts it to Unicode
		/// </summary>
		public static string Utf8ToUnicode(string utf8) {
			// Convert the encoded UTF-8 string to a byte array
			byte[] encodedBytes = Encoding.Convert(Encoding.UTF8, Encoding.Unicode, Encoding.UTF8.GetBytes(utf8));

			// Convert the new byte[] into a string
			return Encoding.Unicode.GetString(encodedBytes, 0, encodedBytes.Length);
		}

		/// <summary>
		/// This function takes an Unicode string
		/// and converts it to UTF-8 encoded string
		/// </summary>
		public static string UnicodeToUtf8(string Unicode) {
			// Convert the Unicode string to a UTF-8 byte array
			byte[] encodedBytes = Encoding.Convert(Encoding.Unicode, Encoding.UTF8, Encoding.Unicode.GetBytes(Unicode));

			// Convert the new byte[] into a string
			return Encoding.UTF8.GetString(encodedBytes, 0, encodedBytes.Length);
		}

		public static string UrlEncode(string str, Encoding encoding) {
			return System.Web.HttpUtility.UrlEncode(str, encoding);
		}

		public static string UrlDecode(string str, Encoding encoding) {
			return System.Web.HttpUtility.UrlDecode(str, encoding);
		}


		#endregion

		/// <summary>
		/// Writes num big-endian into len bytes, most significant first, moving bits and ands down
		/// one byte per step. Example: num 0x1234 with len 2 gives 12 34. Higher bytes that do not
		/// fit are dropped, so 0x12345 with len 2 gives 23 45.
		/// </summary>
		public static byte[] IntToBytes(int num, int len) {
			byte[] buf = new byte[len];
			int bits = (len - 1) * 8;
			int ands = 255 << bits;
			for (int i = 0; i < len; i++) {
				buf[i] = (byte)(((uint)num & ands) >> bits);
				bits -= 8;
				ands >>= 8;
			}
			return buf;
		}

		public static string XmlEncode(string s) {
			// & is replaced first so the ampersands added by the later replacements are not
			// escaped again; "a<b" gives "a&lt;b". Colons and braces become numeric character
			// references, which XmlDecode turns back.
			string res = s.Replace("&", "&amp;");
			res = res.Replace("<", "&lt;");
			res = res.Replace(">", "&gt;");
			res = res.Replace("'", "&apos;");
			res = res.Replace("\"", "&quot;");
			res = res.Replace(":", "&#x3A;");
			res = res.Replace("{", "&#x7B;");
			res = res.Replace("}", "&#x7D;");
			return res;
		}

		public static string XmlDecode(string s) {
			// "&amp;" is decoded last, so "&amp;lt;" becomes "&lt;" rather than "<".
			string res = s.Replace("&lt;", "<");
			res = res.Replace("&gt;", ">");
			res = res.Replace("&apos;", "'");
			res = res.Replace("&quot;", "\"");
			res = res.Replace("&#x3A;", ":");
			res = res.Replace("&#x7B;", "{");
			res = res.Replace("&#x7D;", "}");
			res = res.Replace("&amp;", "&");
			return res;
		}

		/// <summary>
		/// Splits on the whole delimiter string, not on single characters. With "," the input
		/// "a,,b," gives a, "", b, "" when removeEmpty is false, and a, b when it is true. Null
		/// arguments throw NullReferenceException.
		/// </summary>
		public static string[] SplitString(string stringToBeSplited, string delimeter, bool removeEmpty) {
			if (stringToBeSplited == null)
				throw new NullReferenceException("stringToBeSplitted is null.");

			if (delimeter == null)
				throw new NullReferenceException("delimeter is null.");

			// An empty delimiter would match at every position and never advance startIndex, so
			// the input is returned whole.
			if (delimeter.Length == 0)
				return new string[] { stringToBeSplited };

			// An empty input gives a one-element array whose element is null, not "".
			if (stringToBeSplited.Length == 0)
				return new string[1];

			System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();

			int splitedLength = stringToBeSplited.Length;
			int lenDelimeter = delimeter.Length;

			int startIndex = 0;

			int lenMaxCut;
			int fromIndex = 0;
			int finalCut = 0;

			while (startIndex < splitedLength) {
				fromIndex = stringToBeSplited.IndexOf(delimeter, startIndex);

				if (fromIndex != -1) {
					lenMaxCut = fromIndex - startIndex;
					if (removeEmpty) {
						if (lenMaxCut != 0) list.Add(stringToBeSplited.Substring(startIndex, lenMaxCut));
					} else list.Add(stringToBeSplited.Substring(startIndex, lenMaxCut));

					startIndex = fromIndex + lenDelimeter;
				} else break;
			}

			// Whatever follows the last delimiter, possibly nothing, becomes the final element.
			finalCut = stringToBeSplited.Length - startIndex;

			if (removeEmpty) {
				if (finalCut != 0) list.Add(stringToBeSplited.Substring(startIndex, finalCut));
			} else list.Add(stringToBeSplited.Substring(startIndex, finalCut));

			return list.ToArray();
		}

		/// <summary>
		/// Returns the text after key in the first string that contains key anywhere. Example:
		/// "Host: x", "Key: y" with key "Key: " gives "y". Returns "" when no string contains key.
		/// </summary>
		public static string getValueInStringList(string[] strList, string key) {
			foreach (string s in strList) {
				int l = s.IndexOf(key);
				if (l >= 0) return s.Substring(l + key.Length);
			}
			return "";
		}

		public static string HashMD5(string input) {
			// Hashes the UTF-8 bytes of input. The 16-byte digest becomes 32 lowercase hex
			// characters, formatted with the invariant culture.
			byte[] data = HashAlgorithm.Create("MD5").ComputeHash(Encoding.UTF8.GetBytes(input));

			// Create a new Stringbuilder to collect the bytes and create a string.
			StringBuilder sBuilder = new StringBuilder(32);

			// Loop through each byte of the hashed data 
			// and format each one as a hexadecimal string.
			for (int i = 0; i < data.Length; i++) {
				sBuilder.Append(data[i].ToString("x2", System.Globalization.CultureInfo.InvariantCulture));
			}

			// Return the hexadecimal string.
			return sBuilder.ToString();
		}

		/// <summary>
		/// Registers each prefix declared as xmlns:prefix on the root element so XPath queries can
		/// use it. A default xmlns attribute has an empty prefix and is not added. The document
		/// needs a root element, because its attributes are read directly.
		/// </summary>
		public static XmlNamespaceManager CreateNsMgr(XmlDocument doc) {
			XmlNamespaceManager nsMgr = new XmlNamespaceManager(doc.NameTable);

			foreach (XmlAttribute att in doc.SelectSingleNode("/*").Attributes) if (att.Prefix == "xmlns") nsMgr.AddNamespace(att.LocalName, att.Value);

			return nsMgr;
		}

		public static string[] ICQStatusLabel = new string[] { "Offline", "Online", "Away", "N/A", "Occupied" };
	}


}
