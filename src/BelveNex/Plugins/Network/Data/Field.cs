/*
 * A serializable name and value pair typed as a field; it adds no members.
 */
using BelveNex.Utilities;

namespace BelveNex.Plugins.Network.Data
{
    [SerializableClass]
    public class Field : NameValueData
    {
    }
}
