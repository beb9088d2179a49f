/*
 * Holds the settings of an AS2 message-creation action as change-notifying properties, reads them
 * from an AmlParam in Load and writes them back in Save. Load seeds each optional encoding and
 * algorithm setting with a default constant and overrides it only when its key is present. Save
 * omits those keys when the value is blank or equals the default, ignoring case, so a round trip
 * restores the same values. Receipt, encryption and signing settings are nested: their sub-keys
 * are read and written only under the flag that enables them. Certificate entries carry
 * passphrases that Load decrypts and Save encrypts through the context. The R-prefixed getters
 * check required values and file state when they are read, and throw instead of returning bad
 * input.
 */
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Data;
using BelveNex.Plugins.Utilities;
using BelveNex.Resources.Plugins.Network;
using System.Collections.ObjectModel;
using System.IO;

namespace BelveNex.Plugins.Network.Binders.AS2
{
    /// <summary>
    /// Every settable property stores its value and then raises PropertyChanged with its own name.
    /// The option lists, entry collections and DateTimeBinder properties have private setters, are
    /// created once in the constructor and raise no notification.
    /// </summary>
    public class CreateBinder : GenericBinder
    {
        /// <summary>
        /// The string values, not the constant names, are the keys that Load reads and Save writes,
        /// so changing a value stops parameters saved earlier from loading under that key.
        /// </summary>
        public const string PAS2Message = "AS2MESSAGE";
        public const string POverwriteFile = "OVERWRITEFILE";
        public const string PAS2From = "AS2FROM";
        public const string PAS2To = "AS2TO";
        public const string PSubject = "SUBJECT";
        public const string PMessageID = "MESSAGEID";
        public const string PCharset = "CHARSET";
        public const string PHeaderEncoding = "HEADERENCODING";
        public const string PDataEncoding = "DATAENCODING";
        public const string PMessageDate = "MESSAGEDATE";
        public const string PDataFile = "DATAFILE";
        public const string PSendAs = "SENDAS";
        public const string PContentType = "CONTENTTYPE";
        public const string PDateCreated = "DATACREATED";
        public const string PDateModified = "DATAMODIFIED";
        public const string PReceipt = "RECEIPT";
        public const string PAsyncUrl = "ASYNCURL";
        public const string PSignReceipt = "SIGNRECEIPT";
        public const string PDigestAlgo = "DIGESTALGO";
        public const string PDigestAlgoOnly = "DIGESTALGOONLY";
        public const string PDigestAlgoRequired = "DIGESTALGOREQUIRED";
        public const string PSignAlgoRequired = "SIGNALGOREQUIRED";
        public const string PEncrypt = "ENCRYPT";
        public const string PEncryptAlgo = "ENCRYPTALGO";
        public const string PEncryptEncoding = "ENCRYPTENCODING";
        public const string PKeyBits = "KEYBITS";
        public const string PSign = "SIGN";
        public const string PSignDigestAlgo = "SIGNDIGESTALGO";
        public const string PSignEncoding = "SIGNENCODING";
        public const string PSignDate = "SIGNDATE";
        public const string PIncludeCertChain = "INCLUDECERTCHAIN";

        /// <summary>
        /// These defaults work in both directions: Load assigns them when a key is absent, and Save
        /// skips a value equal to one of them, ignoring case. DEncoding serves both header and data
        /// encoding, DTransferEncoding serves both encryption and sign encoding, and
        /// DDigestAlgorithm serves both receipt and sign digest.
        /// </summary>
        public const string DEncoding = "Auto";
        public const string DTransferEncoding = "Binary";
        public const string DDigestAlgorithm = "SHA1";
        public const string DKeyBits = "192";

