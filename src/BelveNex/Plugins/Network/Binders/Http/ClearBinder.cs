using System;
using BelveNex.Resources.Plugins.Network;

namespace BelveNex.Plugins.Network.Binders.Http {
    /// <summary>
    /// Binder for HTTP Clear
    /// </summary>
    public class ClearBinder : GenericBinder {

        #region Properties

        /// <summary>
        /// When true, clearing the session also discards its persisted OAuth data.
        /// </summary>
        private bool _RemovePersist;
        /// <summary>
        /// Gets or sets the remove persist.
        /// </summary>
        /// <value>The remove persist.</value>
        public bool RemovePersist {
            get { return _RemovePersist; }
            set { _RemovePersist = value; RaisePropertyChanged(PRemovePersist); }
        }
        public const string PRemovePersist = "RemovePersist";
        #endregion

        #region Overrides
        /// <summary>
        /// Fills the binder info from the given parameter and the environment information available from the ExecutionContext 
        /// </summary>
        /// <param name="p">The parameter.</param>
        /// <param name="context">The context.</param>
        public override void Load(AmlParam p, IContext context) {
            // The base load runs first so the session name below overrides whatever it set.
            base.Load(p, context);
            SessionName = context.Info.Action.GetSessionName(p);

            RemovePersist = p.GetBoolean(PRemovePersist);
        }

        /// <summary>
        /// Saves this instance to the specified parameter.
        /// </summary>
        /// <param name="p">The parameter object to store the binder information.</param>
        /// <param name="context">The context.</param>
        public override void Save(AmlParam p, IContext context) {
            base.Save(p, context);
            context.Info.Action.SetSessionName(p, SessionName);
            // Written only when true, so a missing value loads back as false and older steps stay
            // unchanged.
            if (RemovePersist) p.Set(PRemovePersist, RemovePersist);
           
        }
        #endregion


        
    }
}
