/*
 * Holds static helpers shared by the network activities. They build a readable summary of HTTP
 * client settings and turn AS2 library enum names into display lists. They also probe whether
 * outgoing ports are allowed and check whether an X.509 certificate is issued for a given host
 * name. Certificate checking reads the DER-encoded subject alternative name extension through the
 * private ReadDerLength helper.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BelveNex.Plugins.Network.Binders.Http;
using BelveNex.Resources.Plugins.Network;
using SBASCommon;
using SBUtils;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using BelveNex.Plugins.Network.Actions;

namespace BelveNex.Plugins.Network
{
    public class Utilities
    {
        /// <summary>
        /// Appends a fragment to builder only for settings that differ from their defaults.
        /// Authentication is skipped when it is None, and the version is skipped when it is HTTP11.
        /// Empty strings are left out as well.
        /// </summary>
        public static void GetHttpClientString(HttpControlBinder binder, StringBuilder builder)
        {
            if (binder.Authentication != AuthenticationType.None)
            {
                builder.AppendFormat(R.ActivitySDHttp_Auth,
                                        binder.Authentication,
                                        binder.Username);
            }
            if (!String.IsNullOrEmpty(binder.Certificate))
                builder.AppendFormat(R.ActivitySDHttp_Certificate, binder.Certificate);
            if (binder.IgnoreInvalidCertificate)
                builder.Append(R.ActivitySDHttp_IgnoreCert);
            if (binder.Version != HttpVersion.HTTP11)
            {
                builder.AppendFormat(R.ActivitySDHttp_Version, binder.Version);
            }
            if (!String.IsNullOrEmpty(binder.ContentType))
                builder.AppendFormat(R.ActivitySDHttp_ContentType, binder.ContentType);
            if (!String.IsNullOrEmpty(binder.UserAgent))
                builder.AppendFormat(R.ActivitySDHttp_UserAgent, binder.UserAgent);
            if (!String.IsNullOrEmpty(binder.Timeout))
            {
                builder.AppendFormat(R.ActivitySDHttp_Timeout, binder.Timeout, binder.Measure);
            }
            // The cookie filter is always written. The cookie file and overwrite flag are added
            // only when cookies are not blocked.
            builder.AppendFormat(R.ActivitySDHttp_CookieFilter, binder.Cookie);
            if (binder.Cookie != CookieFilter.Block)
            {
                builder.AppendFormat(R.ActivitySDHttp_CookieFile, binder.CookieFile);
                if (binder.OverwriteCookieFile)
                    builder.Append(R.ActivitySDHttp_OverwriteCookie);
            }
            // Proxy details appear only for an explicit proxy type. The user name is appended only
            // when it is not blank.
            if ((binder.ProxyType != ProxyType.Default) && (binder.ProxyType != ProxyType.None))
            {
                builder.AppendFormat(R.ActivitySDHttp_Proxy, binder.ProxyServer, binder.ProxyType, binder.RProxyPort);
                if (!String.IsNullOrWhiteSpace(binder.ProxyUsername))
                {
                    builder.AppendFormat(R.ActivitySDHttp_ProxyUser, binder.ProxyUsername);
                }
            }
        }

        /// <summary>
        /// Each list yields the enum's names with the given prefix removed. String.Replace removes
        /// every occurrence of that text, not just a leading one.
        /// </summary>
        public static IEnumerable<String> GetHeaderEncodings()
        {
            foreach (string s in Enum.GetNames(typeof(TSBASHeaderTransferEncoding)))
            {
                yield return s.Replace("hte", String.Empty);
            }
        }

        public static IEnumerable<String> GetDataEncodings()
        {
            foreach (string s in Enum.GetNames(typeof(TSBASDataTransferEncoding)))
            {
                yield return s.Replace("dte", String.Empty);
            }
        }

        public static IEnumerable<String> GetDigestAlgorithms()
        {
            foreach (string s in Enum.GetNames(typeof(TSBASSignatureDigestAlgorithm)))
            {
                yield return s.Replace("sda", String.Empty);
            }
        }

        public static IEnumerable<String> GetEncryptionEncodings()
        {
            foreach (string s in Enum.GetNames(typeof(TSBASEncryptionTransferEncoding)))
            {
                // Encryption and signature encodings strip the "dte" text, the same as data
                // encodings.
                yield return s.Replace("dte", String.Empty);
            }
        }
        public static IEnumerable<String> GetSignEncodings()
        {
            foreach (string s in Enum.GetNames(typeof(TSBASSignatureTransferEncoding)))
            {
                yield return s.Replace("dte", String.Empty);
            }
        }

        /// <summary>
        /// Tries to connect to port on a fixed remote host and waits at most one second. A timeout,
        /// a refusal or any other failure is ignored. A SocketException whose code is AccessDenied
        /// becomes an ActivityException, because it means the port is not allowed to be used.
        /// </summary>
        public static void CheckPort(int port)
        {
            using (TcpClient tcpClient = new TcpClient())
            {
                var result = tcpClient.BeginConnect("www.portcheck.example", port, null, null);

                var waitHandle = result.AsyncWaitHandle;

                try
                {
                    // On timeout the client is closed, so EndConnect then throws, and the general
                    // catch swallows it.
                    if (!result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(1), false))
                    {
                        tcpClient.Close();
                    }

                    // EndConnect rethrows any connection error so the catches below can inspect
                    // it.
                    tcpClient.EndConnect(result);
                }
                catch (SocketException s)
                {
                    // Any other SocketException code is swallowed here, so refused or unreachable
                    // ports pass.
                    if (s.SocketErrorCode == SocketError.AccessDenied)
                        throw new ActivityException(SendIMError.PortMustAllowed, R.ErrorPortMustAllowed_f, port);
                }
                catch { } // refused
                finally
                {
                    // The wait handle is closed whatever the outcome.
                    waitHandle.Close();
                }
            }
        }

        /// <summary>
        /// True when the certificate is issued for host: one of its DNS or IP subject alternative
        /// names, or its common name when it has none, equals host or matches it through a "*."
        /// first label.
        /// </summary>
        public static bool CertificateMatchesHost(X509Certificate2 certificate, string host)
        {
            var names = new List<string>();
            // Names from every subject alternative name extension on the certificate are collected
            // into one list.
            foreach (X509Extension extension in certificate.Extensions)
            {
                // Subject alternative names: a DER sequence of tagged names, [2] a DNS name and
                // [7] an IP address.
                if (extension.Oid.Value != "2.5.29.17")
                    continue;
                byte[] data = extension.RawData;
                int i = 0;
                // Skips the outer SEQUENCE tag and length, leaving i at the first tagged name.
                ReadDerLength(data, ref i);
                while (i < data.Length)
                {
                    // The tag is read before ReadDerLength moves past it. Afterwards i points at
                    // the name's content bytes, and i += length moves to the next name. Other tags
                    // are skipped without being read.
                    byte tag = data[i];
                    int length = ReadDerLength(data, ref i);
                    if (tag == 0x82)
                        names.Add(Encoding.ASCII.GetString(data, i, length));
                    else if (tag == 0x87)
                    {
                        byte[] address = new byte[length];
                        Array.Copy(data, i, address, 0, length);
                        // The raw 4- or 16-byte address is converted to its text form so it can be
                        // compared with host as a string.
                        names.Add(new System.Net.IPAddress(address).ToString());
                    }
                    i += length;
                }
            }
            if (names.Count == 0)
                names.Add(certificate.GetNameInfo(X509NameType.DnsName, false));
            // A trailing root dot is removed, so "example.com." compares as "example.com".
            host = host.TrimEnd('.');
            int dot = host.IndexOf('.');
            foreach (string name in names)
            {
                if (string.Equals(name, host, StringComparison.OrdinalIgnoreCase)
                    || (name.StartsWith("*.") && dot > 0 && string.Equals(name.Substring(1), host.Substring(dot), StringComparison.OrdinalIgnoreCase)))
                    return true;
            }
            return false;
        }

        // Steps over a DER tag and returns the length that follows it.
        private static int ReadDerLength(byte[] data, ref int i)
        {
            i++;
            int length = data[i++];
            if (length >= 0x80)
            {
                int count = length & 0x7F;
                length = 0;
                while (count-- > 0)
                    length = (length << 8) | data[i++];
            }
            return length;
        }

        /// <summary>
        /// Google Talk probes two ports. AIM, ICQ and Yahoo Messenger each probe one port. Any
        /// other service type checks nothing.
        /// </summary>
        public static void CheckServicePort(IMServiceType serviceType)
        {
            if (serviceType == IMServiceType.GoogleTalk)
            {
                CheckPort(Parameters.Default_GTalkPort1);
                CheckPort(Parameters.Default_GTalkPort2);
            }
            else if (serviceType == IMServiceType.AIM)
            {
                CheckPort(Parameters.Default_AIMPort);
            }
            else if (serviceType == IMServiceType.ICQ)
            {
                CheckPort(Parameters.Default_ICQPort);
            }
            else if (serviceType == IMServiceType.YahooMessenger)
            {
                CheckPort(Parameters.Default_YahooPort);
            }
        }
    }
}