        private string _AS2Message;
        private bool _OverwriteFile;
        private string _AS2From;
        private string _AS2To;
        private string _Subject;
        private string _MessageID;
        private string _Charset;
        private string _HeaderEncoding;
        private string _DataEncoding;
        /// <summary>
        /// The Has flags decide whether the matching DateTimeBinder expression is saved; the binder
        /// keeps its expression even while its flag is false.
        /// </summary>
        private bool _HasMessageDate;
        private string _DataFile;
        private string _SendAs;
        private string _ContentType;
        private bool _HasDateCreated;
        private bool _HasDateModified;
        private bool _Receipt;
        /// <summary>
        /// Load sets this only when a receipt is requested and an async URL key is present, and
        /// Save writes AsyncURL only while both it and Receipt are true.
        /// </summary>
        private bool _HasAsyncReceipt;
        private string _AsyncURL;
        private bool _SignReceipt;
        private string _DigestAlgorithm;
        private bool _DigestAlgoOnly;
        private bool _DigestAlgoRequired;
        private bool _SignProtocolRequired;
        private bool _EncryptMessage;
        private EncryptionAlgo _EncryptionAlgorithm;
        private string _EncryptionEncoding;
        private string _KeyBits;
        private bool _SignMessage;
        private string _SignDigestAlgorithm;
        private string _SignEncoding;
        private bool _HasSignDate;
        private bool _IncludeCertChain;

        /// <summary>
        /// Fills the choice lists from Utilities and creates the collections and date binders once.
        /// Load only clears these objects or writes into them, so bindings to them stay attached
        /// across reloads.
        /// </summary>
        public CreateBinder()
        {
            HeaderEncodings = new ObservableCollection<string>(Utilities.GetHeaderEncodings());
            DataEncodings = new ObservableCollection<string>(Utilities.GetDataEncodings());
            EncryptionEncodings = new ObservableCollection<string>(Utilities.GetEncryptionEncodings());
            DigestAlgorithms = new ObservableCollection<string>(Utilities.GetDigestAlgorithms());
            SignEncodings = new ObservableCollection<string>(Utilities.GetSignEncodings());
            EncryptCollection = new ObservableCollection<Encrypt>();
            SignCollection = new ObservableCollection<Sign>();
            MessageDate = new DateTimeBinder();
            DateCreated = new DateTimeBinder();
            DateModified = new DateTimeBinder();
            SignDate = new DateTimeBinder();
        }

        #region Properties

        /// <summary>
        /// Path that RAS2Message checks against OverwriteFile before it is used.
        /// </summary>
        public string AS2Message
        {
            get { return _AS2Message; }
            set { _AS2Message = value; RaisePropertyChanged("AS2Message"); }
        }

        public bool OverwriteFile
        {
            get { return _OverwriteFile; }
            set { _OverwriteFile = value; RaisePropertyChanged("OverwriteFile"); }
        }

        public string AS2From
        {
            get { return _AS2From; }
            set { _AS2From = value; RaisePropertyChanged("AS2From"); }
        }

        public string AS2To
        {
            get { return _AS2To; }
            set { _AS2To = value; RaisePropertyChanged("AS2To"); }
        }

        public string Subject
        {
            get { return _Subject; }
            set { _Subject = value; RaisePropertyChanged("Subject"); }
        }

        public string MessageID
        {
            get { return _MessageID; }
            set { _MessageID = value; RaisePropertyChanged("MessageID"); }
        }

        public string Charset
        {
            get { return _Charset; }
            set { _Charset = value; RaisePropertyChanged("Charset"); }
        }

        private ObservableCollection<string> _HeaderEncodings;

        /// <summary>
        /// Choices offered for HeaderEncoding; filled in the constructor and never saved.
        /// </summary>
        public ObservableCollection<string> HeaderEncodings
        {
            get { return _HeaderEncodings; }
            private set { _HeaderEncodings = value; }
        }

        public string HeaderEncoding
        {
            get { return _HeaderEncoding; }
            set { _HeaderEncoding = value; RaisePropertyChanged("HeaderEncoding"); }
        }

        private ObservableCollection<string> _DataEncodings;

        public ObservableCollection<string> DataEncodings
        {
            get { return _DataEncodings; }
            private set { _DataEncodings = value; }
        }

        public string DataEncoding
        {
            get { return _DataEncoding; }
            set { _DataEncoding = value; RaisePropertyChanged("DataEncoding"); }
        }

