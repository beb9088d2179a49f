/*
 * Builds outgoing AS2 messages into files, posts them over HTTP(S), checks the returned receipts
 * and decodes incoming messages, using the AS2 library from the SB namespaces. Callers fill the
 * five certificate lists with file paths and passphrases. Each operation loads the lists it needs
 * into a matching in-memory storage just before handing that storage to the library object.
 * SendMessage stores the server URL and the ignore flag in fields because the certificate
 * validation callback reads them during Send, and that callback writes any rejection text to
 * InvalidCertificateReason. DecodeMessage hooks a verification callback that turns three boolean
 * properties into option bits, so those properties must be set before decoding.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Constructs;
using BelveNex.Plugins.Network.Data;
using BelveNex.Plugins.Network.Dataset;
using BelveNex.Resources.Plugins.Network;
using BelveNex.Utilities.v10;
using SBAS2;
using SBASCommon;
using SBCustomCertStorage;
using SBMessages;
using SBSSLCommon;
using SBWinCertStorage;
using SBX509;

namespace BelveNex.Plugins.Network.AS2
{
    public class AS2Client
    {
        /// <summary>
        /// Text built by the certificate validation callback when it rejects a server certificate.
        /// It is written only on rejection, so it holds the most recent failure text.
        /// </summary>
        private string invalidCertificateReason;
        /// <summary>
        /// Read by the validation callback: when true, every server certificate is accepted without
        /// checking the chain or the host. SendMessage overwrites it from the construct on each
        /// call.
        /// </summary>
        private bool ignoreServerCertificate;
        // The URL a message is sent to, whose host the server certificate must be issued for.
        private string serverUrl;

        /// <summary>
        /// Each list holds certificate file paths, optional key paths and passphrases, and the
        /// matching Load method reads it from disk into its storage when an operation runs, so
        /// changes take effect on the next call. Replacing a list with null makes that Load method
        /// throw NullReferenceException in its foreach.
        /// </summary>
        private List<CertificateData> encryptionCertificates;
        private List<CertificateData> signatureCertificates;
        private List<CertificateData> receiptVerifyingCertificates;
        private List<CertificateData> decryptionCertificates;
        private List<CertificateData> messageVerifyingCertificates;

        /// <summary>
        /// There is one memory storage per purpose, created once in the constructor and kept for
        /// the client's lifetime. The library message, receipt and validation objects receive them
        /// through their CertStorage properties.
        /// </summary>
        private TElMemoryCertStorage storageReceiptVerifying;
        private TElMemoryCertStorage storageEncrypting;
        private TElMemoryCertStorage storageSigning;
        private TElMemoryCertStorage storageDecrypting;
        private TElMemoryCertStorage storageMessageVerifying;

        public List<CertificateData> EncryptionCertificates { get { return encryptionCertificates; } set { encryptionCertificates = value; } }
        public List<CertificateData> SignatureCertificates { get { return signatureCertificates; } set { signatureCertificates = value; } }
        public List<CertificateData> ReceiptVerifyingCertificates { get { return receiptVerifyingCertificates; } set { receiptVerifyingCertificates = value; } }
        public List<CertificateData> DecryptionCertificates { get { return decryptionCertificates; } set { decryptionCertificates = value; } }
        public List<CertificateData> MessageVerifyingCertificates { get { return messageVerifyingCertificates; } set { messageVerifyingCertificates = value; } }

        public string InvalidCertificateReason { get { return invalidCertificateReason; } set { invalidCertificateReason = value; } }
        public bool IgnoreServerCertificate { get { return ignoreServerCertificate; } set { ignoreServerCertificate = value; } }

        /// <summary>
        /// These are read only inside as2Message_OnVerifyIDs during DecodeMessage, where each one
        /// sets or clears one option bit. They have no effect on sending or on receipts.
        /// </summary>
        public bool UseEmbeddedCertificates { get; set; }
        public bool UseLocalCertificates { get; set; }
        public bool VerifyMessageDigest { get; set; }

        /// <summary>
        /// Creates the storages and empty lists so every Load method can run even when the caller
        /// adds no certificates; with empty lists the storages stay empty.
        /// </summary>
        public AS2Client()
        {
            storageReceiptVerifying = new TElMemoryCertStorage();
            storageEncrypting = new TElMemoryCertStorage();
            storageSigning = new TElMemoryCertStorage();
            storageDecrypting = new TElMemoryCertStorage();
            storageMessageVerifying = new TElMemoryCertStorage();

            EncryptionCertificates = new List<CertificateData>();
            SignatureCertificates = new List<CertificateData>();
            ReceiptVerifyingCertificates = new List<CertificateData>();
            DecryptionCertificates = new List<CertificateData>();
            MessageVerifyingCertificates = new List<CertificateData>();
        }

        /// <summary>
        /// Builds an AS2 message from the construct's headers, receipt request, encryption and
        /// signature settings, combined with dataFile, and writes the result to messageFile.
        /// Encryption and signing certificates are loaded from their lists first, because the
        /// storages are handed to the message before Save.
        /// </summary>
        public void CreateMessage(string messageFile, string dataFile, MessageConstruct messageConstruct)
        {
            using (TElAS2Message message = new TElAS2Message())
            {
                message.AS2From = messageConstruct.AS2From;
                message.AS2To = messageConstruct.AS2To;
                // When a Set flag is false, the date is set to zero ticks (DateTime.MinValue)
                // rather than left untouched. FileCreated, FileModified and the signature time
                // follow the same pattern.
                if (messageConstruct.SetAS2MessageDate)
                    message.Date = messageConstruct.Date;
                else
                    message.Date = new DateTime(0);
                message.MessageID = messageConstruct.MessageID;
                message.Subject = messageConstruct.Subject;
                message.Charset = messageConstruct.Charset;
                // Text settings from the construct become library enum values through
                // StringUtilities.StringToEnum, with the enum's default value supplied as the
                // second argument.
                message.HeaderEncoding = StringUtilities.StringToEnum<TSBASHeaderTransferEncoding>(messageConstruct.HeaderEncoding, default(TSBASHeaderTransferEncoding));
                message.FileName = messageConstruct.FileName;
                message.ContentType = messageConstruct.ContentType;
                if (messageConstruct.SetFileCreated)
                    message.FileCreated = messageConstruct.FileCreated;
                else
                    message.FileCreated = new DateTime(0);
                if (messageConstruct.SetFileModified)
                    message.FileModified = messageConstruct.FileModified;
                else
                    message.FileModified = new DateTime(0);
                message.DataEncoding = StringUtilities.StringToEnum<TSBASDataTransferEncoding>(messageConstruct.DataEncoding, default(TSBASDataTransferEncoding));

                message.ReceiptRequest.Enabled = messageConstruct.ReceiptEnabled;
                message.ReceiptRequest.AsyncReceipt = messageConstruct.AsyncReceipt;
                message.ReceiptRequest.URL = messageConstruct.ReceiptURL;
                message.ReceiptRequest.Signed = messageConstruct.ReceiptSigned;
                message.ReceiptRequest.SignatureProtocolRequired = messageConstruct.ReceiptSignatureProtocolRequired;
                message.ReceiptRequest.DigestAlgorithm = StringUtilities.StringToEnum<TSBASSignatureDigestAlgorithm>(messageConstruct.ReceiptDigestAlgorithm, default(TSBASSignatureDigestAlgorithm));
                message.ReceiptRequest.DigestAlgorithmRequired = messageConstruct.ReceiptDigestAlgorithmRequired;
                message.ReceiptRequest.DigestAlgorithmOnly = messageConstruct.ReceiptDigestAlgorithmOnly;

                message.Encryption.Enabled = messageConstruct.EncryptionEnabled;
                // The algorithm name is mapped to the library's numeric identifier. An
                // unrecognised name gets the fallback identifier instead of an error, while a null
                // name throws from ToLower.
                message.Encryption.Algorithm = GetEncryptionAlgorithm(messageConstruct.EncryptionAlgorithm);
                message.Encryption.BitsInKey = messageConstruct.EncryptionBitsInKey;
                message.Encryption.Encoding = StringUtilities.StringToEnum<TSBASEncryptionTransferEncoding>(messageConstruct.EncryptionEncoding, default(TSBASEncryptionTransferEncoding));

                // Loading happens even when encryption is disabled, so every listed file must
                // exist and open, or this throws before the message is saved.
                LoadEncryptionCertificates();
                message.Encryption.CertStorage = storageEncrypting;

                message.Signature.Enabled = messageConstruct.SignatureEnabled;
                message.Signature.DigestAlgorithm = StringUtilities.StringToEnum<TSBASSignatureDigestAlgorithm>(messageConstruct.SignatureDigestAlgorithm, default(TSBASSignatureDigestAlgorithm));
                message.Signature.Encoding = StringUtilities.StringToEnum<TSBASSignatureTransferEncoding>(messageConstruct.SignatureEncoding, default(TSBASSignatureTransferEncoding));
                if (messageConstruct.SetSignatureTime)
                    message.Signature.Time = messageConstruct.SignatureTime;
                else
                    message.Signature.Time = new DateTime(0);
                message.Signature.IncludeChain = messageConstruct.SignatureIncludeChain;

                // LoadSignatureCertificates adds a private key from the Key file when the
                // certificate file carries none. As with encryption, it runs even when signing is
                // disabled.
                LoadSignatureCertificates();
                message.Signature.CertStorage = storageSigning;

                ((TElASMessage)message).Save(dataFile, messageFile);
            }
        }

        /// <summary>
        /// Posts an already built message file to serverUrl, writes the reply to receiptFile and
        /// returns the library's Send result unchanged. HTTP credentials, an optional TLS client
        /// certificate, the timeout, the user agent and an optional HTTP or SOCKS proxy all come
        /// from as2Construct. The receipt file can then be checked with VerifyReceipt.
        /// </summary>
        public int SendMessage(string serverUrl, string messageFile, string receiptFile, AS2Construct as2Construct)
        {
            using (TElAS2Client as2Client = new TElAS2Client())
            {
                // Credentials are applied only when both username and password are non-empty; if
                // either is missing, no authentication is configured. NTLM and Digest each set
                // their flag, and any other type sets neither flag and only supplies the
                // credentials.
                if (!string.IsNullOrEmpty(as2Construct.Username)
                    && !string.IsNullOrEmpty(as2Construct.Password))
                {
                    if (as2Construct.AuthenticationType == AuthenticationType.Ntlm)
                        as2Client.HTTP.UseNTLMAuth = true;
                    else if (as2Construct.AuthenticationType == AuthenticationType.Digest)
                        as2Client.HTTP.UseDigestAuth = true;
                    as2Client.HTTP.UserName = as2Construct.Username;
                    as2Client.HTTP.Password = as2Construct.Password;
                }
                // Both fields must be set before Send, because as2Client_OnCertificateValidate
                // reads them while the connection is made. The handler is attached only to this
                // call's client instance.
                IgnoreServerCertificate = as2Construct.IgnoreServerCertificate;
                this.serverUrl = serverUrl;
                as2Client.OnCertificateValidate += new TSBCertificateValidateEvent(as2Client_OnCertificateValidate);
                // The lower-cased extension selects the loader. .pfx and .p12 use PFX with the
                // passphrase, .pem uses PEM with the passphrase, and .cer loads without one. Any
                // other extension is rejected with result -1.
                if (!string.IsNullOrEmpty(as2Construct.Certificate))
                {
                    TElMemoryCertStorage storage = new TElMemoryCertStorage();
                    TElX509Certificate certificate = new TElX509Certificate();
                    System.IO.FileStream fileStream = new System.IO.FileStream(as2Construct.Certificate, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    try
                    {
                        int certificateResult;
                        string ext = System.IO.Path.GetExtension(as2Construct.Certificate).ToLower();
                        if (ext.Equals(".pfx") || ext.Equals(".p12"))
                            certificateResult = certificate.LoadFromStreamPFX(fileStream, as2Construct.Passphrase, 0);
                        else if (ext.Equals(".pem"))
                            certificateResult = certificate.LoadFromStreamPEM(fileStream, as2Construct.Passphrase, 0);
                        else if (ext.Equals(".cer"))
                        {
                            // The .cer loader reports failure by exception, so that is turned into
                            // -1 to join the result-code path of the other loaders. A corrupt .cer
                            // therefore produces the error text formatted with -1.
                            try
                            {
                                certificate.LoadFromStream(fileStream, 0);
                                certificateResult = 0;
                            }
                            catch
                            {
                                certificateResult = -1;
                            }
                        }
                        else
                            certificateResult = -1;
                        if (certificateResult != 0)
                            throw new Exception(string.Format(R.ErrorCanNotLoadCert, certificateResult));

                        // A certificate without a private key is loaded but not attached, so the
                        // request goes out with no client certificate instead of failing.
                        if (certificate.PrivateKeyExists)
                        {
                            storage.Add(certificate, true);
                            as2Client.SSL.ClientCertStorage = storage;
                        }
                    }
                    finally
                    {
                        // The finally closes the file even when loading or the result check
                        // throws.
                        fileStream.Close();
                    }
                }

                as2Client.Socket.Timeout = as2Construct.Timeout;
                as2Client.HTTP.MaxRedirections = -1;
                as2Client.HTTP.UserAgent = as2Construct.UserAgent;

                // Only an explicit proxy type is set up; without one the client connects directly.
                if (as2Construct.Proxy != null && as2Construct.Proxy.Type != ProxyType.None && as2Construct.Proxy.Type != ProxyType.Default)
                {
                    if (as2Construct.Proxy.Type == ProxyType.Http)
                    {
                        as2Client.Proxy.Enabled = true;
                        as2Client.Proxy.Host = as2Construct.Proxy.Server;
                        as2Client.Proxy.Port = as2Construct.Proxy.Port;
                        if (!string.IsNullOrEmpty(as2Construct.Proxy.Username)
                            && !string.IsNullOrEmpty(as2Construct.Proxy.Password))
                        {
                            as2Client.Proxy.UserName = as2Construct.Proxy.Username;
                            as2Client.Proxy.Password = as2Construct.Proxy.Password;
                        }
                    }
                    else
                    {
                        // Every explicit type other than HTTP is treated as SOCKS: Socks5 sets
                        // Version 1 and any other type sets Version 0. ResolveAddress is turned
                        // on, and Authentication starts at 0, switching to 1 only when both proxy
                        // username and password are non-empty.
                        as2Client.Socks.Enabled = true;
                        as2Client.Socks.Host = as2Construct.Proxy.Server;
                        as2Client.Socks.Port = as2Construct.Proxy.Port;
                        as2Client.Socks.ResolveAddress = true;
                        if (as2Construct.Proxy.Type == ProxyType.Socks5)
                            as2Client.Socks.Version = 1;
                        else
                            as2Client.Socks.Version = 0;
                        as2Client.Socks.Authentication = 0;
                        if (!string.IsNullOrEmpty(as2Construct.Proxy.Username)
                            && !string.IsNullOrEmpty(as2Construct.Proxy.Password))
                        {
                            as2Client.Socks.Authentication = 1;
                            as2Client.Socks.UserCode = as2Construct.Proxy.Username;
                            as2Client.Socks.Password = as2Construct.Proxy.Password;
                        }

                    }
                }

                
                // The int from Send is returned unchanged for the caller to interpret. Exceptions
                // from Send are not caught here.
                return as2Client.Send(serverUrl, messageFile, receiptFile);

            }
        }

        /// <summary>
        /// Loads a receipt file, checks its signature against the receipt-verifying certificates,
        /// and returns its headers and the Load result. When Load returns false, it also returns
        /// every error the receipt recorded. Header fields are copied even on failure, so they may
        /// be empty or partial when Result is false.
        /// </summary>
        public ReceiptDataset VerifyReceipt(string receiptFile)
        {
            ReceiptDataset receiptDataset = new ReceiptDataset();
            using (TElAS2Receipt receipt = new TElAS2Receipt())
            {
                bool loadReceiptResult = false;
                // The storage is filled and attached before Load, so the certificates are in place
                // when the receipt is read.
                LoadReceiptVerifyingCertificates();
                receipt.Signature.CertStorage = storageReceiptVerifying;
                
                loadReceiptResult = ((TElASReceipt)receipt).Load(receiptFile);                    
                                    
                receiptDataset.AS2From = receipt.AS2From;
                receiptDataset.AS2To = receipt.AS2To;
                // DateTime.ToString without a format uses the current culture, so the date text
                // depends on the machine's settings.
                receiptDataset.Date = receipt.Date.ToString();
                receiptDataset.Subject = receipt.Subject;
                receiptDataset.Text = receipt.Text;
                receiptDataset.MessageId = receipt.MessageID;
                receiptDataset.OriginalMessageId = receipt.OriginalMessageID;
                receiptDataset.OriginalRecipient = receipt.OriginalRecipient;
                receiptDataset.FinalRecipient = receipt.FinalRecipient;

                // Errors are copied only when Load returned false; on success none are copied.
                if (!loadReceiptResult)
                {
                    for (int i = 0; i < receipt.Errors.Count; i++)
                    {
                        ErrorData errorDataset = new ErrorData();
                        // Modifier is stored as its ToString text, while Code stays numeric.
                        errorDataset.Type = receipt.Errors.get_Items(i).Modifier.ToString();
                        errorDataset.Summary = receipt.Errors.get_Items(i).Summary;
                        errorDataset.Code = receipt.Errors.get_Items(i).Code;
                        errorDataset.Description = receipt.Errors.get_Items(i).Description;
                        receiptDataset.Errors.Add(errorDataset);
                    }
                }

                receiptDataset.Result = loadReceiptResult;
            }
            return receiptDataset;
        }

        /// <summary>
        /// Reads an incoming message file with the decryption and message-verifying storages
        /// attached, passing dataFile as Load's second argument. It returns headers, the receipt,
        /// encryption and signature flags, the Load result and, on failure, the recorded errors.
        /// </summary>
        public MessageDataset DecodeMessage(string messageFile, string dataFile)
        {
            MessageDataset messageDataset = new MessageDataset();
            using (TElAS2Message message = new TElAS2Message())
            {
                bool loadMessageResult = false;
                LoadDecryptionCertificates();
                LoadMessageVerifyingCertificates();

                // While Load runs, this handler sets the verification option bits from
                // UseEmbeddedCertificates, UseLocalCertificates and VerifyMessageDigest.
                message.OnVerifyIDs += new TSBASMessageVerifyEvent(as2Message_OnVerifyIDs);
                message.Encryption.CertStorage = storageDecrypting;
                message.Signature.CertStorage = storageMessageVerifying;

                // Any exception from Load is swallowed, leaving loadMessageResult false. The
                // headers and the Errors list are still read below, so an exception shows up as a
                // failed result carrying whatever errors the message object holds.
                try
                {
                    loadMessageResult = ((TElASMessage)message).Load(messageFile, dataFile);                    
                }
                catch
                {
                    
                }

                //process headers
                messageDataset.AS2From = message.AS2From;
                messageDataset.AS2To = message.AS2To;
                // The date is turned into text with the current culture, as in VerifyReceipt.
                messageDataset.Date = message.Date.ToString();
                messageDataset.Subject = message.Subject;
                messageDataset.MessageId = message.MessageID;
                messageDataset.FileName = message.FileName;

                messageDataset.ReceiptEnabled = message.ReceiptRequest.Enabled;
                messageDataset.EncryptionEnabled = message.Encryption.Enabled;
                messageDataset.SignatureEnabled = message.Signature.Enabled;

                //process errors
                if (!loadMessageResult)
                {
                    for (int i = 0; i < message.Errors.Count; i++)
                    {
                        ErrorData errorDataset = new ErrorData();
                        errorDataset.Type = message.Errors.get_Items(i).Modifier.ToString();
                        errorDataset.Summary = message.Errors.get_Items(i).Summary;
                        errorDataset.Code = message.Errors.get_Items(i).Code;
                        errorDataset.Description = message.Errors.get_Items(i).Description;
                        messageDataset.Errors.Add(errorDataset);
                    }
                }

                messageDataset.Result = loadMessageResult;
            }
            return messageDataset;
        }

        /// <summary>
        /// Maps an algorithm name, case-insensitively, to the numeric identifier CreateMessage
        /// assigns to Encryption.Algorithm. Any name outside the eight listed, including an empty
        /// string, falls through to the last return, and a null name throws NullReferenceException.
        /// Example: "AES" lowers to "aes" and returns 28677.
        /// </summary>
        private static int GetEncryptionAlgorithm(string algorithm)
        {
            algorithm = algorithm.ToLower();
            if (algorithm.Equals("des"))
                return 28674;
            else if (algorithm.Equals("rc2"))
                return 28676;
            else if (algorithm.Equals("rc4"))
                return 28673;
            else if (algorithm.Equals("aes"))
                return 28677;
            else if (algorithm.Equals("blowfish"))
                return 28688;
            else if (algorithm.Equals("camellia"))
                return 28697;
            else if (algorithm.Equals("serpent"))
                return 28700;
            else if (algorithm.Equals("twofish"))
                return 28694;
            else
                return 28675;
        }

        /// <summary>
        /// Opens each encryption certificate file and adds it to storageEncrypting. A
        /// case-insensitive extension check chooses PEM or PFX loading with the passphrase, and any
        /// other extension, .p12 included, goes to LoadFromStream without a passphrase. No key file
        /// is read, and a missing file makes the FileStream constructor throw out of CreateMessage.
        /// </summary>
        private void LoadEncryptionCertificates()
        {
            foreach (CertificateData certData in encryptionCertificates)
            {
                string file = certData.Certificate;
                using (var fileStream = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    TElX509Certificate certificate = new TElX509Certificate();
                    string fileExtension = System.IO.Path.GetExtension(file);
                    if (fileExtension.Equals(".pem", StringComparison.OrdinalIgnoreCase))
                        certificate.LoadFromStreamPEM(fileStream, certData.PassPhrase, 0);
                    else if (fileExtension.Equals(".pfx", StringComparison.OrdinalIgnoreCase))
                        certificate.LoadFromStreamPFX(fileStream, certData.PassPhrase, 0);
                    else
                        certificate.LoadFromStream(fileStream, 0);
                    // Added with false, whereas the signing and decryption storages pass true.
                    storageEncrypting.Add(certificate, false);
                }
            }
        }

        /// <summary>
        /// Fills storageDecrypting. Each certificate file is loaded like the encryption ones, and
        /// if it has no private key, the key is read from certData.Key into the same certificate
        /// object before it is added with true.
        /// </summary>
        private void LoadDecryptionCertificates()
        {
            foreach (CertificateData certData in decryptionCertificates)
            {
                string fileName = certData.Certificate;
                string fileExtension = System.IO.Path.GetExtension(fileName);
                TElX509Certificate certificate = new TElX509Certificate();
                using (var fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    if (fileExtension.Equals(".pem", StringComparison.OrdinalIgnoreCase))
                        certificate.LoadFromStreamPEM(fileStream, certData.PassPhrase, 0);
                    else if (fileExtension.Equals(".pfx", StringComparison.OrdinalIgnoreCase))
                        certificate.LoadFromStreamPFX(fileStream, certData.PassPhrase, 0);
                    else
                        certificate.LoadFromStream(fileStream, 0);
                }
                // Example: a .cer certificate with a .pem key file gives a key-less certificate
                // first, then LoadKeyFromStreamPEM adds the key using the same passphrase. A key
                // file with any other extension is read without a passphrase, and a null Key makes
                // the FileStream constructor throw ArgumentNullException.
                if (!certificate.PrivateKeyExists)//Need to Load key because cert didn't have it.
                {
                    fileName = certData.Key;
                    using (var fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        fileExtension = System.IO.Path.GetExtension(fileName);
                        if (fileExtension.Equals(".pem", StringComparison.OrdinalIgnoreCase))
                            certificate.LoadKeyFromStreamPEM(fileStream, certData.PassPhrase, 0);
                        else
                            certificate.LoadKeyFromStream(fileStream, 0);
                    }
                }
                storageDecrypting.Add(certificate, true);
            }
        }

        /// <summary>
        /// Uses the same loading and key fallback as LoadDecryptionCertificates, feeding
        /// storageSigning, which CreateMessage hands to the signature settings.
        /// </summary>
        private void LoadSignatureCertificates()
        {
            foreach (CertificateData certData in signatureCertificates)
            {
                string fileName = certData.Certificate;
                string fileExtension = System.IO.Path.GetExtension(fileName);
                TElX509Certificate certificate = new TElX509Certificate();
                using (var fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    if (fileExtension.Equals(".pem", StringComparison.OrdinalIgnoreCase))
                        certificate.LoadFromStreamPEM(fileStream, certData.PassPhrase, 0);
                    else if (fileExtension.Equals(".pfx", StringComparison.OrdinalIgnoreCase))
                        certificate.LoadFromStreamPFX(fileStream, certData.PassPhrase, 0);
                    else
                        certificate.LoadFromStream(fileStream, 0);
                }
                if (!certificate.PrivateKeyExists)//Need to Load key because cert didn't have it.
                {
                    fileName = certData.Key;
                    using (var fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        fileExtension = System.IO.Path.GetExtension(fileName);
                        if (fileExtension.Equals(".pem", StringComparison.OrdinalIgnoreCase))
                            certificate.LoadKeyFromStreamPEM(fileStream, certData.PassPhrase, 0);
                        else
                            certificate.LoadKeyFromStream(fileStream, 0);
                    }
                }
                storageSigning.Add(certificate, true);
            }
        }

        /// <summary>
        /// Loads the same way as LoadEncryptionCertificates and feeds storageReceiptVerifying for
        /// VerifyReceipt. Only the certificate file is read, never a key.
        /// </summary>
        private void LoadReceiptVerifyingCertificates()
        {
            foreach (CertificateData certData in receiptVerifyingCertificates)
            {
                string file = certData.Certificate;
                using (var fileStream = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    TElX509Certificate certificate = new TElX509Certificate();
                    string fileExtension = System.IO.Path.GetExtension(file);
                    if (fileExtension.Equals(".pem", StringComparison.OrdinalIgnoreCase))
                        certificate.LoadFromStreamPEM(fileStream, certData.PassPhrase, 0);
                    else if (fileExtension.Equals(".pfx", StringComparison.OrdinalIgnoreCase))
                        certificate.LoadFromStreamPFX(fileStream, certData.PassPhrase, 0);
                    else
                        certificate.LoadFromStream(fileStream, 0);
                    storageReceiptVerifying.Add(certificate, false);
                }

            }
        }

        /// <summary>
        /// Fills storageMessageVerifying for DecodeMessage. The stream is closed before the
        /// certificate is added, and no key file is read.
        /// </summary>
        private void LoadMessageVerifyingCertificates()
        {
            foreach (CertificateData certData in messageVerifyingCertificates)
            {
                string fileName = certData.Certificate;
                string fileExtension = System.IO.Path.GetExtension(fileName);
                TElX509Certificate certificate = new TElX509Certificate();
                using (var fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    if (fileExtension.Equals(".pem", StringComparison.OrdinalIgnoreCase))
                        certificate.LoadFromStreamPEM(fileStream, certData.PassPhrase, 0);
                    else if (fileExtension.Equals(".pfx", StringComparison.OrdinalIgnoreCase))
                        certificate.LoadFromStreamPFX(fileStream, certData.PassPhrase, 0);
                    else
                        certificate.LoadFromStream(fileStream, 0);
                }
                storageMessageVerifying.Add(certificate, false);
            }
        }


        /// <summary>
        /// Runs during DecodeMessage's Load and reaches the underlying TElMessageVerifier through
        /// the S/MIME verifier wrapper. If the verifier passed in is of another type, the cast
        /// throws InvalidCastException.
        /// </summary>
        private void as2Message_OnVerifyIDs(object Sender, TElASMessageVerifier verifier)
        {
            TElMessageVerifier messageVerifier = (TElMessageVerifier)((TElASSMIMEMessageVerifier)(object)verifier).Verifier;
            short options = messageVerifier.VerificationOptions;            
            
            // Each property sets or clears one bit and leaves the others untouched: 1 for
            // UseEmbeddedCertificates, 2 for UseLocalCertificates and 4 for VerifyMessageDigest.
            // Clearing uses the complement; -2 is all ones except the 1 bit, so options 7 with
            // UseEmbeddedCertificates false becomes 7 & -2 = 6.
            if (UseEmbeddedCertificates)
                options |= 1;
            else
                options &= -2;
            if (UseLocalCertificates)
                options |= 2;
            else
                options &= -3;
            if (VerifyMessageDigest)
                options |= 4;
            else
                options &= -5;

            messageVerifier.VerificationOptions = options;                      
        }
        
        /// <summary>
        /// Decides whether the TLS server certificate is accepted during Send. With
        /// IgnoreServerCertificate true, every certificate passes. Otherwise the certificate must
        /// validate against the Windows ROOT and CA system stores at the current time and also
        /// match the host of serverUrl.
        /// </summary>
        private void as2Client_OnCertificateValidate(Object Sender, TElX509Certificate X509Certificate, ref bool Validate)
        {
            if (IgnoreServerCertificate)
            {
                Validate = true;
            }
            else
            {
                int reason = 0;
                using (TElWinCertStorage systemCertStorage = new TElWinCertStorage())
                {
                    systemCertStorage.SystemStores.Add("ROOT");
                    systemCertStorage.SystemStores.Add("CA");
                    TSBCertificateValidity valid = ((TElCustomCertStorage)systemCertStorage).Validate(X509Certificate, ref reason, DateTime.Now);
                    bool hostMatches;
                    // The library certificate is rebuilt as a .NET X509Certificate2 from its raw
                    // bytes for the host check. IdnHost gives the host in its ASCII (punycode)
                    // form, and a relative or malformed serverUrl makes new Uri throw.
                    using (var serverCert = new System.Security.Cryptography.X509Certificates.X509Certificate2(X509Certificate.CertificateBinary))
                        hostMatches = Utilities.CertificateMatchesHost(serverCert, new Uri(serverUrl).IdnHost);

                    // Both conditions are required, so a certificate with a valid chain but issued
                    // for another host is rejected.
                    if (valid == TSBCertificateValidity.cvOk && hostMatches)
                    {
                        Validate = true;
                    }
                    else
                    {
                        // Each reason bit adds its own message line; for example, reason 40 (8 +
                        // 32) yields the expired and unknown-CA lines. A host mismatch reuses the
                        // invalid-certificate text, so bit 4 together with a mismatch gives that
                        // line twice.
                        System.Text.StringBuilder strBuild = new System.Text.StringBuilder();
                        if ((reason & 1) > 0)
                            strBuild.AppendLine(R.ErrorCertNotX509);

                        if ((reason & 2) > 0)
                            strBuild.AppendLine(R.ErrorCertRevoked);

                        if ((reason & 4) > 0)
                            strBuild.AppendLine(R.ErrorCertInvalid);

                        if ((reason & 8) > 0)
                            strBuild.AppendLine(R.ErrorCertExpired);

                        if ((reason & 16) > 0)
                            strBuild.AppendLine(R.ErrorCertSignInvalid);

                        if ((reason & 32) > 0)
                            strBuild.AppendLine(R.ErrorCertUnknowCA);

                        if (!hostMatches)
                            strBuild.AppendLine(R.ErrorCertInvalid);

                        // When validation failed with no reason bit set and the host matched, the
                        // unknown-CA text is used so the reason is never empty.
                        if (strBuild.Length == 0)
                            strBuild.AppendLine(R.ErrorCertUnknowCA);

                        // The text stays in InvalidCertificateReason for the caller to read after
                        // SendMessage returns or throws.
                        InvalidCertificateReason = strBuild.ToString();
                        Validate = false;

                    }
                }
            }
        }
    }
}
