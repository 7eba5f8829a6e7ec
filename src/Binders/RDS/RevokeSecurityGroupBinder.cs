using System.Text;

namespace BelveNex.Plugins.Amazon.Binders.RDS
{
    /// <summary>
    /// Carries the settings for revoking access from a security group. The access is described
    /// either by a CIDR range or by an EC2 security group with its owner ID, and the case is chosen
    /// by whether the EC2GROUP key is present. Load sets the two bool flags to opposite values and
    /// reads only the keys for the chosen case. Save writes the matching keys based on CIDRIP. The
    /// R-prefixed accessors reject blank values for each required string.
    /// </summary>
    public class RevokeSecurityGroupBinder : SessionBinder
    {
        private string _GroupName;
        /// <summary>
        /// True when the revocation is by CIDR range; CIDRIPName then holds the range text.
        /// EC2Security holds the opposite value after Load.
        /// </summary>
        private bool _CIDRIP;
        private string _CIDRIPName;
        private bool _EC2Security;
        private string _EC2SecurityName;
        private string _OwnerID;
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
        public bool CIDRIP
        {
            get { return _CIDRIP; }
            set
            {
                _CIDRIP = value;
                RaisePropertyChanged("CIDRIP");
            }
        }
        public string CIDRIPName
        {
            get { return _CIDRIPName; }
            set
            {
                _CIDRIPName = value;
                RaisePropertyChanged("CIDRIPName");
            }
        }
        public bool EC2Security
        {
            get { return _EC2Security; }
            set
            {
                _EC2Security = value;
                RaisePropertyChanged("EC2Security");
            }
        }
        public string EC2SecurityName
        {
            get { return _EC2SecurityName; }
            set
            {
                _EC2SecurityName = value;
                RaisePropertyChanged("EC2SecurityName");
            }
        }
        public string OwnerID
        {
            get { return _OwnerID; }
            set
            {
                _OwnerID = value;
                RaisePropertyChanged("OwnerID");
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

        public string RGroupName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(GroupName)) throw new MissingRequiredParameterException("SECURITYGROUP");
                return GroupName;
            }
        }
        public string RCIDRIPName
        {
            get
            {
                // Throws MissingRequiredParameterException with CIDRIP when the range text is
                // blank. It is filled only on the CIDR branch of Load.
                if (string.IsNullOrWhiteSpace(CIDRIPName)) throw new MissingRequiredParameterException("CIDRIP");
                return CIDRIPName;
            }
        }
        public string REC2SecurityName
        {
            get
            {
                // Throws with EC2GROUP when the group name is blank; Load fills it only when that
                // key is present.
                if (string.IsNullOrWhiteSpace(EC2SecurityName)) throw new MissingRequiredParameterException("EC2GROUP");
                return EC2SecurityName;
            }
        }
        public string ROwnerID
        {
            get
            {
                // The owner ID is read alongside EC2GROUP and must be non-blank, or this throws
                // with EC2OWNERID.
                if (string.IsNullOrWhiteSpace(OwnerID)) throw new MissingRequiredParameterException("EC2OWNERID");
                return OwnerID;
            }
        }

        public override void Load(Session.AmlParam p, Context.IContext context)
        {
            base.Load(p, context);
            // The flags start in the CIDR case. Each branch below sets both explicitly, so they
            // always end up opposite after Load.
            CIDRIP = true;
            EC2Security = false;
            GroupName = p.GetString("SECURITYGROUP");
            // Example: a set with SECURITYGROUP and CIDRIP takes this branch and reads CIDRIP into
            // CIDRIPName. If EC2GROUP is also present, the else branch runs instead and any CIDRIP
            // key is ignored.
            if (!(p.Has("EC2GROUP")))
            {
                CIDRIP = true;
                EC2Security = false;
                CIDRIPName = p.GetString("CIDRIP");
            }
            else 
            {
                CIDRIP = false;
                EC2Security = true;
                EC2SecurityName = p.GetString("EC2GROUP");
                OwnerID = p.GetString("EC2OWNERID");
            }
            // Dataset is read only when present, keeping its previous value otherwise.
            if (p.Has("RESULTDATASET"))
            {
                Dataset = p.GetString("RESULTDATASET");
            }
        }
        public override void Save(Session.AmlParam p, Context.IContext context)
        {
            base.Save(p, context);
            p.Set("SECURITYGROUP", GroupName);
            // The choice rests on CIDRIP alone; EC2Security is not consulted when saving.
            if (CIDRIP)
            {
                p.Set("CIDRIP", CIDRIPName);
            }
            else
            {
                // In the EC2 case both the group name and its owner ID are written as required
                // keys.
                p.Set("EC2GROUP", EC2SecurityName);
                p.Set("EC2OWNERID", OwnerID);
            }
            p.Set("RESULTDATASET", Dataset, false);
        }
    }
}
