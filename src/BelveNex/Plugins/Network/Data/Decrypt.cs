/*
 * Certificate settings typed for decryption; every member comes from CertificateData.
 */
using BelveNex.Utilities;

namespace BelveNex.Plugins.Network.Data
{
    [SerializableClass]
    public class Decrypt : CertificateData
    {
    }
}
