// Stand-in for the SecureBlackbox library: only what the built plug-in calls. SetLicenseKey
// refuses every key, as the library does with a key it does not accept, so HttpAction and
// AS2Action cannot be created. The SBASCommon enums are read only by name (Utilities.Get*Encodings
// and GetDigestAlgorithms, for the AS2 Create binder); their members are named from what the
// plug-in holds: the header and data encodings from its AS2HeaderEncodingTypes and
// AS2DataEncodingTypes, the digest algorithm from CreateBinder's default (SHA1), and the
// encryption and signature encodings from its default (Binary) and the other whole-body
// encoding of AS2DataEncodingTypes (Base64).
using System.ComponentModel;

namespace SBUtils
{
    public static class __Global
    {
        public static void SetLicenseKey(string key)
        {
            throw new LicenseException(typeof(__Global), null, "SecureBlackbox: the licence key is not valid.");
        }
    }
}

namespace SBASCommon
{
    public enum TSBASHeaderTransferEncoding { hteAuto, hte7Bit, hte8Bit, hteBase64, hteQuotedPrintable }

    public enum TSBASDataTransferEncoding { dteAuto, dte7Bit, dte8Bit, dteBinary, dteBase64 }

    public enum TSBASSignatureDigestAlgorithm { sdaSHA1 }

    public enum TSBASEncryptionTransferEncoding { dteBinary, dteBase64 }

    public enum TSBASSignatureTransferEncoding { dteBinary, dteBase64 }
}
