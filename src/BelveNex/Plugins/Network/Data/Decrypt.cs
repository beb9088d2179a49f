using Newtonsoft.Json;
using BelveNex.Utilities;
using SecureBlackbox;

namespace BelveNex.Plugins.Network.Data
{
    /// <summary>
    /// Certificate settings used for decryption, inherited unchanged.
    /// </summary>
    [SerializableClass]
    public class Decrypt : CertificateData
    {
    }
}
