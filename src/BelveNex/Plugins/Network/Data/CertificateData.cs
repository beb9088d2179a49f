/*
 * Base class for the Sign, Verify, Encrypt and Decrypt settings: a certificate, a key and a pass
 * phrase, each marked for serialization.
 */
using BelveNex.Utilities;

namespace BelveNex.Plugins.Network.Data
{
    public class CertificateData
    {
        #region Properties

        [SerializableProperty]
        public string Certificate { get; set; }

        [SerializableProperty]
        public string Key { get; set; }

        [SerializableProperty]
        public string PassPhrase { get; set; }

        #endregion
    }
}
