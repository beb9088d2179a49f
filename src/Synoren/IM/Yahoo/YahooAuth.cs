/*
 * Works out the answer a Yahoo client gives to a login challenge seed by way of two HTTPS token
 * requests. Auth first exchanges the account, password and seed for a token. It then exchanges the
 * token for a crumb and the Y and T cookies, which it hands back through the ref parameters. The
 * answer is the MD5 hash of crumb plus seed, written out by yahoo64_encode. An empty string is
 * returned when the token or either cookie is missing, and a missing token is also reported
 * through client.FireOnError.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Web;
using System.Drawing.Imaging;
using System.Security.Cryptography;

namespace Synoren.IM.Yahoo
{
    public class YahooAuth
    {
        /// <summary>
        /// A Base64-style encoding that uses '.' and '_' as its last two symbols and "--" as
        /// padding; each 3 input bytes become 4 characters.
        /// </summary>
        private static string yahoo64_encode(Byte[] srcArr)
        {
            string charSet = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789._";
            Char[] tableArr = charSet.ToCharArray();
            string dest = "";
            // Length rounded down to a multiple of 3. For a 16-byte MD5 digest this is 15, so 5
            // full groups give 20 characters and the last byte adds 2 more plus "--", 24 in all.
            int destI = srcArr.Length - srcArr.Length % 3;
            int srcI;

            for (srcI = 0; srcI < destI; srcI += 3)
            {
                dest += tableArr[srcArr[srcI] >> 2];
                // The mask 48 keeps bits 4 and 5, taken from the low two bits of the first byte,
                // and the high nibble of the second byte fills bits 0 to 3, forming the second
                // 6-bit index.
                dest += tableArr[((srcArr[srcI] << 4) & 48) | (srcArr[srcI + 1] >> 4)];
                dest += tableArr[((srcArr[srcI + 1] << 2) & 60) | (srcArr[srcI + 2] >> 6)];
                dest += tableArr[(srcArr[srcI + 2] & 63)];
            }

            switch (srcArr.Length - destI)
            {
                case 1:
                    dest += tableArr[srcArr[srcI] >> 2];
                    dest += tableArr[((srcArr[srcI] << 4) & 48)];
                    dest += "--";
                    break;
                // With two bytes left, three characters are written and "--" still follows.
                case 2:
                    dest += tableArr[srcArr[srcI] >> 2];
                    dest += tableArr[((srcArr[srcI] << 4) & 48) | (srcArr[srcI + 1] >> 4)];
                    dest += tableArr[((srcArr[srcI + 1] << 2) & 60)];
                    dest += "--";
                    break;
            }

            return dest;
        }

        public static string Auth(YahooClient client, string seed, long sessionId, ref string cookie_y, ref string cookie_t)
        {
            string result = "";

#pragma warning disable 219
            HttpWebRequest request1 = null, request2 = null;
            HttpWebResponse response1 = null, response2 = null;
#pragma warning restore 219

            string physicalUrl1 = "https://login.yahoo.com/config/pwtoken_get?src=ymsgr&login=" + HttpUtility.UrlEncode(client.Account) + "&passwd=" + HttpUtility.UrlEncode(client.Password) + "&chal=" + Global.UrlEncode(seed, Encoding.UTF8);
            request1 = WebRequest.Create(physicalUrl1) as HttpWebRequest;

            request1.ContentType = "text/xml; charset=utf-8";
            request1.Accept = "*/*";
            request1.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0)";
            request1.KeepAlive = true;
            request1.Method = "GET";

            // HTTP errors surface as exceptions from GetResponse and are not caught here.
            response1 = request1.GetResponse() as HttpWebResponse;
            StreamReader stream = new StreamReader(response1.GetResponseStream(), Encoding.UTF8);
            string buffer = stream.ReadToEnd();
            stream.Close();
            // Splitting on both '\r' and '\n' leaves empty entries between CRLF pairs; they match
            // no prefix and have no effect.
            string[] lines = buffer.Split('\r', '\n');

            string ymsgr = "";
            foreach (string s in lines)
            {
                // Takes the first line starting with "ymsgr="; for "ymsgr=abc" the token is "abc".
                if (s.IndexOf("ymsgr=") == 0)
                {
                    ymsgr = s.Substring(6, s.Length - 6);
                    break;
                }

            }

            // With no token, an invalid username or password is reported on the client and an
            // empty string is returned without the second request.
            if (ymsgr == "")
            {
                client.FireOnError(client, "Invalid username or password.");
                return result;
            }

            string physicalUrl2 = "https://login.yahoo.com/config/pwtoken_login?src=ymsgr&token=" + ymsgr;
            request2 = WebRequest.Create(physicalUrl2) as HttpWebRequest;

            request2.ContentType = "text/xml; charset=utf-8";
            request2.Accept = "*/*";
            request2.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0)";
            request2.KeepAlive = true;
            request2.Method = "GET";

            response2 = request2.GetResponse() as HttpWebResponse;

            stream = new StreamReader(response2.GetResponseStream(), Encoding.UTF8);
            buffer = stream.ReadToEnd();
            stream.Close();
            lines = buffer.Split('\r', '\n');
            string crumb = "";
            // Both cookies are cleared first, so a value from an earlier call never remains when
            // this response lacks it.
            cookie_t = "";
            cookie_y = "";
            foreach (string s in lines)
            {
                string mark;
                mark = "crumb=";
                // Each prefix is tested on every line, so if one appears more than once the last
                // such line wins.
                if (s.IndexOf(mark) == 0)
                {
                    crumb = s.Substring(mark.Length, s.Length - mark.Length);
                }

                mark = "Y=";
                if (s.IndexOf(mark) == 0)
                {
                    cookie_y = s.Substring(mark.Length, s.Length - mark.Length);
                }

                mark = "T=";
                if (s.IndexOf(mark) == 0)
                {
                    cookie_t = s.Substring(mark.Length, s.Length - mark.Length);
                }

            }

            // Both cookies must be present, but crumb may still be empty, in which case only the
            // seed is hashed.
            if (cookie_t != "" && cookie_y != "")
            {
                MD5CryptoServiceProvider MD5Hasher;
                MD5Hasher = new MD5CryptoServiceProvider();
                Byte[] data = MD5Hasher.ComputeHash(System.Text.Encoding.UTF8.GetBytes(crumb + seed));

                result = yahoo64_encode(data);
            }

            return result;
        }
    }
}
