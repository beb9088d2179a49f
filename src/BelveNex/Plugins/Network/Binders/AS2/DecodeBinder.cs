/*
 * Holds the settings for an AS2 decode step: the input message path, the output data file, the
 * result and error targets, and two lists of certificate entries for decrypting and verifying.
 * Load reads every value from an AmlParam and decrypts stored passphrases through the context.
 * Save writes the values back, encrypting passphrases into fresh copies so the items in memory
 * keep plain text. Setters raise property change notifications. The R-prefixed getters check
 * values at run time and throw when a required path is blank, the message file is absent, or the
 * output file exists without permission to overwrite.
 */
using System.Collections.ObjectModel;
using System.IO;
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Data;
using BelveNex.Resources.Plugins.Network;

namespace BelveNex.Plugins.Network.Binders.AS2
{
    public class DecodeBinder : GenericBinder
	{

		#region Parameter Names

		/// <summary>
		/// These names are the keys under which Load reads and Save writes each setting, so
		/// changing one changes which stored value is found.
		/// </summary>
		public const string PAS2Message = "AS2MESSAGE";
		public const string PDataFile = "DATAFILE";
		public const string POverwriteFile = "OVERWRITEFILE";
		public const string PResultVariable = "RESULTVARIABLE";
		public const string PResultDataset = "RESULTDATASET";
		public const string PErrorDataset = "ERRORDATASET";
		public const string PUseEmbedded = "USEEMBEDDED";
		public const string PUseLocal = "USELOCAL";
		public const string PVerifyMessageDigest = "VERIFYMESSAGEDIGEST";

		#endregion

		private string _AS2Message;
		private string _DataFile;
		private bool _OverwriteFile;
		private string _ResultVariable;
		private string _ResultDataset;
		private string _ErrorDataset;
		private bool _UseEmbedded;
		private bool _UseLocal;
		private bool _VerifyMessageDigest;

        public DecodeBinder()
        {
            // Both collections are created once here and are only cleared and refilled afterwards,
            // so anything bound to these instances stays attached across reloads.
            DecryptCollection = new ObservableCollection<Decrypt>();
            VerifyCollection = new ObservableCollection<Verify>();
		}

        #region Properties

        public string AS2Message
		{
			get { return _AS2Message; }
			set
			{
				_AS2Message = value;
				RaisePropertyChanged("AS2Message");
			}
		}

		public string DataFile
		{
			get { return _DataFile; }
			set
			{
				_DataFile = value;
				RaisePropertyChanged("DataFile");
			}
		}

		public bool OverwriteFile
		{
			get { return _OverwriteFile; }
			set
			{
				_OverwriteFile = value;
				RaisePropertyChanged("OverwriteFile");
			}
		}

		public string ResultVariable
		{
			get { return _ResultVariable; }
			set
			{
				_ResultVariable = value;
				RaisePropertyChanged("ResultVariable");
			}
		}

		public string ResultDataset
		{
			get { return _ResultDataset; }
			set
			{
				_ResultDataset = value;
				RaisePropertyChanged("ResultDataset");
			}
		}

		public string ErrorDataset
		{
			get { return _ErrorDataset; }
			set
			{
				_ErrorDataset = value;
				RaisePropertyChanged("ErrorDataset");
			}
		}

        /// <summary>
        /// Holds only entries with a non-blank Certificate, because both Load and Save skip the
        /// others.
        /// </summary>
        public ObservableCollection<Decrypt> DecryptCollection { get; private set; }

        public ObservableCollection<Verify> VerifyCollection { get; private set; }

        public bool UseEmbedded
        {
            get { return _UseEmbedded; }
            set
            {
                _UseEmbedded = value;
                RaisePropertyChanged("UseEmbedded");
            }
        }

        public bool UseLocal
        {
            get { return _UseLocal; }
            set
            {
                _UseLocal = value;
                RaisePropertyChanged("UseLocal");
            }
        }

		public bool VerifyMessageDigest
		{
			get { return _VerifyMessageDigest; }
			set
			{
				_VerifyMessageDigest = value;
				RaisePropertyChanged("VerifyMessageDigest");
			}
		}

		#endregion

        #region Properties - Runtime

		/// <summary>
		/// Run-time view of the message path: a null or whitespace value throws
		/// MissingRequiredParameterException, a path with no file behind it throws
		/// ActivityException with FileNotExist, and otherwise the path is returned unchanged.
		/// </summary>
		public string RAS2Message
		{
			get
			{
				if (string.IsNullOrWhiteSpace(AS2Message))
					throw new MissingRequiredParameterException(PAS2Message);

				if (!string.IsNullOrEmpty(AS2Message) && !File.Exists(AS2Message))
				{
					throw new ActivityException(AS2Error.FileNotExist, R.ErrorFileNotExist_f, AS2Message);
				}

				return AS2Message;
			}
		}

