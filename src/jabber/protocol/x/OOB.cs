using jabber;
using jabber.protocol;
using jabber.protocol.iq;
using jabber.connection;

namespace jabber.protocol.x
{
}
