/*
 * Direction of a Yahoo file session: sending or receiving.
 */
namespace Synoren.IM.Yahoo
{
	public enum YMFileSessionMethod
	{
		fstSend=0,
		fstReceive=1,
	}
}
