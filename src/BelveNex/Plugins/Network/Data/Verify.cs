using Newtonsoft.Json;
using BelveNex.Utilities;
using SecureBlackbox;

namespace BelveNex.Plugins.Network.Data
{
    /// <summary>
    /// Certificate settings used for signature checks, inherited unchanged.
    /// </summary>
    [SerializableClass]
    public class Verify : CertificateData
    {
    }
}
