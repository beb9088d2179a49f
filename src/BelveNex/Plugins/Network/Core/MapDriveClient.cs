/*
 * Maps a network share to a local drive letter, and removes that mapping, through the Windows
 * networking functions in mpr.dll. Connect fills a NETRESOURCE from a MapDriveConstruct and calls
 * WNetAddConnection2. Disconnect calls WNetCancelConnection2 on the same drive letter. Both return
 * the native result code, where 0 means success. The nested enums and struct mirror the native
 * constants and structure that these calls take.
 */
using System;
using System.Runtime.InteropServices;
using BelveNex.Plugins.Network.Constructs;

namespace BelveNex.Plugins.Network.Core
{
    public class MapDriveClient : IMapDrive
    {
        /// <summary>
        /// No CharSet is given, so string arguments and the struct's string fields are marshalled
        /// as ANSI.
        /// </summary>
        [DllImport("Mpr.dll")]
        public static extern int WNetAddConnection2(ref NETRESOURCE lpNetResource, string lpPassword, string lpUsername, uint dwFlags);

        [DllImport("mpr.dll")]
        public static extern int WNetCancelConnection2(string name, int flags, bool force);

        /// <summary>
        /// Credentials are passed only when UserName is non-empty; otherwise both are null and the
        /// current user's credentials are used. bReconnect selects CONNECT_UPDATE_PROFILE, which
        /// makes Windows remember the mapping in the user profile and restore it at the next logon.
        /// Without it the flags are 0 and the mapping is not remembered.
        /// </summary>
        public int Connect(MapDriveConstruct args)
        {
            // Stays 0 when the native call throws, because the catch below discards the exception.
            int nRetVal = 0;

            NETRESOURCE ns = new NETRESOURCE();
            ns.dwType = ResourceType.RESOURCETYPE_DISK;
            // WNetAddConnection2 reads only the type, local name, remote name and provider of this
            // struct. A null provider lets Windows choose the network provider.
            ns.lpProvider = null;
            ns.dwScope = 0;
            ns.dwType = ResourceType.RESOURCETYPE_DISK;
            ns.dwDisplayType = ResourceDisplayType.RESOURCEDISPLAYTYPE_GENERIC;
            ns.dwUsage = 0;
            ns.lpComment = null;
            
            // NetworkPath is the share in UNC form, and DriveLetter is the local device name, such
            // as "Z:".
            ns.lpRemoteName = args.NetworkPath;
            ns.lpLocalName = args.DriveLetter;

            try
            {
                if (string.IsNullOrEmpty(args.UserName))
                {
                    if (!args.bReconnect)
                    {
                        nRetVal = WNetAddConnection2(ref ns, null, null, 0);
                    }
                    else
                    {
                        nRetVal = WNetAddConnection2(ref ns, null, null, (int)Flags.CONNECT_UPDATE_PROFILE);
                    }
                }
                else
                {
                    if (!args.bReconnect)
                    {
                        nRetVal = WNetAddConnection2(ref ns, args.Password, args.UserName, 0);
                    }
                    else
                    {
                        nRetVal = WNetAddConnection2(ref ns, args.Password, args.UserName, (int)Flags.CONNECT_UPDATE_PROFILE);
                    }
                }
            }
            catch { }
            
            return nRetVal;
        }

        /// <summary>
        /// CONNECT_UPDATE_PROFILE also drops the remembered mapping from the user profile. Setting
        /// force to true cancels the connection even while files on it are open. Returns the native
        /// code, or 0 if the call throws.
        /// </summary>
        public int Disconnect(MapDriveConstruct args)
        {
            int nRetVal = 0;

            try
            {
                nRetVal = WNetCancelConnection2(args.DriveLetter, (int)Flags.CONNECT_UPDATE_PROFILE, true);
            }
            catch { }

            return nRetVal;
        }

        /// <summary>
        /// Bit flags holding the Win32 CONNECT_ values; the shown code uses only
        /// CONNECT_UPDATE_PROFILE.
        /// </summary>
        public enum Flags : int
        {
            CONNECT_UPDATE_PROFILE = 0x00000001,
            CONNECT_UPDATE_RECENT = 0x00000002,
            CONNECT_TEMPORARY = 0x00000004,
            CONNECT_INTERACTIVE = 0x00000008,
            CONNECT_PROMPT = 0x00000010,
            CONNECT_REDIRECT = 0x00000080,
            CONNECT_CURRENT_MEDIA = 0x00000200,
            CONNECT_COMMANDLINE = 0x00000800,
            CONNECT_CMD_SAVECRED = 0x00001000,
            CONNECT_CRED_RESET = 0x00002000
        }

        /// <summary>
        /// Field order and types must match the native NETRESOURCE layout, because a struct is
        /// marshalled sequentially in declaration order.
        /// </summary>
        public struct NETRESOURCE
        {
            public ResourceScope dwScope;
            public ResourceType dwType;
            public ResourceDisplayType dwDisplayType;
            public ResourceUsage dwUsage;
            public string lpLocalName;
            public string lpRemoteName;
            public string lpComment;
            public string lpProvider;           
        }           

        public enum ResourceDisplayType : int
        {
            RESOURCEDISPLAYTYPE_GENERIC = 0,
            RESOURCEDISPLAYTYPE_DOMAIN = 1,
            RESOURCEDISPLAYTYPE_SERVER = 2,
            RESOURCEDISPLAYTYPE_SHARE = 3,
            RESOURCEDISPLAYTYPE_FILE = 4,
            RESOURCEDISPLAYTYPE_GROUP = 5,
            RESOURCEDISPLAYTYPE_NETWORK = 6,
            RESOURCEDISPLAYTYPE_ROOT = 7,
            RESOURCEDISPLAYTYPE_SHAREADMIN = 8,
            RESOURCEDISPLAYTYPE_DIRECTORY = 9,
            RESOURCEDISPLAYTYPE_TREE = 10,
            RESOURCEDISPLAYTYPE_NDSCONTAINER = 11
        }
        
        public enum ResourceScope : int
        {
            RESOURCE_CONNECTED = 1,
            RESOURCE_GLOBALNET = 2,
            RESOURCE_REMEMBERED = 3,
            RESOURCE_RECENT = 4,
            RESOURCE_CONTEXT = 5
        }

        public enum ResourceType : int
        {
            RESOURCETYPE_ANY = 0,
            RESOURCETYPE_DISK = 1,
            RESOURCETYPE_PRINT = 2,
            RESOURCETYPE_RESERVED = 8,
            /// <summary>
            /// 0xFFFFFFFF does not fit in an int, so unchecked casts it to -1.
            /// </summary>
            RESOURCETYPE_UNKNOWN = unchecked((int)0xFFFFFFFF)
        }

        public enum ResourceUsage : int
        {
            RESOURCEUSAGE_CONNECTABLE = 0x00000001,
            RESOURCEUSAGE_CONTAINER = 0x00000002,
            RESOURCEUSAGE_NOLOCALDEVICE = 0x00000004,
            RESOURCEUSAGE_SIBLING = 0x00000008,
            RESOURCEUSAGE_ATTACHED = 0x00000010,
            /// <summary>
            /// Combines the flags 0x1, 0x2 and 0x10 into 0x13.
            /// </summary>
            RESOURCEUSAGE_ALL = (RESOURCEUSAGE_CONNECTABLE | RESOURCEUSAGE_CONTAINER | RESOURCEUSAGE_ATTACHED),
        }
    }
}
