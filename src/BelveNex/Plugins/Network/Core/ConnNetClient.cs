/*
 * Dials, lists and hangs up Windows Remote Access Service connections through P/Invoke calls into
 * rasapi32.dll, and turns RAS error codes into activity exceptions or log lines. Connect builds
 * dial parameters either from the caller's number and credentials or from a stored phonebook
 * entry. For an entry it first checks, through GetConnectedEntries, that the entry is not already
 * active, then hands off to Dial, which retries on a timer and reports progress to the runtime
 * context. GetConnectedEntries fills paired name and handle lists on a ConNetConstruct, and
 * Disconnect reads them by index. Every failure path ends in ExceptionThrow, which never returns
 * normally.
 */
using System;
using System.Linq;
using BelveNex.Plugins.Network.Constructs;
using System.Runtime.InteropServices;
using BelveNex.Plugins.Network.Actions;
using AR = BelveNex.Resources.Plugins;
using BelveNex.Utilities;

namespace BelveNex.Plugins.Network.Core
{
    /// <summary>
    ///     Represents an instance of a ras client.
    /// </summary>
    public class ConnNetClient : IConnNetwork
    {
        /// <summary>
        /// The paused and done bases start two separate runs in RASCONNSTATE, so
        /// RASCS_RetryAuthentication is 0x1001 and RASCS_Disconnected is 0x2001.
        /// </summary>
        private const int RASCS_PAUSED = 0x1000;
        private const int RASCS_DONE = 0x2000;
        private const int RAS_MaxDeviceType = 16;
        private const int RAS_MaxDeviceName = 128;
        /// <summary>
        /// The enumeration calls return this when the buffer passed is too small, while still
        /// reporting the size and count needed; GetConnectedEntries and GetEntryList treat it as a
        /// cue to allocate and call again, not as a failure.
        /// </summary>
        private const uint ERROR_BUFFER_TOO_SMALL = 603u;
        private const uint ERROR_SUCCESS = 0u;
        
        public enum RASCONNSTATE
        {
            RASCS_OpenPort = 0,
            RASCS_PortOpened,
            RASCS_ConnectDevice,
            RASCS_DeviceConnected,
            RASCS_AllDevicesConnected,
            RASCS_Authenticate,
            RASCS_AuthNotify,
            RASCS_AuthRetry,
            RASCS_AuthCallback,
            RASCS_AuthChangePassword,
            RASCS_AuthProject,
            RASCS_AuthLinkSpeed,
            RASCS_AuthAck,
            RASCS_ReAuthenticate,
            RASCS_Authenticated,
            RASCS_PrepareForCallback,
            RASCS_WaitForModemReset,
            RASCS_WaitForCallback,
            RASCS_Projected,

            /// <summary>
            /// Paused states count up from 0x1000, so RASCS_PasswordExpired is 0x1003; the
            /// connected and disconnected states count up from 0x2000 in the same way.
            /// </summary>
            RASCS_Interactive = RASCS_PAUSED,
            RASCS_RetryAuthentication,
            RASCS_CallbackSetByCaller,
            RASCS_PasswordExpired,
            RASCS_Connected = RASCS_DONE,
            RASCS_Disconnected
        };

        private enum RasFieldSizeConstants
        {
            RAS_MaxDeviceName = 128,
            RAS_MaxDeviceType = 16,
            RAS_MaxParamKey = 0x20,
            RAS_MaxParamValue = 0x80,
            RAS_MaxPhoneNumber = 0x80,
            RAS_MaxIpAddress = 15,
            RAS_MaxIpxAddress = 0x15,
            RAS_MaxEntryName = 0x100,
            RAS_MaxX25Address = 200,
            RAS_MaxFacilities = 200,
            RAS_MaxUserData = 200,
            RAS_MaxReplyMessage = 0x400,
            RAS_MaxDnsSuffix = 0x100,
            RAS_MaxCallbackNumber = 0x80,
            UNLEN = 0x100,
            PWLEN = 0x100,
            DNLEN = 15,
            CNLEN = 15,
            DMLEN = 15,
            GNLEN = 0x100
        }
        private const int MAX_PATH = 260;
        private const int RAS_MaxEntryName = 256;

