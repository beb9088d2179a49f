/*
 * Holds the settings of an AS2 receipt verification step: the receipt path, the names of the
 * result variable and of the result and error datasets, and a list of Verify certificate entries.
 * Load reads them from an AmlParam and decrypts each stored passphrase with the context. Save
 * writes them back, encrypting the passphrases on copies so the in-memory entries keep plain text.
 * Entries with a blank Certificate are dropped in both directions, and RAS2Receipt is the checked
 * accessor for the receipt path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Text;
using System.Xml.Serialization;
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Data;
using BelveNex.Resources.Plugins.Network;

namespace BelveNex.Plugins.Network.Binders.AS2
{
    public class VerifyBinder : GenericBinder
    {
        /// <summary>
        /// These are the parameter keys under which Load and Save read and write the values.
        /// PAS2Receipt is also the name reported when the receipt path is missing.
        /// </summary>
        public const string PAS2Receipt = "AS2RECEIPT";
        public const string PResultVariable = "RESULTVARIABLE";
        public const string PResultDataset = "RESULTDATASET";
        public const string PErrorDataset = "ERRORDATASET";

        private string _AS2Receipt;
        private string _ResultVariable;
        private string _ResultDataset;
        private string _ErrorDataset;

        private ObservableCollection<Verify> verifyCollection;



        public VerifyBinder()
            : base()
        {
            VerifyCollection = new ObservableCollection<Verify>();
        }

        public string AS2Receipt
        {
            get { return _AS2Receipt; }
            set
            {
                _AS2Receipt = value;
                RaisePropertyChanged("AS2Receipt");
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
        /// The setter is private, so the collection object is always the one the constructor made,
        /// and Load changes only its contents.
        /// </summary>
        public ObservableCollection<Verify> VerifyCollection
        {
            get { return verifyCollection; }
            private set { verifyCollection = value; }
        }

        /// <summary>
        /// Returns AS2Receipt only after checking it. Null, empty or whitespace throws
        /// MissingRequiredParameterException naming AS2RECEIPT, and a path with no existing file
        /// throws ActivityException with FileNotExist.
        /// </summary>
        public string RAS2Receipt
        {
            get
            {
                if (string.IsNullOrWhiteSpace(AS2Receipt))
                    throw new MissingRequiredParameterException(PAS2Receipt);

                if (!string.IsNullOrEmpty(AS2Receipt) && !System.IO.File.Exists(AS2Receipt))
                {
                    throw new ActivityException(AS2Error.FileNotExist, R.ErrorFileNotExist_f, AS2Receipt);
                }
                return AS2Receipt;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            AS2Receipt = p.GetString(PAS2Receipt);
            ResultVariable = p.GetString(PResultVariable);
            ResultDataset = p.GetString(PResultDataset);
            ErrorDataset = p.GetString(PErrorDataset);

            // The list is cleared first so that a reload does not duplicate it.
            VerifyCollection.Clear();
            IEnumerable<Verify> collection = p.GetObjects<Verify>();
            foreach (Verify verify in collection)
            {
                // A whitespace-only Certificate skips the entry. A non-empty passphrase is
                // decrypted in place on the loaded object, so VerifyCollection holds plain
                // passphrases.
                if (!string.IsNullOrWhiteSpace(verify.Certificate))
                {
                    if (!string.IsNullOrEmpty(verify.PassPhrase))
                    {
                        verify.PassPhrase = context.Decrypt(verify.PassPhrase);
                    }
                    VerifyCollection.Add(verify);
                }
            }
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PAS2Receipt, AS2Receipt);
            p.Set(PResultVariable, ResultVariable, false);
            p.Set(PResultDataset, ResultDataset, false);
            p.Set(PErrorDataset, ErrorDataset, false);
            // All stored objects are removed before writing, so entries deleted or blanked in the
            // collection disappear from the saved parameters.
            p.RemoveObjects();
            if (VerifyCollection.Count > 0)
            {
                foreach (Verify verify in VerifyCollection)
                {
                    if (!string.IsNullOrWhiteSpace(verify.Certificate))
                    {
                        // A copy is encrypted and saved, so the live Verify keeps its plain
                        // passphrase for the rest of the session. Saving twice therefore encrypts
                        // the same plain text each time instead of encrypting already encrypted
                        // text.
                        var saved = new Verify { Certificate = verify.Certificate, Key = verify.Key, PassPhrase = verify.PassPhrase };
                        if (!string.IsNullOrEmpty(verify.PassPhrase))
                        {
                            saved.PassPhrase = context.Encrypt(verify.PassPhrase);
                        }
                        p.AddObject<Verify>(saved);
                    }
                }
            }
        }
    }
}
