/*
 * Certificate settings typed for verification; every member comes from CertificateData.
 */
using BelveNex.Utilities;

namespace BelveNex.Plugins.Network.Data
{
    [SerializableClass]
    public class Verify : CertificateData
    {
    }
}
