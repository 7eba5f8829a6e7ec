/*
 * Binds only the session name of an action that ends a session: Load reads it through the action's
 * GetSessionName and Save writes it through SetSessionName, each after the GenericBinder base
 * step.
 */
using BelveNex.Plugins.Amazon.Actions;

namespace BelveNex.Plugins.Amazon.Binders.S3
{
    public class EndSessionBinder : GenericBinder
    {
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p,context);

            SessionName = context.Info.Action.GetSessionName(p);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            context.Info.Action.SetSessionName(p, SessionName);
        }
    }
}
