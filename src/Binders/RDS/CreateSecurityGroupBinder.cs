/*
 * Carries the name and description for creating a security group, plus an optional result dataset
 * name, between an AmlParam set and notifying properties. Load reads SECURITYGROUP and GROUPDESC
 * unconditionally and RESULTDATASET only when present; Save writes all three back. RGroupName and
 * RGroupDescription are the validated reads used after loading.
 */
using System.Text;

namespace BelveNex.Plugins.Amazon.Binders.RDS
{
    public class CreateSecurityGroupBinder : SessionBinder
    {
        private string _GroupName;
        private string _GroupDescription;
        private string _Dataset;

        public string GroupName
        {
            get { return _GroupName; }
            set 
            { 
                _GroupName = value;
                RaisePropertyChanged("GroupName");
            }
        }
        public string GroupDescription
        {
            get { return _GroupDescription; }
            set 
            { 
                _GroupDescription = value;
                RaisePropertyChanged("GroupDescription");
            }
        }
        public string Dataset
        {
            get { return _Dataset; }
            set 
            { 
                _Dataset = value;
                RaisePropertyChanged("Dataset");
            }
        }

        /// <summary>
        /// Throws MissingRequiredParameterException with SECURITYGROUP when the name is null, empty
        /// or whitespace; otherwise returns it unchanged.
        /// </summary>
        public string RGroupName
        {
            get 
            {
                if (string.IsNullOrWhiteSpace(GroupName)) throw new MissingRequiredParameterException("SECURITYGROUP");
                return GroupName;
            }
        }
        /// <summary>
        /// The description is also required: blank text throws with the GROUPDESC key.
        /// </summary>
        public string RGroupDescription
        {
            get 
            {
                if (string.IsNullOrWhiteSpace(GroupDescription)) throw new MissingRequiredParameterException("GROUPDESC");
                return GroupDescription;
            }
        }

        public override void Load(Session.AmlParam p, Context.IContext context)
        {
            base.Load(p, context);
            GroupName = p.GetString("SECURITYGROUP");
            GroupDescription = p.GetString("GROUPDESC");
            // When RESULTDATASET is absent, Dataset keeps its previous value rather than being
            // cleared.
            if (p.Has("RESULTDATASET")) Dataset = p.GetString("RESULTDATASET");
        }
        public override void Save(Session.AmlParam p, Context.IContext context)
        {
            base.Save(p, context);
            p.Set("SECURITYGROUP", GroupName);
            p.Set("GROUPDESC", GroupDescription);
            // Dataset is the only key written with the extra false argument, matching its optional
            // read in Load.
            p.Set("RESULTDATASET", Dataset, false);
        }
    }
}
