/*
 * Jabber authentication methods and presence states with explicit values; presence numbering puts
 * away at 1 before online at 2, unlike the AIM and ICQ enums.
 */
using System.Net.Sockets;
using jabber.protocol;
using System.Security.Cryptography;
using System.Web;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using Synoren.IM.Jabber;

namespace Synoren.IM.Jabber
{
	public enum JabberAuthMethod
	{
		jamPlain = 0,
		jamMD5 = 1,
		jamNTLM = 2,
		jamXGoogleToken = 3,
	}

	public enum JabberStatus
	{
		jsOffline = 0,
		jsAway = 1,
		jsOnline = 2,
		jsCustom = 3,
		jsInvisible = 4,
	}
}
