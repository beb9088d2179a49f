/*
 * A serializable name and value pair typed as a cookie; it adds no members.
 */
using BelveNex.Utilities;

namespace BelveNex.Plugins.Network.Data
{
    [SerializableClass]
    public class Cookie : NameValueData
    {
    }
}
