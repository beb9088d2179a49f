/*
 * Serializable name and value strings that Cookie, Field and Header share by deriving from this
 * class.
 */
using BelveNex.Utilities;

namespace BelveNex.Plugins.Network.Data
{
    [SerializableClass]
    public class NameValueData
    {
        #region Properties

        [SerializableProperty]
        public string Name { get; set; }

        [SerializableProperty]
        public string Value { get; set; }

        #endregion
    }
}
