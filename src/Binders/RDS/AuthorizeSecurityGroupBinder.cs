/*
 * Binds the settings of an action that authorizes access to a security group, moving them between
 * an AmlParam and properties that raise change notifications. Load reads the group name, then
 * picks one of two source modes: a CIDR/IP value, or an EC2 group name with its owner ID. Save
 * writes back only the fields of the active mode. The R-prefixed getters hand values to callers
 * and throw MissingRequiredParameterException when a required value is blank. Connection settings
 * are handled by the SessionBinder base, whose Load and Save run before this class reads or writes
 * its own keys.
 */
using BelveNex.Plugins.Amazon.Actions;
using BelveNex.Plugins.Amazon.Binders.S3;

namespace BelveNex.Plugins.Amazon.Binders.RDS
{
    public class AuthorizeSecurityGroupBinder : SessionBinder
    {
        #region Security Group Name

        private string _GroupName;
        public string GroupName
        {
            get => _GroupName;
            set
            {
                _GroupName = value;
                RaisePropertyChanged("GroupName");
            }
        }

        #endregion

        #region CIDRIP

        /// <summary>
        /// CIDRIP and EC2Security are set as an opposing pair by Load, but Save tests only CIDRIP
        /// to choose which keys to write, so EC2Security alone does not change what is saved.
        /// </summary>
        private bool _CIDRIP;
        public bool CIDRIP
        {
            get => _CIDRIP;
            set
            {
                _CIDRIP = value;
                RaisePropertyChanged("CIDRIP");
            }
        }

        private string _CIDRIPName;
        public string CIDRIPName
        {
            get => _CIDRIPName;
            set
            {
                _CIDRIPName = value;
                RaisePropertyChanged("CIDRIPName");
            }
        }

        #endregion

        #region EC2 Security Group

        private bool _EC2Security;
        public bool EC2Security
        {
            get => _EC2Security;
            set
            {
                _EC2Security = value;
                RaisePropertyChanged("EC2Security");
            }
        }

        private string _EC2SecurityName;
        public string EC2SecurityName
        {
            get => _EC2SecurityName;
            set
            {
                _EC2SecurityName = value;
                RaisePropertyChanged("EC2SecurityName");
            }
        }

        #endregion

        #region Owner ID

        private string _OwnerID;
        public string OwnerID
        {
            get => _OwnerID;
            set
            {
                _OwnerID = value;
                RaisePropertyChanged("OwnerID");
            }
        }

        #endregion

        #region Dataset

        private string _Dataset;

        public string Dataset
        {
            get => _Dataset;
            set
            {
                _Dataset = value;
                RaisePropertyChanged("Dataset");
            }
        }

        #endregion


        /// <summary>
        /// Unlike the plain properties, these getters reject null, empty and whitespace-only
        /// values, throwing with the same key Load and Save use, for example "SECURITYGROUP" here
        /// and "EC2GROUP" or "EC2OWNERID" below.
        /// </summary>
        public string RGroupName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(GroupName))
                    throw new MissingRequiredParameterException("SECURITYGROUP");
                return GroupName;
            }
        }

        public string RCIDRIPName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(CIDRIPName))
                    throw new MissingRequiredParameterException("CIDRIP");
                return CIDRIPName;
            }
        }

        public string REC2SecurityName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(EC2SecurityName))
                    throw new MissingRequiredParameterException("EC2GROUP");
                return EC2SecurityName;

            }
        }

        public string ROwnerID
        {
            get
            {
                if (string.IsNullOrWhiteSpace(OwnerID))
                    throw new MissingRequiredParameterException("EC2OWNERID");
                return OwnerID;

            }
        }


        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // CIDR mode is the starting point before any key is read; the branch below then sets
            // both flags again for whichever mode applies.
            CIDRIP = true;
            EC2Security = false;

            GroupName = p.GetString("SECURITYGROUP"); 

            // The mode depends on whether an EC2GROUP key is present, not on its value. Fields of
            // the inactive mode are not reset, so values from an earlier Load on the same instance
            // remain.
            if (!p.Has("EC2GROUP"))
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
            // When RESULTDATASET is absent, Dataset is left as it was rather than set to null.
            if (p.Has("RESULTDATASET"))
            {
                Dataset = p.GetString("RESULTDATASET");
            }
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set("SECURITYGROUP", GroupName);

            // CIDRIP alone decides the branch, so a binder with CIDRIP false saves EC2GROUP and
            // EC2OWNERID, whatever EC2Security holds.
            if (CIDRIP)
            {
                p.Set("CIDRIP", CIDRIPName);
            }
            else
            {
                p.Set("EC2GROUP", EC2SecurityName);
                p.Set("EC2OWNERID", OwnerID);
            }
            // The result dataset is optional here, so it is written with the three-argument Set,
            // the form the other binders use for their optional keys.
            p.Set("RESULTDATASET", Dataset, false);
        }

    }

}
