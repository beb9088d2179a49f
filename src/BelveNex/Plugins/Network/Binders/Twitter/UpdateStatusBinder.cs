/*
 * Adds a status message and the name of a result dataset to the shared Twitter settings, reading
 * and writing MESSAGE and RESULTDATASET after the base class has processed its own parameters.
 */
#region using

using BelveNex.Common;

using BelveNex.Plugins.Network.Actions;
#endregion using

namespace BelveNex.Plugins.Network.Binders.Twitter
{
    public class UpdateStatusBinder : TwitterControlBinder
    {
        #region variables

        public const string PMessage = "MESSAGE";
        public const string PDataset = "RESULTDATASET";

        private string _Message;
        private string _Dataset;
        #endregion

        #region Properties

        public string Message
        {
            get { return _Message; }
            set { _Message = value; RaisePropertyChanged("Message"); }
        }
    
        public string Dataset
        {
            get { return _Dataset; }
            set { _Dataset = value; RaisePropertyChanged("Dataset"); }
        }
        #endregion

        #region Required Properties

        /// <summary>
        /// Throws MissingRequiredParameterException for MESSAGE only when Message is null; an empty
        /// message is returned unchanged.
        /// </summary>
        public string RMessage
        {
            get
            {
                if (this.Message == null)
                    throw new MissingRequiredParameterException(PMessage);
                return this.Message;
            }
        }
        #endregion

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // Both values are read without defaults, so absent keys leave them as whatever
            // GetString returns for a missing parameter.
            Message = p.GetString(PMessage);
            Dataset = p.GetString(PDataset);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set(PMessage, Message, false);
            p.Set(PDataset, this.Dataset,false);
        }
    }
}
