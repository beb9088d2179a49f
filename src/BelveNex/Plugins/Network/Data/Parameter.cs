/*
 * A serializable name and value pair with the same members as NameValueData, but not derived from
 * it.
 */
using BelveNex.Utilities;

namespace BelveNex.Plugins.Network.Data
{
    [SerializableClass]
    public class Parameter
    {
        #region Properties

        [SerializableProperty]
        public string Name { get; set; }

        [SerializableProperty]
        public string Value { get; set; }

        #endregion
    }
}