        public bool HasMessageDate
        {
            get { return _HasMessageDate; }
            set { _HasMessageDate = value; RaisePropertyChanged("HasMessageDate"); }
        }

        private DateTimeBinder _MessageDate;

        /// <summary>
        /// Keeps its expression whatever HasMessageDate is; Save writes the expression only when
        /// that flag is set.
        /// </summary>
        public DateTimeBinder MessageDate
        {
            get { return _MessageDate; }
            private set { _MessageDate = value; }
        }

        public string DataFile
        {
            get { return _DataFile; }
            set { _DataFile = value; RaisePropertyChanged("DataFile"); }
        }

        public string SendAs
        {
            get { return _SendAs; }
            set { _SendAs = value; RaisePropertyChanged("SendAs"); }
        }

        public string ContentType
        {
            get { return _ContentType; }
            set { _ContentType = value; RaisePropertyChanged("ContentType"); }
        }

        public bool HasDateCreated
        {
            get { return _HasDateCreated; }
            set { _HasDateCreated = value; RaisePropertyChanged("HasDateCreated"); }
        }

        private DateTimeBinder _DateCreated;

        public DateTimeBinder DateCreated
        {
            get { return _DateCreated; }
            private set { _DateCreated = value; }
        }

        public bool HasDateModified
        {
            get { return _HasDateModified; }
            set { _HasDateModified = value; RaisePropertyChanged("HasDateModified"); }
        }

        private DateTimeBinder _DateModified;

        public DateTimeBinder DateModified
        {
            get { return _DateModified; }
            private set { _DateModified = value; }
        }

        public bool Receipt
        {
            get { return _Receipt; }
            set { _Receipt = value; RaisePropertyChanged("Receipt"); }
        }

        public bool HasAsyncReceipt
        {
            get { return _HasAsyncReceipt; }
            set { _HasAsyncReceipt = value; RaisePropertyChanged("HasAsyncReceipt"); }
        }

        public string AsyncURL
        {
            get { return _AsyncURL; }
            set { _AsyncURL = value; RaisePropertyChanged("AsyncURL"); }
        }

        public bool SignReceipt
        {
            get { return _SignReceipt; }
            set { _SignReceipt = value; RaisePropertyChanged("SignReceipt"); }
        }

        private ObservableCollection<string> _DigestAlgorithms;

        public ObservableCollection<string> DigestAlgorithms
        {
            get { return _DigestAlgorithms; }
            private set { _DigestAlgorithms = value; }
        }

        public string DigestAlgorithm
        {
            get { return _DigestAlgorithm; }
            set { _DigestAlgorithm = value; RaisePropertyChanged("DigestAlgorithm"); }
        }

        public bool DigestAlgoOnly
        {
            get { return _DigestAlgoOnly; }
            set { _DigestAlgoOnly = value; RaisePropertyChanged("DigestAlgoOnly"); }
        }

        public bool DigestAlgoRequired
        {
            get { return _DigestAlgoRequired; }
            set { _DigestAlgoRequired = value; RaisePropertyChanged("DigestAlgoRequired"); }
        }

        public bool SignProtocolRequired
        {
            get { return _SignProtocolRequired; }
            set { _SignProtocolRequired = value; RaisePropertyChanged("SignProtocolRequired"); }
        }

        public bool EncryptMessage
        {
            get { return _EncryptMessage; }
            set { _EncryptMessage = value; RaisePropertyChanged("EncryptMessage"); }
        }

        /// <summary>
        /// Load reads this even when EncryptMessage is false and falls back to TripleDES, but Save
        /// writes it only while EncryptMessage is true.
        /// </summary>
        public EncryptionAlgo EncryptionAlgorithm
        {
            get { return _EncryptionAlgorithm; }
            set { _EncryptionAlgorithm = value; RaisePropertyChanged("EncryptionAlgorithm"); }
        }

        private ObservableCollection<string> _EncryptionEncodings;

        public ObservableCollection<string> EncryptionEncodings
        {
            get { return _EncryptionEncodings; }
            private set { _EncryptionEncodings = value; }
        }

