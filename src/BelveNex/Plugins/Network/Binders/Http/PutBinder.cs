/*
 * Holds the settings of an HTTP PUT step over the shared HttpControlBinder settings: the URL, a
 * body kind (PutType), the body data, and optional dataset and variable names for the result. Load
 * and Save call the base first and then handle these keys. RUrl and RData are the checked
 * accessors, and both the URL and the data must have text.
 */
#region

using BelveNex.Plugins.Network.Actions;

#endregion

namespace BelveNex.Plugins.Network.Binders.Http
{
    #region

    #endregion

    public class PutBinder : HttpControlBinder
    {
        #region Constants

        #region Parameters

        public const string PUrl = "URL";
        public const string PType = "TYPE";
        public const string PData = "DATA";

        public const string PResultDataset = "RESULTDATASET";
        public const string PResultVariable = "RESULTVARIABLE";

        #endregion

        #endregion

        #region Properties

        private string _Url;
        private PutType _Type;
        private string _Data;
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

        public PutType Type
        {
            get { return _Type; }
            set
            {
                _Type = value;
                RaisePropertyChanged("Type");
            }
        }

        public string Data
        {
            get { return _Data; }
            set
            {
                _Data = value;
                RaisePropertyChanged("Data");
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

        #endregion

        #region Required Parameters (Post-Load Validation)

        /// <summary>
        /// Throws MissingRequiredParameterException with the URL key when Url is null, empty or
        /// whitespace.
        /// </summary>
        public string RUrl
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Url)) throw new MissingRequiredParameterException(PUrl);
                return Url;
            }
        }

        /// <summary>
        /// A PUT step requires a body: blank Data throws MissingRequiredParameterException naming
        /// the DATA key.
        /// </summary>
        public string RData
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Data)) throw new MissingRequiredParameterException(PData);
                return Data;
            }
        }

        #endregion

        #region Load / Save

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            Url = p.GetString(PUrl);
            // A missing TYPE key loads as Text, matching Save, which writes TYPE only for other
            // kinds.
            Type = p.GetEnum(PType, PutType.Text);
            Data = p.GetString(PData);
            ResultDataset = p.GetString(PResultDataset);
            ResultVariable = p.GetString(PResultVariable);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // URL is stored unconditionally, whether empty or not.
            p.Set(PUrl, Url);
            if (Type != PutType.Text)
            {
                p.Set(PType, Type);
            }
            // DATA is written for every body kind, even when empty; the check for text happens
            // later, in RData.
            p.Set(PData, Data);
            // The result targets are omitted when empty.
            if (!string.IsNullOrEmpty(ResultDataset)) p.Set(PResultDataset, ResultDataset);
            if (!string.IsNullOrEmpty(ResultVariable)) p.Set(PResultVariable, ResultVariable);
        }

        #endregion
    }
}
