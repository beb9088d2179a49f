/*
 * Certificate settings typed for encryption; every member comes from CertificateData.
 */
using BelveNex.Utilities;

namespace BelveNex.Plugins.Network.Data
{
    [SerializableClass]
    public class Encrypt : CertificateData
    {
    }
}
