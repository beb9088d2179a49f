/*
 * Builds the base64 client response for an XMPP SASL exchange, chosen by mechanism name in
 * JabberAuthString. PLAIN and DIGEST-MD5 are computed locally from the arguments. HexToString
 * turns MD5 hashes into lowercase hex, and AddQuotes wraps directive values. X-GOOGLE-TOKEN first
 * posts the credentials over HTTPS to a remote login service and embeds the token it returns.
 * Unknown mechanisms throw, while a token request that fails or yields no token ends in an empty
 * string.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Synoren.IM.Jabber
{

    #region SASL
    public class JabberAuth
    {
        #region Method
        /// <summary>
        /// Renders each byte as two lowercase hex digits in order, so 16 MD5 bytes give 32
        /// characters; for example {0x0A, 0xFF} becomes "0aff".
        /// </summary>
        static string HexToString(byte[] buf)
        {
            StringBuilder sb = new StringBuilder();

            foreach (byte by in buf)
                sb.Append(by.ToString("x2"));

            return sb.ToString();
        }

        /// <summary>
        /// Wraps a value in double quotes for a quoted DIGEST-MD5 directive, so bob becomes "bob".
        /// </summary>
        static string AddQuotes(string s)
        {
            string quote = "\"";

            return quote + s + quote;
        }

        /// <summary>
        /// Get Response String in SASL Authentication.
        /// </summary>
        /// <param name="mechanism">SASL Authentication Type = {PLAIN,DIGEST-MD5,X-GOOGLE-TOKEN}</param>
        /// <param name="username">username.</param>
        /// <param name="password">password.</param>
        /// <param name="realm">realm for Jabber server.</param>
        /// <param name="nonce">Response from Jabber server.</param>
        /// <param name="qop">Response from Jabber server.</param>
        /// <returns>SASL Response String.</returns>
        public static string JabberAuthString(string mechanism, string username, string password, string realm, string nonce, string qop)
        {
            System.Text.StringBuilder buff = null;

            // Mechanism names are matched case-sensitively; a null or unlisted name reaches the
            // default branch and throws.
            switch (mechanism)
            {
                case "X-GOOGLE-TOKEN":
                    {
                        try
                        {
                            string k = null;
                            // The form body carries the address as the escaped username, a
                            // percent-encoded '@' (%40) and the realm, followed by the escaped
                            // password and fixed login fields.
                            k += "Email=" + Uri.EscapeDataString(username) + "%40" + realm;
                            k += "&Passwd=" + Uri.EscapeDataString(password);
                            k += "&PersistentCookie=false";
                            k += "&source=googletalk";
                            k += "&service=mail";

                            System.Net.HttpWebRequest req = null;
                            System.Net.HttpWebResponse rsp = null;

                            req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create("https://www.google.com/accounts/ClientAuth");
                            req.ContentType = "application/x-www-form-urlencoded";
                            req.Accept = "text/*";
                            req.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)";
                            req.KeepAlive = true;

                            // The body is sent as UTF-8, and ContentLength is set from the byte
                            // count before the request stream is opened, since HttpWebRequest
                            // rejects changing it afterwards.
                            byte[] b = System.Text.Encoding.UTF8.GetBytes(k);
                            req.ContentLength = b.Length;
                            req.Method = "POST";
                            req.ProtocolVersion = System.Net.HttpVersion.Version11;
                            System.IO.Stream OutputStream = req.GetRequestStream();
                            OutputStream.Write(b, 0, b.Length);
                            OutputStream.Close();

                            // An HTTP error status makes GetResponse throw, and the empty catch
                            // below then turns that into the empty-string result.
                            rsp = (System.Net.HttpWebResponse)req.GetResponse();
                            System.IO.StreamReader sr = new System.IO.StreamReader(rsp.GetResponseStream(), System.Text.Encoding.UTF8);
                            string wd = sr.ReadToEnd();
                            sr.Close();
                            rsp.Close();

                            const string key = "Auth=";
                            int keyhandle;
                            keyhandle = wd.IndexOf(key);
                            if (keyhandle >= 0)
                            {
                                // Takes everything after the first "Auth=" to the end of the body,
                                // trimmed of whitespace, as the token.
                                string au = wd.Substring(keyhandle + key.Length, wd.Length - keyhandle - key.Length).Trim();
                                buff = new StringBuilder();
                                // The token message mirrors PLAIN: NUL, user@realm, NUL, token,
                                // then UTF-8 and base64.
                                buff.Append('\0');
                                buff.Append(username + "@" + realm);
                                buff.Append('\0');
                                buff.Append(au);
                                byte[] bb = System.Text.Encoding.UTF8.GetBytes(buff.ToString());
                                return Convert.ToBase64String(bb, 0, bb.Length);
                            }
                        }
                        catch
                        { }
                    }
                    // Reached when no "Auth=" key was found or anything above threw; control then
                    // falls to the final empty-string return.
                    break;
                case "PLAIN":
                    {
                        // The PLAIN message is an empty authorization id, NUL, username, NUL,
                        // password; for example user a and password b give bytes 00 61 00 62,
                        // encoded as AGEAYg==.
                        buff = new StringBuilder();
                        buff.Append('\0');
                        buff.Append(username);
                        buff.Append('\0');
                        buff.Append(password);
                        byte[] b = System.Text.Encoding.UTF8.GetBytes(buff.ToString());
                        return Convert.ToBase64String(b, 0, b.Length);
                    }
                case "DIGEST-MD5":
                    {
                        // The client nonce is 16 random bytes from the cryptographic generator,
                        // written as 32 hex characters and used both in the hash and in the
                        // directive list.
                        byte[] b = new byte[16];
                        new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(b);
                        string cnonce = HexToString(b).ToLower();
                        string s;

                        buff = new StringBuilder();
                        buff.Append(username);
                        buff.Append(":");
                        buff.Append(realm);
                        buff.Append(":");
                        buff.Append(password);
                        // First step of the RFC 2831 digest: the raw 16-byte MD5 of
                        // username:realm:password, kept as bytes rather than hex.
                        b = new System.Security.Cryptography.MD5CryptoServiceProvider().ComputeHash(System.Text.Encoding.UTF8.GetBytes(buff.ToString()));

                        buff.Remove(0, buff.Length);
                        buff.Append(":");
                        buff.Append(nonce);
                        buff.Append(":");
                        buff.Append(cnonce);
                        s = buff.ToString();

                        // The binary hash followed by the ASCII text ":nonce:cnonce" forms A1, and
                        // its MD5 becomes the first half of the response.
                        byte[] b1 = System.Text.Encoding.ASCII.GetBytes(s);
                        byte[] b2 = new byte[b.Length + b1.Length];
                        System.Array.Copy(b, 0, b2, 0, b.Length);
                        System.Array.Copy(b1, 0, b2, b.Length, b1.Length);
                        b =
                            (new System.Security.Cryptography.MD5CryptoServiceProvider()).ComputeHash(b2);

                        // A2 is AUTHENTICATE:xmpp/realm, so the digest-uri names the realm as
                        // host; its MD5 is the second half.
                        buff.Remove(0, buff.Length);
                        buff.Append("AUTHENTICATE:");
                        buff.Append("xmpp/" + realm);
                        s = buff.ToString();
                        byte[] bx =
                            System.Text.Encoding.ASCII.GetBytes(s);
                        bx =
                            (new System.Security.Cryptography.MD5CryptoServiceProvider()).ComputeHash(bx);

                        // Both hashes enter the final digest as lowercase hex text, not as bytes.
                        string str1 = HexToString(b).ToLower();
                        string str2 = HexToString(bx).ToLower();

                        // The final response is the MD5 of HA1:nonce:nc:cnonce:qop:HA2, with the
                        // nonce count fixed at 00000001.
                        buff.Remove(0, buff.Length);
                        buff.Append(str1);
                        buff.Append(":");
                        buff.Append(nonce);
                        buff.Append(":");
                        buff.Append("00000001");
                        buff.Append(":");
                        buff.Append(cnonce);
                        buff.Append(":");
                        buff.Append(qop);
                        buff.Append(":");
                        buff.Append(str2);

                        s = buff.ToString();
                        byte[] by =
                            new System.Security.Cryptography.MD5CryptoServiceProvider().ComputeHash(System.Text.Encoding.ASCII.GetBytes(s));

                        string str = HexToString(by).ToLower();




                        // Values that the digest syntax quotes go through AddQuotes, while nc,
                        // qop, charset and response are written bare; nc and digest-uri must match
                        // what was hashed above, or the server's check fails.
                        buff = new StringBuilder();
                        buff.Append("username=");
                        buff.Append(AddQuotes(username));
                        buff.Append(",");
                        buff.Append("realm=");
                        buff.Append(AddQuotes(realm));
                        buff.Append(",");
                        buff.Append("nonce=");
                        buff.Append(AddQuotes(nonce));
                        buff.Append(",");
                        buff.Append("cnonce=");
                        buff.Append(AddQuotes(cnonce));
                        buff.Append(",");
                        buff.Append("nc=");
                        buff.Append("00000001");
                        buff.Append(",");
                        buff.Append("qop=");
                        buff.Append(qop);
                        buff.Append(",");
                        buff.Append("digest-uri=");
                        buff.Append(AddQuotes("xmpp/" + realm));
                        buff.Append(",");
                        buff.Append("charset=utf-8");
                        buff.Append(",");
                        buff.Append("response=");
                        buff.Append(str);
                        byte[] bss = System.Text.Encoding.UTF8.GetBytes(buff.ToString());
                        return Convert.ToBase64String(bss, 0, bss.Length);
                    }
                default:
                    // Any mechanism outside the three handled ones ends here with an exception
                    // naming it.
                    throw new Exception("\"" + mechanism + "\" do not implemement.");
            }

            // Only the X-GOOGLE-TOKEN path reaches this line, returning an empty string in place
            // of a token.
            return "";
        }

        #endregion
    }
    #endregion
}
