using System;
using System.Text;
using BelveNex.Plugins.Network.Actions;
using BelveNex.Resources.Plugins.Network;

namespace BelveNex.Plugins.Network.Binders.Http {
    /// <summary>
    /// Binds HTTP PATCH action
    /// </summary>
    public class PatchBinder : HttpControlBinder {

        #region Properties
        /// <summary>
        /// The url
        /// </summary>
        public const string PUrl = "URL";
        private string _Url;
        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        /// <value>The URL.</value>
        public string Url {
            get { return _Url; }
            set {
                _Url = value;
                RaisePropertyChanged("Url");
            }
        }
        /// <summary>
        /// The type
        /// </summary>
        public const string PType = "TYPE";
        private PatchType _Type;
        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public PatchType Type {
            get { return _Type; }
            set {
                _Type = value;
                RaisePropertyChanged("Type");
            }
        }

        /// <summary>
        /// The data
        /// </summary>
        public const string PData = "DATA";
        private string _Data;
        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        public string Data {
            get { return _Data; }
            set {
                _Data = value;
                RaisePropertyChanged("Data");
            }
        }

        /// <summary>
        /// The result dataset
        /// </summary>
        public const string PResultDataset = "RESULTDATASET";
        private string _ResultDataset;
        /// <summary>
        /// Gets or sets the result dataset.
        /// </summary>
        /// <value>The result dataset.</value>
        public string ResultDataset {
            get { return _ResultDataset; }
            set {
                _ResultDataset = value;
                RaisePropertyChanged("ResultDataset");
            }
        }

        /// <summary>
        /// The result variable
        /// </summary>
        public const string PResultVariable = "RESULTVARIABLE";
        private string _ResultVariable;
        /// <summary>
        /// Gets or sets the result variable.
        /// </summary>
        /// <value>The result variable.</value>
        public string ResultVariable {
            get { return _ResultVariable; }
            set {
                _ResultVariable = value;
                RaisePropertyChanged("ResultVariable");
            }
        }
        #endregion        

        #region Required Properties for Execution
        /// <summary>
        /// Gets the R URL.
        /// </summary>
        public string RUrl {
            get {
                // Checked only when the step runs, so the step can be saved with an empty URL.
                if (string.IsNullOrWhiteSpace(Url)) throw new MissingRequiredParameterException(PUrl);
                return Url;
            }
        }


        /// <summary>
        /// Gets the R data.
        /// </summary>
        public string RData {
            get {
                // A PATCH with an empty or whitespace body is refused at run time with the DATA
                // parameter named.
                if (string.IsNullOrWhiteSpace(Data)) throw new MissingRequiredParameterException(PData);
                return Data;
            }
        }
        #endregion
        /// <summary>
        /// Fills the binder info from the given parameter and the environment information available from the ExecutionContext 
        /// </summary>
        /// <param name="p">The parameter.</param>
        /// <param name="context">The context.</param>
        public override void Load(AmlParam p, IContext context) {
            base.Load(p, context);
            Url = p.GetString(PUrl);
            // Text is the default when TYPE is absent, which matches Save leaving it out.
            Type = p.GetEnum(PType, PatchType.Text, false);
            Data = p.GetString(PData);
            ResultDataset = p.GetString(PResultDataset);
            ResultVariable = p.GetString(PResultVariable);

            Provider = context.Info.Action.HasSession(p) ? Provider.SessionBased : Provider.NoSession;
            SessionName = context.Info.Action.GetSessionName(p);
            // Without a session the name is forced to the shared no-session value, whatever the
            // base load read.
            if (Provider == Provider.NoSession) {
                SessionName = R.NoSession;
            }
        }

        /// <summary>
        /// Saves this instance to the specified parameter.
        /// </summary>
        /// <param name="p">The parameter object to store the binder information.</param>
        /// <param name="context">The context.</param>
        public override void Save(AmlParam p, IContext context) {
            base.Save(p, context);
            if (Provider == Provider.SessionBased) context.Info.Action.SetSessionName(p, SessionName);
            p.Set(PUrl, Url);
            // Text is written only implicitly, keeping saved steps short; Load restores it as the
            // default.
            if (Type != PatchType.Text) {
                p.Set(PType, Type);
            }

            p.Set(PData, Data);
            // Empty result targets are left out, so they load back as null instead of an empty
            // string.
            if (!string.IsNullOrEmpty(ResultDataset)) p.Set(PResultDataset, ResultDataset);
            if (!string.IsNullOrEmpty(ResultVariable)) p.Set(PResultVariable, ResultVariable);
        }


    }
}
