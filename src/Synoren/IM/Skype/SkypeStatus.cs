/*
 * Skype presence states; unlike the other status enums here, online is zero and offline is four.
 */
namespace Synoren.IM.Skype
{
	public enum SkypeStatus
	{
		Online = 0,
		Busy = 1,
		Away = 2,
		Invisible = 3,
		Offline = 4,
	}
}
