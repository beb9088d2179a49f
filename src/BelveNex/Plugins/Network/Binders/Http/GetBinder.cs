/*
 * Holds the settings of an HTTP GET step, layered on the shared HttpControlBinder settings. These
 * are the URL, an optional local file to store the response in with an overwrite flag, and
 * optional dataset and variable names for the result. Load and Save run the base implementation
 * first and then handle the own keys, and RUrl checks the URL after loading.
 */
namespace BelveNex.Plugins.Network.Binders.Http
{
    public class GetBinder : HttpControlBinder
    {
        #region Constants

        #region Parameters

        public const string PUrl = "URL";
        public const string PFile = "FILE";
        public const string POverwriteFile = "OVERWRITEFILE";
        public const string PResultDataset = "RESULTDATASET";
        public const string PResultVariable = "RESULTVARIABLE";

        #endregion

        #endregion

        #region Properties

        private string _Url;
        private string _File;
        private bool _OverwriteFile;
        private string _ResultDataset;
        private string _ResultVariable;

        public string Url
        {
            get { return _Url; }
            set
            {
                _Url = value;
                RaisePropertyChanged("Url");
            }
        }

        public string File
        {
            get { return _File; }
            set
            {
                _File = value;
                RaisePropertyChanged("File");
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

        public string ResultDataset
        {
            get { return _ResultDataset; }
            set
            {
                _ResultDataset = value;
                RaisePropertyChanged("ResultDataset");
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

        /// <summary>
        /// Throws MissingRequiredParameterException with the URL key when Url is null, empty or
        /// whitespace; otherwise it returns Url unchanged.
        /// </summary>
        public string RUrl
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Url)) throw new MissingRequiredParameterException(PUrl);
                return Url;
            }
        }
        #endregion

        #region Load / Save

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            Url = p.GetString(PUrl);
            File = p.GetString(PFile);
            // A missing OVERWRITEFILE key yields true, so overwriting is on unless a saved setting
            // turned it off.
            OverwriteFile = p.GetBoolean(POverwriteFile, true);

            ResultDataset = p.GetString(PResultDataset);
            ResultVariable = p.GetString(PResultVariable);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set(PUrl, Url);
            // The overwrite flag only matters together with a file, so both are written together
            // or not at all. With no file saved, Load falls back to the true default.
            if (!string.IsNullOrEmpty(File))
            {
                p.Set(PFile, File);
                // The third argument is the same true that Load passes as the default for this
                // key.
                p.Set(POverwriteFile, OverwriteFile, true);
            }

            if (!string.IsNullOrEmpty(ResultDataset)) p.Set(PResultDataset, ResultDataset);
            if (!string.IsNullOrEmpty(ResultVariable)) p.Set(PResultVariable, ResultVariable);
        }

        #endregion
    }
}
