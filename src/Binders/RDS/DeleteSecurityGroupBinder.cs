using System.Text;

namespace BelveNex.Plugins.Amazon.Binders.RDS
{
    /// <summary>
    /// Carries the single group name needed to delete a security group between an AmlParam set and
    /// a notifying property; RGroupName rejects a blank name.
    /// </summary>
    public class DeleteSecurityGroupBinder : SessionBinder
    {
        private string _GroupName;

        public string GroupName
        {
            get { return _GroupName; }
            set 
            { 
                _GroupName = value;
                RaisePropertyChanged("GroupName");
            }
        }

        public string RGroupName
        {
            get 
            {
                // Throws MissingRequiredParameterException with SECURITYGROUP when the name is
                // null, empty or whitespace.
                if (string.IsNullOrWhiteSpace(GroupName)) throw new MissingRequiredParameterException("SECURITYGROUP");
                return GroupName;
            }
        }

        public override void Load(Session.AmlParam p, Context.IContext context)
        {
            base.Load(p, context);
            // Assigned unconditionally, so a missing key replaces any earlier name with what
            // GetString returns.
            GroupName = p.GetString("SECURITYGROUP");
        }
        public override void Save(Session.AmlParam p, Context.IContext context)
        {
            base.Save(p, context);
            p.Set("SECURITYGROUP", GroupName);
        }
    }
}
