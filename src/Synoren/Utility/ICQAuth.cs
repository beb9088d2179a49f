/*
 * Performs a two-step web login for the account and returns where and how to open the chat
 * session. A form POST with the account and password yields a token, a host time and a session
 * secret. The password-keyed HMAC of that secret then keys an HMAC-SHA256 signature over a GET to
 * the start-session service, whose reply holds host, port and cookie. The result is a four-slot
 * array: slot 0 is "0" on success and "1" otherwise. On success slots 1 to 3 hold host, port and
 * cookie; on failure slot 1 holds an error message or stays null.
 */
using System;
using System.Xml;
using System.Net;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Security.Authentication;

namespace Synoren.Utility {
    class ICQAuth {
        public static string[] ICQAuth7(string Account, string Password) {
            string[] result = new string[4];
            // The result starts as failure; only the fully successful path sets it to "0".
            result[0] = "1";
            HttpWebRequest sessionRequest = null;
            HttpWebResponse sessionResponse = null;
            string dest = @"https://api.login.icq.net/auth/clientLogin";
            // Form body for the first step; the password and account are URL-encoded as UTF-8, and
            // the reply is parsed as XML below.
            string postData = @"devId=YOUR_DEV_ID&f=xml&pwd=" + Global.UrlEncode(Password, Encoding.UTF8) + "&s=" + Global.UrlEncode(Account, Encoding.UTF8);

            string sessionXml = "";
            try {
                // ** Step 1 - Request an auth token**
                // Prepare, send the request and get the reply
                sessionRequest = (HttpWebRequest)WebRequest.Create(dest);
                sessionRequest.ContentType = @"text/xml; charset=utf-8";
                sessionRequest.Accept = @"text/*";
                sessionRequest.UserAgent = @"Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)";
                sessionRequest.KeepAlive = true;
                sessionRequest.ContentType = "application/x-www-form-urlencoded";
                byte[] encodedPostData = Encoding.UTF8.GetBytes(postData);
                // ContentLength must equal the encoded byte count, not the string length, because
                // a UTF-8 character may take several bytes.
                sessionRequest.ContentLength = encodedPostData.Length;
                sessionRequest.Method = "POST";
                sessionRequest.ProtocolVersion = HttpVersion.Version11;
                Stream newStream = sessionRequest.GetRequestStream();
                newStream.Write(encodedPostData, 0, encodedPostData.Length);
                newStream.Close();
                sessionResponse = (HttpWebResponse)sessionRequest.GetResponse();
                StreamReader reader = new StreamReader(sessionResponse.GetResponseStream(), Encoding.UTF8);
                sessionXml = reader.ReadToEnd();

                // Parse the XML.
                try {
                    XmlDocument sessionXmlDoc = new XmlDocument();
                    sessionXmlDoc.LoadXml(sessionXml);
                    XmlNamespaceManager manager = new XmlNamespaceManager(sessionXmlDoc.NameTable);
                    // Binds the prefix icq to the first reply's namespace so that the XPath
                    // queries can match its elements anywhere in the document.
                    manager.AddNamespace("icq", "https://api.login.aol.com");
                    HMACSHA256 hmac = null;
                    XmlNode statusCodeNode = sessionXmlDoc.SelectSingleNode("//icq:statusCode", manager);
                    XmlNode statusDetailCodeNode = null;

                    if (statusCodeNode != null) {
                        // Status 200 means the token step succeeded; any other value is mapped to
                        // a message in the else branch.
                        if (statusCodeNode.InnerText == "200") {

                            XmlNode tokenANode = sessionXmlDoc.SelectSingleNode("//icq:a", manager);
                            XmlNode tokenHostTimeNode = sessionXmlDoc.SelectSingleNode("//icq:hostTime", manager);
                            XmlNode tokenSessionSecretNode = sessionXmlDoc.SelectSingleNode("//icq:sessionSecret", manager);

                            // All three values are needed for the second step; if any is missing,
                            // nothing sets slot 1, so the result is "1" with a null message.
                            if ((tokenANode != null) && (tokenHostTimeNode != null) && (tokenSessionSecretNode != null)) {
                                // ** Step 2 - Request login information **

                                // Prepare the HMAC signature
                                hmac = new HMACSHA256(Encoding.UTF8.GetBytes(Password));
                                string msgDigest = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(tokenSessionSecretNode.InnerText)));
                                // Perform URL-encoding of the auth token only
                                string tokenA = Global.UrlEncode(tokenANode.InnerText, Encoding.UTF8);

                                // Query for the second step, with parameters in alphabetical
                                // order; only the token is encoded here, and the host time is
                                // copied as received.
                                postData = @"a=" + tokenA + "&distId=30011&f=xml&k=" +
                                    Global.UrlEncode(@"YOUR_DEV_ID", Encoding.UTF8) +
                                    "&ts=" + tokenHostTimeNode.InnerText + "&useTLS=0";

                                // Signature base string: method, encoded URL and encoded query
                                // joined by '&'. The query's own '&' and '=' therefore appear as
                                // escapes, and the already-encoded token is encoded a second time.
                                string baseString = "GET&" + Global.UrlEncode(@"https://api.icq.net/aim/startOSCARSession", Encoding.UTF8) +
                                    "&" + Global.UrlEncode(postData, Encoding.UTF8);
                                // The HMAC covers the exact characters, so any lowercase-hex
                                // escape for ':', '=', '?' or '/' is rewritten to uppercase before
                                // signing.
                                baseString = baseString.Replace("%3a", "%3A");
                                baseString = baseString.Replace("%3d", "%3D");
                                baseString = baseString.Replace("%3f", "%3F");
                                baseString = baseString.Replace("%2f", "%2F");

                                // The base64 text of the session key, not its raw bytes, keys the
                                // second HMAC; the base64 of its output is appended as sig_sha256.
                                hmac = new HMACSHA256(Encoding.UTF8.GetBytes(msgDigest));
                                string sigSha256 = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(baseString)));


                                // Prepare and send the request
                                dest = @"https://api.icq.net/aim/startOSCARSession?" + postData + "&sig_sha256=" + sigSha256;
                                try {
                                    // Prepare, send the request and get the reply
                                    sessionRequest = (HttpWebRequest)WebRequest.Create(dest);
                                    // The second step is a plain GET; the signed parameters travel
                                    // in the query string.
                                    sessionRequest.Method = "GET";
                                    sessionResponse = (HttpWebResponse)sessionRequest.GetResponse();
                                    StreamReader streamreader = new StreamReader(sessionResponse.GetResponseStream(), Encoding.UTF8);
                                    sessionXml = streamreader.ReadToEnd();


                                    // Parse the XML.
                                    try {
                                        sessionXmlDoc = new XmlDocument();
                                        sessionXmlDoc.LoadXml(sessionXml);
                                        manager = new XmlNamespaceManager(sessionXmlDoc.NameTable);
                                        // The second reply uses a different namespace, so the
                                        // manager is rebuilt with the same prefix.
                                        manager.AddNamespace("icq", "http://developer.aim.com/xsd/aim.xsd");
                                        statusCodeNode = sessionXmlDoc.SelectSingleNode("//icq:statusCode", manager);

                                        if (statusCodeNode != null) {
                                            if (statusCodeNode.InnerText == "200") {

                                                XmlNode  authHost = sessionXmlDoc.SelectSingleNode("//icq:host", manager);
                                                XmlNode authPort = sessionXmlDoc.SelectSingleNode("//icq:port", manager);
                                                XmlNode authCookie = sessionXmlDoc.SelectSingleNode("//icq:cookie", manager);

                                                // Success requires host, port and cookie to all be
                                                // present; slots 1 to 3 then take their text.
                                                if ((authHost != null) && (authPort != null) && (authCookie != null)) {
                                                    result[0] = "0";
                                                    result[1] = authHost.InnerText;
                                                    result[2] = authPort.InnerText;
                                                    result[3] = authCookie.InnerText;
                                                }
                                            } else {
                                                statusDetailCodeNode = sessionXmlDoc.SelectSingleNode("//icq:statusDetailCode", manager);
                                                if (statusDetailCodeNode != null) {
                                                    // Status 607, or 401 with detail 1014, is reported
                                                    // as a rate limit; other codes that have a detail
                                                    // leave slot 1 null.
                                                    if (statusCodeNode.InnerText == "607" || (statusCodeNode.InnerText == "401" && statusDetailCodeNode.InnerText == "1014")) {
                                                        result[1] = "You have been connecting and disconnecting too frequently. Wait ten minutes and try again. If you continue to try, you will need to wait even longer.";
                                                    }
                                                } else {
                                                    result[1] = "startOSCARSession unknown error: " + sessionXml;
                                                }
                                            }
                                        } else {
                                            result[1] = "startOSCARSession could not find \"statusCode\" in XML: " + sessionXml;
                                        }


                                    } catch {
                                        // A reply that is not XML is reported together with the
                                        // raw text.
                                        result[1] = "startOSCARSession could not parse response as XML: " + sessionXml;
                                    }
                                } catch (Exception e) {
                                    result[1] = "startOSCARSession fail: " + e.Message;
                                }
                            }
                        } else {

                            // Codes not listed below leave slot 1 null.
                            statusDetailCodeNode = sessionXmlDoc.SelectSingleNode("//icq:statusDetailCode", manager);
                            if (statusDetailCodeNode != null) {
                                // Known detail codes for the first step map to readable messages:
                                // 330/3011 is a wrong password, 330/3015 a CAPTCHA requirement,
                                // and 401/3019 an account not allowed here.
                                if (statusCodeNode.InnerText == "330" && statusDetailCodeNode.InnerText == "3011") {
                                    result[1] = "Incorrect password.";
                                } else if (statusCodeNode.InnerText == "330" && statusDetailCodeNode.InnerText == "3015") {
                                    result[1] = "Server requested that you fill out a CAPTCHA in order to sign in, but this client does not currently support CAPTCHAs.";
                                } else if (statusCodeNode.InnerText == "401" && statusDetailCodeNode.InnerText == "3019") {
                                    result[1] = "AOL does not allow your screen name to authenticate here.";
                                }
                            } else {
                                result[1] = "ClientLogin unknown error: " + sessionXml;
                            }

                        }
                        } else {
                            result[1] = "ClientLogin could not find \"statusCode\" in XML: " + sessionXml;
                    }
                } catch {
                    result[1] = "ClientLogin could not parse response as XML: " + sessionXml;
                }
            } catch (Exception e) {
                // Failures of the first request end here, including HTTP error statuses, which
                // GetResponse throws as exceptions; the message carries the full exception text.
                result[1] = "Access \"http://api.login.icq.net/auth/clientLogin\" fail: " + e.ToString();
            } finally {
                // Whichever request was created last, from either step, is aborted in every
                // outcome.
                sessionRequest.Abort();
            }


            return result;
        }
    }
}
