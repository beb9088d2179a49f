/*
 * AIM presence states with explicit values, offline being zero.
 */
namespace Synoren.IM.AIM
{
	public enum AIMStatus
	{
		aimOffline = 0, 
		aimOnline = 1, 
		aimAway = 2,
		aimInvisible = 3
	}

}