		/// <summary>
		/// Run-time view of the output path: a blank value throws
		/// MissingRequiredParameterException, and when OverwriteFile is false an existing file at
		/// the path throws FileAlreadyExist.
		/// </summary>
		public string RDataFile
		{
			get
			{
				if (string.IsNullOrWhiteSpace(DataFile))
					throw new MissingRequiredParameterException(PDataFile);

				if (!OverwriteFile && File.Exists(DataFile))
				{
					throw new ActivityException(AS2Error.FileAlreadyExist, R.ErrorFileAlreadyExist_f, DataFile);
				}

				return DataFile;
			}
		}

		#endregion

		#region Methods

		public override void Load(AmlParam p, IContext context)
		{
			base.Load(p, context);

			AS2Message = p.GetString(PAS2Message);
			DataFile = p.GetString(PDataFile);
			// OverwriteFile is read with true given to GetBoolean, which matches the true passed
			// with it to Set in Save.
			OverwriteFile = p.GetBoolean(POverwriteFile, true);
			ResultVariable = p.GetString(PResultVariable);
			ResultDataset = p.GetString(PResultDataset);
			ErrorDataset = p.GetString(PErrorDataset);
			UseEmbedded = p.GetBoolean(PUseEmbedded, false);
            UseLocal = p.GetBoolean(PUseLocal, false);
			VerifyMessageDigest = p.GetBoolean(PVerifyMessageDigest, false);

			// Entries without a certificate are dropped. A stored passphrase is decrypted in place
			// on the loaded item. The lists are cleared first so that a reload does not duplicate them.
			DecryptCollection.Clear();
			VerifyCollection.Clear();
			foreach (var item in p.GetObjects<Decrypt>())
			{
				if (!string.IsNullOrWhiteSpace(item.Certificate))
				{
					if (!string.IsNullOrEmpty(item.PassPhrase))
					{
						item.PassPhrase = context.Decrypt(item.PassPhrase);
					}

					DecryptCollection.Add(item);
				}
			}
			// Verify entries follow the same rule as decrypt entries: no certificate means the
			// entry is dropped, and a non-empty passphrase is decrypted on the item itself.
			foreach (var item in p.GetObjects<Verify>())
			{
				if (!string.IsNullOrWhiteSpace(item.Certificate))
				{
					if (!string.IsNullOrEmpty(item.PassPhrase))
					{
						item.PassPhrase = context.Decrypt(item.PassPhrase);
					}

					VerifyCollection.Add(item);
				}
			}
		}

		public override void Save(AmlParam p, IContext context)
		{
			base.Save(p, context);

			p.Set(PAS2Message, AS2Message);
			p.Set(PDataFile, DataFile);
			p.Set(POverwriteFile, OverwriteFile, true);
			p.Set(PResultVariable, ResultVariable, false);
			p.Set(PResultDataset, ResultDataset, false);
			p.Set(PErrorDataset, ErrorDataset, false);
			p.Set(PUseEmbedded, UseEmbedded, false);
            p.Set(PUseLocal, UseLocal, false);
            p.Set(PVerifyMessageDigest, VerifyMessageDigest, false);

            // RemoveObjects runs before both lists are written, so the stored entries are replaced
            // rather than appended to, and two empty lists leave no objects saved.
            p.RemoveObjects();
            if (DecryptCollection.Count > 0)
            {
                foreach (var item in DecryptCollection)
                {
                    if (!string.IsNullOrWhiteSpace(item.Certificate))
                    {
                        // A new Decrypt is built so that encryption touches only the saved copy.
                        // Only Certificate, Key and PassPhrase are carried over to it.
                        var saved = new Decrypt { Certificate = item.Certificate, Key = item.Key, PassPhrase = item.PassPhrase };
                        if (!string.IsNullOrEmpty(item.PassPhrase))
                        {
                            // The passphrase is encrypted into the saved copy; the item in the
                            // list keeps its plain text.
                            saved.PassPhrase = context.Encrypt(item.PassPhrase);
                        }

                        p.AddObject(saved);
                    }
                }
            }
            
            if (VerifyCollection.Count > 0)
            {
                foreach (var item in VerifyCollection)
                {
                    if (!string.IsNullOrWhiteSpace(item.Certificate))
                    {
                        // Verify entries are saved by the same copy-and-encrypt rule, and an empty
                        // PassPhrase is copied as it is.
                        var saved = new Verify { Certificate = item.Certificate, Key = item.Key, PassPhrase = item.PassPhrase };
                        if (!string.IsNullOrEmpty(item.PassPhrase))
                        {
                            saved.PassPhrase = context.Encrypt(item.PassPhrase);
                        }

                        p.AddObject(saved);
                    }
                }
            }
		}

		#endregion

	}
}
