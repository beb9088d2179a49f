using jabber;
using jabber.protocol;
using jabber.protocol.stream;


namespace jabber.protocol.stream
{
	/// <summary>
	/// Implements the IPacketTypes interface for Jabber:Client protocol.
	/// Iq's don't need to know anything special.
	/// </summary>
	internal class Factory : IPacketTypes
	{
		static QnameType[] s_qnt = new QnameType[] {
		};

		#region IPacketTypes Members
		QnameType[] IPacketTypes.Types { get { return s_qnt; }	}
		#endregion
	}
}
