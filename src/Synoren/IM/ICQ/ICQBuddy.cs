/*
 * Adds an ICQ status and a nickname to the OSCAR buddy record, starting offline.
 */
namespace Synoren.IM.ICQ {
	public class ICQBuddy : OSCARBuddy {
		public ICQStatus Status = ICQStatus.icqOffline;
		public string Nickname = "";
	}
}