        /// <summary>
        /// Mirrors the native RASCONN layout for RasEnumConnections; each ByValTStr size adds one
        /// character for the terminating null, for example 257 for a 256-character entry name.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Auto)]
        public struct RASCONN
        {
            /// <summary>
            /// RasEnumConnections checks this size to recognise the structure layout, so it must
            /// match Marshal.SizeOf of this struct.
            /// </summary>
            public int dwSize;
            public IntPtr hrasconn;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxEntryName + 1)]
            public string szEntryName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxDeviceType + 1)]
            public string szDeviceType;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxDeviceName + 1)]
            public string szDeviceName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
            public string szPhonebook;
            public int dwSubEntry;
            public Guid guidEntry;
            public int dwFlags;
            public long luid;
        }

        /// <summary>
        /// GetEntryList reads szEntryName from each element to collect the phonebook entry names.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct RASENTRYNAME
        {
            public int dwSize;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxEntryName + 1)]
            public string szEntryName;

            public int dwFlags;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH + 1)]

            public string szPhonebook;
        }

        /// <summary>
        /// Each string size is one more than the native maximum to hold the terminating null: 257
        /// for 256-character names, 129 for 128-character numbers and 16 for a 15-character domain.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct RASDIALPARAMS
        {
            public int dwSize;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
            public String szEntryName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
            public String szPhoneNumber;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
            public String szCallbackNumber;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
            public String szUserName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
            public String szPassword;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public String szDomain;
            public UInt32 dwSubEntry;
            public IntPtr dwCallbackId;
            public Int32 dwIfIndex;
        }

        private struct RASDIALEXTENSIONS
        {
            public Int32 dwSize;
            public UInt32 dwfOptions;
            public IntPtr hwndParent;
            public IntPtr reserved;
            public IntPtr reserved1;
            public RASEAPINFO RasEapInfo;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        private struct RASEAPINFO
        {
            public Int32 sizeOfEapData;
            public IntPtr eapData;
        }

        /// <summary>
        /// Dial passes a zero notifier type and no notifier, so the call runs synchronously and
        /// returns only once the dial has connected or failed; lphRasConn must be zero on entry to
        /// start a new connection.
        /// </summary>
        [DllImport("rasapi32.dll", CharSet = CharSet.Auto)]
        private static extern uint RasDial(
          IntPtr lpRasDialExtensions,
          [In] string lpszPhonebook,
          ref RASDIALPARAMS lpRasDialParams,
          int dwNotifierType,
          IntPtr lpvNotifier,
          ref IntPtr lphRasConn);

        /// <summary>
        /// Fills the parameter structure with the dial settings stored for the entry named in
        /// szEntryName; a null phonebook selects the default one.
        /// </summary>
        [DllImport("rasapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint RasGetEntryDialParams(
            string lpszPhonebook,
            [In, Out] ref RASDIALPARAMS lprasdialparams,
            out bool lpfPassword);

        /// <summary>
        /// Called first with a null buffer to learn the needed byte size and connection count, then
        /// again with an array of that size.
        /// </summary>
        [DllImport("rasapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern uint RasEnumConnections([In, Out] RASCONN[] rasconn, [In, Out] ref int cb, out int connections);

        [DllImport("rasapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern uint RasEnumEntriesW(string reserved, string lpszPhonebook, [In, Out] RASENTRYNAME[] lprasentryname, ref int lpcb, ref int lpcEntries);
        
        [DllImport("rasapi32.dll", SetLastError = true)]
        private static extern uint RasHangUp(IntPtr hRasConn);

        /// <summary>
        ///     This method is used to call a dail up adapter DLL to
        ///     establish a dial-up connection.
        /// </summary>
        /// <param name="args">
        ///     A reference to a ConNetConstruct that hold the required dialup information.
        /// </param>
        public void Connect(ConNetConstruct args, IRuntimeContext context)
        {
            // Manual dialing leaves the entry name empty, so RasDial uses the given phone number,
            // user name and password instead of reading a phonebook entry.
            if (args.ConnType == CTNConnTypes.Manual) //Manual connect
            {
                var dialParams = new RASDIALPARAMS();
                // RAS reads dwSize to recognise the structure version, so it is set before any
                // call that takes this structure.
                dialParams.dwSize = Marshal.SizeOf(dialParams);
                dialParams.szEntryName = "";
                dialParams.szPhoneNumber = args.Number;
                dialParams.szUserName = args.UserName;
                dialParams.szPassword = args.Password;

                Dial(dialParams, args, context);
            }
            else //Entry connect
            {
                var newDialParams = new RASDIALPARAMS();
                newDialParams.dwSize = Marshal.SizeOf(newDialParams);

                bool passwordRetrieved = false;
                newDialParams.szEntryName = args.Entry;

                //Gets the enntries that have been connected to already.
                var connects = new ConNetConstruct();
                GetConnectedEntries(connects);

                // Names are compared ignoring case, so an entry "Office" is refused while "OFFICE"
                // is connected, and the refusal happens before any dial is attempted.
                foreach(string connectedEntry in connects.EntryList)
                {
                    if(string.Equals(connectedEntry, newDialParams.szEntryName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        throw new ActivityException(ConNetErrors.IsAlreadyConnected, AR.Network.R.ErrorIsAlreadyConnected);
                    }
                }

                // The entry name set above selects which stored entry is read; on success the
                // structure holds that entry's phone number, user name and, where saved, password,
                // and is passed to Dial as is.
                var result = RasGetEntryDialParams(null, ref newDialParams, out passwordRetrieved);

                if (result == ERROR_SUCCESS)
                    Dial(newDialParams, args, context);
                else
                ExceptionThrow(result);
            }
        }

        /// <summary>
        ///     A wrapped for the RasDial function. This method
        ///     can cause the activity to wait based on retry times and redial freq.
        /// </summary>
        private uint Dial(RASDIALPARAMS DialParams, ConNetConstruct args, IRuntimeContext context)
        {
            var rasconn = IntPtr.Zero;
            int retryTime = 0;
            int waitTime;
            // RedialFreq is the number of redials allowed after the first attempt; zero or less
            // means a failed first dial is reported at once.
            int redialFreq = Convert.ToInt32(args.RedialFreq);

            context.Log("Starting Dial-up...");
            //do dial attempt
            var result = RasDial(IntPtr.Zero, null, ref DialParams, 0, IntPtr.Zero, ref rasconn);

            if (result != ERROR_SUCCESS && redialFreq > 0)
            {
                int n = 0;
                // RedialTime is scaled to milliseconds: 2 with minutes gives 120000 ms, while 5
                // with seconds gives 5000 ms.
                if (args.WaitType == TimeUnit.Minutes)
                    waitTime = Convert.ToInt32(args.RedialTime)*60000;
                else
                    waitTime= Convert.ToInt32(args.RedialTime)*1000;

                while (n < redialFreq && result != ERROR_SUCCESS)
                {
                    context.Log("Waiting to redial...");
                    // The wait runs in 250 ms steps so an abort is noticed within one step; a 5000
                    // ms wait is 20 sleeps.
                    while (retryTime < waitTime)
                    {
                        // On abort, pending messages are pumped and the wait is cut short; the
                        // check after the wait then stops all further redials, leaving result as
                        // the last failure so the error path below runs.
                        if (context != null && context.IsTaskAborting)
                        {
                            context.PumpMessages();
                            retryTime = waitTime;
                        }

                        System.Threading.Thread.Sleep(250);
                        retryTime = retryTime + 250;
                        
                        // Progress is the percentage of the wait elapsed, for example 30000 of
                        // 120000 ms gives 25, and it is reset to zero before each redial.
                        context.Progress = retryTime*100/waitTime;
                    }

                    // Each pass of the outer loop makes one more RasDial call, so a RedialFreq of
                    // 3 allows up to four attempts in all, counting the first dial; a redial that
                    // connects ends the loop. The failed attempt's handle is hung up and cleared
                    // first, as RasDial needs a zero handle for a new connection.
                    if (context != null && !context.IsTaskAborting)
                    {
                        retryTime = 0;
                        n++;
                        context.Progress = 0;
                        context.Log("Starting redial attempt " + n + "...");
                        if (rasconn != IntPtr.Zero)
                            RasHangUp(rasconn);
                        rasconn = IntPtr.Zero;
                        result = RasDial(IntPtr.Zero, null, ref DialParams, 0, IntPtr.Zero, ref rasconn);
                        // Messages are pumped after each redial, because the synchronous RasDial
                        // call blocks until it finishes.
                        context.PumpMessages();
                    }
                    else
                        n = redialFreq;
                }
            }

            // On failure the error is logged first and the handle is then hung up, because RasDial
            // can hand back a handle even when the dial fails. A failed hang-up raises its own
            // error; otherwise the dial error is raised.
            if (result != ERROR_SUCCESS)
            {
                ReportError(result, context);
                // The dial code is kept because result is reused for the hang-up outcome, and the
                // dial code is raised only if the hang-up itself succeeds.
                uint dialResult = result;

                result = RasHangUp(rasconn);

                if (result != ERROR_SUCCESS)
                    ExceptionThrow(result);

                ExceptionThrow(dialResult);
            }

            // A zero result means the dial worked.
            return result;
        }

        /// <summary>
        ///     A wrapper for the hangUp function.
        /// </summary>
        public void Disconnect(ConNetConstruct args,  IRuntimeContext context)
        {
            // Handles come from a fresh enumeration, so only connections active at this moment can
            // be hung up.
            var connects = new ConNetConstruct();
            GetConnectedEntries(connects);

            //Find the handle that matches the entry.
            if (args.DiscType == DisconnectType.DiscAll)
            {
                // GetConnectedEntries fills EntryList and hrasconn together, so the same index
                // gives an entry's name and its handle.
                for (int i = 0; i < connects.EntryList.Count(); i++)
                {
                    // A failed hang-up is only logged, so one connection that will not close does
                    // not stop the rest, and the method returns without raising an error.
                    var response = RasHangUp(connects.hrasconn[i]);
                    if (response != ERROR_SUCCESS)
                        context.Log("Attempting to disconnect " + connects.EntryList[i] + " has failed.");
                    else
                        context.Log("entry " + connects.EntryList[i] + "has been disconnected.");
                }

                return;
            }

            for (int i = 0; i < connects.EntryList.Count(); i++)
            {
                // Unlike the check in Connect, this match is case-sensitive. Every connection with
                // that name is hung up, and a name that matches nothing passes with no log line
                // and no error.
                if (connects.EntryList[i] == args.Entry)
                {
                    var response = RasHangUp(connects.hrasconn[i]);
                    if (response != ERROR_SUCCESS)
                        context.Log("Attempting to disconnect " + connects.EntryList[i] + " has failed.");
                    else
                        context.Log("entry " + connects.EntryList[i] + "has been disconnected.");
                }
            }
        }

        /// <summary>
        ///     This function is a wrapper for the RASEnumConnections function. 
        /// </summary>
        public int GetConnectedEntries(ConNetConstruct CConstruct)
        {
            // A zero buffer size makes the first call only report how large the buffer must be.
            int lpcb = 0;
            int lpcConnections = 0;    
            RASCONN[] rasconn = null;

            uint ret = RasEnumConnections(null, ref lpcb, out lpcConnections);

            // If the first call succeeds, no connection is active; the lists are left as they are,
            // and the reported count is returned.
            if (ret == ERROR_BUFFER_TOO_SMALL)
            {
                rasconn = new RASCONN[lpcConnections];
                // Only the first element's dwSize is set, because RAS reads the structure size
                // from the first element of the array.
                rasconn[0].dwSize = Marshal.SizeOf(rasconn[0]);

                ret = RasEnumConnections(rasconn, ref lpcb, out lpcConnections);

                if (ret != ERROR_SUCCESS)
                {
                    ExceptionThrow(ret);
                }

                // Names and handles are appended in the same order, which keeps the index pairing
                // Disconnect relies on; items already in the construct's lists are kept, not
                // cleared.
                for (uint i = 0; i < lpcConnections; i++)
                {
                    CConstruct.EntryList.Add(rasconn[i].szEntryName.ToString());
                    CConstruct.hrasconn.Add(rasconn[i].hrasconn);
                }
            }
            else if (ret != ERROR_SUCCESS)
                ExceptionThrow(ret);

            // The return value is the connection count from the last enumeration call, which
            // matches the number of items appended here.
            return lpcConnections;
        }

        /// <summary>
        ///     A wrapper for the RasEnumEntries method.
        /// </summary>
        public void GetEntryList(ConNetConstruct CConstruct)
        {
            // A one-element array is passed first; if there are more entries, the call reports
            // ERROR_BUFFER_TOO_SMALL along with the needed size and count.
            var Entries = new RASENTRYNAME[1];

            int lpdwSize = Marshal.SizeOf(Entries[0]);
            int count = 0;

            Entries[0].dwSize = Marshal.SizeOf(Entries[0]);
            uint result = RasEnumEntriesW(null, null, Entries, ref lpdwSize, ref count);

            // Any error other than a small buffer ends the listing by throwing; an empty phonebook
            // leaves count at zero and adds nothing.
            if (result != ERROR_SUCCESS && result != ERROR_BUFFER_TOO_SMALL)
               ExceptionThrow(result);

            //Checks if we found anything by reexecuting the RasEnumEntries method to
            //find all of the connects in the rasphone book.
            if (count != 0)
            {
                Entries = new RASENTRYNAME[count];
                // Every element gets its dwSize here, and all share the size of a single
                // RASENTRYNAME.
                for (int i = 0; i < count; i++)
                    Entries[i].dwSize = Marshal.SizeOf(Entries[0]);
                    
        
                // lpdwSize still holds the byte size reported by the first call, which matches the
                // count elements just allocated.
                result = RasEnumEntriesW(null, null, Entries, ref lpdwSize, ref count);

                if (result != ERROR_SUCCESS)
                    ExceptionThrow(result);

                // Entry names are appended to the construct's list after anything it already
                // holds.
                for (int i = 0; i < count; i++)
                    CConstruct.EntryList.Add(Entries[i].szEntryName);
            }
        }

        /// <summary>
        ///     This function uses the err code to determine what type
        ///     of exections to throw.
        /// </summary>
        private void ExceptionThrow(uint err)
        {
             // Each case throws, and so does the default, which passes the raw code along, so a
             // call here never returns normally. Callers therefore reach the code after it only
             // when no error occurred.
             switch(err)
             {
                 // Code 2 maps to the error for disconnecting a connection that does not exist;
                 // each other listed code maps to its own ConNetErrors value and resource message.
                 case 2: throw new ActivityException(ConNetErrors.DisconnectErrorNoExist, AR.Network.R.ErrorDisconnectErrorNoExist);
                 case 615: throw new ActivityException(ConNetErrors.NoModem, AR.Network.R.ErrorNoModem);
                 case 608: throw new ActivityException(ConNetErrors.ConNetNotSupported, AR.Network.R.ErrorConNetNotSupported);
                 case 676: throw new ActivityException(ConNetErrors.LineBusy, AR.Network.R.ErrorLineBusy);
                 case 677: throw new ActivityException(ConNetErrors.VoiceAnswer, AR.Network.R.ErrorVoiceAnswer);
                 case 678: throw new ActivityException(ConNetErrors.NoAnswer, AR.Network.R.ErrorNoAnswer);
                 case 679: throw new ActivityException(ConNetErrors.NoCarrier, AR.Network.R.ErrorNoCarrier);
                 case 680: throw new ActivityException(ConNetErrors.NoDialTone, AR.Network.R.ErrorNoDialTone);
                 case 666: throw new ActivityException(ConNetErrors.RASNotInitialized, AR.Network.R.ErrorRASNotInitialized);
                 case 668: throw new ActivityException(ConNetErrors.NoConnection, AR.Network.R.ErrorNoConnection);
                 case 623: throw new ActivityException(ConNetErrors.ConnectionEntry, AR.Network.R.ErrorConnectionEntry);
                 case 619: throw new ActivityException(ConNetErrors.NetworkDisconnected, AR.Network.R.ErrorNetworkDisconnected);
                 case 691: throw new ActivityException(ConNetErrors.AuthenticationFailure, AR.Network.R.ErrorAuthenticationFailure);
                 case 708: throw new ActivityException(ConNetErrors.AccountExpired, AR.Network.R.ErrorAccountExpired);
                 case 621: throw new ActivityException(ConNetErrors.PhonebookNotOpen, AR.Network.R.ErrorPhonebookNotOpen);
                 case 622: throw new ActivityException(ConNetErrors.PhonebookNotLoaded, AR.Network.R.ErrorPhonebookNotLoaded);
                 case 625: throw new ActivityException(ConNetErrors.CorruptPhoneBook, AR.Network.R.ErrorCorruptPhoneBook);
                 case 749: throw new ActivityException(ConNetErrors.BadPhoneNumber, AR.Network.R.ErrorBadPhoneNumber);
                 case 930: throw new ActivityException(ConNetErrors.ConnectionTimeOut, AR.Network.R.ErrorConnectionTimeOut);

                default: throw new ActivityException(ConNetErrors.Unexpected, AR.Network.R.ErrorUnexpected, err);
             }
        }

        /// <summary>
        ///     This function uses the err code to determine what type of error
        ///     messages to write to the log.
        /// </summary>
        private void ReportError(uint err, IRuntimeContext context)
        {
            // Logs the same message that ExceptionThrow raises for each code, so Dial can record
            // the cause before it hangs up; unlike ExceptionThrow, this method returns.
            switch (err)
            {
                case 2: context.Log(AR.Network.R.ErrorDisconnectErrorNoExist); break;
                case 615: context.Log(AR.Network.R.ErrorNoModem); break;
                case 608: context.Log(AR.Network.R.ErrorConNetNotSupported); break;
                case 676: context.Log(AR.Network.R.ErrorLineBusy); break;
                case 677: context.Log(AR.Network.R.ErrorVoiceAnswer); break;
                case 678: context.Log(AR.Network.R.ErrorNoAnswer); break;
                case 679: context.Log(AR.Network.R.ErrorNoCarrier); break;
                case 680: context.Log(AR.Network.R.ErrorNoDialTone); break;
                case 666: context.Log(AR.Network.R.ErrorRASNotInitialized); break;
                case 668: context.Log(AR.Network.R.ErrorNoConnection); break;
                case 623: context.Log(AR.Network.R.ErrorConnectionEntry); break;
                case 619: context.Log(AR.Network.R.ErrorNetworkDisconnected); break;
                case 691: context.Log(AR.Network.R.ErrorAuthenticationFailure); break;
                case 708: context.Log(AR.Network.R.ErrorAccountExpired); break;
                case 621: context.Log(AR.Network.R.ErrorPhonebookNotOpen); break;
                case 622: context.Log(AR.Network.R.ErrorPhonebookNotLoaded); break;
                case 625: context.Log(AR.Network.R.ErrorCorruptPhoneBook); break;
                case 749: context.Log(AR.Network.R.ErrorBadPhoneNumber); break;
                case 930: context.Log(AR.Network.R.ErrorConnectionTimeOut); break;

                // Unlisted codes log the unexpected-error message along with the raw code,
                // matching the default in ExceptionThrow.
                default: context.Log(AR.Network.R.ErrorUnexpected, err); break;
            }
        }
    }
}
