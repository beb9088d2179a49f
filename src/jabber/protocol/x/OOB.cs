using jabber;
using jabber.protocol;

namespace jabber.protocol.x
{
}