        public string EncryptionEncoding
        {
            get { return _EncryptionEncoding; }
            set { _EncryptionEncoding = value; RaisePropertyChanged("EncryptionEncoding"); }
        }

        public string KeyBits
        {
            get { return _KeyBits; }
            set { _KeyBits = value; RaisePropertyChanged("KeyBits"); }
        }

        private ObservableCollection<Encrypt> _EncryptCollection;

        /// <summary>
        /// Holds entries with plain-text passphrases after Load, which fills it only when
        /// EncryptMessage is set and only with entries that have a certificate.
        /// </summary>
        public ObservableCollection<Encrypt> EncryptCollection
        {
            get { return _EncryptCollection; }
            private set { _EncryptCollection = value; }
        }

        public bool SignMessage
        {
            get { return _SignMessage; }
            set { _SignMessage = value; RaisePropertyChanged("SignMessage"); }
        }

        public string SignDigestAlgorithm
        {
            get { return _SignDigestAlgorithm; }
            set { _SignDigestAlgorithm = value; RaisePropertyChanged("SignDigestAlgorithm"); }
        }

        private ObservableCollection<string> _SignEncodings;

        public ObservableCollection<string> SignEncodings
        {
            get { return _SignEncodings; }
            private set { _SignEncodings = value; }
        }

        public string SignEncoding
        {
            get { return _SignEncoding; }
            set { _SignEncoding = value; RaisePropertyChanged("SignEncoding"); }
        }

        public bool HasSignDate
        {
            get { return _HasSignDate; }
            set { _HasSignDate = value; RaisePropertyChanged("HasSignDate"); }
        }

        private DateTimeBinder _SignDate;

        public DateTimeBinder SignDate
        {
            get { return _SignDate; }
            private set { _SignDate = value; }
        }

        public bool IncludeCertChain
        {
            get { return _IncludeCertChain; }
            set { _IncludeCertChain = value; RaisePropertyChanged("IncludeCertChain"); }
        }

        private ObservableCollection<Sign> _SignCollection;

        /// <summary>
        /// Filled by Load like EncryptCollection, but under SignMessage, with the same certificate
        /// filter and passphrase decryption.
        /// </summary>
        public ObservableCollection<Sign> SignCollection
        {
            get { return _SignCollection; }
            private set { _SignCollection = value; }
        }

        #endregion

        #region Run-Time Parameters

        /// <summary>
        /// A blank path throws with key AS2MESSAGE. An existing file throws FileAlreadyExist unless
        /// OverwriteFile is true, in which case the path is returned as is. The file check runs on
        /// every read, so it reflects the file system at that moment rather than at Load.
        /// </summary>
        public string RAS2Message
        {
            get
            {
                if (string.IsNullOrWhiteSpace(AS2Message))
                    throw new MissingRequiredParameterException(PAS2Message);
                if (!OverwriteFile && File.Exists(AS2Message))
                {
                    throw new ActivityException(AS2Error.FileAlreadyExist, R.ErrorFileAlreadyExist_f, AS2Message);
                }
                return AS2Message;
            }
        }

        /// <summary>
        /// AS2From and AS2To are checked only for null, empty or whitespace, and the value comes
        /// back untrimmed.
        /// </summary>
        public string RAS2From
        {
            get
            {
                if (string.IsNullOrWhiteSpace(AS2From))
                    throw new MissingRequiredParameterException(PAS2From);
                return AS2From;
            }
        }

        public string RAS2To
        {
            get
            {
                if (string.IsNullOrWhiteSpace(AS2To))
                    throw new MissingRequiredParameterException(PAS2To);
                return AS2To;
            }
        }

        /// <summary>
        /// A blank path throws with key DATAFILE; any other path must name an existing file, or
        /// FileNotExist is thrown with the path.
        /// </summary>
        public string RDataFile
        {
            get
            {
                if (string.IsNullOrWhiteSpace(DataFile))
                    throw new MissingRequiredParameterException(PDataFile);
                if (!string.IsNullOrEmpty(DataFile) && !File.Exists(DataFile))
                {
                    throw new ActivityException(AS2Error.FileNotExist, R.ErrorFileNotExist_f, DataFile);
                }
                return DataFile;
            }
        }

