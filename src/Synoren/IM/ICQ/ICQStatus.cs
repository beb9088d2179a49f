/*
 * ICQ presence states with explicit values, offline being zero.
 */
namespace Synoren.IM.ICQ
{
	public enum ICQStatus
	{
		icqOffline = 0,
		icqOnline = 1,
		icqAway = 2,
		icqBusy = 3,
	}
}
