/*
 * Adds the user to stop following to the shared Twitter settings of TwitterControlBinder, reading
 * and writing it as USER after the base class has handled its own parameters.
 */
#region using

using BelveNex.Common;

using BelveNex.Plugins.Network.Actions;
#endregion using

namespace BelveNex.Plugins.Network.Binders.Twitter
{
    public class StopFollowingUserBinder : TwitterControlBinder
    {
        #region variables

        public const string PUser = "USER";
        private string _User;
        #endregion

        public StopFollowingUserBinder()
        {
        }

        #region Properties

        public string User
        {
            get { return _User; }
            set { _User = value; RaisePropertyChanged("User"); }
        }
        #endregion

        #region Required Properties

        /// <summary>
        /// Throws MissingRequiredParameterException for USER only when User is null; an empty
        /// string is returned unchanged.
        /// </summary>
        public string RUser
        {
            get
            {
                if (this.User == null)
                    throw new MissingRequiredParameterException(PUser);
                return this.User;
            }
        }
        #endregion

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
