/*
 * Contract exposing an array of QnameType values through a read-only Types property.
 */
namespace jabber.protocol
{
	public interface IPacketTypes
	{
		QnameType[] Types { get; }
	}
}
