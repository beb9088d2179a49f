using Newtonsoft.Json;
using BelveNex.Utilities;
using SecureBlackbox;

namespace BelveNex.Plugins.Network.Data
{
    /// <summary>
    /// Certificate settings used for signing, inherited unchanged.
    /// </summary>
    [SerializableClass]
    public class Sign : CertificateData
    {
    }
}
