/*
 * Certificate settings typed for signing; every member comes from CertificateData.
 */
using BelveNex.Utilities;

namespace BelveNex.Plugins.Network.Data
{
    [SerializableClass]
    public class Sign : CertificateData
    {
    }
}
