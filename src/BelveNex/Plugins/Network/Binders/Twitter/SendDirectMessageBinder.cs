/*
 * Holds a user, a message and a result dataset name for a Twitter control binder, and copies them
 * to and from an AmlParam under the USER, MESSAGE and RESULTDATASET keys after the base class has
 * handled its own. RUser and RMessage are the checked accessors for the two values that must be
 * present; Dataset has no such accessor here.
 */
namespace BelveNex.Plugins.Network.Binders.Twitter
{
    public class SendDirectMessageBinder : TwitterControlBinder
    {
        public const string PUser = "USER";
        public const string PMessage = "MESSAGE";
        public const string PDataset = "RESULTDATASET";

        private string _User;
        private string _Message;
        private string _Dataset;

        public SendDirectMessageBinder()
        {

        }

        public string User
        {
            get
            {
                return _User;
            }
            set
            {
                _User = value;
                RaisePropertyChanged("User");
            }
        }

        public string Message
        {
            get
            {
                return _Message;
            }
            set
            {
                _Message = value;
                RaisePropertyChanged("Message");
            }
        }

        public string Dataset
        {
            get
            {
                return _Dataset;
            }
            set
            {
                _Dataset = value;
                RaisePropertyChanged("Dataset");
            }
        }

        /// <summary>
        /// Throws MissingRequiredParameterException naming USER when User is null; an empty string
        /// passes.
        /// </summary>
        public string RUser
        {
            get
            {
                if (User == null) throw new MissingRequiredParameterException(PUser);
                return User;
            }
        }

        /// <summary>
        /// Throws MissingRequiredParameterException naming MESSAGE when Message is null; an empty
        /// message is returned as is.
        /// </summary>
        public string RMessage
        {
            get
            {
                if (Message == null) throw new MissingRequiredParameterException(PMessage);
                return Message;
            }
        }

        /// <summary>
        /// The three keys are read independently, so their order here has no effect.
        /// </summary>
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            User = p.GetString(PUser);
            Dataset = p.GetString(PDataset);
            Message = p.GetString(PMessage);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PUser, User, false);
            p.Set(PMessage, Message, false);
            p.Set(PDataset, Dataset, false);
        }
    }
}
