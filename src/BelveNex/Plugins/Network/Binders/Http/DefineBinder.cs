/*
 * Binder for defining an HTTP session. The constructor fixes the provider to session-based, and
 * Load and Save move the session name through the action after the base class handles its own
 * fields.
 */
using BelveNex.Plugins.Network.Actions;

namespace BelveNex.Plugins.Network.Binders.Http
{
    public class DefineBinder : HttpControlBinder
    {
        public DefineBinder()
            : base()
        {
            this.Provider = Provider.SessionBased;
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            SessionName = context.Info.Action.GetSessionName(p);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            context.Info.Action.SetSessionName(p, SessionName);
        }
    }
}
