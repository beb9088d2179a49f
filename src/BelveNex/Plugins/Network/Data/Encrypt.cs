using Newtonsoft.Json;
using BelveNex.Utilities;
using SecureBlackbox;

namespace BelveNex.Plugins.Network.Data
{
    /// <summary>
    /// Certificate settings used for encryption, inherited unchanged.
    /// </summary>
    [SerializableClass]
    public class Encrypt : CertificateData
    {
    }
}
