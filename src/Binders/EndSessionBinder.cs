/*
 * Keeps only a session name in sync: after the base binder loads or saves its own fields, the name
 * is read from the parameter or written back to it.
 */
using BelveNex.Plugins.Amazon.Actions;

namespace BelveNex.Plugins.Amazon.Binders
{
    public class EndSessionBinder : GenericBinder
    {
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
