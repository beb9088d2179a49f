/*
 * Holds the settings of an HTTP DELETE step: a target URL and optional names of a dataset and a
 * variable that receive the result, on top of the shared connection settings inherited from
 * HttpControlBinder. Load and Save each run the base version first, then read or write the three
 * own keys. RUrl is the checked accessor to use once loading is done.
 */
namespace BelveNex.Plugins.Network.Binders.Http
{
    public class DeleteBinder : HttpControlBinder
    {
        #region Constants

        #region Parameters

        public const string PUrl = "URL";

        public const string PResultDataset = "RESULTDATASET";
        public const string PResultVariable = "RESULTVARIABLE";

        #endregion

        #endregion

        #region Properties

        private string _Url;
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
        /// Validates on read: a null, empty or whitespace Url throws
        /// MissingRequiredParameterException carrying the URL key. Callers therefore get either a
        /// usable value or an error that names the missing parameter.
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
            ResultDataset = p.GetString(PResultDataset);
            ResultVariable = p.GetString(PResultVariable);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // The URL key is written even when Url is empty, while the two result keys are left
            // out when they hold no text.
            p.Set(PUrl, Url);
            if (!string.IsNullOrEmpty(ResultDataset)) p.Set(PResultDataset, ResultDataset);
            if (!string.IsNullOrEmpty(ResultVariable)) p.Set(PResultVariable, ResultVariable);
        }

        #endregion
    }
}
