/*
 * Carries the options for building one AS2 message as plain get/set properties over private
 * fields, with no validation or logic. The settings fall into groups: addressing and headers,
 * receipt requests, encryption, signing, and details of the attached file. Several DateTime values
 * have a separate Set flag, and this class never links the two, so assigning a time leaves its
 * flag false. A new instance has every flag false, every string null, the key size at zero and
 * each DateTime at DateTime.MinValue.
 */
using System;
namespace BelveNex.Plugins.Network.Constructs
{
    public class MessageConstruct
    {
        private string aS2From;
        private string aS2To;
        /// <summary>
        /// Paired with date: setting Date does not turn this flag on, and turning the flag on does
        /// not give Date a value.
        /// </summary>
        private bool setAS2MessageDate;
        private DateTime date;
        private string messageID;
        private string subject;
        private string charset;
        private string headerEncoding;
        /// <summary>
        /// The receipt options below are stored independently of this switch, so they keep their
        /// values when receipts are off.
        /// </summary>
        private bool receiptEnabled;
        private bool asyncReceipt;
        private string receiptURL;
        private bool receiptSigned;
        private bool receiptSignatureProtocolRequired;
        /// <summary>
        /// Held as free text; nothing here limits it to known algorithm names.
        /// </summary>
        private string receiptDigestAlgorithm;
        private bool receiptDigestAlgorithmRequired;
        private bool receiptDigestAlgorithmOnly;
        /// <summary>
        /// Turning encryption on does not fill in the algorithm, key size or encoding; they stay
        /// null or zero until set.
        /// </summary>
        private bool encryptionEnabled;
        private string encryptionAlgorithm;
        /// <summary>
        /// Zero when never set; any int, including a negative one, is accepted.
        /// </summary>
        private int encryptionBitsInKey;
        private string encryptionEncoding;
        /// <summary>
        /// As with encryption, enabling signatures leaves the digest algorithm and encoding null
        /// unless they are set separately.
        /// </summary>
        private bool signatureEnabled;
        private string signatureDigestAlgorithm;
        private string signatureEncoding;
        /// <summary>
        /// Paired with signatureTime in the same way as the message date flag.
        /// </summary>
        private bool setSignatureTime;
        private DateTime signatureTime;
        private bool signatureIncludeChain;
        /// <summary>
        /// Name of the attached file as text; it is not checked against the disk.
        /// </summary>
        private string fileName;
        private string contentType;
        /// <summary>
        /// The created and modified times each have their own flag, so either date can be supplied
        /// without the other.
        /// </summary>
        private bool setFileCreated;
        private DateTime fileCreated;
        private bool setFileModified;
        private DateTime fileModified;
        /// <summary>
        /// Encoding for the file data, kept apart from the header and encryption encodings.
        /// </summary>
        private string dataEncoding;

        public string AS2From
        {
            get { return aS2From; }
            set { aS2From = value; }
        }

        public string AS2To
        {
            get { return aS2To; }
            set { aS2To = value; }
        }

        public bool SetAS2MessageDate
        {
            get { return setAS2MessageDate; }
            set { setAS2MessageDate = value; }
        }

        /// <summary>
        /// Stored as assigned, keeping its Kind, with no conversion to local or universal time.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        public string MessageID
        {
            get { return messageID; }
            set { messageID = value; }
        }

        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }

        public string Charset
        {
            get { return charset; }
            set { charset = value; }
        }

        public string HeaderEncoding
        {
            get { return headerEncoding; }
            set { headerEncoding = value; }
        }

        public bool ReceiptEnabled
        {
            get { return receiptEnabled; }
            set { receiptEnabled = value; }
        }

        public bool AsyncReceipt
        {
            get { return asyncReceipt; }
            set { asyncReceipt = value; }
        }

        public string ReceiptURL
        {
            get { return receiptURL; }
            set { receiptURL = value; }
        }

        public bool ReceiptSigned
        {
            get { return receiptSigned; }
            set { receiptSigned = value; }
        }

        public bool ReceiptSignatureProtocolRequired
        {
            get { return receiptSignatureProtocolRequired; }
            set { receiptSignatureProtocolRequired = value; }
        }

        public string ReceiptDigestAlgorithm
        {
            get { return receiptDigestAlgorithm; }
            set { receiptDigestAlgorithm = value; }
        }

        public bool ReceiptDigestAlgorithmRequired
        {
            get { return receiptDigestAlgorithmRequired; }
            set { receiptDigestAlgorithmRequired = value; }
        }

        public bool ReceiptDigestAlgorithmOnly
        {
            get { return receiptDigestAlgorithmOnly; }
            set { receiptDigestAlgorithmOnly = value; }
        }

        public bool EncryptionEnabled
        {
            get { return encryptionEnabled; }
            set { encryptionEnabled = value; }
        }

        public string EncryptionAlgorithm
        {
            get { return encryptionAlgorithm; }
            set { encryptionAlgorithm = value; }
        }

        public int EncryptionBitsInKey
        {
            get { return encryptionBitsInKey; }
            set { encryptionBitsInKey = value; }
        }

        public string EncryptionEncoding
        {
            get { return encryptionEncoding; }
            set { encryptionEncoding = value; }
        }

        public bool SignatureEnabled
        {
            get { return signatureEnabled; }
            set { signatureEnabled = value; }
        }

        public string SignatureDigestAlgorithm
        {
            get { return signatureDigestAlgorithm; }
            set { signatureDigestAlgorithm = value; }
        }

        public string SignatureEncoding
        {
            get { return signatureEncoding; }
            set { signatureEncoding = value; }
        }

        public bool SetSignatureTime
        {
            get { return setSignatureTime; }
            set { setSignatureTime = value; }
        }

        public DateTime SignatureTime
        {
            get { return signatureTime; }
            set { signatureTime = value; }
        }

        public bool SignatureIncludeChain
        {
            get { return signatureIncludeChain; }
            set { signatureIncludeChain = value; }
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public string ContentType
        {
            get { return contentType; }
            set { contentType = value; }
        }

        public bool SetFileCreated
        {
            get { return setFileCreated; }
            set { setFileCreated = value; }
        }

        public DateTime FileCreated
        {
            get { return fileCreated; }
            set { fileCreated = value; }
        }

        public bool SetFileModified
        {
            get { return setFileModified; }
            set { setFileModified = value; }
        }

        public DateTime FileModified
        {
            get { return fileModified; }
            set { fileModified = value; }
        }

        public string DataEncoding
        {
            get { return dataEncoding; }
            set { dataEncoding = value; }
        }
    }
}
