/*
 * Stores a single user value for a Twitter control binder. After the base class handles its own
 * keys, the value is read from and written to the USER key of an AmlParam.
 */
namespace BelveNex.Plugins.Network.Binders.Twitter
{
    public class FollowUserBinder : TwitterControlBinder
    {
        public const string PUser = "USER";

        private string _User;

        public FollowUserBinder()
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

        /// <summary>
        /// Throws MissingRequiredParameterException naming USER when User is null. Otherwise it
        /// returns User unchanged, including an empty string.
        /// </summary>
        public string RUser
        {
            get
            {
                if (User == null) throw new MissingRequiredParameterException(PUser);
                return User;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            User = p.GetString(PUser);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PUser, User);
        }
    }
}