        #endregion

        /// <summary>
        /// Reads every setting from p, seeding defaults first so that a missing key leaves the
        /// default rather than a value from a previous load. Receipt keys are read only when
        /// RECEIPT is true, receipt signing keys only when SIGNRECEIPT is also true, and encryption
        /// and signing keys only under ENCRYPT and SIGN.
        /// </summary>
        public override void Load(AmlParam p, IContext context)
        {
            // The base load runs first, with the same p and context.
            base.Load(p, context);

            AS2Message = p.GetString(PAS2Message);
            // OVERWRITEFILE defaults to true when absent, the same default Save passes.
            OverwriteFile = p.GetBoolean(POverwriteFile, true);
            AS2From = p.GetString(PAS2From);
            AS2To = p.GetString(PAS2To);
            Subject = p.GetString(PSubject);
            MessageID = p.GetString(PMessageID);
            Charset = p.GetString(PCharset);
            // For example, with no HEADERENCODING key the value stays "Auto"; with HEADERENCODING
            // set to UTF-8 it becomes that string.
            HeaderEncoding = DEncoding;
            if (p.Has(PHeaderEncoding))
            {
                HeaderEncoding = p.GetString(PHeaderEncoding);
            }
            DataEncoding = DEncoding;
            if (p.Has(PDataEncoding))
            {
                DataEncoding = p.GetString(PDataEncoding);
            }
            // HasMessageDate follows only the presence of the key, not its content; the expression
            // is copied into MessageDate in either case.
            if (p.Has(PMessageDate))
            {
                HasMessageDate = true;
            }
            MessageDate.DateTimeExpression = p.GetString(PMessageDate);
            DataFile = p.GetString(PDataFile);
            SendAs = p.GetString(PSendAs);
            ContentType = p.GetString(PContentType);
            if (p.Has(PDateCreated))
            {
                HasDateCreated = true;
            }
            DateCreated.DateTimeExpression = p.GetString(PDateCreated);
            if (p.Has(PDateModified))
            {
                HasDateModified = true;
            }
            DateModified.DateTimeExpression = p.GetString(PDateModified);
            Receipt = p.GetBoolean(PReceipt, false);
            // Seeded before the receipt check, so DigestAlgorithm holds SHA1 even when no receipt
            // is requested.
            DigestAlgorithm = DDigestAlgorithm;
            if (Receipt)
            {
                // Without an ASYNCURL key, neither HasAsyncReceipt nor AsyncURL is touched here.
                if (p.Has(PAsyncUrl))
                {
                    HasAsyncReceipt = true;
                    AsyncURL = p.GetString(PAsyncUrl);
                }
                SignReceipt = p.GetBoolean(PSignReceipt, false);
                if (SignReceipt)
                {
                    if (p.Has(PDigestAlgo))
                    {
                        DigestAlgorithm = p.GetString(PDigestAlgo);
                    }
                    // These three flags default to false and are read only when a signed receipt
                    // is requested.
                    DigestAlgoOnly = p.GetBoolean(PDigestAlgoOnly, false);
                    DigestAlgoRequired = p.GetBoolean(PDigestAlgoRequired, false);
                    SignProtocolRequired = p.GetBoolean(PSignAlgoRequired, false);
                }
            }
            EncryptMessage = p.GetBoolean(PEncrypt, false);
            // Read outside the ENCRYPT check, so the algorithm is loaded even when encryption is
            // off; TripleDES is used when the key is absent.
            EncryptionAlgorithm = p.GetEnum<EncryptionAlgo>(PEncryptAlgo, EncryptionAlgo.TripleDES, false);
            // Encoding and key size take their defaults before the ENCRYPT check and are
            // overridden only inside it.
            EncryptionEncoding = DTransferEncoding;
            KeyBits = DKeyBits;
            // Both lists are cleared first so that a reload does not duplicate them.
            EncryptCollection.Clear();
            SignCollection.Clear();
            if (EncryptMessage)
            {
                if (p.Has(PEncryptEncoding))
                {
                    EncryptionEncoding = p.GetString(PEncryptEncoding);
                }
                if (p.Has(PKeyBits))
                {
                    KeyBits = p.GetString(PKeyBits);
                }
                // Only entries with a non-blank certificate are kept. A non-empty passphrase is
                // decrypted through the context, so EncryptCollection holds plain text until Save.
                var eCollection = p.GetObjects<Encrypt>();
                foreach (var e in eCollection)
                {
                    if (!string.IsNullOrWhiteSpace(e.Certificate))
                    {
                        if(!string.IsNullOrEmpty(e.PassPhrase)){
                            e.PassPhrase = context.Decrypt(e.PassPhrase);
                        }
                        EncryptCollection.Add(e);
                    }
                }
            }
            SignMessage = p.GetBoolean(PSign);
            SignDigestAlgorithm = DDigestAlgorithm;
            SignEncoding = DTransferEncoding;
            // The sign date expression is read before the SIGN check, but HasSignDate is set only
            // inside it. A date stored without signing therefore loads into the binder without
            // being flagged.
            SignDate.DateTimeExpression = p.GetString(PSignDate);
            if (SignMessage)
            {
                if (p.Has(PSignDigestAlgo))
                {
                    SignDigestAlgorithm = p.GetString(PSignDigestAlgo);
                }
                if (p.Has(PSignEncoding))
                {
                    SignEncoding = p.GetString(PSignEncoding);
                }
                if (p.Has(PSignDate))
                {
                    HasSignDate = true;
                }
                IncludeCertChain = p.GetBoolean(PIncludeCertChain, false);
                // Same filter and decryption as the encrypt entries; entries without a certificate
                // are dropped.
                var sCollection = p.GetObjects<Sign>();
                foreach (var s in sCollection)
                {
                    if (!string.IsNullOrWhiteSpace(s.Certificate))
                    {
                        if (!string.IsNullOrEmpty(s.PassPhrase))
                        {
                            s.PassPhrase = context.Decrypt(s.PassPhrase);
                        }
                        SignCollection.Add(s);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the settings back under the keys Load reads. Optional strings are written only
        /// when non-empty. Encoding and algorithm values are written only when non-blank and
        /// different from their default, ignoring case, so the next Load restores the default for
        /// anything left out. Nested keys follow the same flags as in Load.
        /// </summary>
        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set(PAS2Message, AS2Message);
            // Passes true as the default, the same default Load uses for this key.
            p.Set(POverwriteFile, OverwriteFile, true);
            p.Set(PAS2From, AS2From);
            p.Set(PAS2To, AS2To);
            if (!string.IsNullOrEmpty(Subject)) p.Set(PSubject, Subject);
            if (!string.IsNullOrEmpty(MessageID)) p.Set(PMessageID, MessageID);
            if (!string.IsNullOrEmpty(Charset)) p.Set(PCharset, Charset);
            // For example, HeaderEncoding "auto" equals DEncoding ignoring case, so no key is
            // written and the next Load restores "Auto".
            if (!string.IsNullOrWhiteSpace(HeaderEncoding) && !HeaderEncoding.Equals(DEncoding, System.StringComparison.InvariantCultureIgnoreCase))
                p.Set(PHeaderEncoding, HeaderEncoding);
            if (!string.IsNullOrWhiteSpace(DataEncoding) && !DataEncoding.Equals(DEncoding, System.StringComparison.InvariantCultureIgnoreCase))
                p.Set(PDataEncoding, DataEncoding);
            // The expression is written only while HasMessageDate is set, so clearing the flag
            // drops the key even though MessageDate keeps its expression.
            if(HasMessageDate)
                p.Set(PMessageDate, MessageDate.DateTimeExpression);
            p.Set(PDataFile, DataFile);
            if (!string.IsNullOrEmpty(SendAs)) p.Set(PSendAs, SendAs);
            if (!string.IsNullOrEmpty(ContentType)) p.Set(PContentType, ContentType);
            if (HasDateCreated) p.Set(PDateCreated, DateCreated.DateTimeExpression);
            if (HasDateModified) p.Set(PDateModified, DateModified.DateTimeExpression);
            // The receipt sub-keys, including SIGNRECEIPT itself, are written only while Receipt
            // is true, so turning Receipt off drops the async URL and receipt signing settings on
            // save.
            p.Set(PReceipt, Receipt, false);
            if(Receipt){
                if(HasAsyncReceipt)
                    p.Set(PAsyncUrl, AsyncURL);
                if(SignReceipt){
                    p.Set(PSignReceipt, SignReceipt, false);
                    // A digest of "sha1" is not written because it equals SHA1 ignoring case, and
                    // Load then restores "SHA1".
                    if (!string.IsNullOrWhiteSpace(DigestAlgorithm) && !DigestAlgorithm.Equals(DDigestAlgorithm, System.StringComparison.InvariantCultureIgnoreCase))
                        p.Set(PDigestAlgo, DigestAlgorithm);
                    p.Set(PDigestAlgoOnly, DigestAlgoOnly, false);
                    p.Set(PDigestAlgoRequired, DigestAlgoRequired, false);
                    p.Set(PSignAlgoRequired, SignProtocolRequired, false);
                }
            }
            p.Set(PEncrypt, EncryptMessage, false);
            // Called once, whether or not encryption is on, and before both the Encrypt and Sign
            // entries are added, so objects from an earlier save are not kept alongside the
            // current lists.
            p.RemoveObjects();
            if (EncryptMessage)
            {
                // Written only while encryption is on, though Load reads it either way.
                p.Set(PEncryptAlgo, EncryptionAlgorithm, false);
                if (!string.IsNullOrWhiteSpace(EncryptionEncoding) && !EncryptionEncoding.Equals(DTransferEncoding, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    p.Set(PEncryptEncoding, EncryptionEncoding);
                }
                if (!string.IsNullOrWhiteSpace(KeyBits) && !KeyBits.Equals(DKeyBits, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    p.Set(PKeyBits, KeyBits);
                }
                // Passphrases are encrypted into a saved copy of each entry, so the editor's items
                // keep plain text and a second save does not encrypt them again.
                if (EncryptCollection.Count > 0)
                {
                    foreach (var e in EncryptCollection)
                    {
                        // Entries with a blank certificate are skipped, matching the filter in
                        // Load.
                        if (!string.IsNullOrWhiteSpace(e.Certificate))
                        {
                            var saved = new Encrypt { Certificate = e.Certificate, Key = e.Key, PassPhrase = e.PassPhrase };
                            if (!string.IsNullOrEmpty(e.PassPhrase))
                            {
                                saved.PassPhrase = context.Encrypt(e.PassPhrase);
                            }
                            p.AddObject<Encrypt>(saved);
                        }
                    }
                }
            }
            p.Set(PSign, SignMessage, false);
            if (SignMessage)
            {
                if (!string.IsNullOrWhiteSpace(SignDigestAlgorithm) && !SignDigestAlgorithm.Equals(DDigestAlgorithm, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    p.Set(PSignDigestAlgo, SignDigestAlgorithm);
                }
                if (!string.IsNullOrWhiteSpace(SignEncoding) && !SignEncoding.Equals(DTransferEncoding, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    p.Set(PSignEncoding, SignEncoding);
                }
                // SIGNDATE is saved only when signing is on and HasSignDate is set.
                if (HasSignDate)
                {
                    p.Set(PSignDate, SignDate.DateTimeExpression);
                }
                p.Set(PIncludeCertChain, IncludeCertChain, false);
                // Passphrases of sign entries are also encrypted into a saved copy of each entry.
                if (SignCollection.Count > 0)
                {
                    foreach (var s in SignCollection)
                    {
                        if (!string.IsNullOrWhiteSpace(s.Certificate))
                        {
                            var saved = new Sign { Certificate = s.Certificate, Key = s.Key, PassPhrase = s.PassPhrase };
                            if (!string.IsNullOrEmpty(s.PassPhrase))
                            {
                                saved.PassPhrase = context.Encrypt(s.PassPhrase);
                            }
                            p.AddObject<Sign>(saved);
                        }
                    }
                }
            }
        }
    }
}
